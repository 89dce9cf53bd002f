using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.InteropServices;
using System.Windows.Media.Animation;
using System.Threading;
using System.Windows.Threading;
using System.Diagnostics;
using Microsoft.Xna.Framework;

namespace MFG
{
    public partial class App : Application
    {
        /// <summary>
        /// Creates the timer only once. The first reset runs after 1000 ms and then every 20000 ms,
        /// on a thread-pool thread.
        /// </summary>
        void IdleTimeReset()
        {
            if (resetTimer == null)
            {
                resetTimer = new Timer(Win32IdleTimeReset);
                resetTimer.Change(1000, 20000); //after 1000ms, run Win32IdleTimeReset every 20000ms
            }
        }

        void Win32IdleTimeReset(object state)
        {
            // The reset is done only while FactoryMenu.App.bIdleReset is set. Otherwise each tick
            // does nothing.
            if (FactoryMenu.App.bIdleReset)
            {
                FactoryMenu.Keybd_event input = FactoryMenu.Keybd_event.Default;
                input.Win32IdleTimeReset();
            }
        }

        private static MainViewModel viewModel = null;

        /// <summary>
        /// A static ViewModel used by the views to bind against.
        /// </summary>
        /// <returns>The MainViewModel object.</returns>
        public static MainViewModel ViewModel
        {
            get
            {
                // Delay creation of the view model until necessary
                if (viewModel == null)
                    viewModel = new MainViewModel();

                return viewModel;
            }
        }

        /// <summary>
        /// 응용 프로그램의 최상위 수준에서 Root Frame을 제공합니다.
        /// </summary>
        /// <returns>메인 Root Frame</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Static so Deactivated and Closing can dispose it. Setting it to null lets IdleTimeReset
        /// create a fresh one on the next activation.
        /// </summary>
        private static Timer resetTimer = null;

        public App()
        {
            // 처리되지 않은 예외에 대한 글로벌 처리기
            UnhandledException += Application_UnhandledException;

            // 디버그 모드인 경우 시각적 프로파일링 정보 표시
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // 현재 애플리케이션의 프레임 속도 카운터 표시         
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
            }

            // 표준 Silverlight 초기화
            InitializeComponent();

            // 전화 특정 초기화
            InitializePhoneApplication();

            // XNA를 처리되지 않거나 사용하지 않도록 설정되지 않은 필요로 초기화 합니다.
            Microsoft.Phone.InteropServices.Devices.Initialize();

            // 중요: 이 코드가 없으면 대리자가 때때로 실패합니다.
            this.ApplicationLifetimeObjects.Add(new XNAAsyncDispatcher(TimeSpan.FromMilliseconds(50)));
            
        }

        // 응용 프로그램이 시작(예: 처음으로 실행할 때)할 때 실행할 코드입니다.
        // Tombstoned(게시 스텁) 항목에서 응용 프로그램을 활성화하면 이 코드가 실행되지 않습니다.
        // 이 코드는 응용 프로그램이 활성화될 때마다 코드가 아니라 응용 프로그램이 처음 실행할 때만 실행됩니다.
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            IdleTimeReset();
        }

        // 응용 프로그램이 전면에서 활성화되어 있을 때 실행할 코드입니다.
        // 이 코드는 시작될 때 첫 번째 응용 프로그램이 아니라 응용 프로그램이 활성화될 때마다 실행됩니다.
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            // Launching and Activated both call this. The null check keeps it to one timer.
            IdleTimeReset();


            // Dynamic Load
            ObdaNia.UseGPSDll gpsdevice = ObdaNia.UseGPSDll.GetInstance();
            // Opened on every activation and closed in Deactivated, so the device is held only
            // while the app is in front.
            gpsdevice.OpenDevice();
        }

        // 가능할 경우 응용 프로그램이 상태 저장을 수행할 수 있도록 응용 프로그램이 비활성화될 때 실행할 코드입니다.
        // 이 코드는 응용 프로그램이 닫힐 때가 아니라 응용 프로그램이 비활성화될 때 실행됩니다.
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            if (resetTimer != null)
            {
                resetTimer.Dispose();
                resetTimer = null;
            }

            // Dynamic Load
            ObdaNia.UseGPSDll gpsdevice = ObdaNia.UseGPSDll.GetInstance();
            // The fix is stopped before the device is closed.
            gpsdevice.RunStopFix();
            gpsdevice.CloseDevice();
        }

        // 응용 프로그램을 닫는 경우 실행할 코드입니다.
        // 이 코드는 응용 프로그램이 비활성화되는 경우 실행되지 않습니다.
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            if (resetTimer != null)
            {
                resetTimer.Dispose();
                resetTimer = null;
            }
        }

        // 탐색하는 동안 오류가 발생하는 경우 실행할 코드입니다.
        private void RootFrame_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // 탐색이 실패하는 경우 디버거를 실행합니다.
                System.Diagnostics.Debugger.Break();
            }
        }

        // 처리되지 않은 예외가 있는 경우 실행할 코드입니다.
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // 처리되지 않은 예외가 있는 경우 디버거를 실행합니다.
                System.Diagnostics.Debugger.Break();
            }
        }

        #region 전화 응용 프로그램 초기화

        // 이중 초기화를 방지하기 위해 단일 개체에 유지되는 변수입니다.
        private bool phoneApplicationInitialized = false;

        // 초기화를 추가로 요구하는 경우 InitializePhoneApplication 메서드에 코드를 추가하지 마십시오.
        // 이 메서드와 생성자에 코드를 추가해야 합니다.
        private void InitializePhoneApplication()
        {
            // Guards against building a second frame.
            if (phoneApplicationInitialized)
                return;
            // 탐색을 지원하는 Frame(프레임)을 만들고 루트 Visual로 설정합니다.
            RootFrame = new PhoneApplicationFrame();
            // RootVisual is set only after the first navigation completes. The handler then
            // detaches itself.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // 탐색 실패를 처리합니다.
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // 초기화가 진행 중이 아님을 나타냅니다.
            phoneApplicationInitialized = true;
        }

        // 이 코드에 탐색을 지원하도록 페이지 컨트롤이 연결되는 Frame(프레임) 이벤트 처리기가 추가됩니다.
        private void CompleteInitializePhoneApplication(object sender, System.Windows.Navigation.NavigationEventArgs e)
        {
            // 루트 시각 상황을 다시 만들지 않도록 설정합니다. 그룹지을 필요가 없게 됩니다.
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // 이제 이 처리기가 필요하지 않으므로 처리기를 분리합니다.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion

        #region XNAAsyncDispatcher
        /// <summary>
        /// Calls FrameworkDispatcher.Update at a fixed interval while registered as an application
        /// lifetime object. The timer runs between StartService and StopService.
        /// </summary>
        public class XNAAsyncDispatcher : IApplicationService
        {
            private DispatcherTimer frameworkDispatcherTimer;
            public XNAAsyncDispatcher(TimeSpan dispatchInterval)
            {
                this.frameworkDispatcherTimer = new DispatcherTimer();
                this.frameworkDispatcherTimer.Tick += frameworkDispatcherTimer_Tick;
                this.frameworkDispatcherTimer.Interval = dispatchInterval;
            }
            void IApplicationService.StartService(ApplicationServiceContext context)
            {
                this.frameworkDispatcherTimer.Start();
            }
            void IApplicationService.StopService()
            {
                this.frameworkDispatcherTimer.Stop();
            }
            void frameworkDispatcherTimer_Tick(object sender, EventArgs e)
            {
                FrameworkDispatcher.Update();
            }
        }
        #endregion
    }
}
