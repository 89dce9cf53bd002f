/*
 * Drives the vibrator test: on arrival it reads the pageName query, starts vibrating at once and
 * toggles the motor with one timer, 2 seconds on and 1 second off. Any pageName other than "Manual
 * Mode" selects automatic mode, where a second timer ends the test after VIBRATOR_TIMEOUT minutes
 * and reports rettype 2. The button or the 0x5B key ends it early with -1. Both exits stop the
 * timers and the motor, detach the key and click handlers and go back, or send an Escape key press
 * when there is nowhere to go back to.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Devices;
using System.Windows.Threading;

namespace FactoryMenu
{
    public partial class ELT3_Vibrator : PhoneApplicationPage
    {
        const string strAuto = "Auto";
        const string strManual = "Manual";

        int m_timesMax = 0;
        int m_timesCur = 0;

        DispatcherTimer m_timerLoop = new DispatcherTimer();
        DispatcherTimer m_timerRepetition = new DispatcherTimer();

        /// <summary>
        /// Minutes, since do_vibrator passes it in the minutes slot of the TimeSpan constructor: 15
        /// gives a 15-minute automatic run.
        /// </summary>
        const int VIBRATOR_TIMEOUT = 15; // Vibrator Timout change
        
        /// <summary>
        /// Mirrors the last state passed to SetVibratorState; TimerLoop_Tick reads it to pick the
        /// next phase.
        /// </summary>
        bool Vib_Status = false;
        /// <summary>
        /// Set only after TimerRepetition_Tick has stopped and nulled both timers, so
        /// OnNavigatedFrom skips touching them.
        /// </summary>
        bool m_bStopNormal;
        /// <summary>
        /// Defaults to false, so the page counts as manual if OnNavigatedTo returns early on a
        /// missing query string.
        /// </summary>
        bool m_bAutomatic;
        VibrateController vibctr = Microsoft.Devices.VibrateController.Default;


        /// <summary>
        /// The Vib button acts as the cancel control, and refocusing it whenever it loses focus
        /// keeps key events reaching this page.
        /// </summary>
        public ELT3_Vibrator()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(PhoneApplicationPage_Loaded);
            this.KeyUp += new System.Windows.Input.KeyEventHandler(PhoneApplicationPage_KeyUp);
            this.button_Vib.Click += new RoutedEventHandler(button_Cancel_Click);
            this.button_Vib.LostFocus += (b, d) => // KeyPad, Key Event 강제 Focus
                {
                    this.button_Vib.Focus();
                };
        }

        private void button_Cancel_LostFocus(object sender, RoutedEventArgs e)
        {
            button_Vib.Focus(); // KeyPad, Key Event 강제 Focus
        }

        private void PhoneApplicationPage_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {         
            switch (e.PlatformKeyCode)
            {
                case 0x5B: // WinKey Event
                    button_Cancel_Click(this, new RoutedEventArgs());
                    break;
                default:
                    break;
            }
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(PhoneApplicationPage_Loaded);

            button_Vib.Focus(); // KeyPad, Key Event 강제 Focus
            if (m_bAutomatic == false)
            {
                ELT_GlobalClass.b_AllKey = true;
            }
        }

        /// <summary>
        /// Detaches the handlers before navigating, reports -1 and stops whichever timers exist;
        /// the repetition timer runs only in automatic mode.
        /// </summary>
        private void button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (m_bAutomatic == false)
            {
                ELT_GlobalClass.b_AllKey = false;
            }

            this.KeyUp -= PhoneApplicationPage_KeyUp;
            this.button_Vib.Click -= this.button_Cancel_Click;

            ELT_AutoTestClass.ELT_AutoTest_rettype = -1;

            SetVibratorState(false);

            if (m_bAutomatic && m_timerRepetition != null)
            {
                m_timerRepetition.Stop();
                m_timerRepetition.Tick -= this.TimerRepetition_Tick;
            }

            if (m_timerLoop != null)
            {
                m_timerLoop.Stop();
                m_timerLoop.Tick -= this.TimerLoop_Tick;
            }

            if (base.NavigationService.CanGoBack == true)
                base.NavigationService.GoBack();
            else
            {
                Keybd_event input = Keybd_event.Default;
                input.KeyPress((int)KeyCode.VK_ESCAPE);
            }
        }

        /// <summary>
        /// A missing pageName shows an error and returns before do_vibrator, so neither the motor
        /// nor the timers start. The counter reads cur/max, such as "3/10 Time(s)", or Infinite
        /// when max is -1.
        /// </summary>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            m_bStopNormal = false;
            Vib_Status = false;


            String queryStr;
            if (NavigationContext.QueryString.ContainsKey("pageName"))
            {
                queryStr = NavigationContext.QueryString["pageName"];
            }
            else
            {
                queryStr = "false";
                MessageBox.Show("ELT_Vibrator QueryString Error");
                return;
            }

            if (queryStr.CompareTo("Manual Mode") == 0)
            {
                m_bAutomatic = false;
            }
            else
            {
                m_bAutomatic = true;
            }

            if (true == m_bAutomatic)
            {
                m_timesCur = ELT_AutoTestClass.ELT_AutoTest_cur;
                m_timesMax = ELT_AutoTestClass.ELT_AutoTest_max;

                ApplicationTitle.Text = "ELT Automatic Mode";

                string strTimes;
                if (m_timesMax != -1)
                    strTimes = string.Format("{0}/{1} Time(s)", m_timesCur, m_timesMax);
                else
                    strTimes = string.Format("{0}/Infinite Time(s)", m_timesCur);

                textBlockTime.Text = strTimes;
            }
            else
            {
                ApplicationTitle.Text = "ELT Manual Mode";
                textBlockTime.Text = "Manual Test";
            }

            PageTitle.Text = "Vibrator";

            this.vibctr = Microsoft.Devices.VibrateController.Default;
            do_vibrator();
        }

        /// <summary>
        /// Always turns the motor off; the timers are stopped here only if the timeout path has not
        /// already stopped and nulled them.
        /// </summary>
        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            SetVibratorState(false); // Vibrator Off

            if (false == m_bStopNormal)
            {
                if (m_bAutomatic)
                {
                    m_timerRepetition.Tick -= TimerRepetition_Tick;
                    m_timerRepetition.Stop();
                }

                m_timerLoop.Tick -= TimerLoop_Tick;
                m_timerLoop.Stop();
            }
        }

        /// <summary>
        /// Creates fresh timers on each arrival, replacing the field-initialized ones. Since the
        /// motor starts at once and the first interval is 2 s, the pattern runs on 0–2 s, off 2–3
        /// s, on 3–5 s, and so on.
        /// </summary>
        private void do_vibrator()
        {
            if (true == m_bAutomatic)
            {
                m_timerRepetition = new DispatcherTimer();
                m_timerRepetition.Interval = new TimeSpan(0, 0, VIBRATOR_TIMEOUT, 0, 0); // Vibrator Timout change
                m_timerRepetition.Tick += TimerRepetition_Tick;
                m_timerRepetition.Start();
            }

            SetVibratorState(true); // Vibrator On

            m_timerLoop = new DispatcherTimer();
            m_timerLoop.Interval = new TimeSpan(0, 0, 0, 2, 0); // 2 secound
            m_timerLoop.Tick += TimerLoop_Tick;
            m_timerLoop.Start();
        }

        /// <summary>
        /// Each tick flips the motor and sets the new phase's length: 1 second off after an on
        /// phase, 2 seconds on after an off phase.
        /// </summary>
        void TimerLoop_Tick(object sender, EventArgs e)
        {
            if (Vib_Status == true) // Vibrator On -> Off 1초
            {
                SetVibratorState(false); // Vibrator Off
                m_timerLoop.Interval = TimeSpan.FromSeconds(1);
            }
            else // Vibrator Off -> On 2초
            {
                SetVibratorState(true); // Vibrator On
                m_timerLoop.Interval = TimeSpan.FromSeconds(2);
            }
        }

        /// <summary>
        /// Automatic-mode end: it nulls both timers and sets m_bStopNormal so OnNavigatedFrom
        /// leaves them alone, then reports 2 and leaves the page as the cancel path does.
        /// </summary>
        void TimerRepetition_Tick(object sender, EventArgs e)
        {
            m_timerLoop.Stop();
            m_timerLoop.Tick -= TimerLoop_Tick;

            m_timerRepetition.Stop();
            m_timerRepetition.Tick -= TimerRepetition_Tick;

            m_timerLoop = null;
            m_timerRepetition = null;

            SetVibratorState(false); // Vibrator Off
            m_bStopNormal = true;

            ELT_AutoTestClass.ELT_AutoTest_rettype = 2; // Test End

            if (m_bAutomatic == false)
            {
                ELT_GlobalClass.b_AllKey = false;
            }

            this.KeyUp -= PhoneApplicationPage_KeyUp;
            this.button_Vib.Click -= this.button_Cancel_Click;

            if (base.NavigationService.CanGoBack == true)
                base.NavigationService.GoBack();
            else
            {
                Keybd_event input = Keybd_event.Default;
                input.KeyPress((int)KeyCode.VK_ESCAPE);
            }
        }

        /// <summary>
        /// Each On call starts a 2-second vibration, matching the 2-second on phase set in
        /// TimerLoop_Tick.
        /// </summary>
        private void SetVibratorState(bool bState)
        {
            Vib_Status = bState;
            if (Vib_Status)
            {
                vibctr.Start(TimeSpan.FromSeconds(2));
                textBlock1.Text = "On";
            }
            else
            {
                vibctr.Stop();;
                textBlock1.Text = "Off";
            }
        }
        
    }
}
