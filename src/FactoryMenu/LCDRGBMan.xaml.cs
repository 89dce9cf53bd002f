/*
 * Steps through full-screen LCD test patterns, showing one new pattern on each tap anywhere on the
 * page. The red background set in the constructor is the first pattern. m_lcdState holds the
 * pattern the next tap will draw, and each case sets LayoutRoot's background, adds rectangles
 * placed by margins, or both, then names the next state. From the start the taps give green, blue,
 * gray, black, white, a checkerboard, a black box on gray and thin stripes, and one more tap
 * leaves the page. The rectangle geometry assumes LayoutRoot fills a 480x800 portrait screen.
 */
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
    public partial class LCDRGBMan : PhoneApplicationPage
    {
        private const int DISPLAY_HEIGHT = 800;
        private const int DISPLAY_WIDTH = 480;
        private const double LINE_WIDTH = 3;

        /// <summary>
        /// Scratch reference; each pattern creates new Rectangle instances, and LayoutRoot.Children
        /// is what keeps them on screen.
        /// </summary>
        private Rectangle printRect = new Rectangle();
        private SolidColorBrush m_blackVal = new SolidColorBrush(Colors.Black);
        private SolidColorBrush m_whiteVal = new SolidColorBrush(Colors.White);
        private SolidColorBrush m_redVal = new SolidColorBrush(Colors.Red);
        private SolidColorBrush m_greenVal = new SolidColorBrush(Colors.Green);
        private SolidColorBrush m_blueVal = new SolidColorBrush(Colors.Blue);
        private SolidColorBrush m_grayVal = new SolidColorBrush(Colors.Gray);

        /// <summary>
        /// The declared order is not the display order, because every case in printManualRGB names
        /// its successor explicitly.
        /// </summary>
        enum STATE
        {
            LG_LINE,
            LG_GRAY,
            LG_BLACK,
            LG_WHITE,
            LG_BLUE,
            LG_CHECK,
            LG_CROSSTALK1,
            LG_CROSSTALK2,
            LG_GREEN,
            LG_FLICKER,
            LG_RED,
            LG_WVGA_RGB,
            LG_WVGA_COLOR_PATTERN,
            LG_WVGA_LINE_PATTERN,
            LG_RGB_TESTEND,
        }

        /// <summary>
        /// Starts at green because red is already on screen from the constructor, so the first tap
        /// moves to the second pattern.
        /// </summary>
        private STATE m_lcdState = STATE.LG_GREEN;

        public LCDRGBMan()
        {
            InitializeComponent();
            this.MouseLeftButtonDown += new MouseButtonEventHandler(printManualRGB);
            this.LayoutRoot.Background = m_redVal;
        }

        /// <summary>
        /// Draws 3-pixel horizontal bands across the full height. line runs 0, 3, 6 … 801, and each
        /// band's margins leave a height of 800 - (line - 3) - (800 - line) = 3, covering y from
        /// line-3 to line. The first band therefore sits at -3..0, just above the screen.
        /// </summary>
        public void printFlicker()
        {

            // Create a rectangle.
            for (double line = 0; line < DISPLAY_HEIGHT + 3; line += LINE_WIDTH)
            {
                printRect = new Rectangle();
                SolidColorBrush grayscaleBrush = new SolidColorBrush();
                printRect.Fill = grayscaleBrush;
                // line advances by 3, so line % 2 alternates 0, 1, 0 …, and the bands alternate
                // gray, black, gray.
                if ((line % 2) == 0)
                {
                    grayscaleBrush.Color = Colors.Gray;
                }
                else
                {
                    grayscaleBrush.Color = Colors.Black;
                }

                printRect.Margin = new Thickness(0, line - 3, 0, DISPLAY_HEIGHT - line);
                LayoutRoot.Children.Add(printRect);

            }
        }


        /// <summary>
        /// Adds 100x100 white squares to a black background to form a checkerboard. Columns start
        /// at posX 0, 100 … 400. Even columns start at y 0 and odd ones at y 100, and each column
        /// steps by 200 up to y 700, which gives 4 squares per column and 20 in all. The right
        /// margin 380 - posX is -20 for the last column, so that column keeps its 100-pixel width
        /// and runs 20 pixels past x 480.
        /// </summary>
        public void printCheckBox()
        {
            int mainpoint;
            int posX = 0;

            for (posX = 0; posX < 500; posX += 100)
            {
                int posY = DISPLAY_HEIGHT - 100;
                if ((posX % 200) == 0 )
                {
                    mainpoint = 0;
                }
                else
                {
                    mainpoint = 100;
                }
                for (; mainpoint < posY + 1; mainpoint += 200)
                {
                    printRect = new Rectangle();
                    printRect.Fill = m_whiteVal;
                    // With posY 700, the bottom margin 700 - mainpoint leaves a height of 100. For
                    // example, mainpoint 700 gives margins 700 at the top and 0 at the bottom,
                    // which is the last row, y 700 to 800.
                    printRect.Margin = new Thickness(posX, mainpoint, DISPLAY_WIDTH - 100 - posX, posY - mainpoint);
                    LayoutRoot.Children.Add(printRect);
                }
            }
        }


        /// <summary>
        /// Removes only the added rectangles; the background stays until the caller sets a new one.
        /// </summary>
        public void updateLayout()
        {
            LayoutRoot.Children.Clear();
        }


        private void printManualRGB(object sender, MouseButtonEventArgs e)
        {
            switch (m_lcdState)
            {
                case STATE.LG_GREEN:
                    // States that only change the background can skip clearing, because the state
                    // before them adds no rectangles.
                    updateLayout();
                    this.LayoutRoot.Background = m_greenVal;
                    m_lcdState = STATE.LG_BLUE;
                    break;

                case STATE.LG_BLUE:
                    this.LayoutRoot.Background = m_blueVal;
                    m_lcdState = STATE.LG_GRAY;
                    break;

                case STATE.LG_GRAY:
                    updateLayout();
                    this.LayoutRoot.Background = m_grayVal;
                    m_lcdState = STATE.LG_BLACK;
                    break;

                case STATE.LG_BLACK:
                    this.LayoutRoot.Background = m_blackVal;
                    m_lcdState = STATE.LG_WHITE;
                    break;

                case STATE.LG_WHITE:
                    this.LayoutRoot.Background = m_whiteVal;
                    m_lcdState = STATE.LG_CHECK;
                    break;

                case STATE.LG_CHECK:
                    updateLayout();

                    this.LayoutRoot.Background = m_blackVal;
                    printCheckBox();
                    m_lcdState = STATE.LG_CROSSTALK2;    
                    break;
                
                // The clear is required here to remove the 20 checkerboard squares before the next
                // pattern is drawn.
                case STATE.LG_CROSSTALK2:
                    updateLayout();
                    this.LayoutRoot.Background = new SolidColorBrush(Colors.Gray);
                    printRect = new Rectangle();
                    printRect.Fill = m_blackVal;
                    // Equal margins centre a box of 480-320 = 160 by 800-532 = 268 pixels.
                    printRect.Margin = new Thickness(160, 266, 160, 266);
                    LayoutRoot.Children.Add(printRect);
                    m_lcdState = STATE.LG_FLICKER;
                    break;

                case STATE.LG_FLICKER:
                    // Removes the centre box, and the stripes are then drawn over the background
                    // left by the previous state, which is gray.
                    updateLayout();
                    printFlicker();
                    m_lcdState = STATE.LG_RGB_TESTEND;
                    break;

                // The stripes stay in LayoutRoot; the page is disabled and the app navigates back.
                case STATE.LG_RGB_TESTEND:
                    this.IsEnabled = false;
                    this.NavigationService.GoBack();

                    break;

                case STATE.LG_CROSSTALK1:
                case STATE.LG_RED:
                case STATE.LG_WVGA_RGB:
                case STATE.LG_WVGA_COLOR_PATTERN:
                case STATE.LG_WVGA_LINE_PATTERN:
                default: break;
            }
        }


        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Removing a new delegate instance works because delegates compare equal when their
            // target and method match.
            this.MouseLeftButtonDown -= new MouseButtonEventHandler(printManualRGB);
        }




    }
}
