/*
 * Runs the DSP audio loopback test page. It starts a loopback from the handset or headset
 * microphone to the handset receiver through SoundComm, and keeps that route matched to the
 * earjack while the page is open. A System.Threading.Timer polls the headset state and queues each
 * poll onto the UI thread, where nHeadsetState, nSoundPath and bStarted are read and written. Exit
 * stops the loopback, leaves the device on the speaker path, disposes the timer and navigates
 * back. Pass and Fail record a result for the loopback test ID before calling Exit, and they are
 * shown only during the automatic all-test run.
 */
#pragma warning disable 1591

namespace FactoryMenu
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using Microsoft.Phone.Controls;
    using System.Threading;

    public partial class GALRALIO_FM_DV_DSP : PhoneApplicationPage
    {
        # region Private Members
        SoundComm cSoundComm;
        private GALRALIO_FM_QTestResult cTestResult = GALRALIO_FM_QTestResult.Default;

        /// <summary>
        /// Compared only against HEADSET_STATE.HEADSET_LEG_OUT; any other value is treated as
        /// headset inserted.
        /// </summary>
        private int nHeadsetState = 0;
        private Timer earjackStateTimer;
        private int nSoundPath = (int)AUDIO_DEVICE.HANDSET_TX_TO_HANDSET_RX;
        /// <summary>
        /// The timer reroutes only while this is set, and a failed start clears it so no reroute is
        /// attempted.
        /// </summary>
        private bool bStarted = false;
        # endregion

        public GALRALIO_FM_DV_DSP()
        {
            InitializeComponent();

            if (!Auto_All_Test.bIsAutoAllTest)
            {
                this.btnPass.Visibility = Visibility.Collapsed;
                this.btnFail.Visibility = Visibility.Collapsed;
            }

            this.cSoundComm = SoundComm.Default;

            this.earjackStateTimer = new Timer(earjackTimerProc);
            // The first poll comes after 500 ms and then every 250 ms, on a thread-pool thread.
            this.earjackStateTimer.Change(500, 250);

            // No poll has run yet, so nHeadsetState still holds its initial value here; the first
            // tick switches the path if the earjack disagrees.
            if (this.nHeadsetState == (int)HEADSET_STATE.HEADSET_LEG_OUT)
            {
                startHandsetLoopback();
            }
            else
            {
                startHeadsetLoopback();
            }

        }

        private void earjackTimerProc(object state)
        {
            // Timer callbacks arrive off the UI thread, so the state read and the button and
            // loopback updates are queued onto the Dispatcher.
            this.Dispatcher.BeginInvoke(() =>
            {
                this.cSoundComm.GetHeadsetState(ref this.nHeadsetState);

                if (this.nHeadsetState == (int)HEADSET_STATE.HEADSET_LEG_OUT)
                {
                    this.btState.Content = "Out";

                    // Reroutes only on a mismatch: if the headset path is running and the jack
                    // reads out, loopback is stopped and restarted on the handset path, and a
                    // matching path is left alone.
                    if (this.bStarted && this.nSoundPath == (int)AUDIO_DEVICE.HEADSET_TX_TO_HANDSET_RX)
                    {
                        this.stopLoopback();
                        this.startHandsetLoopback();
                    }
                }
                else
                {
                    this.btState.Content = "In";

                    if (this.bStarted && this.nSoundPath == (int)AUDIO_DEVICE.HANDSET_TX_TO_HANDSET_RX)
                    {
                        this.stopLoopback();
                        this.startHeadsetLoopback();
                    }

                }
            });
        }

        private void stopLoopback()
        {
            this.bStarted = false;

            // Passing 0 is the stop request; bStarted is cleared first, so the timer will not
            // reroute even if the stop fails.
            if (!cSoundComm.DSPLoopbackLB(0))
            {
                MessageBox.Show("Stop DSPLoopback() failed", "Error", MessageBoxButton.OK);
            }
            else
            {

            }
        }

        private void startHandsetLoopback()
        {
            this.nSoundPath = (int)AUDIO_DEVICE.HANDSET_TX_TO_HANDSET_RX;
            this.bStarted = true;

            if (cSoundComm.DSPLoopbackLB(this.nSoundPath))
            {
            }
            else
            {
                MessageBox.Show("Handset DSPLoopback() failed", "Error", MessageBoxButton.OK);
                this.bStarted = false;
            }
        }

        private void startHeadsetLoopback()
        {
            this.nSoundPath = (int)AUDIO_DEVICE.HEADSET_TX_TO_HANDSET_RX;
            this.bStarted = true;

            if (cSoundComm.DSPLoopbackLB(this.nSoundPath))
            {
            }
            else
            {
                MessageBox.Show("Handset DSPLoopback() failed", "Error", MessageBoxButton.OK);
                this.bStarted = false;
            }
        }

        private void setSpeaker()
        {
            // Leaves the sound device on the speaker path once loopback has stopped; unlike the
            // loopback starters, it does not set bStarted on success.
            this.nSoundPath = (int)AUDIO_DEVICE.SPEAKER_TX_TO_RX;

            if (cSoundComm.SetSoundDevice(this.nSoundPath))
            {
            }
            else
            {
                MessageBox.Show("setSpeaker() failed", "Error", MessageBoxButton.OK);
                this.bStarted = false;
            }
        }

        private void Exit()
        {
            lock (this)
            {
                stopLoopback();
                setSpeaker();
                this.earjackStateTimer.Dispose();

                NavigationService.GoBack();
            }
        }

        private void btnPass_Click(object sender, RoutedEventArgs e)
        {
            cTestResult.SetResult((uint)GALRALIO_FM_TEST_ID.FM_SND_AUDIO_DSP_LOOPBACK_ID, (int)GALRALIO_FM_TEST_RESULT.FM_PASS);

            Exit();
        }

        private void btnFail_Click(object sender, RoutedEventArgs e)
        {
            Auto_All_Test.bTestStop = true;

            cTestResult.SetResult((uint)GALRALIO_FM_TEST_ID.FM_SND_AUDIO_DSP_LOOPBACK_ID, (int)GALRALIO_FM_TEST_RESULT.FM_FAIL);

            Exit();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            this.btnExit.Focus();
        }

        private void btnExit_LostFocus(object sender, RoutedEventArgs e)
        {
            // Focus is pulled back to Exit so that its KeyDown handler keeps receiving the
            // hardware key.
            this.btnExit.Focus();
        }

        private void btnExit_KeyDown(object sender, KeyEventArgs e)
        {
            // The hardware key exits only outside the automatic all-test run, where the result has
            // to come from Pass or Fail.
            if (e.PlatformKeyCode == 0x5B && !Auto_All_Test.bIsAutoAllTest)
            {
                Exit();
            }
        }


    }
}

#pragma warning restore 1591
