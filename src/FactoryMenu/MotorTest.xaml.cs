/*
 * Runs the vibration motor for a factory test and records a pass or fail result. The constructor
 * starts vibrating at once through btnToggle_Click, which toggles a System.Threading.Timer whose
 * callback keeps re-arming the motor. The Pass and Fail buttons, shown only in the all-in-one
 * automatic test, write the result and leave through Exit, which also stops the timer and the
 * motor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Threading;
using Microsoft.Devices;
using System.Windows.Threading;

using Microsoft.Phone;
using Microsoft.Phone.Info;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
using MFG;

namespace FactoryMenu
{
    public partial class MotorTest : PhoneApplicationPage
    {
        GALRALIO_FM_QTestResult cTestResult = GALRALIO_FM_QTestResult.Default;

        VibrateController Vibrate = VibrateController.Default;

        private Timer VibTimer;
        private bool bVibrateState;

        /// <summary>
        /// In milliseconds: nVibStart is each vibration's length and re-arm delay, and nVibEnd is
        /// the pause.
        /// </summary>
        public int nVibStart;
        public int nVibEnd;

        // Constructor
        public MotorTest()
        {
            InitializeComponent();

            if (!Auto_All_Test.bIsAutoAllTest)
            {
                btnPass.Visibility = Visibility.Collapsed;
                btnFail.Visibility = Visibility.Collapsed;
            }

            nVibStart = 5000;
            nVibEnd = 0;
            btnToggle_Click(this, new RoutedEventArgs());
        }

        private void btnToggle_Click(object sender, RoutedEventArgs e)
        {
            if (!bVibrateState)
            {
                bVibrateState = true;

                // The single-argument constructor passes the timer itself as the callback state.
                // Due time 0 runs the first callback at once, and the callback then replaces the
                // period with a one-shot delay.
                VibTimer = new Timer(VibTimerProc);
                VibTimer.Change(0, 100);

                btnToggle.Content = "Motor OFF";
            }
            else
            {
                bVibrateState = false;

                if (VibTimer != null)
                {
                    VibTimer.Dispose();
                }

                Vibrate.Stop();

                btnToggle.Content = "Motor ON";
            }
        }

        private void VibTimerProc(object state)
        {
            Timer timer = (Timer)state;

            if (bVibrateState)
            {
                // With nVibEnd at 0, as the constructor sets it, the flag stays true: each call
                // starts a 5000 ms vibration and re-arms the timer once for 5000 ms, so the motor
                // runs without a gap.
                if (nVibEnd != 0)
                {
                    bVibrateState = false;
                }

                Vibrate.Start(TimeSpan.FromMilliseconds(nVibStart));
                timer.Change(nVibStart, 0);
            }

            if (!bVibrateState)
            {
                bVibrateState = true;

                Vibrate.Stop();
                timer.Change(nVibEnd, 0);
            }
        }

        private void Exit()
        {
            lock (this)
            {
                // Avoid the SIP (Soft Input Panel)
                System.Threading.Thread.Sleep(300);
                // Detached first so the focus-restoring handler does not fire while the page
                // leaves.
                btnExit.LostFocus -= new RoutedEventHandler(btnExit_LostFocus);
                if (VibTimer != null)
                {
                    VibTimer.Dispose();
                }

                Vibrate.Stop();
                NavigationService.GoBack();
            }
        }

        private void btnPass_Click(object sender, RoutedEventArgs e)
        {
            cTestResult.SetResult((uint)FuncTag.FTAG_VIBRATOR, (int)TestResult.TR_PASS);

            Exit();
        }

        private void btnFail_Click(object sender, RoutedEventArgs e)
        {
            // A failure also sets Auto_All_Test.bTestStop.
            Auto_All_Test.bTestStop = true;
            cTestResult.SetResult((uint)FuncTag.FTAG_VIBRATOR, (int)TestResult.TR_FAIL);

            Exit();
        }
        // Keyboard focus stays on the Exit button
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            btnExit.Focus();
        }

        private void btnExit_LostFocus(object sender, RoutedEventArgs e)
        {
            this.btnExit.Focus();
        }
        private void btnExit_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.PlatformKeyCode == (int)KeyCode.KEY_SIDEVOLUMEMIDDLE)
            {
                // In the automatic test the middle key is ignored, so the result must come from
                // Pass or Fail.
                if (!Auto_All_Test.bIsAutoAllTest)
                    this.Exit();
            }
        }
    }
}
