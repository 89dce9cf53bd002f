/*
 * Draws touch traces for up to four fingers over a fixed set of dashed guide lines. The
 * constructor lays 20 guides on ContentGrid and subscribes to the static Touch.FrameReported
 * event. Each reported point is matched by touch device Id to one of four TouchPosition slots,
 * each with its own colour. Depending on ModeLine, it is drawn on MyCanvas either as segments
 * joining successive positions or as a small square at each position. Clear empties only MyCanvas,
 * so the guides stay, and Close and the back key also detach the touch handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;
using System.Collections.ObjectModel;

using System.Windows.Controls.Primitives;

namespace FactoryMenu
{
    public partial class TouchTest : PhoneApplicationPage
    {
        /// <summary>
        /// Thickness of the segments drawn in line mode.
        /// </summary>
        private const double TouchLineStrokeThickness = 2;
        /// <summary>
        /// Side length of the square placed in dot mode.
        /// </summary>
        private const double TouchDotStrokeThickness = 4;
        /// <summary>
        /// Size of myTouchPosition. A touch whose device Id is not 0 to 3 matches no slot and is
        /// not drawn.
        /// </summary>
        private const int MaxTouchDevice = 4;
        private const int TouchDeviceID_1 = 0;
        private const int TouchDeviceID_2 = 1;
        private const int TouchDeviceID_3 = 2;
        private const int TouchDeviceID_4 = 3;

        /// <summary>
        /// Per-finger state: the Id it matches, its last position for line mode, whether it is
        /// down, and its colour.
        /// </summary>
        private struct TouchPosition
        {
            public int TouchDeviceID;
            public Point curPoint;
            public bool bTouchDown;
            public Brush TouchBrush;
        }
        /// <summary>
        /// Length of each of the four InitDrawing arrays. Entry i of SX, SY, EX and EY holds the
        /// start and end of guide i; for example, guide 0 runs from (480, 665) to (360, 800).
        /// </summary>
        const int InitDrawingCount = 20;
        private ObservableCollection<TouchPoint> curPoints =
            new ObservableCollection<TouchPoint>();



        /// <summary>
        /// Coordinates span x from 0 to 480 and y from 0 to 800.
        /// </summary>
        int[] InitDrawingSX = { 480, 480, 480, 480, 480, 480,
                              360, 240, 120, 0, 
                              0, 0, 0, 0, 0, 0, 
                              120, 240, 360, 480 };
        int[] InitDrawingSY = { 665, 532, 399, 266, 133, 0,
                              0, 0, 0, 266,
                              665, 532, 399, 266, 133, 0, 
                              0, 0, 0, 266 };
        int[] InitDrawingEX = { 360, 240, 120, 0, 0, 0, 
                              0, 0, 0, 480,
                              120, 240, 360, 480, 480, 480, 
                              480, 480, 480, 0 };
        int[] InitDrawingEY = { 800, 800, 800, 800, 665, 532, 
                              399, 266, 133, 800,
                              800, 800, 800, 800, 665, 532, 
                              399, 266, 133, 800 };

        public TouchTest()
        {
            InitializeComponent();

            InitDraw();
            // Touch.FrameReported belongs to the application, not to this page, so the handler
            // stays attached until it is removed.
            Touch.FrameReported += new TouchFrameEventHandler(Touch_FrameReported);

            // Slot i is tied to device Id i, and the colours are black for Id 0, red for 1, blue
            // for 2 and green for 3.
            myTouchPosition = new TouchPosition[MaxTouchDevice];

            myTouchPosition[0].TouchDeviceID = TouchDeviceID_1;
            myTouchPosition[0].TouchBrush = new SolidColorBrush(Colors.Black);

            myTouchPosition[1].TouchDeviceID = TouchDeviceID_2;
            myTouchPosition[1].TouchBrush = new SolidColorBrush(Colors.Red);

            myTouchPosition[2].TouchDeviceID = TouchDeviceID_3;
            myTouchPosition[2].TouchBrush = new SolidColorBrush(Colors.Blue);

            myTouchPosition[3].TouchDeviceID = TouchDeviceID_4;
            myTouchPosition[3].TouchBrush = new SolidColorBrush(Colors.Green);
        }

        private void InitDraw()
        {
            for (int i = 0; i < InitDrawingCount; i++)
            {
                // myLine only holds each new guide while it is built and added.
                myLine = new Line();
                myLine.Stroke = new SolidColorBrush(Colors.Blue);
                myLine.StrokeDashArray = new DoubleCollection() { 5, 3 };
                myLine.StrokeThickness = 1;
                myLine.StrokeEndLineCap = PenLineCap.Round;
                myLine.StrokeStartLineCap = PenLineCap.Round;
                myLine.X1 = InitDrawingSX[i];
                myLine.Y1 = InitDrawingSY[i];
                myLine.X2 = InitDrawingEX[i];
                myLine.Y2 = InitDrawingEY[i];

                ContentGrid.Children.Add(myLine);
            }
        }

        private Line myLine;
        private TouchPosition[] myTouchPosition;

        private void Touch_FrameReported(object sender, TouchFrameEventArgs e)
        {
            // Points are reported relative to ContentGrid, the element that holds the guide lines.
            foreach (TouchPoint touchPoint in e.GetTouchPoints(ContentGrid))
            {
                if (touchPoint.Action == TouchAction.Down)
                {
                    // In line mode, Down only records the start point, and nothing appears until
                    // the first Move. In dot mode, a square is drawn at once.
                    for (int i = 0; i < MaxTouchDevice; i++)
                    {
                        if (touchPoint.TouchDevice.Id == myTouchPosition[i].TouchDeviceID)
                        {
                            if (ModeLine)
                            {
                                myTouchPosition[i].curPoint = touchPoint.Position;
                                myTouchPosition[i].bTouchDown = true;
                            }
                            else
                            {
                                myTouchPosition[i].bTouchDown = true;
                                Rectangle DotRectangle = new Rectangle();

                                DotRectangle.Width = DotRectangle.Height = TouchDotStrokeThickness;
                                DotRectangle.Fill = myTouchPosition[i].TouchBrush;
                                // The square's top-left corner sits on the touch point, so it
                                // extends 4 units right and down.
                                DotRectangle.SetValue(Canvas.LeftProperty, touchPoint.Position.X);
                                DotRectangle.SetValue(Canvas.TopProperty, touchPoint.Position.Y);
                                MyCanvas.Children.Add(DotRectangle);
                            }
                        }
                    }
                }
                else if (touchPoint.Action == TouchAction.Move)
                {
                    for (int i = 0; i < MaxTouchDevice; i++)
                    {
                        // Move reports for a slot that has not gone down, or has been lifted, draw
                        // nothing.
                        if (touchPoint.TouchDevice.Id == myTouchPosition[i].TouchDeviceID &&
                            myTouchPosition[i].bTouchDown == true)
                        {
                            if (ModeLine)
                            {
                                Line drawGeometry = new Line();
                                drawGeometry.Tag = touchPoint.TouchDevice;

                                drawGeometry.Stroke = myTouchPosition[i].TouchBrush;
                                drawGeometry.StrokeThickness = TouchLineStrokeThickness;
                                drawGeometry.StrokeEndLineCap = PenLineCap.Round;
                                drawGeometry.StrokeStartLineCap = PenLineCap.Round;
                                // Each Move adds a segment from the previous position to the new
                                // one and then moves curPoint forward, so one stroke is a chain of
                                // short Line elements.
                                drawGeometry.X1 = myTouchPosition[i].curPoint.X;
                                drawGeometry.Y1 = myTouchPosition[i].curPoint.Y;
                                drawGeometry.X2 = touchPoint.Position.X;
                                drawGeometry.Y2 = touchPoint.Position.Y;

                                MyCanvas.Children.Add(drawGeometry);
                                myTouchPosition[i].curPoint = touchPoint.Position;
                            }
                            else
                            {
                                myTouchPosition[i].bTouchDown = true;
                                Rectangle DotRectangle = new Rectangle();

                                DotRectangle.Width = DotRectangle.Height = TouchDotStrokeThickness;
                                DotRectangle.Fill = myTouchPosition[i].TouchBrush;
                                DotRectangle.SetValue(Canvas.LeftProperty, touchPoint.Position.X);
                                DotRectangle.SetValue(Canvas.TopProperty, touchPoint.Position.Y);
                                MyCanvas.Children.Add(DotRectangle);
                            }
                        }
                    }
                }
                else if (touchPoint.Action == TouchAction.Up)
                {
                    for (int i = 0; i < MaxTouchDevice; i++)
                    {
                        // Lifting clears bTouchDown, so later Move reports for that Id draw
                        // nothing until the next Down.
                        if (touchPoint.TouchDevice.Id == myTouchPosition[i].TouchDeviceID)
                        {
                            myTouchPosition[i].bTouchDown = false;
                        }
                    }
                }
            }
        }

        private void buttonClear_Click(object sender, RoutedEventArgs e)
        {
            // Only the traces on MyCanvas are removed, and the guide lines on ContentGrid remain.
            MyCanvas.Children.Clear();
        }

        private bool ModeLine = true;
        private void buttonMode_Click(object sender, RoutedEventArgs e)
        {


            // The flag and the button text flip separately, and any text other than "Dot" becomes
            // "Dot".
            ModeLine = !ModeLine;

            if (buttonMode.Content.ToString() == "Dot")
            {
                buttonMode.Content = "Line";
            }
            else
            {
                buttonMode.Content = "Dot";
            }
        }



        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            MyCanvas.Children.Clear();

            // A new delegate for the same method and target compares equal, so this detaches the
            // handler added in the constructor.
            Touch.FrameReported -= new TouchFrameEventHandler(Touch_FrameReported);

            // With no page to go back to, a simulated escape key press is sent instead.
            if (NavigationService.CanGoBack)
                NavigationService.GoBack();
            else
            {
                Keybd_event kybd;
                kybd = Keybd_event.Default;
                kybd.KeyPress((int)KeyCode.VK_ESCAPE);
            }

        }

        private void LayoutRoot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void LayoutRoot_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        private void LayoutRoot_MouseMove(object sender, MouseEventArgs e)
        {

        }

        private void LayoutRoot_MouseLeave(object sender, MouseEventArgs e)
        {

        }

        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Same cleanup as Close but without navigating, since the back key navigates by
            // itself.
            MyCanvas.Children.Clear();
            Touch.FrameReported -= new TouchFrameEventHandler(Touch_FrameReported);
        }
    }
}
