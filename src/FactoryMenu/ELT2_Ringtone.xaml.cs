/*
 * Plays a bundled MP3 in a loop as a ringtone test, in manual mode or in an automatic mode chosen
 * by the pageName query string. OnNavigatedTo wires the media handlers and starts playback, and
 * each end of the track schedules a replay two seconds later. The side volume keys step the device
 * volume through SoundComm, and the middle side key or the ring button cancels. In automatic mode
 * a timer ends the run after RINGTON_TIMEOUT minutes. The exit paths write a result code to
 * ELT_AutoTestClass, detach handlers and navigate back, or send Escape when there is no back
 * entry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using MFG;

namespace FactoryMenu
{
    public partial class ELT2_Ringtone : PhoneApplicationPage
    {
        /// <summary>
        /// Used as the minutes field of the repetition timer's TimeSpan, so 15 gives a 15-minute
        /// automatic run.
        /// </summary>
        int RINGTON_TIMEOUT = 15;
        /// <summary>
        /// Counters copied from ELT_AutoTestClass in automatic mode and only displayed; a maximum
        /// of -1 is shown as Infinite.
        /// </summary>
        int m_timesMax = 0;
        int m_timesCur = 0;
        /// <summary>
        /// Set when the page is left mid-test; on return OnNavigatedTo skips the query string and
        /// keeps the earlier mode.
        /// </summary>
        bool m_AppStatus = false;

        DispatcherTimer m_timerRepetition;
        DispatcherTimer m_timerReStart;

        bool m_bAutomatic;

        SoundComm cSoundComm;
        /// <summary>
        /// Bounds and step for the key handler: VOL_1 is the first level above 0, and VOL_CHANG is
        /// the step between higher levels.
        /// </summary>
        uint VOL_MAX = 0xFFFFFFFF;
        uint VOL_1 = 0x90B0D0A4;
        uint VOL_CHANG = 0x03D70A97;
        /// <summary>
        /// m_bStopNormal marks a finish by the repetition timer and m_bBackkeyPress marks a cancel;
        /// either makes OnNavigatedFrom skip its cleanup.
        /// </summary>
        bool m_bStopNormal;
        bool m_bBackkeyPress;

        MediaElement mePlayFile;
        uint m_CurrentVol = 0;
        uint VOL_0 = 0;

        // Constructor
        public ELT2_Ringtone()
        {
            int Status = 0;

            InitializeComponent();
            this.Loaded += new RoutedEventHandler(PhoneApplicationPage_Loaded);
            this.KeyUp += new KeyEventHandler(PhoneApplicationPage_KeyUp);
            this.button_Ring.Click += new RoutedEventHandler(button_Cancel_Click);
            this.button_Ring.LostFocus += delegate(object b, RoutedEventArgs d)
            {
                button_Ring.Focus();
            };
            m_bStopNormal = false;
            m_bBackkeyPress = false;

            cSoundComm = SoundComm.Default;
            // The player is created in code and added to LayoutRoot so it can play; the cancel and
            // failure paths remove it again.
            mePlayFile = new MediaElement();
            LayoutRoot.Children.Add(mePlayFile);

            m_AppStatus = false;

            // With the headset plug out, sound is routed to the handset device; a failed query or
            // switch only shows a message and the test goes on.
            if (cSoundComm.GetHeadsetState(ref Status))
            {
                if (Status == (int)HEADSET_STATE.HEADSET_LEG_OUT)
                {
                    if (!cSoundComm.SetSoundDevice((int)SOUNDDEVICE.DEVICE_HANDSET))
                    {
                        MessageBox.Show("SoundDevice SetSoundDevice failed", "Error", MessageBoxButton.OK);
                    }
                }
            }
            else
            {
                MessageBox.Show("SoundDevice GetHeadsetState failed", "Error", MessageBoxButton.OK);
            }

            // Seeds m_CurrentVol with the device volume so the first key press steps from the real
            // level.
            if (!cSoundComm.GetVolume(ref m_CurrentVol))
            {
                MessageBox.Show("SoundDevice GetVolume failed", "Error", MessageBoxButton.OK);
            }
        }

        void button_Cancel_LostFocus(object sender, RoutedEventArgs e)
        {
            this.button_Ring.Focus();
        }
        void PhoneApplicationPage_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The middle side key acts the same as pressing the ring button.
            if (e.PlatformKeyCode == (int)KeyCode.KEY_SIDEVOLUMEMIDDLE)
            {
                button_Cancel_Click(this, new RoutedEventArgs());
            }
            else if (e.PlatformKeyCode == (int)KeyCode.KEY_SIDEVOLUMEUP)
            {
                // Up: 0 jumps to VOL_1, and other levels add VOL_CHANG. An overflowing sum wraps
                // to a small value; e.g. 0xFFFFFFF0 + VOL_CHANG wraps to 0x03D70A87, which is
                // below VOL_CHANG, so it is clamped to VOL_MAX.
                if (m_CurrentVol < VOL_MAX)
                {
                    if (m_CurrentVol == VOL_0)
                        m_CurrentVol = VOL_1;
                    else
                        m_CurrentVol += VOL_CHANG;

                    if (m_CurrentVol < VOL_CHANG) // wrapped past VOL_MAX
                        m_CurrentVol = VOL_MAX;
                    if (!cSoundComm.SetVolume(m_CurrentVol))
                    {
                        MessageBox.Show("SoundDevice SetVolume failed", "Error", MessageBoxButton.OK);
                    }
                }
            }
            else if (e.PlatformKeyCode == (int)KeyCode.KEY_SIDEVOLUMEDOWN)
            {
                // Down: VOL_1 drops straight to 0, and other levels subtract VOL_CHANG. Underflow
                // wraps to a large value; e.g. 0x01000000 - VOL_CHANG gives 0xFD28F569, which is
                // above VOL_MAX - VOL_CHANG (0xFC28F568), so it is clamped to VOL_0.
                if (m_CurrentVol > VOL_0)
                {
                    if (m_CurrentVol == VOL_1)
                        m_CurrentVol = 0;
                    else
                        m_CurrentVol -= VOL_CHANG;

                    if (m_CurrentVol > VOL_MAX - VOL_CHANG) // wrapped below VOL_0
                        m_CurrentVol = VOL_0;

                    if (!cSoundComm.SetVolume(m_CurrentVol))
                    {
                        MessageBox.Show("SoundDevice SetVolume failed", "Error", MessageBoxButton.OK);
                    }
                }
            }
        }
        void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaches itself so the setup runs once. In manual mode b_AllKey is set here, and the
            // exit paths clear it.
            this.Loaded -= new RoutedEventHandler(PhoneApplicationPage_Loaded);
            button_Ring.Focus();
            if ( !m_bAutomatic )
                ELT_GlobalClass.b_AllKey = true;
        }

        private void button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            if ( !m_bAutomatic )
                ELT_GlobalClass.b_AllKey = false;
            this.KeyUp -= new KeyEventHandler(PhoneApplicationPage_KeyUp);
            this.button_Ring.Click -= new RoutedEventHandler(button_Cancel_Click);

            // Set before the cleanup so a pending restart tick does not replay and OnNavigatedFrom
            // skips its cleanup, which would otherwise reach mePlayFile after it is set to null.
            m_bBackkeyPress = true;
            if (m_bAutomatic)
            {
                m_timerRepetition.Stop();
                m_timerRepetition.Tick -= new EventHandler(TimerRepetition_Tick);
                m_timerRepetition = null;
            }
            mePlayFile.Stop();
            mePlayFile.MediaEnded -= new RoutedEventHandler(mediaPlayer_MediaEnded);
            mePlayFile.MediaFailed -= new EventHandler<ExceptionRoutedEventArgs>(mediaPlayer_MediaFail);
            LayoutRoot.Children.Remove(mePlayFile);
            mePlayFile = null;

            // After a timed finish, TimerRepetition_Tick has already written the result and
            // navigated, so only the cleanup above runs.
            if (m_bStopNormal)
                return;

            // -1 records a cancelled run.
            ELT_AutoTestClass.ELT_AutoTest_rettype = -1;

            if (NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
            }
            else
            {
                Keybd_event keybdEvent = Keybd_event.Default;
                keybdEvent.KeyPress((int)KeyCode.VK_ESCAPE);
            }
        }
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // The mode is read only on first arrival. Any pageName other than exactly Manual Mode
            // selects automatic mode.
            if (!m_AppStatus)
            {
                string name = "";
                if (NavigationContext.QueryString.ContainsKey("pageName"))
                {
                    name = NavigationContext.QueryString["pageName"];
                }
                else
                {
                    name = "false";
                    MessageBox.Show("ELT_Ringtone QueryString Error");
                    // Without pageName the page stops here: no handlers are wired and nothing
                    // plays.
                    return;
                }

                if (name.CompareTo("Manual Mode") == 0)
                    m_bAutomatic = false;
                else
                    m_bAutomatic = true;
            }

            if (m_bAutomatic)
            {
                m_timesCur = ELT_AutoTestClass.ELT_AutoTest_cur;
                m_timesMax = ELT_AutoTestClass.ELT_AutoTest_max;

                ApplicationTitle.Text = "ELT Automatic Mode";
                if (m_timesMax != -1)
                    textBlockTime.Text = string.Format("{0}/{1} Time(s)", m_timesCur, m_timesMax);
                else
                    textBlockTime.Text = string.Format("{0}/Infinite Time(s)", m_timesCur);
            }
            else
            {
                ApplicationTitle.Text = "ELT Manual Mode";
                textBlockTime.Text = "Manual Test";
            }
            PageTitle.Text = "Ringtone";


            if (m_bAutomatic)
            {
                m_timerRepetition = new DispatcherTimer();
                // The arguments are days, hours, minutes, seconds and milliseconds, so this
                // interval is RINGTON_TIMEOUT minutes.
                m_timerRepetition.Interval = new TimeSpan(0, 0, RINGTON_TIMEOUT, 0, 0);
                m_timerRepetition.Tick += new EventHandler(TimerRepetition_Tick);
                m_timerRepetition.Start();
            }

            mePlayFile.MediaEnded += new RoutedEventHandler(mediaPlayer_MediaEnded);
            mePlayFile.MediaFailed += new EventHandler<ExceptionRoutedEventArgs>(mediaPlayer_MediaFail);
            mePlayFile.Volume = 1.0;
            PlayContent("Resource/Aging.mp3");
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Only a departure that is not one of the page's own exits pauses the test here.
            // m_AppStatus then makes the next OnNavigatedTo resume in the same mode with a fresh
            // timer.
            if (!m_bStopNormal && !m_bBackkeyPress)
            {
                m_AppStatus = true;
                if (m_bAutomatic)
                    m_timerRepetition.Stop();

                mePlayFile.MediaEnded -= new RoutedEventHandler(mediaPlayer_MediaEnded);
                mePlayFile.MediaFailed -= new EventHandler<ExceptionRoutedEventArgs>(mediaPlayer_MediaFail);
                mePlayFile.Stop();
            }
        }

        void mediaPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            // A new one-shot timer is created for each end of the track; its tick stops and
            // detaches it, leaving a two-second gap before the replay.
            m_timerReStart = new DispatcherTimer();
            m_timerReStart.Interval = new TimeSpan(0, 0, 0, 2, 0);
            m_timerReStart.Tick += new EventHandler(TimerReStart_Tick);
            m_timerReStart.Start();
        }

        void mediaPlayer_MediaFail(object sender, RoutedEventArgs e)
        {
            if (!m_bAutomatic)
                ELT_GlobalClass.b_AllKey = false;
            this.KeyUp -= new KeyEventHandler(PhoneApplicationPage_KeyUp);
            this.button_Ring.Click -= new RoutedEventHandler(button_Cancel_Click);

            MessageBox.Show("MediaFail");

            // A failure counts as 1 in automatic mode, the same code as a completed timed run, and
            // as -1 in manual mode.
            if (m_bAutomatic)
                ELT_AutoTestClass.ELT_AutoTest_rettype = 1;
            else
                ELT_AutoTestClass.ELT_AutoTest_rettype = -1;
            mePlayFile.MediaEnded -= new RoutedEventHandler(mediaPlayer_MediaEnded);
            mePlayFile.MediaFailed -= new EventHandler<ExceptionRoutedEventArgs>(mediaPlayer_MediaFail);
            LayoutRoot.Children.Remove(mePlayFile);

            if (NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
            }
            else
            {
                Keybd_event keybdEvent = Keybd_event.Default;
                keybdEvent.KeyPress((int)KeyCode.VK_ESCAPE);
            }
        }

        private void TimerReStart_Tick(object sender, System.EventArgs e)
        {
            m_timerReStart.Stop();
            m_timerReStart.Tick -= new EventHandler(TimerReStart_Tick);
            // No replay once the test has been cancelled.
            if (!m_bBackkeyPress)
            {
                PlayContent("Resource/Aging.mp3");
            }
        }

        private void TimerRepetition_Tick(object sender, System.EventArgs e)
        {
            if (!m_bAutomatic)
                ELT_GlobalClass.b_AllKey = false;
            this.KeyUp -= new KeyEventHandler(PhoneApplicationPage_KeyUp);
            this.button_Ring.Click -= new RoutedEventHandler(button_Cancel_Click);

            if (m_bAutomatic)
            {
                m_timerRepetition.Stop();
                m_timerRepetition.Tick -= new EventHandler(TimerRepetition_Tick);
                m_timerRepetition = null;
            }
            mePlayFile.Stop();
            mePlayFile.MediaEnded -= new RoutedEventHandler(mediaPlayer_MediaEnded);
            mePlayFile.MediaFailed -= new EventHandler<ExceptionRoutedEventArgs>(mediaPlayer_MediaFail);

            // 1 records a run that played for the full timeout.
            ELT_AutoTestClass.ELT_AutoTest_rettype = 1;

            if (NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
            }
            else
            {
                Keybd_event keybdEvent = Keybd_event.Default;
                keybdEvent.KeyPress((int)KeyCode.VK_ESCAPE);
            }
            // Marks the timed finish for OnNavigatedFrom and button_Cancel_Click, which then skip
            // their own handling.
            m_bStopNormal = true;
        }


        private void PlayContent(string input)
        {
            try
            {
                // Set the path to the asset on the phone
                Uri location = new Uri(input, UriKind.Relative);
                // Stopping first makes each replay start the same file from its beginning.
                mePlayFile.Stop();
                mePlayFile.Source = location;

                // Call Play() to play the media.
                mePlayFile.Play();
            }
            catch (UriFormatException e)
            {
                ShowExceptionMessage(e);
            }
            catch (ArgumentNullException e)
            {
                ShowExceptionMessage(e);
            }
            catch (Exception e)
            {
                ShowExceptionMessage(e);
            }
        }
        private void ShowExceptionMessage(Exception input)
        {
            MessageBox.Show("There was a problem: " + input.Message);
        }
    }
}
