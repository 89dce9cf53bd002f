/*
 * Runs a timed GPS air test and shows its result. The constructor fetches the GpsApi and UseGPSDll
 * singletons, reads the configured test type and hides the result text, and Loaded leaves the page
 * unless that type is 2. The start button runs WaitEvent on a BackgroundWorker while a one-second
 * System.Threading.Timer counts elapsed seconds. When the worker finishes, ReadAirTestResult
 * unpacks the first seven PRN entries of the returned GPS_POSITION into m_stLogAirTest, and the
 * page shows the average and the raw values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Threading;
using System.ComponentModel;
using System.Windows.Threading;

namespace ObdaNia
{
    public partial class AirTestViewer : PhoneApplicationPage
    {
        /// <summary>
        /// Result record filled by ReadAirTestResult, whose ID rises by one per completed run.
        /// </summary>
        private struct S_LOG_FORMAT_AIR_TEST
        {
            public uint ID;
            public byte error_code;
            public ushort theta;
            public ushort phi;
            public byte Success_num;
            public byte Completed_num;
            public ulong Avg_Cno;
            public ulong Dev_Cno;
            public ulong Avg_Speed;
        }

        public const int GPS_CONFIG_CUSTOM = 256;
        public const int GPS_GALRALIO_CONFIG_CUSTOM = 3256;






        public GPS_POSITION m_stSvInfo = new GPS_POSITION();
        public GPS_POSITION2 m_stSvInfo2 = new GPS_POSITION2();


        public GpsApi m_GpsApi;
        public UseGPSDll m_UseGpsDll;

        /// <summary>
        /// Replaced by a new worker in the constructor, where its handlers are attached.
        /// </summary>
        BackgroundWorker worker = new BackgroundWorker();
        private S_LOG_FORMAT_AIR_TEST m_stLogAirTest;

        private int nGpsTestType;

        public int GPS_GALRALIO_CONFIG_TEST_TYPE = 3346;

        public int GPS_GALRALIO_CONFIG_AIRTEST = 3347;

        public AirTestViewer()
        {
            InitializeComponent();
            m_GpsApi = GpsApi.GetInstance();
            m_UseGpsDll = UseGPSDll.GetInstance();

            // Compared with 2 in PhoneApplicationPage_Loaded to decide whether the page stays
            // open.
            nGpsTestType = m_UseGpsDll.GetParam(GPS_GALRALIO_CONFIG_TEST_TYPE);

            int test_type;
            int search_type;
            int try_number;
            int errorcode;

            m_UseGpsDll.GetParamAir(GPS_GALRALIO_CONFIG_AIRTEST,
                out test_type, out search_type, out try_number, out errorcode);

            textBlock6.Text = "SMS test mode. \nSMS TEST begin is \nstart button click.";


            textBlock1.Visibility = System.Windows.Visibility.Collapsed;
            textBlock2.Visibility = System.Windows.Visibility.Collapsed;
            textBlock3.Visibility = System.Windows.Visibility.Collapsed;
            textBlock4.Visibility = System.Windows.Visibility.Collapsed;
            textBlock5.Visibility = System.Windows.Visibility.Collapsed;

            worker = new BackgroundWorker();
            worker.DoWork +=
                new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(
                Worker_RunWorkerCompleted);
            worker.WorkerSupportsCancellation = true;
            // nCount is zeroed only here, so a second run on the same page continues the seconds
            // count.
            nCount = 0;
        }

        void Worker_RunWorkerCompleted(
       object sender,
       RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted is raised on the thread that started the worker, here the UI
            // thread, so the text blocks are set directly.
            ReadAirTestResult();

            textBlock1.Visibility = System.Windows.Visibility.Visible;
            textBlock2.Visibility = System.Windows.Visibility.Visible;
            textBlock5.Visibility = System.Windows.Visibility.Visible;
            // Avg_Cno is shown divided by ten, so a stored 300 appears as "30".
            textBlock2.Text = Convert.ToString(Convert.ToDouble(m_stLogAirTest.Avg_Cno) / 10);
            textBlock5.Text = text5;
            timer.Dispose();
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            int FixNumType = 1; // Fix
            int nTotalFixed;
            int sec;

	        // Runs on the worker thread and fills m_stSvInfo and m_stSvInfo2, which the completion
	        // handler reads only after this call returns.
	        m_UseGpsDll.WaitEvent(FixNumType, m_UseGpsDll.ColdStartStatus, m_UseGpsDll.FixModeStatus, m_UseGpsDll.QOSAccuracyStatus, m_UseGpsDll.HintValue, out nTotalFixed, out sec, out m_stSvInfo, out m_stSvInfo2);
        }



        int nCount;
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            m_UseGpsDll.RunStopFix();
            button2.IsEnabled = true;


            // CancelAsync only signals the worker, and the completion handler still runs once
            // WaitEvent returns.
            worker.CancelAsync();
            if (timer != null)
            {
                timer.Dispose();
            }
        }

        System.Threading.Timer timer;
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            button2.IsEnabled = false;
            textBlock3.Visibility = System.Windows.Visibility.Visible;
            textBlock4.Visibility = System.Windows.Visibility.Visible;

            worker.RunWorkerAsync();
            // The first tick comes after one second and then one every second, on a thread-pool
            // thread.
            timer = new System.Threading.Timer(totaltimer, null, 1000, 1000);
        }

        string text5;
        private void totaltimer(object o)
        {
            // The timer thread cannot touch controls, so the text update is queued to the UI
            // thread. It reads nCount when it runs, which may be after the increment below.
            Dispatcher.BeginInvoke(() =>
            {
                textBlock4.Text = Convert.ToString(nCount) + "(sec)";
            }
            );

            nCount++;
        }

        private void ReadAirTestResult()
        {
            m_stLogAirTest.ID = m_stLogAirTest.ID + 1;
            // Entries 0 to 2 are cast to byte, keeping only their low 8 bits.
            m_stLogAirTest.error_code = (byte)m_stSvInfo.rgdwSatellitesInViewPRNs[0];
            m_stLogAirTest.Success_num = (byte)m_stSvInfo.rgdwSatellitesInViewPRNs[1];
            m_stLogAirTest.Completed_num = (byte)m_stSvInfo.rgdwSatellitesInViewPRNs[2];
            // Entries 3 to 6 are joined most significant first, each taken as one byte. For
            // example, 0, 0, 1 and 44 give 256 + 44 = 300.
            m_stLogAirTest.Avg_Cno = m_stSvInfo.rgdwSatellitesInViewPRNs[3] << 24 | m_stSvInfo.rgdwSatellitesInViewPRNs[4] << 16 | m_stSvInfo.rgdwSatellitesInViewPRNs[5] << 8 | m_stSvInfo.rgdwSatellitesInViewPRNs[6];
            // Lists the seven raw entries, each cut to a byte, beside the decoded average.
            text5 = string.Format("{0}, {1}, {2}, {3}, {4}, {5}, {6}", (Byte)m_stSvInfo.rgdwSatellitesInViewPRNs[0], (Byte)m_stSvInfo.rgdwSatellitesInViewPRNs[1], (Byte)m_stSvInfo.rgdwSatellitesInViewPRNs[2], (Byte)m_stSvInfo.rgdwSatellitesInViewPRNs[3], (Byte)m_stSvInfo.rgdwSatellitesInViewPRNs[4], (Byte)m_stSvInfo.rgdwSatellitesInViewPRNs[5], (Byte)m_stSvInfo.rgdwSatellitesInViewPRNs[6]);
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (nGpsTestType != 2)
            {
                MessageBox.Show("This viewer is air test mode only.");
                // Leaves before a test can start when the configured type is not 2.
                this.NavigationService.GoBack();
                return;
            }
        }
    }
}
