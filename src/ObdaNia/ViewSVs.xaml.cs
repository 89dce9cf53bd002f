/*
 * Runs a GPS satellite viewer page: a background worker asks the GPS library for one event per
 * cycle. Each GPS event is drawn on the UI thread as a polar sky plot, a per-satellite signal list
 * and a measurement text block. WaitEvent fills m_stSvInfo and m_stSvInfo2 on the worker thread,
 * and the draw methods read them later through the Dispatcher. Cancel_GetPos, numberFixes and
 * Check_Cnt decide whether the completion handler starts another cycle, and whether the next
 * WaitEvent call is flagged as a cold-start test. A timer path (button1) replays ten built-in
 * frames through the same drawing code. The field and SUPL helpers turn test codes into display
 * names and state-bit checks.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Threading;
using System.ComponentModel;
using Microsoft.Phone.Controls;

namespace ObdaNia
{
    /// <summary>
    /// Code-behind for the satellite viewer page. The constructor must run InitializeComponent
    /// before InitControls, because the control lists are built from the named elements that
    /// InitializeComponent looks up.
    /// </summary>
    public class ViewSVs : PhoneApplicationPage
    {
        /// <summary>
        /// Top-level GPS test kinds. PhoneApplicationPage_Loaded compares the configured test type
        /// against THIRDPARTY, so only UNKNOWN and MAIN let the viewer start.
        /// </summary>
        public enum GPS_TEST_E_TYPE 			
        {
            GPS_TEST_TYPE_UNKNOWN=0,
            GPS_TEST_TYPE_MAIN=1,
            GPS_TEST_TYPE_THIRDPARTY=2,
            GPS_TEST_TYPE_AIR=3,
            GPS_TEST_TYPE_FIELD=4,
            GPS_TEST_TYPE_MAX=5
        }
	
        /// <summary>
        /// Extended field-test kinds. GetCurrTest returns one of these when the current test type
        /// is FIELD, and CheckTestStateBit uses that value to pick which state mask to read.
        /// </summary>
        public enum extended_test_type_enum
        {
            GPS_TEST_TYPE_FIELD_CP_STATIONARY = 105,
            GPS_TEST_TYPE_FIELD_SUPL_STATIONARY = 106,
            GPS_TEST_TYPE_FIELD_SUPL_MOVING = 107,
            GPS_TEST_TYPE_FIELD_MAX = 108
        } ;

        public const int GPS_CONFIG_CUSTOM = 256; 
        /// <summary>
        /// Evaluates to 3256. The two parameter IDs declared further down add 90 and 91 to it.
        /// </summary>
        public const int GPS_GALRALIO_CONFIG_CUSTOM = (3000 + GPS_CONFIG_CUSTOM); 

        public int GPS_TEST_TYPE_FAKE=1;

        /// <summary>
        /// Accuracy statistics record. Its dAccuracy array is not allocated here; InitControls
        /// sizes it to MAX_ACCURACY_NUM entries.
        /// </summary>
        public struct S_ACCURACY_INFO
        {
            public UInt64 dwCount;
            public double[] dAccuracy;// [200]
            public double d67Err;
            public double d68Err; 
            public double d95Err;
        }

        internal System.Windows.Controls.Grid LayoutRoot;
        internal System.Windows.Controls.Button button1;
        internal System.Windows.Controls.TextBlock textBlock1;
        internal System.Windows.Controls.TextBlock textSvInfo1;
        internal System.Windows.Controls.TextBlock textSvInfo2;
        internal System.Windows.Controls.TextBlock textSvInfo3;
        internal System.Windows.Controls.TextBlock textSvInfo4;
        internal System.Windows.Controls.TextBlock textSvInfo5;
        internal System.Windows.Controls.TextBlock textSvInfo6;
        internal System.Windows.Controls.TextBlock textSvInfo7;
        internal System.Windows.Controls.TextBlock textSvInfo8;
        internal System.Windows.Controls.TextBlock textSvInfo9;
        internal System.Windows.Controls.TextBlock textSvInfo10;
        internal System.Windows.Controls.TextBlock textSvInfo11;
        internal System.Windows.Controls.TextBlock textSvInfo12;
        internal System.Windows.Controls.TextBlock textMeasInfo;
        internal System.Windows.Controls.Border border1;
        internal System.Windows.Controls.TextBlock textCallProcess1;
        internal System.Windows.Controls.Border border2;
        internal System.Windows.Controls.TextBlock textCallProcess2;
        internal System.Windows.Controls.Border border3;
        internal System.Windows.Controls.TextBlock textCallProcess3;
        internal System.Windows.Controls.Border border4;
        internal System.Windows.Controls.TextBlock textCallProcess4;
        internal System.Windows.Shapes.Ellipse ellipse1;
        internal System.Windows.Controls.TextBlock textPDProcess1;
        internal System.Windows.Shapes.Ellipse ellipse2;
        internal System.Windows.Controls.TextBlock textPDProcess2;
        internal System.Windows.Shapes.Ellipse ellipse3;
        internal System.Windows.Controls.TextBlock textPDProcess3;
        internal System.Windows.Shapes.Ellipse ellipse4;
        internal System.Windows.Controls.TextBlock textPDProcess4;
        internal System.Windows.Shapes.Ellipse ellipse5;
        internal System.Windows.Controls.TextBlock textPDProcess5;
        internal System.Windows.Shapes.Ellipse ellipse6;
        internal System.Windows.Controls.TextBlock textPDProcess6;
        internal System.Windows.Shapes.Ellipse ellipse7;
        internal System.Windows.Controls.TextBlock textPDProcess7;
        internal System.Windows.Controls.Button button2;
        internal System.Windows.Controls.Button button3;
        internal System.Windows.Controls.Button button4;
        internal System.Windows.Controls.Button button5;
        internal System.Windows.Controls.TextBlock textBlock2;
        internal System.Windows.Controls.TextBlock textBlock3;

        /// <summary>
        /// Set by InitializeComponent so the XAML is loaded only once, even if the method is called
        /// again.
        /// </summary>
        private bool _contentLoaded;

        private S_ACCURACY_INFO g_AccuracyInfo;

        /// <summary>
        /// Length of g_AccuracyInfo.dAccuracy, used when InitControls allocates it.
        /// </summary>
        private int MAX_ACCURACY_NUM = 200;

        /// <summary>
        /// Filled by WaitEvent (or by testDrawSv) with the per-satellite arrays for PRN, azimuth,
        /// elevation, signal-to-noise ratio and used PRNs. The draw methods index these arrays by
        /// position.
        /// </summary>
        public GPS_POSITION m_stSvInfo = new GPS_POSITION();
        /// <summary>
        /// Holds the counts (satellites in view, satellites used), the UTC time, the position, the
        /// heading and speed, the uncertainty and the DOP values that drawQctMeasInfo prints.
        /// </summary>
        public GPS_POSITION2 m_stSvInfo2 = new GPS_POSITION2();

        /// <summary>
        /// Pixel size reserved for one satellite symbol. Half of it (20) is the plot's offset from
        /// the top-left corner of LayoutRoot.
        /// </summary>
        private int SV_CONST_SV_SYMBOL_SIZE = 40;
        /// <summary>
        /// Diameter in pixels of the outer sky circle. With the 20-pixel offset, the plot centre
        /// falls at (150, 150) and the horizon radius is 130.
        /// </summary>
        private int SV_CONST_TOTAL_DISP_SIZE = 260;

        /// <summary>
        /// The twelve textSvInfo rows. Row i shows the satellite at index i of the in-view arrays.
        /// </summary>
        private List<TextBlock> textList;
        private List<Border> borderList;
        private List<TextBlock> textCallProcessList;
        private List<Ellipse> ellipseList;
        private List<TextBlock> textPDProcessList;

        /// <summary>
        /// Twelve symbol ellipses with matching PRN labels, one per in-view slot. clearSatelList
        /// replaces them before every redraw.
        /// </summary>
        private Ellipse[] ellipseSatelList;
        private TextBlock[] textBlockSatelList;

        public GpsApi m_GpsApi;
        public UseGPSDll m_UseGpsDll;
        /// <summary>
        /// Checked at the start of each worker cycle and in the completion handler. Once it is
        /// true, no further cycle is started.
        /// </summary>
        private bool Cancel_GetPos=false;
        private System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
        /// <summary>
        /// Counts completed worker cycles that were not network-wait events. It is zero on the
        /// first cycle, and again after a fix when the hint value is zero. A zero value makes the
        /// next WaitEvent call a cold-start test, and the value also sets the number of "Searching"
        /// dots.
        /// </summary>
        private int Check_Cnt = 0;
        private int StartFixCnt = 0;
        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        private UInt32 dwLocations;

        private double m_dTTFF;         // time to first fix
        private double m_dTBF;          // time between fixes

        /// <summary>
        /// Incremented by drawSvInfo on each draw in which at least one listed satellite is marked
        /// used. Worker_RunWorkerCompleted stops the loop once it reaches
        /// m_UseGpsDll.NumberOfFixes.
        /// </summary>
        private long	numberFixes = 0;	// number of fixes so far

        /// <summary>
        /// Time of the previous fix; the time-to-fix for later fixes is measured from here.
        /// </summary>
        private DateTime dt;
        /// <summary>
        /// Time of the current fix, taken when a usable GPS event arrives.
        /// </summary>
        private DateTime dt2;
        /// <summary>
        /// Time the worker was started in PhoneApplicationPage_Loaded; the first time-to-fix is
        /// measured from here.
        /// </summary>
        private DateTime dt3;
        private string strTimeToFix;
        /// <summary>
        /// Empty until the first fix of a run. The worker uses it to tell the first fix from later
        /// ones, and Click_StartGetPosition clears it to begin a new run.
        /// </summary>
        private string strFirstTimeToFix = "";

        /// <summary>
        /// Parameter ID 3346, read through GetParam to get the configured test type.
        /// </summary>
        public int GPS_GALRALIO_CONFIG_TEST_TYPE = GPS_GALRALIO_CONFIG_CUSTOM + 90;
        /// <summary>
        /// Parameter ID 3347. It is only declared here and is not passed to GetParam in this class.
        /// </summary>
        public int GPS_GALRALIO_CONFIG_AIRTEST = GPS_GALRALIO_CONFIG_CUSTOM + 91;

        /// <summary>
        /// Loads the page XAML from its component URI once, guarded by _contentLoaded, and binds
        /// every named element to its field with FindName. The fields are null until this runs, so
        /// InitControls and the draw methods have to come after it.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            global::System.Windows.Application.LoadComponent(this, new global::System.Uri("/MFG;component/FactoryMenu/6.Engineer%20Menu/2.Device%20Test/6.Sensor%20Test/4.GPS%20Test/ViewSVs.xaml", global::System.UriKind.Relative));
            this.LayoutRoot = (global::System.Windows.Controls.Grid)this.FindName("LayoutRoot");
            this.button1 = (global::System.Windows.Controls.Button)this.FindName("button1");
            this.textBlock1 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock1");
            this.textSvInfo1 = (global::System.Windows.Controls.TextBlock)this.FindName("textSvInfo1");
            this.textSvInfo2 = (global::System.Windows.Controls.TextBlock)this.FindName("textSvInfo2");
            this.textSvInfo3 = (global::System.Windows.Controls.TextBlock)this.FindName("textSvInfo3");
            this.textSvInfo4 = (global::System.Windows.Controls.TextBlock)this.FindName("textSvInfo4");
            this.textSvInfo5 = (global::System.Windows.Controls.TextBlock)this.FindName("textSvInfo5");
            this.textSvInfo6 = (global::System.Windows.Controls.TextBlock)this.FindName("textSvInfo6");
            this.textSvInfo7 = (global::System.Windows.Controls.TextBlock)this.FindName("textSvInfo7");
            this.textSvInfo8 = (global::System.Windows.Controls.TextBlock)this.FindName("textSvInfo8");
            this.textSvInfo9 = (global::System.Windows.Controls.TextBlock)this.FindName("textSvInfo9");
            this.textSvInfo10 = (global::System.Windows.Controls.TextBlock)this.FindName("textSvInfo10");
            this.textSvInfo11 = (global::System.Windows.Controls.TextBlock)this.FindName("textSvInfo11");
            this.textSvInfo12 = (global::System.Windows.Controls.TextBlock)this.FindName("textSvInfo12");
            this.textMeasInfo = (global::System.Windows.Controls.TextBlock)this.FindName("textMeasInfo");
            this.border1 = (global::System.Windows.Controls.Border)this.FindName("border1");
            this.textCallProcess1 = (global::System.Windows.Controls.TextBlock)this.FindName("textCallProcess1");
            this.border2 = (global::System.Windows.Controls.Border)this.FindName("border2");
            this.textCallProcess2 = (global::System.Windows.Controls.TextBlock)this.FindName("textCallProcess2");
            this.border3 = (global::System.Windows.Controls.Border)this.FindName("border3");
            this.textCallProcess3 = (global::System.Windows.Controls.TextBlock)this.FindName("textCallProcess3");
            this.border4 = (global::System.Windows.Controls.Border)this.FindName("border4");
            this.textCallProcess4 = (global::System.Windows.Controls.TextBlock)this.FindName("textCallProcess4");
            this.ellipse1 = (global::System.Windows.Shapes.Ellipse)this.FindName("ellipse1");
            this.textPDProcess1 = (global::System.Windows.Controls.TextBlock)this.FindName("textPDProcess1");
            this.ellipse2 = (global::System.Windows.Shapes.Ellipse)this.FindName("ellipse2");
            this.textPDProcess2 = (global::System.Windows.Controls.TextBlock)this.FindName("textPDProcess2");
            this.ellipse3 = (global::System.Windows.Shapes.Ellipse)this.FindName("ellipse3");
            this.textPDProcess3 = (global::System.Windows.Controls.TextBlock)this.FindName("textPDProcess3");
            this.ellipse4 = (global::System.Windows.Shapes.Ellipse)this.FindName("ellipse4");
            this.textPDProcess4 = (global::System.Windows.Controls.TextBlock)this.FindName("textPDProcess4");
            this.ellipse5 = (global::System.Windows.Shapes.Ellipse)this.FindName("ellipse5");
            this.textPDProcess5 = (global::System.Windows.Controls.TextBlock)this.FindName("textPDProcess5");
            this.ellipse6 = (global::System.Windows.Shapes.Ellipse)this.FindName("ellipse6");
            this.textPDProcess6 = (global::System.Windows.Controls.TextBlock)this.FindName("textPDProcess6");
            this.ellipse7 = (global::System.Windows.Shapes.Ellipse)this.FindName("ellipse7");
            this.textPDProcess7 = (global::System.Windows.Controls.TextBlock)this.FindName("textPDProcess7");
            this.button2 = (global::System.Windows.Controls.Button)this.FindName("button2");
            this.button3 = (global::System.Windows.Controls.Button)this.FindName("button3");
            this.button4 = (global::System.Windows.Controls.Button)this.FindName("button4");
            this.button5 = (global::System.Windows.Controls.Button)this.FindName("button5");
            this.textBlock2 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock2");
            this.textBlock3 = (global::System.Windows.Controls.TextBlock)this.FindName("textBlock3");
        }

        private void Click_StartGetPosition(object sender, RoutedEventArgs e)
        {
            // Clearing the cancel flag, the fix counter and the first-fix text makes the
            // completion handler keep cycling again, and makes the next usable event count as a
            // new first fix.
            this.Cancel_GetPos = false;
            numberFixes = 0;
            strFirstTimeToFix = "";
            // Reuses the Loaded handler to check the test type, reset the timing fields and start
            // the worker.
            PhoneApplicationPage_Loaded(sender, e);
        }

        private void Click_EndGetPosition(object sender, RoutedEventArgs e)
        {
            // Runs the same stop sequence as the Back key. The fresh CancelEventArgs keeps Cancel
            // false, and the handler does not read it.
            PhoneApplicationPage_BackKeyPress(sender, new CancelEventArgs());
            // Dims the stop button and enables the start button again. This is the reverse of what
            // PhoneApplicationPage_Loaded does on start.
            this.button5.Opacity = 0.5;
            this.button5.IsEnabled = false;
            this.button4.Opacity = 1.0;
            this.button4.IsEnabled = true;
        }
      
        public ViewSVs()
        {
            InitializeComponent();
            // Both GPS objects are shared instances from GetInstance rather than page-owned
            // objects.
            m_GpsApi = GpsApi.GetInstance();
            m_UseGpsDll = UseGPSDll.GetInstance();

            logFileWrite = new LogWrite();
            
            // Fills the demo tables before any button1 timer can read them.
            initValues();
            // Builds the control lists, collapses every row and symbol, and adds the twelve symbol
            // slots to LayoutRoot.
            InitControls();
            numberFixes = 0;
            strFirstTimeToFix = "";

            // Replaces the field-initialised worker, so the handlers below are attached to the
            // instance that Loaded starts.
            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
            // Must be true, because the stop paths only call CancelAsync when this property is
            // set.
            worker.WorkerSupportsCancellation = true;


            // Draws the static rings and cross-hair once. The twelve satellite slots that
            // InitControls added already sit earlier in LayoutRoot's child order.
            drawSvConstellation();      
            // Initial draw from the freshly constructed position structs, before any GPS event
            // arrives.
            drawSvInfo();
            drawQctMeasInfo();
        }


        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Only test types below THIRDPARTY (UNKNOWN = 0 and MAIN = 1) may use the viewer. Any
            // other configured value shows a message and leaves the page.
            if (m_UseGpsDll.GetParam(GPS_GALRALIO_CONFIG_TEST_TYPE) >= (int)GPS_TEST_E_TYPE.GPS_TEST_TYPE_THIRDPARTY)		
            {
                    MessageBox.Show("The viewer is for only normal test.");
                    NavigationService.GoBack();
                    return;			
            }

            // Resets the three timestamps to DateTime's default value. dt3 is set again right
            // after a successful start, and dt is set on each fix.
            dt = new DateTime();
            dt2 = new DateTime();
            dt3 = new DateTime();

            // A running worker cannot be started twice. In that case the user is asked to retry
            // instead of being queued.
            if( worker.IsBusy != true )
            {		
                Check_Cnt = 0;
                StartFixCnt = 0;

                // Enables the stop button (button5) and dims the start button (button4) while
                // polling runs.
                this.button5.Opacity = 1.0;
                this.button5.IsEnabled = true;
                this.button4.Opacity = 0.5;
                this.button4.IsEnabled = false;
                worker.RunWorkerAsync();
                // dt3 is taken after RunWorkerAsync returns, so the first time-to-fix is measured
                // from the moment the worker was started.
                dt3 = System.DateTime.Now;

            }
            else
            {
                MessageBox.Show("Wait a Minute. please restart later.");
            }
        }   

        private void PhoneApplicationPage_BackKeyPress(object sender, CancelEventArgs e)
        {
            // The worker reads Cancel_GetPos at the start of each DoWork. Setting it stops the
            // next cycle, and it also stops the completion handler from starting another one.
            this.Cancel_GetPos = true;
            if ( this.worker.WorkerSupportsCancellation == true )
            {
                this.worker.CancelAsync();
                if ( this.worker.IsBusy == true )
                {
                    // While the worker is still busy, cancellation is requested again three times,
                    // one second apart, which blocks the calling thread for up to three seconds.
                    for (int i = 0; i < 3; i++)
                    {
                        this.worker.CancelAsync();
                        System.Threading.Thread.Sleep(1000);
                    }
                }
            }
            // Makes the next start begin with a cold-start test.
            Check_Cnt = 0;

            {
                // Stops the GPS session in the library whether or not the worker had finished.
                m_UseGpsDll.RunStopFix();
            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

            // End condition of a run. For example, with NumberOfFixes = 10, the tenth draw that
            // has a used satellite sets Cancel_GetPos, and the loop ends here.
            if (numberFixes >= m_UseGpsDll.NumberOfFixes)
            {
                this.textBlock3.Text = "Reach the number of fixes. GetPosition End";
                this.Cancel_GetPos = true;
            }

            // Restarts the worker for another poll cycle, so DoWork runs once per cycle. The
            // polling loop is this handler calling RunWorkerAsync again after each completion.
            if (this.Cancel_GetPos == false)
            {
                this.worker.WorkerSupportsCancellation = true;
                this.worker.CancelAsync();
                System.Threading.Thread.Sleep(10);
                this.worker.RunWorkerAsync();
            }
            else
            {
                // Same stop sequence as the Back key handler, without calling RunStopFix.
                if (this.worker.WorkerSupportsCancellation == true)
                {
                    this.worker.CancelAsync();
                    if (this.worker.IsBusy == true)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            this.worker.CancelAsync();
                            System.Threading.Thread.Sleep(1000);
                        }
                    }
                }
            }
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Return code of WaitEvent. Only 0 (GPS event) and 2 (treated like a network wait) are
            // handled; any other value just increments Check_Cnt.
            int nEvent = 0;
            int nColdStartTest;
            int snWaitNetwork = 0;
            int snWaitGps = 0;
            // Test settings read from the library on every cycle, so changes made between cycles
            // take effect on the next poll.
            int nColdStart = m_UseGpsDll.ColdStartStatus;
            int nFixMode = m_UseGpsDll.FixModeStatus;
            int nQosAccuracy = m_UseGpsDll.QOSAccuracyStatus;
            int nHintValue = m_UseGpsDll.HintValue;

            nColdStartTest = Check_Cnt;

            // A cycle that starts after a cancel only stops the library session and returns. The
            // Sleep at the end is skipped, and the completion handler sees the flag and does not
            // restart.
            if (this.Cancel_GetPos == true)			
            {	
                    m_UseGpsDll.RunStopFix();
                    return;			
            }

                // The first cycle, and the first cycle after a zero-hint fix, pass 1 as the
                // cold-start test flag. Every other cycle passes 0.
                if (Check_Cnt == 0)
                {
                    nColdStartTest = 1;
                }
                else
                {
                    nColdStartTest = 0;
                }

                // Blocks on the library until an event arrives, and overwrites both satellite
                // structs on this worker thread. The UI callbacks queued below read the structs
                // later.
                nEvent = m_UseGpsDll.WaitEvent(nColdStartTest, nColdStart, nFixMode, nQosAccuracy, nHintValue, out snWaitNetwork, out snWaitGps, out m_stSvInfo, out m_stSvInfo2);

            // Network-wait path. The run is ended only when the library reports that the session
            // has ended and a nonzero hint value is set. Otherwise nothing is shown, and Check_Cnt
            // is not incremented.
            if (nEvent == 2  || snWaitNetwork == 1)	
            {    
                if (m_UseGpsDll.GetGpsStatus() == (int)GpsStatus.GPS_STATUS_SESSION_END && nHintValue != 0)     
                {
                    // UI changes must go through the Dispatcher because this code runs on the
                    // worker thread. Setting Cancel_GetPos here makes the completion handler stop
                    // the loop once this callback has run.
                    this.Dispatcher.BeginInvoke(() =>
                    {
                                    this.button5.Opacity = 0.5;
                                    this.button5.IsEnabled = false;
                                    this.button4.Opacity = 1.0;
                                    this.button4.IsEnabled = true;
                                    this.Cancel_GetPos = true;
                                    this.textBlock3.Text = "StartFix is Fail. GetPosition End"; 
                    });
                }
								
            }
            else
            {
                // GPS event path. All display work is queued to the UI thread, and the struct
                // contents it sees are those present when the callback runs.
                if (nEvent == 0)//GPS event
                {
                    this.Dispatcher.BeginInvoke(() =>
                    {
                        {     
                            // Cleared first, so that the "Searching" text below always starts
                            // again from an empty string.
                            this.textBlock3.Text = "";

                            // A fix is accepted only when between 1 and 12 satellites are used,
                            // which matches the twelve display rows.
                            if (m_stSvInfo2.dwSatelliteCount > 0 && m_stSvInfo2.dwSatelliteCount <= 12)
                            {
                                // The first two in-view SNR entries must both be below 100 for the
                                // event to count as a fix.
                                if ( (m_stSvInfo.rgdwSatellitesInViewSignalToNoiseRatio[0] < 100)
                                    && (m_stSvInfo.rgdwSatellitesInViewSignalToNoiseRatio[1] < 100) )
                                {
                                    dt2 = System.DateTime.Now;

                                    // The first fix of a run is timed from worker start (dt3). For
                                    // example, a start at 10:00:00 and a fix at 10:00:42.37 gives
                                    // "42.37". The "##.##" format has no leading zero, so 0.5 s
                                    // prints as ".5".
                                    if (strFirstTimeToFix == "")
                                    {
                                        strFirstTimeToFix = string.Format("{0}", dt2.Subtract(dt3).TotalSeconds.ToString("##.##"));
                                        strTimeToFix = strFirstTimeToFix;
                                    }
                                    else if( nHintValue > 2 )
                                    {
                                        // When the hint is above 2, the hint value in seconds is
                                        // subtracted from the time since the previous fix. For
                                        // example, 12.5 s elapsed with hint 5 gives "7.5".
                                        strTimeToFix = string.Format("{0}", (dt2.Subtract(dt).TotalSeconds - nHintValue).ToString("##.##"));
                                    }                                    
                                    else if( nHintValue == 0)
                                    {
                                        // With a zero hint, 3 seconds are subtracted from the
                                        // interval since the previous fix. For example, 8.2 s
                                        // elapsed prints as "5.2".
                                        strTimeToFix = string.Format("{0}", (dt2.Subtract(dt).TotalSeconds-3).ToString("##.##"));
                                    }
                                    else
                                    {
                                        // With a hint of 1 or 2, or a negative hint, the raw
                                        // interval since the previous fix is shown.
                                        strTimeToFix = string.Format("{0}", dt2.Subtract(dt).TotalSeconds.ToString("##.##"));
                                    }

                                    // The text block is rebuilt immediately, while RealDrawSv
                                    // queues the sky plot and list redraw as another Dispatcher
                                    // callback.
                                    drawQctMeasInfo();
                                    RealDrawSv();

                                    // After a fix with a zero hint, the cycle counter is reset so
                                    // the next WaitEvent is again flagged as a cold-start test.
                                    // The worker still increments it after queueing this callback,
                                    // so the reset only holds when this callback runs after that
                                    // increment.
                                    if( nHintValue == 0)
                                    {
                                        Check_Cnt = 0;
                                    }

                                    // Becomes the start point for the next time-to-fix.
                                    dt = System.DateTime.Now;
                                }
                            }

                            else
                            {
                                // PadRight pads the just-cleared text to Check_Cnt % 3 characters,
                                // giving "Searching", "Searching." or "Searching.." as cycles
                                // pass.
                                textBlock3.Text = "Searching" + this.textBlock3.Text.PadRight(System.Convert.ToInt32(Check_Cnt % 3), System.Convert.ToChar("."));
                            }
                            
                        } 

                        // With NoFixData equal to 0, the satellites in view are drawn even when
                        // none is used yet, as long as the first two SNR entries are below 100.
                        if((m_UseGpsDll.NoFixData == 0)
                            && (m_stSvInfo.rgdwSatellitesInViewSignalToNoiseRatio[0] < 100)  
                            && (m_stSvInfo2.dwSatelliteCount == 0)
                            && (m_stSvInfo.rgdwSatellitesInViewSignalToNoiseRatio[1] < 100) )
                        {
                            drawQctMeasInfo();
                            RealDrawSv();
                        }


                        // Every GPS event is logged, whether or not it produced a fix.
                        logFileWrite.LogFileWrite(m_stSvInfo, m_stSvInfo2);
                        this.textBlock3.UpdateLayout();
                    });
                }

                // Counts every cycle except network-wait events. This drives the cold-start flag
                // and the dot animation.
                Check_Cnt++;
            }

            // Spaces poll cycles at least half a second apart before the completion handler
            // restarts the worker.
            System.Threading.Thread.Sleep(500);
        }

        private void initValues()
        {
            // Ten demo frames of up to twelve satellites each, read row by row by testDrawSv. A 0
            // ends a row. PRNs above 100 sit at the end of the rows, so the draw methods stop at
            // them.
            nPRNs = new Int32[10, 12]{
                {8,27,3,10,29,28,13,19,134,0,0,0},
                {8,27,3,10,29,28,13,19,134,0,0,0},
                {8,27,3,10,29,28,13,19,120,0,0,0},
                {8,27,3,10,29,28,26,13,19,120,0,0},
                {8,27,3,10,29,28,26,13,19,129,0,0},
                {8,31,3,7,27,28,19,29,10,26,122,0},
                {8,31,3,7,27,28,19,29,10,26,137,0},
                {8,31,3,7,11,27,28,19,29,10,26,137},
                {8,31,3,7,11,27,28,19,29,10,26,124},
                {8,31,7,11,27,28,19,29,10,26,124,0}
            };

            // Azimuth in degrees for each demo satellite, in the same row and column as nPRNs.
            nAzimuth = new Int32[10, 12] {
                {307,59,47,283,317,226,155,79,0,0,0,0},
                {307,59,47,283,317,226,155,79,0,0,0,0},
                {309,64,46,282,317,226,155,78,0,0,0,0},
                {310,65,46,282,317,227,319,155,77,0,0,0},
                {313,69,45,280,316,227,319,155,76,0,0,0},
                {17,183,37,190,96,236,59,313,267,317,0,0},
                {45,183,36,189,100,239,56,311,263,316,0,0},
                {48,183,36,189,110,101,240,55,311,263,316,0},
                {60,183,35,189,109,103,242,53,310,261,315,0},
                {66,182,189,108,104,243,52,309,260,315,0,0}
            };

            // Elevation in degrees for each demo satellite. 90 plots at the centre and 0 on the
            // outer ring.
            nElevation = new Int32[10, 12]{
                {71,78,21,26,13,37,32,37,0,0,0,0},
                {71,78,21,26,13,37,32,37,0,0,0,0},
                {72,77,20,26,14,38,30,37,0,0,0,0},
                {72,77,20,26,14,38,5,30,37,0,0,0},
                {73,76,19,26,15,40,6,29,37,0,0,0},
                {81,14,10,5,64,53,34,27,20,18,0,0},
                {81,18,7,9,61,57,32,30,17,22,0,0},
                {80,18,6,9,5,60,57,32,31,17,22,0},
                {79,20,5,11,6,58,59,31,32,16,24,0},
                {79,22,12,7,57,60,30,33,15,25,0,0}
            };

            // Signal-to-noise value for each demo satellite. It picks the symbol colour, and a 0
            // shows as dark gray.
            nRatio = new Int32[10, 12]{
                {43,41,0,40,0,37,36,42,0,0,0,0},
                {43,41,0,32,0,38,31,40,0,0,0,0},
                {41,40,0,42,0,40,37,41,0,0,0,0},
                {42,41,0,42,0,38,0,34,44,0,0,0},
                {43,40,33,36,0,40,0,32,42,0,0,0},
                {46,0,0,0,38,43,40,37,33,0,0,0},
                {44,0,0,0,43,45,40,38,30,32,0,0},
                {43,0,0,0,0,43,43,41,39,0,33,0},
                {39,32,0,26,0,41,33,35,27,24,27,0},
                {37,28,26,0,40,32,28,30,28,32,0,0}
            }; 

            // PRNs marked as used in each demo frame. A 0 ends the list, and the count becomes
            // dwSatelliteCount.
            nUsedPRNs = new Int32[10, 12]{
                {8,27,10,28,13,19,0,0,0,0,0,0},
                {8,27,10,28,13,19,0,0,0,0,0,0},
                {8,27,10,28,13,19,0,0,0,0,0,0},
                {8,27,10,28,13,19,0,0,0,0,0,0},
                {8,27,10,28,13,19,0,0,0,0,0,0},
                {8,27,28,19,0,0,0,0,0,0,0,0},
                {8,27,28,19,29,26,0,0,0,0,0,0},
                {8,27,28,19,29,26,0,0,0,0,0,0},
                {8,27,28,19,0,0,0,0,0,0,0,0},
                {8,27,28,19,29,10,26,0,0,0,0,0}
            };

        }

        private void InitControls()
        {
            textList = new List<TextBlock>();
            borderList = new List<Border>();
            textPDProcessList = new List<TextBlock>();
            ellipseList = new List<Ellipse>();
            textCallProcessList = new List<TextBlock>();

            // Order matters: list index i must match in-view index i, because drawSvInfo writes
            // row i for satellite i.
            textList.Add(textSvInfo1);
            textList.Add(textSvInfo2);
            textList.Add(textSvInfo3);
            textList.Add(textSvInfo4);
            textList.Add(textSvInfo5);
            textList.Add(textSvInfo6);
            textList.Add(textSvInfo7);
            textList.Add(textSvInfo8);
            textList.Add(textSvInfo9);
            textList.Add(textSvInfo10);
            textList.Add(textSvInfo11);
            textList.Add(textSvInfo12);
            borderList.Add(border1);
            borderList.Add(border2);
            borderList.Add(border3);
            borderList.Add(border4);
            textCallProcessList.Add(textCallProcess1);
            textCallProcessList.Add(textCallProcess2);
            textCallProcessList.Add(textCallProcess3);
            textCallProcessList.Add(textCallProcess4);
            ellipseList.Add(ellipse1);
            ellipseList.Add(ellipse2);
            ellipseList.Add(ellipse3);
            ellipseList.Add(ellipse4);
            ellipseList.Add(ellipse5);
            ellipseList.Add(ellipse6);
            ellipseList.Add(ellipse7);
            textPDProcessList.Add(textPDProcess1);
            textPDProcessList.Add(textPDProcess2);
            textPDProcessList.Add(textPDProcess3);
            textPDProcessList.Add(textPDProcess4);
            textPDProcessList.Add(textPDProcess5);
            textPDProcessList.Add(textPDProcess6);
            textPDProcessList.Add(textPDProcess7);

            ellipseSatelList = new Ellipse[12];
            textBlockSatelList = new TextBlock[12];

            // Twelve symbol slots are created hidden and added to LayoutRoot, and all twelve text
            // rows start collapsed until drawSvInfo shows them.
            for (int i = 0; i < 12; i++)
            {
                textList[i].Visibility = System.Windows.Visibility.Collapsed;
                ellipseSatelList[i] = new Ellipse();
                textBlockSatelList[i] = new TextBlock();

                ellipseSatelList[i].Visibility = System.Windows.Visibility.Collapsed;
                textBlockSatelList[i].Visibility = System.Windows.Visibility.Collapsed;

                this.LayoutRoot.Children.Add(ellipseSatelList[i]);
                this.LayoutRoot.Children.Add(textBlockSatelList[i]);

            }
            // The four call-progress boxes and seven PD indicators start hidden. button3 shows
            // them and button2 hides them.
            for (int i = 0; i < 4; i++)
            {
                borderList[i].Visibility = System.Windows.Visibility.Collapsed;
                textCallProcessList[i].Visibility = System.Windows.Visibility.Collapsed;
				
            }	

            for (int i = 0; i < 7; i++)
            {
                ellipseList[i].Visibility = System.Windows.Visibility.Collapsed;
                textPDProcessList[i].Visibility = System.Windows.Visibility.Collapsed;
            }

            // Allocates the 200-entry accuracy buffer declared without storage in S_ACCURACY_INFO.
            g_AccuracyInfo.dAccuracy = new Double[MAX_ACCURACY_NUM];
        }

        /// <summary>
        /// Draws the fixed sky-plot background.
        /// </summary>
        private void drawSvConstellation()
        {
            Ellipse[] oQctShape = new Ellipse[2];
            Thickness oMargin = new Thickness();

            // Two rings around the same centre. The outer ring is at margin (20, 20) with size
            // 260. The inner ring is at margin (85, 85) with size 130, because 20 + 260/4 = 85.
            // Both are centred on (150, 150), and the inner ring marks 45° elevation.
            for (int i = 0; i < 2; i++)
            {
                if (i == 0)
                {
                    oMargin.Top = SV_CONST_SV_SYMBOL_SIZE / 2;
                    oMargin.Left = SV_CONST_SV_SYMBOL_SIZE / 2;
                }
                else
                {
                    oMargin.Left = oMargin.Top = oMargin.Top + SV_CONST_TOTAL_DISP_SIZE / 4;
                }

                oQctShape[i] = new Ellipse();
                oQctShape[i].Margin = oMargin;
                oQctShape[i].HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                oQctShape[i].VerticalAlignment = System.Windows.VerticalAlignment.Top;
                oQctShape[i].Height = SV_CONST_TOTAL_DISP_SIZE / (i+1);
                oQctShape[i].Width = SV_CONST_TOTAL_DISP_SIZE / (i+1);
                oQctShape[i].Stroke = new SolidColorBrush(Colors.White);
                this.LayoutRoot.Children.Add(oQctShape[i]);
            }
				
            // Vertical cross-hair at x = 150, from y = 20 to y = 280.
            Line oLine = new Line();
            oLine.X1 = SV_CONST_SV_SYMBOL_SIZE / 2 + SV_CONST_TOTAL_DISP_SIZE / 2;
            oLine.Y1 = SV_CONST_SV_SYMBOL_SIZE / 2;
            oLine.X2 = SV_CONST_SV_SYMBOL_SIZE / 2 + SV_CONST_TOTAL_DISP_SIZE / 2;
            oLine.Y2 = SV_CONST_SV_SYMBOL_SIZE / 2 + SV_CONST_TOTAL_DISP_SIZE;
            oLine.Stroke = new SolidColorBrush(Colors.White);
            this.LayoutRoot.Children.Add(oLine);

            // Horizontal cross-hair at y = 150, from x = 20 to x = 280.
            Line oLine2 = new Line();
            oLine2.X1 = SV_CONST_SV_SYMBOL_SIZE / 2;
            oLine2.Y1 = SV_CONST_SV_SYMBOL_SIZE / 2 + SV_CONST_TOTAL_DISP_SIZE / 2;
            oLine2.X2 = SV_CONST_SV_SYMBOL_SIZE / 2 + SV_CONST_TOTAL_DISP_SIZE;
            oLine2.Y2 = SV_CONST_SV_SYMBOL_SIZE / 2 + SV_CONST_TOTAL_DISP_SIZE / 2;
            oLine2.Stroke = new SolidColorBrush(Colors.White);
            this.LayoutRoot.Children.Add(oLine2);

        }

        /// <summary>
        /// Draws one symbol per in-view satellite, in array order.
        /// </summary>
        private void drawSvSatel()
        {
            UInt64 nSv;
            UInt64 nAz, nEl, nCN;
				
            for (UInt32 i = 0; i < m_stSvInfo2.dwSatellitesInView; i++)
            {
                // Drawing stops at the first PRN above 100, so later entries are not drawn even if
                // they are valid. For demo frame 0, the first eight satellites are drawn and 134
                // ends the loop.
                if (m_stSvInfo.rgdwSatellitesInViewPRNs[i] > 100)
                {
                    return;
                }
                nSv = m_stSvInfo.rgdwSatellitesInViewPRNs[i];
                nAz = m_stSvInfo.rgdwSatellitesInViewAzimuth[i];
                nEl = m_stSvInfo.rgdwSatellitesInViewElevation[i];
                nCN = m_stSvInfo.rgdwSatellitesInViewSignalToNoiseRatio[i];
                drawSvSymbol((int)nSv, nAz, nEl, nCN, i);
            }
        }
		
        /// <summary>
        /// Converts azimuth and elevation to plot coordinates: the radius is (90 − elevation) × 130
        /// / 90, and the angle is the azimuth minus 90°. Azimuth 0 therefore points up and 90
        /// points right. For elevation 45 and azimuth 90 this gives radius 65, and dx = 215, dy =
        /// 150.
        /// </summary>
        private void drawSvSymbol(int nSv, double dAz, double dEl, double dCn, UInt32 nSateIndex)
        {
            double dx, dy;
            double cx, cy;
            double r;
            cx = cy = SV_CONST_SV_SYMBOL_SIZE / 2 + SV_CONST_TOTAL_DISP_SIZE / 2;
            r = SV_CONST_TOTAL_DISP_SIZE / 2;

            dEl = (90 - dEl) * r / 90;

            dAz -= 90;
            double dPII = 3.1415926535;
            double dAz2 = dAz / 180 * dPII;

            dx = cx + dEl * Math.Cos(dAz2);
            dy = cy + dEl * Math.Sin(dAz2);

            Thickness oMargin = new Thickness();
            // The margin subtracts half the symbol size (20) from the computed point. For the
            // example above, the symbol's top-left corner is at left 195, top 130.
            oMargin.Top = (long)dy - SV_CONST_SV_SYMBOL_SIZE / 2;
            oMargin.Left = (long)dx - SV_CONST_SV_SYMBOL_SIZE / 2;

            Color oColor = new Color();
            oColor = Colors.Black;
            // SNR bands: 35 and above is green, 30–34 cyan, 25–29 magenta, 20–24 red, and anything
            // lower dark gray. drawSvInfo uses the same bands for the list colours.
            if (dCn >= 35)
            {
                oColor = Colors.Green;
            }
            else if (dCn >= 30 && dCn < 35)
            {
                oColor = Colors.Cyan;
            }
            else if (dCn >= 25 && dCn < 30)
            {
                oColor = Colors.Magenta;
            }
            else if (dCn >= 20 && dCn < 25)
            {
                oColor = Colors.Red;
            }
            else
            {
                oColor = Colors.DarkGray;
            }
            ellipseSatelList[nSateIndex].Width = 25;
            ellipseSatelList[nSateIndex].Height = 25;
            ellipseSatelList[nSateIndex].Margin = oMargin;
            ellipseSatelList[nSateIndex].HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            ellipseSatelList[nSateIndex].VerticalAlignment = System.Windows.VerticalAlignment.Top;
            ellipseSatelList[nSateIndex].Fill = new SolidColorBrush(oColor);
            ellipseSatelList[nSateIndex].UpdateLayout();
            ellipseSatelList[nSateIndex].Visibility = System.Windows.Visibility.Visible;
            // Adds the slot to LayoutRoot. This relies on clearSatelList having removed it and
            // created a new, unattached element just before, as RealDrawSv and testDrawSv do.
            this.LayoutRoot.Children.Add(ellipseSatelList[nSateIndex]);

            textBlockSatelList[nSateIndex].Width = 20;
            textBlockSatelList[nSateIndex].Height = 20;
            textBlockSatelList[nSateIndex].Margin = oMargin;
            textBlockSatelList[nSateIndex].VerticalAlignment = System.Windows.VerticalAlignment.Top;
            textBlockSatelList[nSateIndex].HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            textBlockSatelList[nSateIndex].Foreground = new SolidColorBrush(Colors.White);
            textBlockSatelList[nSateIndex].Text = string.Format("{0}", nSv);
            textBlockSatelList[nSateIndex].TextAlignment = System.Windows.TextAlignment.Left;
            textBlockSatelList[nSateIndex].Visibility = System.Windows.Visibility.Visible;
            this.LayoutRoot.Children.Add(textBlockSatelList[nSateIndex]);
        }

        /// <summary>
        /// Detaches all twelve symbol pairs, replaces them with new hidden elements that are not
        /// yet added to LayoutRoot, and collapses the matching list rows, so each redraw starts
        /// from an empty plot.
        /// </summary>
        private void clearSatelList()
        {
            for (int i=0; i<12; i++)
            {
                // The null check only skips slots with no label. Every slot is refilled with a new
                // element right away.
                if (textBlockSatelList[i] != null)
                {
                    this.LayoutRoot.Children.Remove(textBlockSatelList[i]);
                    this.LayoutRoot.Children.Remove(ellipseSatelList[i]);

                    ellipseSatelList[i] = null;
                    textBlockSatelList[i] = null;

                    textBlockSatelList[i] = new TextBlock();
                    ellipseSatelList[i] = new Ellipse();

                    textBlockSatelList[i].Visibility = System.Windows.Visibility.Collapsed;
                    ellipseSatelList[i].Visibility = System.Windows.Visibility.Collapsed;

                    textList[i].Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }
		
        /// <summary>
        /// Starts the demo replay: testDrawSv runs on a timer thread after 2 s and then every 2 s.
        /// Any earlier timer is disposed first, so two replays never run at once.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (timer != null)
            {
                timer.Dispose();
            }
            timer = new Timer(testDrawSv, null, 1000 * 2, 1000 * 2);
        }

        /// <summary>
        /// Index of the demo frame to load next, 0–9. It is advanced on the UI thread inside
        /// testDrawSv's callback.
        /// </summary>
        private int nTimeCount;

        private int[,] nPRNs;

        private int[,] nAzimuth;

        private int[,] nElevation;

        private int[,] nRatio;

        private int[,] nUsedPRNs;

        /// <summary>
        /// Called from the worker thread. It queues one UI-thread pass that clears the plot and
        /// then redraws the symbols and the list from the current struct contents.
        /// </summary>
        public void RealDrawSv()
        {
            this.Dispatcher.BeginInvoke(() =>
            {
                clearSatelList();
                drawSvSatel();        
                drawSvInfo();
            });
        }
        /// <summary>
        /// Copies demo frame nTimeCount into the satellite structs on the timer thread, stopping at
        /// the first zero. For example, frame 0 yields 9 satellites in view and 6 used.
        /// </summary>
        private void testDrawSv(object o)
        {
            UInt32 i;
            for (i = 0; i < 12; i++)
            {
                if (nPRNs[nTimeCount, i] == 0)
                {
                    break;
                }
                m_stSvInfo.rgdwSatellitesInViewPRNs[i] = (UInt32)nPRNs[nTimeCount, i];
                m_stSvInfo.rgdwSatellitesInViewAzimuth[i] = (UInt32)nAzimuth[nTimeCount, i];
                m_stSvInfo.rgdwSatellitesInViewElevation[i] = (UInt32)nElevation[nTimeCount, i];
                m_stSvInfo.rgdwSatellitesInViewSignalToNoiseRatio[i] = (UInt32)nRatio[nTimeCount, i];
            }
            // After the loop, i is the number of nonzero entries copied, or 12 if the row has no
            // zero.
            m_stSvInfo2.dwSatellitesInView = i;

            for (i = 0; i < 12; i++)
            {
                if (nUsedPRNs[nTimeCount, i] == 0)
                {
                    break;
                }
                m_stSvInfo.rgdwSatellitesUsedPRNs[i] = (UInt32)nUsedPRNs[nTimeCount, i];
            }
            m_stSvInfo2.dwSatelliteCount = i;

            this.Dispatcher.BeginInvoke(() =>
                {
                    clearSatelList();
                    // After the tenth frame, the index wraps to 0 and the timer is disposed, so
                    // one button1 press replays the ten frames once.
                    if (++nTimeCount == 10)
                    {
                        nTimeCount = 0;
                        timer.Dispose();
                    }

                    drawSvSatel();
                    drawSvInfo();

                }
                );
        }

        /// <summary>
        /// Writes one list row per in-view satellite as PRN and SNR, zero-padded to two digits, and
        /// appends "ok" when the PRN is in the used list. PRN 8 with SNR 43 that is used shows as
        /// "08   43   ok".
        /// </summary>
        private void drawSvInfo()
        {
            Boolean bUsed = false;
            Boolean bSomeUsed = false;
            for (UInt32 i = 0; i < m_stSvInfo2.dwSatellitesInView; i++)
            {
                // Same cut-off as drawSvSatel: rows stop at the first PRN above 100, so the list
                // and the plot show the same satellites.
                if (m_stSvInfo.rgdwSatellitesInViewPRNs[i] > 100)
                {
                    break;
                }
				
                UInt64 nSv = m_stSvInfo.rgdwSatellitesInViewPRNs[i];
                UInt64 nSnr = m_stSvInfo.rgdwSatellitesInViewSignalToNoiseRatio[i];
                Color oColor = new Color();
                oColor = Colors.Black;
                if (nSnr >= 35)
                {
                    oColor = Colors.Green;
                }
                else if (nSnr >= 30 && nSnr < 35)
                {
                    oColor = Colors.Cyan;
                }
                else if (nSnr >= 25 && nSnr < 30)
                {
                    oColor = Colors.Magenta;
                }
                else if (nSnr >= 20 && nSnr < 25)
                {
                    oColor = Colors.Red;
                }
                else
                {
                    oColor = Colors.DarkGray;
                }

                bUsed = false;
                // Linear scan of the used list. Duplicates in it make no difference, since the
                // flag only turns true.
                for (UInt32 j = 0; j < m_stSvInfo2.dwSatelliteCount; j++)
                {
                    if (nSv == m_stSvInfo.rgdwSatellitesUsedPRNs[j])
                    {
                        bUsed = true;
                        
                    }
                }

                if (bUsed == true)
                {
                    textList[(int)i].Text = string.Format("{0:D2}   {1:D2}   ok", nSv, nSnr);
                    bSomeUsed = true;
                }
                else
                {
                    textList[(int)i].Text = string.Format("{0:D2}   {1:D2}", nSv, nSnr);
                }

                SolidColorBrush oBrush = new SolidColorBrush(oColor);
                {
                    textList[(int)i].Foreground = null;
                    textList[(int)i].Foreground = oBrush;
                    textList[(int)i].Visibility = System.Windows.Visibility.Visible;
                }
            }
            // This is the only place numberFixes grows, so the fix limit counts draws that had a
            // used satellite, not GPS events.
            if (bSomeUsed == true)
            {
                numberFixes++;
            }
        }

        /// <summary>
        /// Builds the measurement text: UTC time, latitude and longitude to 8 decimals, altitude,
        /// heading and speed, uncertainties, DOP, the used-satellite list, and the two time-to-fix
        /// strings.
        /// </summary>
        private void drawQctMeasInfo()
        {  
            string sBuf = string.Format("GPS UTC : {0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}\n",
                m_stSvInfo2.stUTCTime.wYear, m_stSvInfo2.stUTCTime.wMonth, m_stSvInfo2.stUTCTime.wDay,
                m_stSvInfo2.stUTCTime.wHour, m_stSvInfo2.stUTCTime.wMinute, m_stSvInfo2.stUTCTime.wSecond);
            sBuf += string.Format("LAT : {0,0:F8}\n", m_stSvInfo2.dblLatitude);
            sBuf += string.Format("LON : {0,0:F8}\n", m_stSvInfo2.dblLongitude);
            sBuf += string.Format("ALT : {0,0:F1} m\n", m_stSvInfo2.flAltitudeWRTEllipsoid);
            // Speed is multiplied by 1852/1000, the knots-to-km/h factor, so 10 knots prints as
            // 18.5 km/h.
            sBuf += string.Format("HEAD : {0,0:F1}  SPD : {1,0:F1} km/h\n", m_stSvInfo2.flHeading, m_stSvInfo2.flSpeed * 1852.0f / 1000.0f);
            sBuf += string.Format("UNC : A={0}m  P={1}m  V={2}m\n", m_stSvInfo2.PositionUncertaintyError.dwHorizontalErrorAlong,
                m_stSvInfo2.PositionUncertaintyError.dwHorizontalErrorPerp, m_stSvInfo2.PositionUncertaintyError.dwVerticalError);
            sBuf += string.Format("DOP : P={0,0:F1}, H={1,0:F1}\n", m_stSvInfo2.flPositionDilutionOfPrecision, m_stSvInfo2.flHorizontalDilutionOfPrecision);						
            if (m_stSvInfo2.dwSatelliteCount == 0)
            {
                sBuf += string.Format("nSAT : {0}\n", m_stSvInfo2.dwSatelliteCount);
                sBuf += "SV info : ";
                sBuf += "none\n";
            }
            else
            {
                UInt32 i;

                // When the in-view and used counts differ, only used PRNs that also appear in the
                // in-view list are printed and counted. A used PRN missing from view is left out
                // of nSAT.
                if (m_stSvInfo2.dwSatellitesInView != m_stSvInfo2.dwSatelliteCount)
                {
                    int nbSatel = 0; 
                    string strUsedInfo = "";

                    for (i = 0; i < m_stSvInfo2.dwSatelliteCount; i++)
                    {
                        for (uint j = 0; j < m_stSvInfo2.dwSatellitesInView; j++)
                        {
                            if (m_stSvInfo.rgdwSatellitesUsedPRNs[i] == m_stSvInfo.rgdwSatellitesInViewPRNs[j])
                            {
                                strUsedInfo += string.Format("{0},", m_stSvInfo.rgdwSatellitesUsedPRNs[i]);
                                nbSatel++;
                            }
                        }
                    }

                    sBuf += string.Format("nSAT : {0}\n", nbSatel);
                    sBuf += "SV info : ";
                    if (nbSatel > 0)
                    {
                        // Drops the trailing comma left by the loop, for example "8,27,10,"
                        // becomes "8,27,10". It is skipped when nothing matched, so an empty
                        // string is never cut.
                        strUsedInfo = strUsedInfo.Substring(0, strUsedInfo.Length - 1);
                    }
                    sBuf += strUsedInfo;
                    sBuf += "\n";
                }
                else
                {
                    sBuf += string.Format("nSAT : {0}\n", m_stSvInfo2.dwSatelliteCount);
                    sBuf += "SV info : ";
                    // All used PRNs are printed, joined by commas. The count is nonzero in this
                    // branch, so count − 1 cannot wrap below zero for the unsigned index, and the
                    // last PRN is written after the loop without a comma.
                    for (i = 0; i < m_stSvInfo2.dwSatelliteCount - 1; i++)
                    {
                        sBuf += string.Format("{0},", m_stSvInfo.rgdwSatellitesUsedPRNs[i]);
                    }
                    sBuf += string.Format("{0}\n", m_stSvInfo.rgdwSatellitesUsedPRNs[i]);
                }
			
            }
            // strTimeToFix is still null before the first fix, and string.Format prints it as an
            // empty value.
            sBuf += string.Format("TTFF: {0}\n", strFirstTimeToFix);
            sBuf += string.Format("TTF : {0}", strTimeToFix);

            this.textMeasInfo.Text = sBuf;
        }

        /// <summary>
        /// Shows the four call-progress boxes. Only button3 calls it.
        /// </summary>
        private void drawFieldTestCallInfo()
        {
            for (int i = 0; i < 4; i++)
            {
                borderList[i].Visibility = System.Windows.Visibility.Visible;
                textCallProcessList[i].Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Shows the seven PD status indicators, also only from button3.
        /// </summary>
        private void drawFieldTestPDInfo()
        {
            for (int i = 0; i < 7; i++)
            {
                ellipseList[i].Visibility = System.Windows.Visibility.Visible;
                textPDProcessList[i].Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void hideFieldTestCallInfo()
        {
            for (int i = 0; i < 4; i++)
            {
                borderList[i].Visibility = System.Windows.Visibility.Collapsed;
                textCallProcessList[i].Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void hideFieldTestPDInfo()
        {
            for (int i = 0; i < 7; i++)
            {
                ellipseList[i].Visibility = System.Windows.Visibility.Collapsed;
                textPDProcessList[i].Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        private void drawFieldTestMeasInfo()
        {
        }

        private void drawSuplTestMeasInfo()
        {

        }

        private void drawSuplProgressInfo()
        {

        }

        /// <summary>
        /// Tests dwState against the event mask of the current test. The two SUPL field tests use
        /// the SUPL mask, the control-plane stationary test uses the field mask, and any other test
        /// returns false. A nonzero AND result means at least one requested bit is set.
        /// </summary>
        private bool CheckTestStateBit(UInt64 dwState)
        {
            if ((GetCurrTest() == (int)extended_test_type_enum.GPS_TEST_TYPE_FIELD_SUPL_STATIONARY) ||			
                            (GetCurrTest() == (int)extended_test_type_enum.GPS_TEST_TYPE_FIELD_SUPL_MOVING))	
            {
                UInt64 dwResult = m_GpsApi.g_SuplTestInfo.dwTestStateEvent & dwState;
                if (dwResult <= 0){
                    return false;
                }
                return true;
            }

	        else 
            {
                if (GetCurrTest() == (int)extended_test_type_enum.GPS_TEST_TYPE_FIELD_CP_STATIONARY)			
                {
                    UInt64 dwResult = m_GpsApi.g_FieldTestInfo.dwTestStateEvent & dwState;
                    if (dwResult <= 0)
                    {
                        return false;
                    }
                    return true;
                }	
            }

            return false;
        }

        /// <summary>
        /// Tests dwState against the PD event mask. The AND result is cast to int before the zero
        /// comparison.
        /// </summary>
        private bool CheckPdStateBit(UInt64 dwState)
        {
            
            UInt64 dwResult = m_GpsApi.g_PdEventInfo.dwPdEvent & dwState;
            if ((int)dwResult == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// For FIELD tests it returns the field sub-type (105–107 range), otherwise the base test
        /// type. This is what lets CheckTestStateBit compare the result against the extended enum.
        /// </summary>
        private UInt64 GetCurrTest()
        {
            UInt64 ret = 0;
		
        if (m_GpsApi.m_stCurrTestType.dwGpsTestType == (int)GPS_TEST_E_TYPE.GPS_TEST_TYPE_FIELD)
        {			
			ret = m_GpsApi.m_stCurrTestType.dwGpsTestTypeField;		
        }		
        else 
        {			
            ret = m_GpsApi.m_stCurrTestType.dwGpsTestType;		
        }		
        return ret;	
        }

        enum feild_test_point_type_enum 
        {
            RURAL = 0,   //RURAL = 0,
            SUBURBAN,    //SUBURBAN = 1,
            URBAN,       //URBAN = 2,
            DENSE_URBAN, //DENSE_URBAN = 3,
            INDOOR,      //INDOOR = 4,
            MOVING,      //MOVING = 5,
            TEST_POINT_TYPE_MAX //TEST_POINT_TYPE_MAX = 6
        }

        enum supl_test_market_enum 
        {
            TEST_MARKET_SEATTLE_SUPL = 0,
            TEST_MARKET_DALLAS_SUPL, 
            TEST_MARKET_DENVER_SUPL,
            TEST_MARKET_MAX_SUPL
        }

        enum feild_test_market_enum 
        {
            TEST_MARKET_SEATTLE = 0,
            TEST_MARKET_DALLAS,
            TEST_MARKET_ATLANTA,
            TEST_MARKET_MIAMI,
            TEST_MARKET_MAX
        }

        enum E_QCT_TEST_TYPE 
        {
            QCT_TEST_TYPE_NORMAL,    
            QCT_TEST_TYPE_NAVIGATION,    
            QCT_TEST_TYPE_STFALLBACK,
            QCT_TEST_TYPE_MAX
        }

        /// <summary>
        /// Builds a SUPL test-point label. The first SUPL market uses "TP" plus the number, with
        /// 999 shown as "HQ-SITE". Other markets use a prefix by point type, for example type 2
        /// with number 4 gives "U4". An unknown type gives an empty string.
        /// </summary>
        private string GetTestPointNameSupl(UInt64 dwTestMarket, UInt64 dwTestPointNum, UInt64 dwTestPointType)
        {
            string str = "";

            if (dwTestMarket == (UInt64)supl_test_market_enum.TEST_MARKET_SEATTLE_SUPL)
            {
                if (dwTestPointNum == 999)
                {
                    str = "HQ-SITE";
                }
                else
                {
                    str = string.Format("TP{0}", dwTestPointNum);
                }
            }
            else
            {
                switch(dwTestPointType)
                {
                    case (UInt64)feild_test_point_type_enum.RURAL://0
                        str = string.Format("R{0}", dwTestPointNum);
                        break;
                    case (UInt64)feild_test_point_type_enum.SUBURBAN://1
                        str = string.Format("S{0}", dwTestPointNum);
                        break;
                    case (UInt64)feild_test_point_type_enum.URBAN://2
                        str = string.Format("U{0}", dwTestPointNum);
                        break;
                    case (UInt64)feild_test_point_type_enum.DENSE_URBAN://3
                        str = string.Format("DU{0}", dwTestPointNum);
                        break;
                    case (UInt64)feild_test_point_type_enum.INDOOR://4
                        str = string.Format("I{0}", dwTestPointNum);
                        break;
                    case (UInt64)feild_test_point_type_enum.MOVING://5
                        str = string.Format("Route{0}", dwTestPointNum);
                        break;
                    default:
                        break;
                }
            }

            return str;
        }

        /// <summary>
        /// Maps a SUPL market code to its name. Codes outside the three defined ones stay
        /// "unknown".
        /// </summary>
        private string GetTestMarketNameSupl(UInt64 dwTestMarket)
        {
            string str = "unknown";

            switch(dwTestMarket)
            {
                case (UInt64)supl_test_market_enum.TEST_MARKET_SEATTLE_SUPL:
                    str = "Seattle-SUPL";
                    break;
                case (UInt64)supl_test_market_enum.TEST_MARKET_DALLAS_SUPL:
                    str = "Dallas-SUPL";
                    break;
                case (UInt64)supl_test_market_enum.TEST_MARKET_DENVER_SUPL:
                    str = "Denver-SUPL";
                    break;
                default:
                    break;
            }

            return str;
        }

        /// <summary>
        /// Maps a field-test market code to its name. Codes outside the four defined ones stay
        /// "unknown".
        /// </summary>
        private string GetTestMarketName(UInt64 dwTestMarket)
        {
            string str = "unknown";

            switch(dwTestMarket)
            {
                case (UInt64)feild_test_market_enum.TEST_MARKET_SEATTLE:
                    str = "Seattle";
                    break;
                case (UInt64)feild_test_market_enum.TEST_MARKET_DALLAS:
                    str = "Dallas";
                    break;
                case (UInt64)feild_test_market_enum.TEST_MARKET_ATLANTA:
                    str = "Atlanta";
                    break;
                case (UInt64)feild_test_market_enum.TEST_MARKET_MIAMI:
                    str = "Miami";
                    break;
                default:
                    break;
            }

            return str;
        }

        /// <summary>
        /// Same labelling as the SUPL version, but the first field market always uses "TP" plus the
        /// number, with no 999 case.
        /// </summary>
        private string GetTestPointName(UInt64 dwTestMarket, UInt64 dwTestPointNum, UInt64 dwTestPointType)
        {
            string str = "";

            if (dwTestMarket == (UInt64)feild_test_market_enum.TEST_MARKET_SEATTLE)
            {
                str = string.Format("TP{0}", dwTestPointNum);
            }
            else
            {
                switch(dwTestPointType)
                {
                    case (UInt64)feild_test_point_type_enum.RURAL:
                        str = string.Format("R{0}", dwTestPointNum);
                        break;
                    case (UInt64)feild_test_point_type_enum.SUBURBAN:
                        str = string.Format("S{0}", dwTestPointNum);
                        break;
                    case (UInt64)feild_test_point_type_enum.URBAN:
                        str = string.Format("U{0}", dwTestPointNum);
                        break;
                    case (UInt64)feild_test_point_type_enum.DENSE_URBAN:
                        str = string.Format("DU{0}", dwTestPointNum);
                        break;
                    case (UInt64)feild_test_point_type_enum.INDOOR:
                        str = string.Format("I{0}", dwTestPointNum);
                        break;
                    case (UInt64)feild_test_point_type_enum.MOVING:
                        str = string.Format("Route{0}", dwTestPointNum);
                        break;
                    default:
                        break;
                }
            }

            return str;
        }

        /// <summary>
        /// Great-circle distance in metres by the spherical law of cosines, using the equatorial
        /// radius and DR as degrees-to-radians. Two equator points one degree of longitude apart
        /// give acos(cos 1°) × 6378137 ≈ 111319 m.
        /// </summary>
        private double GetDistance(double lat84, double lon84, double lat84th, double lon84th)
        {
	        double DR = 0.01745329;
	        double tmpLat84 = lat84;
	        double tmpLon84 = lon84;
	        double tmpLat84th = lat84th; 
	        double tmpLon84th = lon84th; 
	        double tmpTerm = Math.Abs(tmpLon84th - tmpLon84);
	        const double RE = 6378137; // for WGS84 ellipsoid parameter
	        return RE * Math.Acos(Math.Sin(tmpLat84 * DR) * Math.Sin(tmpLat84th * DR) + Math.Cos(tmpLat84 * DR) * Math.Cos(tmpLat84th * DR) * Math.Cos(tmpTerm * DR));
        }

        /// <summary>
        /// Returns to the normal view: hides the field-test boxes and indicators, and rebuilds the
        /// measurement text.
        /// </summary>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            hideFieldTestCallInfo();
            hideFieldTestPDInfo();
            drawQctMeasInfo();
        }

        /// <summary>
        /// Switches to the field-test view by showing the boxes and indicators. The measurement and
        /// SUPL progress draw methods it calls have empty bodies.
        /// </summary>
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            drawFieldTestCallInfo();
            drawFieldTestPDInfo();
            drawFieldTestMeasInfo();
            drawSuplProgressInfo();
        }

        /// <summary>
        /// Demo replay timer. button1 creates it, and testDrawSv disposes it after the tenth frame.
        /// </summary>
        Timer timer = null;
        private LogWrite logFileWrite;
    }
}
