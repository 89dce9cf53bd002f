/*
 * Holds the app-wide state of the factory menu: a shared list-entry animation, a repeating
 * background timer that calls Keybd_event.Default.Win32IdleTimeReset, and one lazily created view
 * model per test or settings screen. Launching and Activated start the timer through
 * IdleTimeReset. Deactivated and Closing dispose it and clear the shared field, so the next start
 * builds a new one. The constructor wires the unhandled-exception handler and creates the root
 * frame, which becomes RootVisual only on its first navigation. The view models are static, so
 * every page that reads a property gets the same instance until the process ends.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Resources;
using System.Threading;
using System.Windows.Media.Animation;
using System.Windows.Media;


namespace FactoryMenu
{
    public partial class App : Application
    {

        #region IdleTimeout nevigate back

        /// <summary>
        /// Shared by all App code; null means no timer is running, and IdleTimeReset relies on that
        /// to avoid starting a second timer.
        /// </summary>
        private static Timer resetTimer = null;
        public static string MainFolderName = "/FactoryMenu";
        /// <summary>
        /// Set to true the first time the Device_Test or ELT_Mode view model is created; this class
        /// never clears it.
        /// </summary>
        public static bool bIdleReset = false;
        /// <summary>
        /// Builds and starts one storyboard that brings a list's realized items in one after
        /// another: each item gets a 60 ms slot in which it turns from 90 degrees about its Y axis
        /// (edge-on) to 0 and fades from opacity 0 to 1. When bEnter is true the items are taken
        /// top to bottom, and when it is false bottom to top. Items must be ItemViewModel
        /// instances, or the foreach cast throws.
        /// </summary>
        public static void AnimatePageLoad(ListBox objListBox, Boolean bEnter)
        {
            Storyboard story = new Storyboard();
            double dMilliNextStart = 0;
            ListBoxItem item = null;
            int iNumberOfChildren = 0;

            // Reverse comes from LINQ over the item collection, so the exit order starts from the
            // last item.
            foreach (ItemViewModel i in bEnter ? objListBox.Items : objListBox.Items.Reverse())
            {
                DoubleAnimationUsingKeyFrames rotationAnimation = new DoubleAnimationUsingKeyFrames();
                item = (ListBoxItem)objListBox.ItemContainerGenerator.ContainerFromItem(i);
                if (item == null)   // not realized (virtualized): nothing to animate
                    continue;

                // Counted once per item and reused by both target loops below.
                iNumberOfChildren = VisualTreeHelper.GetChildrenCount(item);
                // Worked example with three realized items: their keyframe pairs sit at 0 and 60
                // ms, 60 and 120 ms, and 120 and 180 ms, so each item starts as the previous one
                // finishes.
                rotationAnimation.KeyFrames.Add(new EasingDoubleKeyFrame()
                {
                    KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(dMilliNextStart)),
                    Value = 90
                });
                // Control points (0,1) and (1,1) make the spline rise steeply at first and then
                // flatten, so most of the turn happens early in the 60 ms.
                rotationAnimation.KeyFrames.Add(new SplineDoubleKeyFrame()
                {
                    KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(dMilliNextStart + 60)),
                    KeySpline = new KeySpline() { ControlPoint1 = new Point(0.0, 1.0), ControlPoint2 = new Point(1.0, 1.0) },
                    Value = 0
                });
                // Each SetTarget call replaces the previous target, so after this loop the
                // animation points at the item's last visual child.
                for (int j = 0; j < iNumberOfChildren; j++)
                {
                    Storyboard.SetTarget(rotationAnimation, VisualTreeHelper.GetChild(item, j));
                }
                // The path resolves only if the target's Projection is already a PlaneProjection;
                // the storyboard does not create one.
                Storyboard.SetTargetProperty(rotationAnimation, new PropertyPath("(UIElement.Projection).(PlaneProjection.RotationY)"));
                // All animations share one storyboard, so they start together, and the keyframe
                // offsets, not separate Begin calls, create the stagger.
                story.Children.Add(rotationAnimation);

                // The fade uses the same times as the rotation, so both finish together for each
                // item.
                DoubleAnimationUsingKeyFrames fadeAnimation = new DoubleAnimationUsingKeyFrames();
                fadeAnimation.KeyFrames.Add(new EasingDoubleKeyFrame()
                {
                    KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(dMilliNextStart)),
                    Value = 0
                });
                fadeAnimation.KeyFrames.Add(new SplineDoubleKeyFrame()
                {
                    KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(dMilliNextStart + 60)),
                    KeySpline = new KeySpline() { ControlPoint1 = new Point(0.0, 1.0), ControlPoint2 = new Point(1.0, 1.0) },
                    Value = 1
                });
                for (int j = 0; j < iNumberOfChildren; j++)
                {
                    Storyboard.SetTarget(fadeAnimation, VisualTreeHelper.GetChild(item, j));
                }
                Storyboard.SetTargetProperty(fadeAnimation, new PropertyPath("(UIElement.Opacity)"));
                story.Children.Add(fadeAnimation);

                // Only realized items advance the offset, so skipped containers leave no gap in
                // the sequence.
                dMilliNextStart += 60;
            }
            // The total is 60 ms per animated item, 180 ms in the three-item example, which ends
            // on the last item's final keyframe.
            story.Duration = new Duration(TimeSpan.FromMilliseconds(dMilliNextStart));
            // Begin returns at once; this method neither waits for the animation nor reports when
            // it completes.
            story.Begin();
        }

        /// <summary>
        /// Starts the shared timer only when none exists, with the first tick after 1000 ms and
        /// then one every 20000 ms. Both Launching and Activated call this, and the null check
        /// keeps a second call from adding another timer.
        /// </summary>
        private void IdleTimeReset()
        {
            if (resetTimer == null)
            {
                // The callback is registered without a state object, so it receives null.
                resetTimer = new Timer(new TimerCallback(Win32IdleTimeReset));
                resetTimer.Change(1000, 20000);
            }
            }

        /// <summary>
        /// Runs on a thread-pool thread, as System.Threading.Timer callbacks do, so it must not
        /// touch UI elements; it only forwards each tick to the shared Keybd_event instance.
        /// </summary>
        private void Win32IdleTimeReset(object state)
        {
            Keybd_event _KbEvent = Keybd_event.Default;
            _KbEvent.Win32IdleTimeReset();
        }

        #endregion
		
        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions.
            UnhandledException += Application_UnhandledException;

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();
        }

        #region
        /// <summary>
        /// Each view model property below creates its instance on first read and returns that same
        /// object afterwards. No code here resets the backing fields, so a screen's state persists
        /// across page visits for the life of the process.
        /// </summary>
        public static MainPageViewModel _MainPageViewModel
        {
            get
            {
                if (__MainPageViewModel == null)
                {
                    __MainPageViewModel = new MainPageViewModel();
                }
                return __MainPageViewModel;

            }
        }
        private static MainPageViewModel __MainPageViewModel = null;

        /// <summary>
        /// Besides creating the view model, the first read also sets bIdleReset.
        /// </summary>
        public static Device_Test_ViewModel _Device_Test_ViewModel
        {
            get
            {
                if (__Device_Test_ViewModel == null)
                {
                    bIdleReset = true;
                    __Device_Test_ViewModel = new Device_Test_ViewModel();
                }
                return __Device_Test_ViewModel;

            }
        }
        private static Device_Test_ViewModel __Device_Test_ViewModel = null;

        /// <summary>
        /// As with the Device_Test property, the first creation sets bIdleReset.
        /// </summary>
        public static ELT_Mode_ViewModel _ELT_Mode_ViewModel
        {
            get
            {
                if (__ELT_Mode_ViewModel == null)
                {
                    bIdleReset = true;
                    __ELT_Mode_ViewModel = new ELT_Mode_ViewModel();
                }
                return __ELT_Mode_ViewModel;

            }
        }
        private static ELT_Mode_ViewModel __ELT_Mode_ViewModel = null;

        public static Automatic_ELT_Mode_ViewModel _Automatic_ELT_Mode_ViewModel
        {
            get
            {
                if (__Automatic_ELT_Mode_ViewModel == null)
                {
                    __Automatic_ELT_Mode_ViewModel = new Automatic_ELT_Mode_ViewModel();
                }
                return __Automatic_ELT_Mode_ViewModel;

            }
        }
        private static Automatic_ELT_Mode_ViewModel __Automatic_ELT_Mode_ViewModel = null;

        public static Manual_ELT_Mode_ViewModel _Manual_ELT_Mode_ViewModel
        {
            get
            {
                if (__Manual_ELT_Mode_ViewModel == null)
                {
                    __Manual_ELT_Mode_ViewModel = new Manual_ELT_Mode_ViewModel();
                }
                return __Manual_ELT_Mode_ViewModel;

            }
        }
        private static Manual_ELT_Mode_ViewModel __Manual_ELT_Mode_ViewModel = null;

        public static SW_Sanity_Test_ViewModel _SW_Sanity_Test_ViewModel
        {
            get
            {
                if (__SW_Sanity_Test_ViewModel == null)
                {
                    __SW_Sanity_Test_ViewModel = new SW_Sanity_Test_ViewModel();
                }
                return __SW_Sanity_Test_ViewModel;

            }
        }
        private static SW_Sanity_Test_ViewModel __SW_Sanity_Test_ViewModel = null;

        public static Engineer_Menu_ViewModel _Engineer_Menu_ViewModel
        {
            get
            {
                if (__Engineer_Menu_ViewModel == null)
                {
                    __Engineer_Menu_ViewModel = new Engineer_Menu_ViewModel();
                }
                return __Engineer_Menu_ViewModel;

            }
        }
        private static Engineer_Menu_ViewModel __Engineer_Menu_ViewModel = null;

        public static Version_Info_ViewModel _Version_Info_ViewModel
        {
            get
            {
                if (__Version_Info_ViewModel == null)
                {
                    __Version_Info_ViewModel = new Version_Info_ViewModel();
                }
                return __Version_Info_ViewModel;

            }
        }
        private static Version_Info_ViewModel __Version_Info_ViewModel = null;

        public static SW_Version_Info_ViewModel _SW_Version_Info_ViewModel
        {
            get
            {
                if (__SW_Version_Info_ViewModel == null)
                {
                    __SW_Version_Info_ViewModel = new SW_Version_Info_ViewModel();
                }
                return __SW_Version_Info_ViewModel;

            }
        }
        private static SW_Version_Info_ViewModel __SW_Version_Info_ViewModel = null;

        public static Device_Test_Engineer_ViewModel _Device_Test_Engineer_ViewModel
        {
            get
            {
                if (__Device_Test_Engineer_ViewModel == null)
                {
                    __Device_Test_Engineer_ViewModel = new Device_Test_Engineer_ViewModel();
                }
                return __Device_Test_Engineer_ViewModel;

            }
        }
        private static Device_Test_Engineer_ViewModel __Device_Test_Engineer_ViewModel = null;

        public static LCD_Test_ViewModel _LCD_Test_ViewModel
        {
            get
            {
                if (__LCD_Test_ViewModel == null)
                {
                    __LCD_Test_ViewModel = new LCD_Test_ViewModel();
                }
                return __LCD_Test_ViewModel;

            }
        }
        private static LCD_Test_ViewModel __LCD_Test_ViewModel = null;

        public static LED_Test_ViewModel _LED_Test_ViewModel
        {
            get
            {
                if (__LED_Test_ViewModel == null)
                {
                    __LED_Test_ViewModel = new LED_Test_ViewModel();
                }
                return __LED_Test_ViewModel;

            }
        }
        private static LED_Test_ViewModel __LED_Test_ViewModel = null;

        public static Camera_Test_ViewModel _Camera_Test_ViewModel
        {
            get
            {
                if (__Camera_Test_ViewModel == null)
                {
                    __Camera_Test_ViewModel = new Camera_Test_ViewModel();
                }
                return __Camera_Test_ViewModel;

            }
        }
        private static Camera_Test_ViewModel __Camera_Test_ViewModel = null;

        public static Sound_Test_ViewModel _Sound_Test_ViewModel
        {
            get
            {
                if (__Sound_Test_ViewModel == null)
                {
                    __Sound_Test_ViewModel = new Sound_Test_ViewModel();
                }
                return __Sound_Test_ViewModel;

            }
        }
        private static Sound_Test_ViewModel __Sound_Test_ViewModel = null;

        public static Audio_Cal_Tool_ViewModel _Audio_Cal_Tool_ViewModel
        {
            get
            {
                if (__Audio_Cal_Tool_ViewModel == null)
                {
                    __Audio_Cal_Tool_ViewModel = new Audio_Cal_Tool_ViewModel();
                }
                return __Audio_Cal_Tool_ViewModel;

            }
        }
        private static Audio_Cal_Tool_ViewModel __Audio_Cal_Tool_ViewModel = null;


        public static DSP_Loopback_Test_ViewModel _DSP_Loopback_Test_ViewModel
        {
            get
            {
                if (__DSP_Loopback_Test_ViewModel == null)
                {
                    __DSP_Loopback_Test_ViewModel = new DSP_Loopback_Test_ViewModel();
                }
                return __DSP_Loopback_Test_ViewModel;

            }
        }
        private static DSP_Loopback_Test_ViewModel __DSP_Loopback_Test_ViewModel = null;


        public static Sensor_Test_ViewModel _Sensor_Test_ViewModel
        {
            get
            {
                if (__Sensor_Test_ViewModel == null)
                {
                    __Sensor_Test_ViewModel = new Sensor_Test_ViewModel();
                }
                return __Sensor_Test_ViewModel;

            }
        }
        private static Sensor_Test_ViewModel __Sensor_Test_ViewModel = null;

        public static WIFI_Test_ViewModel _WIFI_Test_ViewModel
        {
            get
            {
                if (__WIFI_Test_ViewModel == null)
                {
                    __WIFI_Test_ViewModel = new WIFI_Test_ViewModel();
                }
                return __WIFI_Test_ViewModel;

            }
        }
        private static WIFI_Test_ViewModel __WIFI_Test_ViewModel = null;

        public static Touch_Test_ViewModel _Touch_Test_ViewModel
        {
            get
            {
                if (__Touch_Test_ViewModel == null)
                {
                    __Touch_Test_ViewModel = new Touch_Test_ViewModel();
                }
                return __Touch_Test_ViewModel;

            }
        }
        private static Touch_Test_ViewModel __Touch_Test_ViewModel = null;

        public static Port_Setting_ViewModel _Port_Setting_ViewModel
        {
            get
            {
                if (__Port_Setting_ViewModel == null)
                {
                    __Port_Setting_ViewModel = new Port_Setting_ViewModel();
                }
                return __Port_Setting_ViewModel;

            }
        }
        private static Port_Setting_ViewModel __Port_Setting_ViewModel = null;

        public static USB_Switching_ViewModel _USB_Switching_ViewModel
        {
            get
            {
                if (__USB_Switching_ViewModel == null)
                {
                    __USB_Switching_ViewModel = new USB_Switching_ViewModel();
                }
                return __USB_Switching_ViewModel;

            }
        }
        private static USB_Switching_ViewModel __USB_Switching_ViewModel = null;

        public static Modem_Setting_ViewModel _Modem_Setting_ViewModel
        {
            get
            {
                if (__Modem_Setting_ViewModel == null)
                {
                    __Modem_Setting_ViewModel = new Modem_Setting_ViewModel();
                }
                return __Modem_Setting_ViewModel;

            }
        }
        private static Modem_Setting_ViewModel __Modem_Setting_ViewModel = null;

        public static Band_Setting_ViewModel _Band_Setting_ViewModel
        {
            get
            {
                if (__Band_Setting_ViewModel == null)
                {
                    __Band_Setting_ViewModel = new Band_Setting_ViewModel();
                }
                return __Band_Setting_ViewModel;

            }
        }
        private static Band_Setting_ViewModel __Band_Setting_ViewModel = null;

        public static Call_Test_ViewModel _Call_Test_ViewModel
        {
            get
            {
                if (__Call_Test_ViewModel == null)
                {
                    __Call_Test_ViewModel = new Call_Test_ViewModel();
                }
                return __Call_Test_ViewModel;

            }
        }
        private static Call_Test_ViewModel __Call_Test_ViewModel = null;

        public static Folder_Tester_ViewModel _Folder_Tester_ViewModel
        {
            get
            {
                if (__Folder_Tester_ViewModel == null)
                {
                    __Folder_Tester_ViewModel = new Folder_Tester_ViewModel();
                }
                return __Folder_Tester_ViewModel;

            }
        }
        private static Folder_Tester_ViewModel __Folder_Tester_ViewModel = null;

        public static Manual_Folder_Tester_ViewModel _Manual_Folder_Tester_ViewModel
        {
            get
            {
                if (__Manual_Folder_Tester_ViewModel == null)
                {
                    __Manual_Folder_Tester_ViewModel = new Manual_Folder_Tester_ViewModel();
                }
                return __Manual_Folder_Tester_ViewModel;

            }
        }
        private static Manual_Folder_Tester_ViewModel __Manual_Folder_Tester_ViewModel = null;


        #endregion

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            // A fresh start begins the periodic tick right away.
            IdleTimeReset();
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // Restarts the timer that Deactivated disposed.
            IdleTimeReset();
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            // Disposing stops further ticks, and clearing the field lets IdleTimeReset create a
            // new timer on the next Activated; without the null assignment the guard there would
            // skip it.
            if (resetTimer != null)
            {
                resetTimer.Dispose();
                resetTimer = null;
            }
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            // Same teardown as Deactivated; closing and deactivation are separate events, so both
            // must stop the timer.
            if (resetTimer != null)
            {
                resetTimer.Dispose();
                resetTimer = null;
            }
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Without a debugger attached this handler does nothing.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // Handled is never set, so outside the debugger the runtime's default handling of the
            // exception goes ahead.
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // An unhandled exception has occurred; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            // Guards against a second call creating another frame and doubling the handler
            // subscriptions.
            if (phoneApplicationInitialized)
                return;

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            // CompleteInitializePhoneApplication is the only place RootFrame becomes RootVisual,
            // so the first completed navigation is what makes the app visible.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
    }
}
