/*
 * Full-screen LCD colour test: once loaded, it shows green, blue, white, black, RGB and gray
 * patterns on a 2-second DispatcherTimer, then leaves the page. Each tick draws the pattern for
 * m_eventState through LCDDisplay and advances the counter. The EXIT state stops the timer, waits,
 * navigates back and, unless the page was opened with Allkey=True, calls AllKeys(false). The exit
 * button holds focus so that a key press can end the test early.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using System.Threading;

namespace FactoryMenu
{
    public partial class LCDRGB : PhoneApplicationPage
    {
        private LCDDisplay lcd_display = new LCDDisplay();
        private Keybd_event m_eventKey = Keybd_event.Default;
        /// <summary>
        /// Index into STATE. It starts at 0 and rises by one on each tick.
        /// </summary>
        private int m_eventState;
        DispatcherTimer DisAutoTimer = new DispatcherTimer();
        private bool bAllkey = false;
        /// <summary>
        /// Milliseconds that Exit blocks the UI thread before navigating back.
        /// </summary>
        private const int ThreadDealy = (1000);

        private enum STATE
        {
            /// <summary>
            /// printAutoRGB casts the counter to this enum, so the order of these members is the
            /// order the patterns are shown in.
            /// </summary>
            LG_GREEN,       //0
            LG_BLUE,        //1
            LG_WHITE,       //2
            LG_BLACK,       //3
            LG_RGB,         //4
            LG_GRAY,        //5
            EXIT
        };

        public LCDRGB()
        {
            InitializeComponent();
           
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            string Allkey;
            // Only the exact string True sets the flag. Any other value, or no value, leaves it
            // false, and Exit then calls AllKeys(false).
            if (NavigationContext.QueryString.TryGetValue("Allkey", out Allkey))
            {
                if (Allkey == "True")
                {
                    bAllkey = true;
                }
            }
        }

        private void OnTimedEvent(Object source, EventArgs e)
        {
            printAutoRGB();
        }

        public void printAutoRGB()
        {
            switch ((STATE)m_eventState)
            {
                case STATE.LG_GREEN:
                    {
                        lcd_display.displayGreen(top_left_grid, top_right_grid, bottom_left_grid, bottom_right_grid);
                        break;
                    }
                case STATE.LG_BLUE:
                    {
                        lcd_display.displayBlue(top_left_grid, top_right_grid, bottom_left_grid, bottom_right_grid);
                        break;
                    }
                case STATE.LG_WHITE:
                    {
                        lcd_display.displayWhite(top_left_grid, top_right_grid, bottom_left_grid, bottom_right_grid);
                        break;
                    }
                case STATE.LG_BLACK:
                    {
                        lcd_display.displayBlack(top_left_grid, top_right_grid, bottom_left_grid, bottom_right_grid);
                        break;
                    }
                case STATE.LG_RGB:
                    {
                        lcd_display.displayRGB(top_left_grid, top_right_grid, bottom_left_grid, bottom_right_grid);
                        break;
                    }
                case STATE.LG_GRAY:
                    {
                        lcd_display.displayGray(top_left_grid, top_right_grid, bottom_left_grid, bottom_right_grid, center_grid);
                        break;
                    }
                case STATE.EXIT:
                    {
                        Exit();
                        break;
                    }
                default:
                    {
                        MessageBox.Show("case error");
                        break;
                    }
            }
            // With six patterns at 2000 ms each, green shows at 2 s, gray at 12 s, and EXIT is
            // reached on the seventh tick at about 14 s after load.
            m_eventState++;
        }

        public void Exit()
        {
            // The timer is stopped and unhooked before the sleep so that no later tick runs while
            // the page is leaving.
            DisAutoTimer.Stop();
            DisAutoTimer.Tick -= new EventHandler(OnTimedEvent);
            Thread.Sleep(ThreadDealy);
            NavigationService.GoBack();
            if (bAllkey != true)   // on the timed exit and the exit key alike
            {
                m_eventKey.AllKeys(false);
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            btnExit.Focus();
            // Pairs with the AllKeys(false) call in Exit when Allkey was not passed as True.
            m_eventKey.AllKeys(true);
            DisAutoTimer.Tick += new EventHandler(OnTimedEvent);
            DisAutoTimer.Interval = TimeSpan.FromMilliseconds(2000);
            DisAutoTimer.Start();
        }

        private void btnExit_LostFocus(object sender, RoutedEventArgs e)
        {
            // Taking focus back whenever it is lost keeps key presses going to btnExit_KeyDown.
            btnExit.Focus();
        }

        private void btnExit_KeyDown(object sender, KeyEventArgs e)
        {
            // Only this key code ends the test early. It runs the same stop, wait and go-back path
            // as the timed exit.
            if (e.PlatformKeyCode == 0x5B)
            {
                Exit();
            }
        }
    }
}
