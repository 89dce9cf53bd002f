using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Devices;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Resources;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework;
using System.Windows.Threading;
using System.Threading;
using System.Windows.Navigation;

namespace FactoryMenu
{
    public partial class LCDRCV : PhoneApplicationPage
    {
        LCDDisplay lcd_display = new LCDDisplay();

        DispatcherTimer DisAutoTimer = new DispatcherTimer();

        private uint gVolume;
        private SoundComm cSoundComm;

        static bool externalEvent = false;
        SoundEffect soundeffect;
        SoundEffectInstance instance;

        /// <summary>
        /// Starts at 0 and rises by one on every tick whatever its value. Tick 1 (after 2 s) shows
        /// gray, tick 2 (after 4 s) calls Exit, and later values fall to default.
        /// </summary>
        int m_eventState;
        enum STATE
        {
            LG_GRAY,
            LG_RGB_TESTEND
        }

        private void OnTimedEvent(object source, EventArgs e)
        {
            printAutoRGB();
        }

        private void printAutoRGB()
        {
            switch (m_eventState)
            {
                case (int)STATE.LG_GRAY:
                    lcd_display.displayGray(top_left_grid, top_right_grid, bottom_left_grid, bottom_right_grid, center_grid);
                    break;
                case (int)STATE.LG_RGB_TESTEND:
                    Exit();
                    break;
                default:
                    break;
            }
            m_eventState = m_eventState + 1;
        }


        public LCDRCV()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {

            DisAutoTimer.Tick += new EventHandler(OnTimedEvent);
            DisAutoTimer.Interval = TimeSpan.FromMilliseconds(2000);
            DisAutoTimer.Start();

            cSoundComm = SoundComm.Default;
            // The current volume is read before the maximum is forced, so that exitFunc can
            // restore it.
            cSoundComm.GetVolume(ref gVolume);
            cSoundComm.SetVolume((uint)S_Volume.S_MAX);
            // The stream is needed only while FromStream reads it, and the using closes it
            // straight after.
            using (System.IO.Stream wav = TitleContainer.OpenStream("Resource\\test.wav"))
                soundeffect = SoundEffect.FromStream(wav);
            instance = soundeffect.CreateInstance();
            instance.IsLooped = true;
            SoundPlay((int)SOUNDDEVICE.DEVICE_HANDSET);
            lcd_display.displayRGB(top_left_grid, top_right_grid, bottom_left_grid, bottom_right_grid);
        }

        private void exitFunc()
        {
            // The IsDisposed checks let exitFunc run more than once, for example from the back key
            // and from OnNavigatingFrom, without disposing twice.
            if (!instance.IsDisposed)
            {
                instance.Dispose();
            }
            if (!soundeffect.IsDisposed)
            {
                soundeffect.Dispose();
            }
            DisAutoTimer.Stop();

            // A new delegate for the same method and target compares equal, so this removes the
            // handler added on load. Without it, a resumed page would attach a second handler and
            // step twice per tick.
            DisAutoTimer.Tick -= new EventHandler(OnTimedEvent);
            cSoundComm.SetVolume(gVolume);
        }

        public void Exit()
        {
            // exitFunc runs before GoBack, and any exception from either is swallowed.
            try
            {
                exitFunc();
                NavigationService.GoBack();
            }
            catch (Exception)
            {
            }
        }

        private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
        {
            exitFunc();
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
            if (e.Uri.ToString().Contains("app://external/"))
            {
                exitFunc();

                externalEvent = true;
            }

        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);

        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // On return from an external app, the state machine restarts from gray and the sound
            // and timer are set up again.
            if (externalEvent)
            {
                externalEvent = false;
                m_eventState = 0;
                Thread.Sleep(1000);

                DisAutoTimer.Tick += new EventHandler(OnTimedEvent);
                DisAutoTimer.Interval = TimeSpan.FromMilliseconds(2000);
                DisAutoTimer.Start();

                // exitFunc has already restored the volume, so the value saved here is the
                // restored one, not the maximum.
                cSoundComm.GetVolume(ref gVolume);
                cSoundComm.SetVolume((uint)S_Volume.S_MAX);
                using (System.IO.Stream wav = TitleContainer.OpenStream("Resource\\test.wav"))
                    soundeffect = SoundEffect.FromStream(wav);
                instance = soundeffect.CreateInstance();
                instance.IsLooped = true;
                SoundPlay((int)SOUNDDEVICE.DEVICE_HANDSET);
                center_grid.Background = new SolidColorBrush(Colors.Transparent);
                lcd_display.displayRGB(top_left_grid, top_right_grid, bottom_left_grid, bottom_right_grid);

            }
        }

        private void SoundPlay(int nDevice)
        {
            int m_HeadsetState = 0;
            cSoundComm.GetHeadsetState(ref m_HeadsetState);

            // The device is switched only when the headset state is HEADSET_LEG_OUT. A failed
            // switch shows an error and plays nothing, while any other headset state plays without
            // switching.
            if (m_HeadsetState == (int)HEADSET_STATE.HEADSET_LEG_OUT && !cSoundComm.SetSoundDevice(nDevice))
            {
                MessageBox.Show("SoundDevice failed", "Error", MessageBoxButton.OK);
                return;
            }

            // Stop, a 100 ms wait, then Play restarts the looped sound from its start.
            instance.Stop();
            Thread.Sleep(100);
            instance.Play();
        }

    }
}
