/*
 * Runs the GPS air test on a BackgroundWorker through the one UseGPSDll, when the device's test
 * type parameter reads 2. The worker asks WaitEvent for one fix using the cold start, fix mode,
 * accuracy and hint values saved in settings, and stores the two position results in the public
 * fields.
 */
using System;
using System.ComponentModel;

namespace ObdaNia
{
    /// <summary>
    /// The air test run in the background (while the auto all test goes on), when the GPS test type is the air test.
    /// </summary>
    public class AirTestBackground
    {
        private static AirTestBackground _instance;

        public BackgroundWorker worker = new BackgroundWorker();

        public GPS_POSITION m_stSvInfo = new GPS_POSITION();
        public GPS_POSITION2 m_stSvInfo2 = new GPS_POSITION2();

        public UseGPSDll m_UseGpsDll;

        public int GPS_GALRALIO_CONFIG_TEST_TYPE = 3346;

        public static AirTestBackground GetInstance()
        {
            if (_instance == null)
                _instance = new AirTestBackground();

            return _instance;
        }

        private AirTestBackground()
        {
            m_UseGpsDll = UseGPSDll.GetInstance();

            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.WorkerSupportsCancellation = true;
        }

        public void AirTestStart()
        {
            // 2 matches "Air Test", index 1 of ListItems' test-type list, stored plus one.
            if (m_UseGpsDll.GetParam(GPS_GALRALIO_CONFIG_TEST_TYPE) != 2)
            {
                return;
            }

            // BackgroundWorker throws InvalidOperationException if the previous run is still busy.
            worker.RunWorkerAsync();
        }

        void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            int FixNumType = 1; // Fix
            int nTotalFixed;
            int sec;

            m_UseGpsDll.WaitEvent(FixNumType, m_UseGpsDll.ColdStartStatus, m_UseGpsDll.FixModeStatus, m_UseGpsDll.QOSAccuracyStatus, m_UseGpsDll.HintValue, out nTotalFixed, out sec, out m_stSvInfo, out m_stSvInfo2);
        }
    }
}
