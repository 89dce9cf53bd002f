/*
 * Runs a touch-counting test page that splits the layout into an 8-by-4 grid of 120x100 cells,
 * numbered 1 to 32, each showing its hit count. Each tap on LayoutRoot draws a 4x4 dot on myCanvas
 * and maps the point to a cell. While that cell's budget of 6000 is above zero, the tap decrements
 * the budget and adds to the overall success count. The Exit button sits off the left edge and
 * takes focus back whenever it loses it, so it receives key presses. The first press of the
 * VK_LWIN key replaces the grid with a results table, and a second press calls AllKeys(false),
 * undoing the constructor's AllKeys(true), and navigates back.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;

namespace FactoryMenu
{
    public partial class TouchTestRectangle : PhoneApplicationPage
    {
        // Position
        const int nRectangleMax = 32;
        /// <summary>
        /// Four columns by eight rows gives 32 cells, matching nRectangleMax.
        /// </summary>
        const int nRectangleX = 4;
        const int nRectangleY = 8;
        /// <summary>
        /// The whole grid covers 4*120 = 480 by 8*100 = 800 units.
        /// </summary>
        const int nRectangleWidth = 120;
        const int nRectangleHeight = 100;
        /// <summary>
        /// Used in the results view for the title, each row and the summary.
        /// </summary>
        const int nResultHeight = 50;
        const int nFontHeight = 23;
        /// <summary>
        /// Per-cell tap budget, so the results total is 32*6000 = 192000.
        /// </summary>
        const int nMaxSelected = 6000;
        // Keybd_event
        Keybd_event myKeybd_event = Keybd_event.Default;
        // Control Value
        SolidColorBrush RectColor = new SolidColorBrush(Colors.Black);
        SolidColorBrush CountColor = new SolidColorBrush(Colors.Red);
        Rectangle[,] TestRect = new Rectangle[nRectangleY, nRectangleX];
        TextBlock[,] TestTB = new TextBlock[nRectangleY, nRectangleX];
        TextBlock[,] TestTBCount = new TextBlock[nRectangleY, nRectangleX];
        /// <summary>
        /// Remaining budget per cell, indexed row-major as i*4+j and counting down from
        /// nMaxSelected.
        /// </summary>
        int[] nTestSelected = new int[nRectangleMax];
        bool bShowResult = false;

        /// <summary>
        /// Counted taps across all cells; other taps are not counted.
        /// </summary>
        int nCountSuccess = 0;
        Button btnExit;

        // Contructor
        public TouchTestRectangle()
        {
            InitializeComponent();

            AddbtnExit();
            myKeybd_event.AllKeys(true);
            InitRect();
        }

        public void InitRect()
        {
            int i = 0, num = 0;
            // Rectangle Setting
            for (i = 0; i < nRectangleY; i++)
            {
                for (int j = 0; j < nRectangleX; j++)
                {
                    TestRect[i, j] = new Rectangle();
                    TestRect[i, j].Height = nRectangleHeight;
                    TestRect[i, j].Width = nRectangleWidth;
                    // With Left/Top alignment the margin acts as the position, so cell (2,3) sits
                    // at left 360 and top 200.
                    TestRect[i, j].Margin = new Thickness(j * nRectangleWidth, i * nRectangleHeight, 0, 0);
                    TestRect[i, j].HorizontalAlignment = HorizontalAlignment.Left;
                    TestRect[i, j].VerticalAlignment = VerticalAlignment.Top;
                    TestRect[i, j].Stroke = RectColor;
                    TestRect[i, j].StrokeThickness = 1;
                    // TextBlock Setting
                    TestTB[i, j] = new TextBlock();
                    TestTB[i, j].Height = nFontHeight;
                    // Labels run 1 to 32 while the array index runs 0 to 31.
                    TestTB[i, j].Text = (num + 1).ToString();
                    TestTB[i, j].Margin = new Thickness(j * nRectangleWidth +10, i * nRectangleHeight, 0, 0);
                    TestTB[i, j].HorizontalAlignment = HorizontalAlignment.Left;
                    TestTB[i, j].VerticalAlignment = VerticalAlignment.Top;
                    TestTB[i, j].Foreground = RectColor;
                    // TextBlock Count Setting
                    TestTBCount[i, j] = new TextBlock();
                    TestTBCount[i, j].Height = nFontHeight;
                    TestTBCount[i, j].Width = nRectangleWidth;
                    TestTBCount[i, j].Text = "0";
                    // The count box is right-aligned, shifted 10 left and 30 above the cell's
                    // bottom, so row 0's count sits at top 70.
                    TestTBCount[i, j].Margin = new Thickness(j * nRectangleWidth - 10, i * nRectangleHeight + nRectangleHeight - 30, 0, 0);
                    TestTBCount[i, j].HorizontalAlignment = HorizontalAlignment.Left;
                    TestTBCount[i, j].VerticalAlignment = VerticalAlignment.Top;
                    TestTBCount[i, j].TextAlignment = TextAlignment.Right;
                    TestTBCount[i, j].Foreground = CountColor;
                    // nTestSelected Setting
                    nTestSelected[num] = nMaxSelected;
                    // Add Control
                    LayoutRoot.Children.Add(TestTB[i, j]);
                    LayoutRoot.Children.Add(TestTBCount[i, j]);
                    // Added after both text blocks, so the rectangle is drawn over them.
                    LayoutRoot.Children.Add(TestRect[i, j]);
                    num++;
                }
            }
        }

        private void LayoutRoot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            lock (this)
            {
                Rectangle rect = new Rectangle();   // 클릭 시 나타나는 사각형
                int index = -1;
                int PosI = 0, PosJ = 0;
                int nTempMaxSelected = nMaxSelected;
                rect.Width = 4;
                rect.Height = 4;
                rect.Fill = RectColor;
                // The dot's top-left corner goes at the touch point, measured relative to
                // LayoutRoot.
                rect.SetValue(Canvas.LeftProperty, e.GetPosition(LayoutRoot).X);
                rect.SetValue(Canvas.TopProperty, e.GetPosition(LayoutRoot).Y);

                index = GetSelectedRectangleNumber(e.GetPosition(LayoutRoot).X, e.GetPosition(LayoutRoot).Y, out PosI, out PosJ);

                // -1 means the tap hit no cell, for example it landed exactly on a border.
                if (index != -1)
                {
                    // Once a cell's budget reaches zero, further taps on it are neither counted
                    // nor shown.
                    if (nTestSelected[index] > 0)
                    {
                        nCountSuccess++;
                        nTestSelected[index]--;
                        // Shows taps used, so after three taps the remaining 5997 displays as
                        // 6000-5997 = 3.
                        TestTBCount[PosI, PosJ].Text = (nTempMaxSelected - nTestSelected[index]).ToString();
                    }
                }

                myCanvas.Children.Add(rect);
            }
        }

        /// <summary>
        /// Scans cells in row-major order and stops at the first whose interior holds the point,
        /// counting every visited cell to form the index. Bounds are strict, so x = 120 matches
        /// neither column 0 nor column 1. For example, (250, 330) lies in column 2 (240 to 360) and
        /// row 3 (300 to 400), giving 3*4+2 = 14, the cell labelled 15.
        /// </summary>
        private int GetSelectedRectangleNumber(double PositionX, double PositionY, out int PosI, out int PosJ)
        {
            int index = -1;
            bool bSeleted = false;
            PosI = PosJ = 0;
            int nCountIndex = 0;
            // Count index
            for (int i = 0; i < nRectangleY && (bSeleted == false); i++)
            {
                for (int j = 0; j < nRectangleX && (bSeleted == false); j++)
                {
                    if (PositionX > TestRect[i, j].Margin.Left)
                        if (PositionX < TestRect[i, j].Margin.Left + nRectangleWidth)
                            if (PositionY > TestRect[i, j].Margin.Top)
                                if (PositionY < TestRect[i, j].Margin.Top + nRectangleHeight)
                                {
                                    PosI = i;
                                    PosJ = j;
                                    index = nCountIndex;
                                    bSeleted = true;
                                }
                    nCountIndex++;
                }
            }
            // Keeps the result within nTestSelected's 32 entries.
            if (index >= nRectangleMax)
                index = -1;
            return index;
        }
        /// <summary>
        /// Detaches the tap handler so counts stop changing, then rebuilds the layout as a table of
        /// 50-high rows under a title.
        /// </summary>
        private void ShowResult()
        {
            int i = 0, j = 0;
            bShowResult = true;
            this.LayoutRoot.MouseLeftButtonDown -= new MouseButtonEventHandler(LayoutRoot_MouseLeftButtonDown);
            LayoutRoot.Children.Clear();
            // Clear removed the button, so a new one is created and stored in btnExit.
            AddbtnExit();
            TextBlock Result = new TextBlock();
            Result.Text = "TouchTest Result";
            Result.Margin = new Thickness(10, 0, 0, 0);
            Result.HorizontalAlignment = HorizontalAlignment.Left;
            Result.VerticalAlignment = VerticalAlignment.Top;
            Result.FontSize = 30;
            Result.Foreground = RectColor;
            Result.Height = nResultHeight;
            LayoutRoot.Children.Add(Result);

            int count = 0;
            for (i = 0; i < nRectangleY; i++)
            {
                for (j = 0; j < nRectangleX; j++)
                {
                    TestRect[i, j].Height = nResultHeight;
                    TestRect[i, j].Width = nRectangleWidth;
                    // Every row moves down by one row height to clear the title, putting row i at
                    // 50i+50.
                    TestRect[i, j].Margin = new Thickness(j * nRectangleWidth, i * nResultHeight + nResultHeight, 0, 0);
                    TestRect[i, j].HorizontalAlignment = HorizontalAlignment.Left;
                    TestRect[i, j].VerticalAlignment = VerticalAlignment.Top;
                    TestRect[i, j].Stroke = RectColor;
                    TestRect[i, j].StrokeThickness = 1;

                    // Shows each cell's unused budget.
                    TestTB[i, j].Text = "F:" + nTestSelected[count].ToString();
                    TestTB[i, j].Height = nFontHeight;
                    // Roughly centres the text: for "F:6000" the left offset is 60-11-6*3 = 31,
                    // and the top offset is 25-11 = 14.
                    TestTB[i, j].Margin = new Thickness(j * nRectangleWidth + (nRectangleWidth / 2 - 11 - TestTB[i, j].Text.Length * 3), i * nResultHeight + (nResultHeight / 2 - 11) + nResultHeight, 0, 0);
                    TestTB[i, j].HorizontalAlignment = HorizontalAlignment.Left;
                    TestTB[i, j].VerticalAlignment = VerticalAlignment.Top;
                    TestTB[i, j].Foreground = RectColor;
                    // Add Control
                    LayoutRoot.Children.Add(TestTB[i, j]);
                    LayoutRoot.Children.Add(TestRect[i, j]);
                    count++;
                }
            }
            // Result
            int nTotal = nRectangleMax * nMaxSelected;
            int nFail = nTotal - nCountSuccess;
            double nResult = ((double)nCountSuccess / nTotal) * 100;
            nResult = System.Math.Round(nResult, 2);
            TextBlock ShowResult = new TextBlock();
            ShowResult.Text = "Total : " + nTotal + "   Success : " + nCountSuccess + "   Fail : " + nFail + "\nRecognition Percent : " + nResult + "%";
            // After the loops i equals 8, so the summary sits at 8*50+50 = 450, just under the
            // last row.
            ShowResult.Margin = new Thickness(10, i * nResultHeight + nResultHeight, 0, 0);
            ShowResult.HorizontalAlignment = HorizontalAlignment.Left;
            ShowResult.VerticalAlignment = VerticalAlignment.Top;
            ShowResult.Foreground = RectColor;
            ShowResult.Height = nResultHeight;
            LayoutRoot.Children.Add(ShowResult);
        }
        private void AddbtnExit()
        {
            btnExit = new Button();
            btnExit.Content = "Exit";
            btnExit.Height = 72;
            btnExit.HorizontalAlignment = HorizontalAlignment.Left;
            // The -100 margin places the 72-wide button fully left of its container, so it stays
            // focusable but out of view.
            btnExit.Margin = new Thickness(-100, 0, 0, 0);
            btnExit.VerticalAlignment = VerticalAlignment.Top;
            btnExit.Width = 72;
            btnExit.Visibility = Visibility.Visible;
            btnExit.ClickMode = ClickMode.Hover;
            // Taking focus back on every loss keeps key presses arriving at btnExit_KeyDown.
            btnExit.LostFocus += new RoutedEventHandler(btnExit_LostFocus);
            btnExit.KeyDown += new KeyEventHandler(btnExit_KeyDown);
            LayoutRoot.Children.Add(btnExit);
        }
        /// <summary>
        /// The first call shows results, and only a call after that leaves the page.
        /// </summary>
        private void Exit()
        {
            if (bShowResult == false)
                ShowResult();
            else
            {
                LayoutRoot.Children.Clear();
                // Key handling is turned off before going back, undoing the constructor's
                // AllKeys(true).
                myKeybd_event.AllKeys(false);
                NavigationService.GoBack();
            }
        }
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            btnExit.Focus();
        }
        private void btnExit_LostFocus(object sender, RoutedEventArgs e)
        {
            btnExit.Focus();
        }
        private void btnExit_KeyDown(object sender, KeyEventArgs e)
        {
            // Any other key is ignored.
            if (e.PlatformKeyCode == VK_LWIN.ID)
                Exit();
        }
    }
}
