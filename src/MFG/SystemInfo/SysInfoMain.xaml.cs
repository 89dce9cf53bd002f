/*
 * Fills a phone page with device details: the model name from the registry, battery charge,
 * storage use, OS, software and hardware versions, and the Wi-Fi IP and MAC addresses. The
 * constructor reads most of these once. Each navigation to the page sets a flag that the next
 * layout pass consumes. That pass refreshes the battery and addresses and starts a timer that
 * re-reads the battery every ten seconds. Battery text is never written directly; it follows from
 * the progress bar's ValueChanged handler. Unloading the page stops the timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Text;

namespace MFG.SystemInfo
{   
    public partial class SysInfoMain : PhoneApplicationPage
    {
        /// <summary>
        /// Registry root selectors; pKey starts at HKEY_LOCAL_MACHINE and is handed to every
        /// registry call as an out argument, so the bridge may overwrite it.
        /// </summary>
        private const int HKEY_CLASSES_ROOT = 0;
        private const int HKEY_CURRENT_USER = 1;
        private const int HKEY_LOCAL_MACHINE = 2;
        private const int HKEY_USERS = 3;
        /// <summary>
        /// Prefixes every displayed value except the software version.
        /// </summary>
        private String Colon = " : "; 
        private String subKey = "System\\Platform\\DeviceTargetingInfo";
        private String subKey1 = "System\\Versions";
        private HybridApp.ComBridgeClass ComDll;
        private System.Windows.Threading.DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Receives the length from RegGetLengthSZ, which then sizes the StringBuilder passed to
        /// the matching RegGetValueSZ call.
        /// </summary>
        private uint regLength;
        private int pKey = HKEY_LOCAL_MACHINE;
        private int errcode;
        private FactoryMenu.UtilTestCVB m_UtilTestCVB;
        /// <summary>
        /// Set on navigation and cleared on the first layout pass after it, so the refresh runs
        /// once per navigation rather than on every layout.
        /// </summary>
        private bool updateflag;

        public SysInfoMain()
        {
            InitializeComponent();
            
            ComDll = new HybridApp.ComBridgeClass();

            ApplicationTitle.Text = "System Information";
            m_UtilTestCVB = FactoryMenu.UtilTestCVB.Default;
           
            GetPhoneName();//get phone platform name
            GetBatteryPercent(); //get battery power
            GetStorageUsage();//get remain storage space
            GetVersionInfo();//get version information
          

            this.Unloaded += MainPage_Unloaded;
            this.LayoutUpdated += MainPage_LayoutUpdated;
        }

        /// <summary>
        /// The worker thread only posts GetIpaddress back to the dispatcher, because the text
        /// blocks it writes belong to the UI thread.
        /// </summary>
        private void LoadState()
        {
            System.Threading.Thread loadThd = new System.Threading.Thread(new System.Threading.ThreadStart(LoadStateWorker));
            loadThd.Start();
        }

        private void LoadStateWorker()
        {
            Dispatcher.BeginInvoke(() =>
            {
                GetIpaddress();
            });
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            updateflag = true;
        }

        void MainPage_LayoutUpdated(object sender, EventArgs e)
        {
            if (updateflag)
            {
                updateflag = false;
                // Posting the refresh defers these control updates until after the current layout
                // pass.
                Dispatcher.BeginInvoke(() =>
                {
                    GetBatteryPercent(); //get battery power
                    GetIpaddress();
                    init_Timer();
                });
            }
        }

        
        void MainPage_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            dispatcherTimer.Stop();
        }

        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            GetIpaddress();
            dispatcherTimer.Start();
        }

        /// <summary>
        /// On later navigations the existing timer is restarted, so the Tick handler is attached
        /// only once and no second timer is created.
        /// </summary>
        private void init_Timer()
        {
            if (this.dispatcherTimer != null)
            {
                this.dispatcherTimer.Start();
                return;
            }
            this.dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
            this.dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            this.dispatcherTimer.Interval = new TimeSpan(0, 0, 10);
            this.dispatcherTimer.Start();
        }

        /// <summary>
        /// Repeats GetBatteryPercent; an exception is swallowed, so the bar keeps its last value.
        /// </summary>
        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                Byte percent;
                ComDll.cominterface.GetBetteryLifePercent(out percent);
                pbBattery.Value = Convert.ToDouble(percent);
            }
            catch (Exception)
            {
            }
        }

        private void GetBatteryPercent()
        {
            try
            {
                Byte percent;
                ComDll.cominterface.GetBetteryLifePercent(out percent);
                pbBattery.Value = Convert.ToDouble(percent);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rounds the bar value for display, e.g. 87.6 becomes " : 88%".
        /// </summary>
        private void pbBattery_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            tbBatteryPercentValue.Text = Colon + Convert.ToInt32(e.NewValue).ToString() + "%";
        }

        /// <summary>
        /// Divides both sizes by 1024 and labels the result GB, so the bridge's figures are treated
        /// as MB. For example, total 16384 and free 4096 give " : 12.00GB/16.00GB" and a bar value
        /// of 75. If either figure is zero, nothing is updated; the two power outputs are not used.
        /// </summary>
        private void GetStorageUsage()
        {
            Double totalsize, freesize,usedsize, m_ACPOnline, m_LastPowerSource;
            ComDll.cominterface.getMemoryInfo(out totalsize, out freesize,out m_ACPOnline, out m_LastPowerSource);
            if (totalsize != 0 && freesize != 0)
            {
                totalsize = totalsize / 1024;
                freesize = freesize /1024;
                usedsize = totalsize - freesize;
                tbStorageValue.Text = Colon + usedsize.ToString("N2") + "GB" + "/" + totalsize.ToString("N2") + "GB";
                pbStorage.Value = ((totalsize - freesize) / totalsize) * 100;
            }
        }

        private void GetVersionInfo()
        {
            StringBuilder PBnum, LABEL;
            string CRNum = "";
            string hwVersion = "";

            m_UtilTestCVB.GetRPCVersion(2, out hwVersion);

            // Each registry string is read in two steps: the length first, then the value into a
            // buffer with that capacity.
            ComDll.cominterface.RegGetLengthSZ(out pKey, subKey1, "ParentBranchBuild", out regLength,out errcode);
            PBnum = new StringBuilder("", (int)regLength);
            ComDll.cominterface.RegGetValueSZ(out pKey, subKey1, "ParentBranchBuild", out regLength, PBnum, out errcode);
            ComDll.cominterface.RegGetLengthSZ(out pKey, subKey1, "Label", out regLength, out errcode);
            LABEL = new StringBuilder("", (int)regLength);
            ComDll.cominterface.RegGetValueSZ(out pKey, subKey1, "Label", out regLength, LABEL, out errcode);
            
            // Selector 1 fills the software version and selector 2 the hardware version.
            m_UtilTestCVB.GetRPCVersion(1, out CRNum);
            // Keeps only the text before the first '+', e.g. "1.2.3+abc" becomes "1.2.3"; a string
            // without '+' is kept whole.
            int plusIndex = CRNum.IndexOf("+");
            if (plusIndex >= 0)
            {
                CRNum = CRNum.Substring(0, plusIndex);
            }

            // The build number and label are joined with no separator.
            tbOsVersionValue.Text = Colon + PBnum + LABEL;
            tbSWVersionValue.Text = CRNum;
            tbHWVersionValue.Text = Colon + hwVersion; 
        }

        private void GetPhoneName()
        {
            StringBuilder PhoneModelText = new StringBuilder();

            // Reads FriendlyName under the Ident subkey of pKey's root and shows it as the page
            // title.
            ComDll.cominterface.RegGetLengthSZ(out pKey, "Ident", "FriendlyName", out regLength, out errcode);
            PhoneModelText = new StringBuilder("", (int)regLength);
            ComDll.cominterface.RegGetValueSZ(out pKey, "Ident", "FriendlyName", out regLength, PhoneModelText, out errcode);

           
            PageTitle.Text = PhoneModelText.ToString();     
       
        }

        private void GetIpaddress()
        {
            string strIpAddress, strMACAddress;
            int ipType;

            FactoryMenu.WiFiClass wifiInfo = new FactoryMenu.WiFiClass();
            wifiInfo.GetIpMacAddress(out strIpAddress, out strMACAddress, out ipType);

            // An empty IP or MAC string is replaced by an all-zero address of the same form, so
            // the field never shows only the colon.
            if (strIpAddress != "")
            {
                tbIPaddressValue.Text = Colon + strIpAddress;
            }
            else
            {
                tbIPaddressValue.Text = Colon + "0.0.0.0";
            }
            if (strMACAddress != "")
            {
                tbWiFiValue.Text = Colon + strMACAddress;
            }
            else
            {
                tbWiFiValue.Text = Colon + "00:00:00:00:00:00";
            }
        }

    }    
}
