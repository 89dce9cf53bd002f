/*
 * Steps the display backlight through levels 1, 7 and 19 twice, then restores it and navigates
 * back. One DispatcherTimer drives the sequence, and its Tick handler acts as a small state
 * machine. The constructor resets the shared counters and calls BacklightLevelCtl, which sets
 * level 1 and starts a 6-second timer. On each tick, nCount picks the next step and nloop counts
 * finished passes. Every exit path goes through exit_process: a driver error, the back key, or
 * leaving for an external app. It stops the timer, resets the counters, and restores the current
 * backlight level and ambient light control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Threading;
using System.Windows.Threading;

using System.Windows.Navigation;

namespace FactoryMenu
{
    public partial class BacklightLevel : PhoneApplicationPage
    {
        /// <summary>
        /// Number of finished passes through the level sequence; it is static, so the constructor
        /// resets it for each new page.
        /// </summary>
        private static int nloop;
        /// <summary>
        /// Step within a pass: 0 while level 1 shows, 1 while level 7 shows, 2 while level 19
        /// shows.
        /// </summary>
        private static int nCount;
        private BacklightComIF mBacklight = BacklightComIF.Default;
        private DispatcherTimer DisAutoTimer = new DispatcherTimer();
        /// <summary>
        /// True while the timer runs with the handler attached, so exit_process stops and unhooks
        /// it only when needed.
        /// </summary>
        private static bool bDisTimerState;
        // Constructor
        public BacklightLevel()
        {
            InitializeComponent();
            nloop = 0;
            nCount = 0;
            BacklightLevelCtl();
        }

        public void BacklightLevelCtl()
        {
            int iret = 0;
            nCount = 0;
            iret = mBacklight.BacklightLevelDrv(1);

            if (iret != 0)
            {
                MessageBox.Show("[BacklightLevelCtl]BacklightLevelCtl level 1 Error");
                exit_process(true);
                return;
            }

            // BacklightLevelCtl runs again for the second pass, and every caller unhooks the
            // handler first, so it is attached once and runs once per tick.
            DisAutoTimer.Tick += new EventHandler(OnTimedBacklightEvent);
            DisAutoTimer.Interval = TimeSpan.FromSeconds(6);
            DisAutoTimer.Start();
            bDisTimerState = true;
        }

        private void OnTimedBacklightEvent(Object source, EventArgs e)
        {
            int iret = 0;

            if (nCount == 0)
            {
                DisAutoTimer.Stop();
                DisAutoTimer.Tick -= new EventHandler(OnTimedBacklightEvent);
                bDisTimerState = false;
                Thread.Sleep(200);
                iret = mBacklight.BacklightLevelDrv(7);
                if (iret != 0)
                {
                    MessageBox.Show("[BacklightLevelCtl]BacklightLevelCtl level 5 Error");
                    exit_process(true);
                    return;
                }

                DisAutoTimer.Tick += new EventHandler(OnTimedBacklightEvent);
                DisAutoTimer.Interval = TimeSpan.FromSeconds(3);
                DisAutoTimer.Start();
                bDisTimerState = true;
                nCount = nCount + 1;
                return;
            }
            else if (nCount == 1)
            {
                iret = mBacklight.BacklightLevelDrv(19);

                if (iret != 0)
                {
                    MessageBox.Show("[BacklightLevelCtl]BacklightLevelCtl level 19 Error");
                    exit_process(true);
                    return;
                }
                nCount = nCount + 1;
                return;
            }

            // Third tick of a pass, with the timer still running from the 3-second setup. With
            // nloop 0 a second pass starts, so the display shows 1 (6 s), 7 (3 s), 19 (3 s) twice
            // before exit_process.
            DisAutoTimer.Stop();
            DisAutoTimer.Tick -= new EventHandler(OnTimedBacklightEvent);
            bDisTimerState = false;
            nCount = 0;
            if (nloop == 0)
            {
                BacklightLevelCtl();
                nloop = nloop + 1;
                return;
            }

            exit_process(true);
        }

        private void exit_process(bool exit_type)
        {
            nCount = 0;
            nloop = 0;

            if (bDisTimerState)
            {
                DisAutoTimer.Stop();
                DisAutoTimer.Tick -= new EventHandler(OnTimedBacklightEvent);
                bDisTimerState = false;
            }

            if (mBacklight.BacklightLevelDrv((int)BacklightComIF.BACKLIGHT_LEVEL.Current) != 0)
            {
                MessageBox.Show("[BacklightLevelCtl]BacklightLevelCtl level 19 Error");
            }
            mBacklight.ALCControl((int)AmbientLightControlMode.OPEN);

            if (exit_type == true)
            {
                Dispatcher.BeginInvoke(() => NavigationService.GoBack());   // from the constructor too, once the page is shown
            }
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;   // exit_process goes back itself
            exit_process(true);
        }
        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            // Leaving for an external app restores the backlight and ambient light control but
            // does not navigate back.
            if (e.Uri.ToString().Contains("app://external/"))
            {
                exit_process(false);
            }
        }
    }
}
