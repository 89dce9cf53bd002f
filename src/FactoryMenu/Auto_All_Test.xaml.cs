/*
 * Runs the factory device tests one after another. It opens the page for each checked item in the
 * order of the EventCount values. When that page navigates back, the reloaded layout resumes at
 * the next item. LayoutRoot.IsHitTestVisible doubles as the run flag: false while a run is
 * underway, true when idle or finished. Exit writes the overall pass bit when no failures were
 * counted, then returns to the previous page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using ObdaNia;


namespace FactoryMenu
{
    /// <summary>
    /// Per-item state: InitItems marks every item checked and not passed, and only IsChecked is
    /// read when picking the next test.
    /// </summary>
    public class cDeviceTest
    {
        public bool IsChecked;
        public bool IsPassed;
    }

    public partial class Auto_All_Test : PhoneApplicationPage
    {
        #region Variables
        /// <summary>
        /// The order of these values is the order the tests run in; ITEM_MAX (9) sizes cbTestBox
        /// and marks the end of the sequence.
        /// </summary>
        public enum EventCount
        {
            Key,
            Sound,
            Vibrator,
            GPS,
            Touch,
            Camera,
            Video,
            Accelerometer,
            LoopBack,
            ITEM_MAX
        }
        public enum FolderKey
        {
            Window = 0x5B,
            Back = 0x1B,
            Search = 0x7C,
            Camera_Half = 0x83,
            Camera_Full = 0x82,
            Volume_UP = 0x75,
            Volume_DOWN = 0x76,
        }

        /// <summary>
        /// Bit flags, each a distinct power of two, passed to SetNVItem; TestTry is written when a
        /// run starts and TestAllResult only in Exit.
        /// </summary>
        public enum NVItemResult
        {
            TestTry = 0x01,
            TestAllResult = 0x02,
            Key = 0x04,
            Sound = 0x08,
            Vibrator = 0x10,
            GPS = 0x20,
            Touch = 0x40,
            Camera = 0x80,
            Video = 0x100,
            Accelerometer = 0x200,
            LoopBack = 0x400,
        }

        public enum ResultName
        {
            NotTested = 0,
            Pass = 1,
            Fail = 0,
        }

        public ObdaNia.AirTestBackground m_AirTestBackground;

        private static bool bLockIsAutoAllTest = false;
        private static bool bLockTestStop = false;
        
        GALRALIO_FM_QTestResult cTestResult = GALRALIO_FM_QTestResult.Default;

        private int nLockEventCount = 0;
        private cDeviceTest[] cbTestBox = new cDeviceTest[(int)EventCount.ITEM_MAX];

        private bool bItemChecked; //해당 이벤트가 체크 되었는지 여부
        public static uint nSetNVItemResult = 0;

        /// <summary>
        /// Static so the flag outlives this page instance; it is true from construction until Exit
        /// clears it.
        /// </summary>
        public static bool bIsAutoAllTest
        {
            get { return bLockIsAutoAllTest; }
            set
            {
                bLockIsAutoAllTest = value;
            }
        }

        /// <summary>
        /// Read on each return to this page: when true, LayoutRoot_Loaded calls Exit instead of
        /// moving on; this class only ever sets it false.
        /// </summary>
        public static bool bTestStop
        {
            get { return bLockTestStop; }
            set
            {
                bLockTestStop = value;
            }
        }

        /// <summary>
        /// Index into cbTestBox of the current test, read and written under lock(this).
        /// </summary>
        public int nEventCount
        {
            get { lock (this) { return nLockEventCount; } }
            set
            {
                lock (this)
                {
                    nLockEventCount = value;
                }
            }
        }

        /// <summary>
        /// Reset when a run starts and read only in Exit, where zero means the run passed overall.
        /// </summary>
        public static int nFailCount = 0;

        #endregion

        #region Initialization Methods
        /// <summary>
        /// Marks an auto run active, starts the shared background air test unless its worker is
        /// busy, and waits for layout load to begin the first run.
        /// </summary>
        public Auto_All_Test()
        {
            InitializeComponent();
            InitItems();

            bIsAutoAllTest = true;
            bTestStop = false;
            m_AirTestBackground = ObdaNia.AirTestBackground.GetInstance();
            if(m_AirTestBackground.worker.IsBusy == false)
                m_AirTestBackground.AirTestStart();

            this.LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
        }

        public void InitItems()
        {
            nEventCount = 0;
            int nCount = 0;
            int nIndex = 0;

            while (nCount < (int)EventCount.ITEM_MAX)
            {
                cbTestBox[nCount] = new cDeviceTest(); //Created New Instance
                cbTestBox[nCount].IsChecked = true; //Default param
                cbTestBox[nCount].IsPassed = false; //Default param

                nCount++;
                nIndex++;
            }

            cTestResult.InitNVItem();
        }
        #endregion

        #region Auto All Test Mothods
        /// <summary>
        /// Scans forward from nEventCount to the first checked item. If none is checked, it
        /// restores input and resets the index, so no page opens. With the defaults, item 0 (Key)
        /// is checked and its page opens. Disabling hit testing here is what later tells
        /// LayoutRoot_Loaded a run is underway.
        /// </summary>
        private void BTN_GALRALIO_FM_DV_Start_Click()
        {
            nFailCount = 0;
            nSetNVItemResult = 0;
            LayoutRoot.IsHitTestVisible = false;
            cTestResult.SetNVItem((uint)NVItemResult.TestTry);

            bool bEndCheck = false;

            bItemChecked = false;

            while (!bItemChecked && !bEndCheck)
            {
                if (cbTestBox[nEventCount].IsChecked)
                {
                    bItemChecked = true;
                }
                else
                {
                    nEventCount++;

                    if (nEventCount == (int)EventCount.ITEM_MAX)
                    {
                        bEndCheck = true;
                        LayoutRoot.IsHitTestVisible = true;
                        nEventCount = 0;
                    }
                }
            }

            if (bItemChecked == true)
                CheckEventStart();
        }


        /// <summary>
        /// Opens the current item's page and re-subscribes LayoutRoot_Loaded so the sequence
        /// continues on return; Camera and Video share one page, told apart by cameraMode.
        /// </summary>
        private void CheckEventStart()
        {
            switch ((EventCount)nEventCount)
            {
                case EventCount.Key:
                    NavigationService.Navigate(new Uri(App.MainFolderName + @"/1.Device Test/Key Press Test/KeyPage_QTest.xaml", UriKind.Relative));
                    this.LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
                    break;

                case EventCount.Sound:
                    NavigationService.Navigate(new Uri(App.MainFolderName + @"/1.Device Test/Sound Test/MP3Test.xaml", UriKind.Relative));
                    this.LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
                    break;

                case EventCount.Vibrator:
                    NavigationService.Navigate(new Uri(App.MainFolderName + @"/1.Device Test/Vibrator Test/MotorTest.xaml", UriKind.Relative));
                    this.LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
                    break;

                case EventCount.Camera:
                    NavigationService.Navigate(new Uri(App.MainFolderName + @"/1.Device Test/Camera Test/CameraQtest.xaml?cameraMode=photo", UriKind.Relative));
                    this.LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
                    break;

                case EventCount.Video:
                    NavigationService.Navigate(new Uri(App.MainFolderName + @"/1.Device Test/Camera Test/CameraQtest.xaml?cameraMode=video", UriKind.Relative));
                    this.LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
                    break;
            
                case EventCount.Accelerometer:
                    NavigationService.Navigate(new Uri(App.MainFolderName + @"/1.Device Test/Accelerometer Test/AccelerometerTest.xaml", UriKind.Relative));
                    this.LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
                    break;

                case EventCount.Touch:
                    NavigationService.Navigate(new Uri(App.MainFolderName + @"/1.Device Test/Touch Test/SingleTouchTest.xaml", UriKind.Relative));
                    this.LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
                    break;

                case EventCount.GPS:
                    NavigationService.Navigate(new Uri(App.MainFolderName + @"/1.Device Test/GPS Test/GPSTest.xaml", UriKind.Relative));                  
                    this.LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
                    break;

                case EventCount.LoopBack:
                    NavigationService.Navigate(new Uri(App.MainFolderName + @"/1.Device Test/Loopback Test/DeviceTest_DSP.xaml", UriKind.Relative));
                    this.LayoutRoot.Loaded += new RoutedEventHandler(LayoutRoot_Loaded);
                    break;
            }
        }

        /// <summary>
        /// Setting bItemChecked stops DeviceTestLoop when it is the caller, and resetting
        /// nEventCount to 0 keeps that loop's next array read in range.
        /// </summary>
        private void Exit()
        {
            bItemChecked = true;
            LayoutRoot.IsHitTestVisible = true;
            nEventCount = 0;

            if (nFailCount == 0)
            {
                cTestResult.SetNVItem((uint)NVItemResult.TestAllResult);
            }

            bIsAutoAllTest = false;
            base.NavigationService.GoBack();
        }

        /// <summary>
        /// Example: after LoopBack (8) the index becomes 9, and Exit resets it to 0 and navigates
        /// back. Item 0's check then ends the loop, and CheckEventStart is skipped because Exit
        /// re-enabled input.
        /// </summary>
        private void DeviceTestLoop()
        {
            bItemChecked = false;

            //GPS가 체크 안될때, 화면 멈추는 현상 개선
            do
            {
                nEventCount++;

                if (nEventCount == (int)EventCount.ITEM_MAX)
                {
                    Exit();
                }

                if (cbTestBox[nEventCount].IsChecked)
                {
                    bItemChecked = true;
                }

            } while (!bItemChecked);
            
            if (bItemChecked == true && LayoutRoot.IsHitTestVisible == false)
                CheckEventStart();
        }
        
        /// <summary>
        /// The handler is removed first because CheckEventStart adds a fresh one per test; the
        /// removal matches since delegate equality compares target and method.
        /// </summary>
        private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
            this.LayoutRoot.Loaded -= new RoutedEventHandler(LayoutRoot_Loaded);
            
            if(LayoutRoot.IsHitTestVisible == true)
                BTN_GALRALIO_FM_DV_Start_Click();
            else
                if(bTestStop == false)
                    DeviceTestLoop();
                else
                    Exit();
        }        
        #endregion
    }
}
