/*
 * Runs one step of an automatic test sequence: it shows the current run count, then one second
 * later opens the camera show page, and each time this page loads again it reopens that page until
 * ten showings are done or a cancel is seen. The outcome goes back to the caller through
 * ELT_AutoTestClass.ELT_AutoTest_rettype, -1 for cancel and 3 for completion, followed by a back
 * navigation, or by a synthesized Escape key press when the back stack is empty. Key, click and
 * timer handlers are detached before leaving, so a late event cannot start a second exit.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using System.Threading;
using Microsoft.Xna.Framework.Media;


namespace FactoryMenu
{
    public partial class ELT4_CameraMode : PhoneApplicationPage
    {

        private int m_timesMax = 0;
        private int m_timesCur = 0;
        private string strTimes = "";

        /// <summary>
        /// Counts returns from the camera show page; compared with CAM_REFETITION_MAX to end the
        /// cycle.
        /// </summary>
        private int m_repeatCount = 0;

        private int CAM_REFETITION_MAX = 10;
        private int CAM_SHOW_TIME = 5; //sec

        DispatcherTimer m_timer_CT;

        /// <summary>
        /// True from construction until the first Loaded, so the button gets focus only once.
        /// </summary>
        bool m_bCameraModeInit = false;
        public ELT4_CameraMode()
        {
            InitializeComponent();

            m_bCameraModeInit = true;

            this.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
            this.KeyUp += new KeyEventHandler(PhoneApplicationPage_KeyUp);
            button_CamMode.Click += new RoutedEventHandler(button_Cancel_Click);
            // Keeps focus on the button: any loss of focus is undone at once.
            button_CamMode.LostFocus += (object sender, RoutedEventArgs e) => { button_CamMode.Focus(); };
            
            m_repeatCount = 0;

            m_timesCur = ELT_AutoTestClass.ELT_AutoTest_cur;
            m_timesMax = ELT_AutoTestClass.ELT_AutoTest_max;
            ApplicationTitle.Text = "ELT Automatic Mode";
            PageTitle.Text = "CameraMode";
            // A maximum of -1 marks an endless run: current 3 with max -1 shows "3/Infinite
            // Time(s)", with max 5 it shows "3/5 Time(s)".
            if (m_timesMax != -1)
            {
                strTimes = string.Format("{0}/{1} Time(s)", m_timesCur, m_timesMax);
            }
            else
            {
                strTimes = string.Format("{0}/Infinite Time(s)", m_timesCur);
            }
            textBlockTime.Text = strTimes;


            // Used as a one-shot delay: the first tick stops and detaches the timer before opening
            // the camera page.
            m_timer_CT = new DispatcherTimer();
            m_timer_CT.Interval = TimeSpan.FromMilliseconds(1000);
            m_timer_CT.Tick += new EventHandler(TimerCameraOn);
            m_timer_CT.Start();
        }

        private void button_Cancel_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            button_CamMode.Focus();
        }

        private void PhoneApplicationPage_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {

            if (e.PlatformKeyCode == (int)KeyCode.VK_ESCAPE)
            {
                button_Cancel_Click(this, new RoutedEventArgs());
            }

            return;
        }


        /// <summary>
        /// Shared exit for the button click and the Escape key. Removing a freshly created delegate
        /// works because delegates compare equal by target and method.
        /// </summary>
        private void button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.KeyUp -= new KeyEventHandler(PhoneApplicationPage_KeyUp);  //for Test program
            button_CamMode.Click -= new RoutedEventHandler(button_Cancel_Click);

            if (m_timer_CT != null)
            {
                m_timer_CT.Stop();
                m_timer_CT.Tick -= new EventHandler(TimerCameraOn);
            }

            // -1 tells the caller the run was cancelled; LayoutRoot_Loaded_CAM also treats this
            // value as a stop signal.
            ELT_AutoTestClass.ELT_AutoTest_rettype = -1;
            if (NavigationService.CanGoBack)
            {                
                NavigationService.GoBack();  //for AutoTest Service
            }
            else
            {
                Keybd_event mKeybd = Keybd_event.Default;
                mKeybd.KeyPress((int)KeyCode.VK_ESCAPE);
            }
            return;
        }


        private void TimerCameraOn(object sender, EventArgs e)
        {
            m_timer_CT.Stop();
            m_timer_CT.Tick -= new EventHandler(TimerCameraOn);

            // Hands the display time of 5 seconds to the camera show page through a static field,
            // set before navigating.
            ELT_CameraMode.ELT_ShowTimeSecond = CAM_SHOW_TIME;

            CameraShow();
        }

        private void CameraShow()
        {
            try
            {
                // Hooked before navigating so the handler runs on the next Loaded of LayoutRoot,
                // when this page is shown again; it detaches itself on entry, so each showing
                // leaves one pending handler.
                LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded_CAM);
                NavigationService.Navigate(new Uri(App.MainFolderName + @"/2.ELT Mode/2.Manual Mode/ELT_CameraShow.xaml", UriKind.Relative));
            }
            catch (Exception XX)
            {
                MessageBox.Show(XX.Message);
            }
        }

        private void LayoutRoot_Loaded_CAM(object sender, RoutedEventArgs e)
        {
            LayoutRoot.Loaded -= new RoutedEventHandler(LayoutRoot_Loaded_CAM);
            try
            {
                // -1 here means the run was cancelled, so the loop ends and -1 is passed on
                // unchanged.
                if (ELT_AutoTestClass.ELT_AutoTest_rettype == -1)
                {
                    this.KeyUp -= new KeyEventHandler(PhoneApplicationPage_KeyUp);  //for Test program
                    button_CamMode.Click -= new RoutedEventHandler(button_Cancel_Click);
                    ELT_AutoTestClass.ELT_AutoTest_rettype = -1;
                    if (NavigationService.CanGoBack)
                    {
                        NavigationService.GoBack();  //for AutoTest Service
                    }
                    else
                    {
                        Keybd_event mKeybd = Keybd_event.Default;
                        mKeybd.KeyPress((int)KeyCode.VK_ESCAPE);
                    }
                }
                else
                {
                    // Count trace: the timer gives the first showing at count 0; returns raise it
                    // to 1 through 9 and each reopens the page, giving ten showings; the tenth
                    // return makes it 10 and ends with result 3.
                    m_repeatCount++;
                    if (m_repeatCount < CAM_REFETITION_MAX)
                    {
                        // Blocks the UI thread for two seconds before reopening.
                        Thread.Sleep(2000); //2sec, WAIT for clear memory. After BACK button click, memory INIT seems slow.
                        CameraShow();
                    }
                    else
                    {
                        this.KeyUp -= new KeyEventHandler(PhoneApplicationPage_KeyUp);  //for Test program
                        button_CamMode.Click -= new RoutedEventHandler(button_Cancel_Click);
                        ELT_AutoTestClass.ELT_AutoTest_rettype = 3;
                        if (NavigationService.CanGoBack)
                        {
                            NavigationService.GoBack();  //for AutoTest Service
                        }
                        else
                        {
                            Keybd_event mKeybd = Keybd_event.Default;
                            mKeybd.KeyPress((int)KeyCode.VK_ESCAPE);
                        }
                    }
                }
            }
            catch (Exception XX)
            {
                MessageBox.Show(XX.Message);
            }

        }
        /// <summary>
        /// Handles the page's own Loaded event despite its name, and detaches itself so it runs
        /// once.
        /// </summary>
        private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= new RoutedEventHandler(LayoutRoot_Loaded);

            if (m_bCameraModeInit)
            {
                m_bCameraModeInit = false;
                button_CamMode.Focus();
            }
        }

    }
}
