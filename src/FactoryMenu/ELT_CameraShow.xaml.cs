/*
 * Shows a live camera preview for an ELT camera check and reports the outcome through
 * ELT_AutoTestClass.ELT_AutoTest_rettype. The constructor hooks the exit handlers and starts the
 * preview. In automatic mode it also starts a DispatcherTimer, and that timer's tick ends the page
 * with 0 if a camera was created or -1 if not. Cancelling by button or hardware key ends it with
 * -1. Leaving the page releases the camera and stops the timer, and returning restores both, so
 * ELT_CameraOn and ELT_CameraOff run in pairs. Each exit goes back in the navigation stack, or
 * sends an escape key press when there is no back entry.
 */
#pragma warning disable 1591

namespace FactoryMenu
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using Microsoft.Phone.Controls;

    using Microsoft.Phone;
    using System.Windows.Threading;


    public partial class ELT_CameraShow : PhoneApplicationPage
    {
        Microsoft.Phone.Camera cam;
        Microsoft.Phone.CameraVisualizer viewfinder;
        DispatcherTimer m_CamTimer;
        bool m_bAutomatic;
        bool m_AppPause;

        #region Constructor
        
        public ELT_CameraShow()
        {
            InitializeComponent();

            // Any exception during setup is swallowed and the page still opens with whatever
            // wiring had already been completed.
            try
            {
                this.m_AppPause = false;

                this.Loaded += PhoneApplicationPage_Loaded_Show;
                this.KeyUp += PhoneApplicationPage_KeyUp;
                this.button_CamShow.Click += this.button_Cancel_Click;
                // Keeps focus on the button so the page's KeyUp handler keeps receiving hardware
                // keys.
                this.button_CamShow.LostFocus += (obj, e) => { this.button_CamShow.Focus(); };
                this.ELT_CameraOn();

                this.m_bAutomatic = ELT_AutoTestClass.ELT_AutoTest_mode;

                if (m_bAutomatic)
                {
                    this.m_CamTimer = new DispatcherTimer();
                    // TimeProc stops the timer on its first tick, so the preview lasts
                    // ELT_CameraMode.ELT_ShowTimeSecond seconds, counted again from zero if the
                    // page is left and resumed.
                    this.m_CamTimer.Interval = TimeSpan.FromSeconds(ELT_CameraMode.ELT_ShowTimeSecond);
                    this.m_CamTimer.Tick += TimeProc;
                    this.m_CamTimer.Start();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Delegate

        #region Focus
        private void button_Cancel_LostFocus(object sender, RoutedEventArgs e)
        {
            this.button_CamShow.Focus();
        }

        #endregion

        #region Processer button key (HW button)
        private void PhoneApplicationPage_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.PlatformKeyCode == 0x5B)  //Message box와 같이 사용시.
            {
                button_Cancel_Click(this, new RoutedEventArgs());
            }
        }
        #endregion

        #region Handler Key button( HW & SW button)
        private void button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The timer is stopped and unhooked before teardown so that a pending tick cannot
                // run TimeProc after a cancel.
                if (this.m_bAutomatic && this.m_CamTimer != null)
                {
                    this.m_CamTimer.Stop();
                    this.m_CamTimer.Tick -= TimeProc;
                }

                this.ELT_CameraOff();
                // A cancel always reports -1, whether or not the preview worked.
                ELT_AutoTestClass.ELT_AutoTest_rettype = -1;

                // The handlers are removed so that a repeated key or click during navigation
                // cannot run the exit a second time.
                this.KeyUp -= PhoneApplicationPage_KeyUp;
                this.button_CamShow.Click -= this.button_Cancel_Click;

                if (NavigationService.CanGoBack)
                {
                    NavigationService.GoBack();
                }
                else
                {
                    // With no back entry, an escape key press is injected through Keybd_event
                    // instead.
                    Keybd_event c_Keybd_Event = Keybd_event.Default;
                    c_Keybd_Event.KeyPress((int)KeyCode.VK_ESCAPE);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
        #endregion

        #region Overrides
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Only a return after OnNavigatedFrom restarts anything. On the first arrival the
            // constructor has already turned the camera on, so this flag prevents a second camera
            // and viewfinder.
            if (this.m_AppPause)
            {
                this.m_AppPause = false;

                if(this.m_bAutomatic)
                    this.m_CamTimer.Start();

                this.ELT_CameraOn();
            }
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Leaving marks the page paused and releases the camera so it is not held while
            // something else is in front.
            this.m_AppPause = true;
            if(this.m_bAutomatic)
                this.m_CamTimer.Stop();            
            this.ELT_CameraOff();
        }
        #endregion

        #region time
        private void PhoneApplicationPage_Loaded_Show(object sender, RoutedEventArgs e)
        {
            // The handler unhooks itself, so focus is set only on the first load.
            this.Loaded -= PhoneApplicationPage_Loaded_Show;
            this.button_CamShow.Focus();
        }

        private void TimeProc(object sender, EventArgs e)
        {
            this.m_CamTimer.Stop();
            this.m_CamTimer.Tick -= TimeProc;
            try
            {
                this.KeyUp -= PhoneApplicationPage_KeyUp;
                this.button_CamShow.Click -= this.button_Cancel_Click;

                this.ELT_CameraOff();
                // ELT_CameraOff does not clear cam, so this tests whether the last ELT_CameraOn
                // created the camera; cam is null only when that call threw.
                ELT_AutoTestClass.ELT_AutoTest_rettype = this.cam != null ? 0 : -1;

                if (NavigationService.CanGoBack)
                {
                    NavigationService.GoBack();
                }
                else
                {
                    Keybd_event c_Keybd_Event = Keybd_event.Default;
                    c_Keybd_Event.KeyPress((int)KeyCode.VK_ESCAPE);
                }
            }
            catch (Exception)
            {                
            }
        }

        #endregion

        #region Private Methods
        private void ELT_CameraOn()
        {
            try
            {
                // Each call creates a new visualizer and PhotoCamera and adds the visualizer to
                // LayoutRoot, so two calls without ELT_CameraOff in between would leave two
                // viewfinders.
                this.viewfinder = new Microsoft.Phone.CameraVisualizer();
                this.LayoutRoot.Children.Add(this.viewfinder);
                this.cam = new Microsoft.Phone.PhotoCamera();
                this.viewfinder.SetSource(cam);
            }
            catch (Exception)
            {
                this.cam = null;   // no preview: TimeProc reports it as stopped, not shown
            }
        }

        private void ELT_CameraOff()
        {
            try
            {
                // The steps share one try block; if one throws, the remaining steps are skipped
                // and the error is ignored.
                this.cam.Dispose();
                this.LayoutRoot.Children.Remove(this.viewfinder);
                this.viewfinder = null;
            }
            catch (Exception)
            {
            }
        }
        #endregion

    }
}

#pragma warning restore 1591
