/*
 * GPS air-test settings page. On creation it stops any running fix and reads test type, air-test
 * type, search type and try count from the GPS layer; LoadGpsValue shows them as button captions
 * taken from numbered string lists in the shared ListItems instance. Each button opens
 * ListItemsPage with one of those lists, and when this page loads again the picked index is copied
 * into the matching field. Save writes the fields back to the GPS layer. nLoadFlag decides whether
 * a load shows device values (0) or a returning pick (1).
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Threading;

namespace ObdaNia
{
    public partial class QCT3 : PhoneApplicationPage
    {
        int ReadGPSLock = 0;
        int nFixMode = 0; //0 MSA, 1 MSB, 2 RTK
        int nQOSAccuracy = 0;
        int nColdStart = 0; //0 Warm, 1 Cold, 2 HotStandby, 3 L2, 4 Optimistic warm, 5 PDR
        int n2GMOLRSupport = 0;
        int n3GMOLRSupport = 0;
        int nAllMOLRSupport = 1;
        int nPositionMode = 0;
        int nAutoAnswer = 1;
        int nMoMethod = 0;	//CSide CP LOC,		Std-GPRS CP LOC, Std-3G CP LOC, Std-1X CP LOC (Not support,Only Supl) 4 SUPL
        int nSupl_Security = 0;	//0 Enable, 1 Disable
        int nGpsTestType = 0;
        GPS_AIRTEST_S_TYPE nAirTestSt = new GPS_AIRTEST_S_TYPE();
        string strUMTSPDEServerURL = new string(' ', 128);

        UseGPSDll m_UseGPSDll;
        public const int GPS_CONFIG_CUSTOM = 256;
        public int GPS_CONFIG_CUSTOM_1X_PDE = 1142;
        public int GPS_CONFIG_CUSTOM_UMTS_PDE = 1143;
        public int GPS_CONFIG_CUSTOM_1X_MPC = 1144;
        public int GPS_CONFIG_CUSTOM_LOCAL_PDE = 1145;
        public int GPS_CONFIG_CUSTOM_WRITE_GPS_LOCK = 1146;
        public int GPS_CONFIG_CUSTOM_READ_GPS_LOCK = 1147;
        public int GPS_CONFIG_CUSTOM_DELETE_AIDING_DATA = 1148;
        public int GPS_CONFIG_CUSTOM_ON_DEMAND_READY_MODE = 1149;
        public int GPS_CONFIG_CUSTOM_ON_DEMAND_LOW_POWER_MODE = 1150;
        public int GPS_CONFIG_CUSTOM_SBAS = 1151;
        public const int GPS_GALRALIO_CONFIG_CUSTOM = 3256;
        /// <summary>
        /// Parameter IDs are offsets from 3256: TEST_TYPE is 3346 and AIRTEST 3347.
        /// </summary>
        public int GPS_GALRALIO_CONFIG_AUTO_ANSWER = GPS_GALRALIO_CONFIG_CUSTOM + 1;
        public int GPS_GALRALIO_CONFIG_MO_METHOD = GPS_GALRALIO_CONFIG_CUSTOM + 2;
        public int GPS_GALRALIO_CONFIG_POSITION_MODE = GPS_GALRALIO_CONFIG_CUSTOM + 3;
        public int GPS_GALRALIO_CONFIG_UMTS_CALL_FLOW_SELECT = GPS_GALRALIO_CONFIG_CUSTOM + 10;
        public int GPS_GALRALIO_CONFIG_SUPL_USE_SECURITY = GPS_GALRALIO_CONFIG_CUSTOM + 20;
        public int GPS_GALRALIO_CONFIG_TEST_TYPE = GPS_GALRALIO_CONFIG_CUSTOM + 90;
        public int GPS_GALRALIO_CONFIG_AIRTEST = GPS_GALRALIO_CONFIG_CUSTOM + 91;
        /// <summary>
        /// Filled by GetParamAir; test_type is treated as 1-based and search_type as 0-based when
        /// mapped to list entries.
        /// </summary>
        int test_type = -1;
        int search_type = -1;
        int try_number = -1;
        int nLoadFlag = 0;
        ListItems listItems;

        /// <summary>
        /// Status from GetParamAir; non-zero makes LoadGpsValue blank the captions and fall back to
        /// defaults.
        /// </summary>
        int res = 0;

        public QCT3()
        {
            InitializeComponent();
            m_UseGPSDll = UseGPSDll.GetInstance();
            listItems = ListItems.GetInstance();
            m_UseGPSDll.RunStopFix();   // GPS Stop
            GetGpsValues();             // Get current parameter
        }

        void GetGpsValues()
        {
            if (test_type > 3)
            {
                test_type = -1;
            }
            if (search_type > 4)
            {
                search_type = -1;
            }

            // Struct defaults, overwritten below by the values read from the GPS layer.
            nAirTestSt.search_type = GPS_AIRTEST_SEARCH_E_TYPE.GPS_AIRTEST_SEARCH_TYPE_DWELL;   // GPS air test searth type = search dwell
            nAirTestSt.test_type = GPS_AIRTEST_E_TYPE.GPS_AIRTEST_TYPE_MP; // GPS air test type = mobile play
            nAirTestSt.try_number = 0;

            nGpsTestType = m_UseGPSDll.GetParam(GPS_GALRALIO_CONFIG_TEST_TYPE);  // GPS test type
            m_UseGPSDll.GetParamAir(GPS_GALRALIO_CONFIG_AIRTEST, out test_type, out search_type, out try_number, out res);     // GPS air test para get from Target

            textBox1.Text = Convert.ToString(try_number);
            // A test type of 0 is raised to 1, so it maps to the first list entry.
            if (test_type == 0)
            {
                test_type = 1;
            }
            nAirTestSt.test_type = (GPS_AIRTEST_E_TYPE)test_type;
            nAirTestSt.search_type = (GPS_AIRTEST_SEARCH_E_TYPE)search_type;
            nAirTestSt.try_number = (uint)try_number;
        }

        void SetSaveBtnVisible(bool b)
        {
            // Runs through the Dispatcher, so SetGpsStatusAvailable may be called off the UI
            // thread.
            this.Dispatcher.BeginInvoke(() =>
            {
                if (b == true)
                {
                    S1_button7.Visibility = Visibility.Visible;
                    textBlock1.Visibility = Visibility.Collapsed;
                    button1.IsEnabled = true;
                    button2.IsEnabled = true;
                    button3.IsEnabled = true;
                    textBox1.IsEnabled = true;
                    GetGpsValues();
                    // Reset so LoadGpsValue redraws from the freshly read values instead of a list
                    // pick.
                    nLoadFlag = 0;
                    LoadGpsValue();
                }
                else
                {
                    S1_button7.Visibility = Visibility.Collapsed;
                    textBlock1.Visibility = Visibility.Visible;
                    button1.IsEnabled = false;
                    button2.IsEnabled = false;
                    button3.IsEnabled = false;
                    textBox1.IsEnabled = false;
                }
            });

        }

        //This function was called when get the response from GPS target successfully.
        public void SetGpsStatusAvailable()
        {
            SetSaveBtnVisible(true);
        }
        private void S1_button7_Click(object sender, RoutedEventArgs e)
        {
            SetValue();
            Thread.Sleep(1000);
            MessageBox.Show("Saved", "Settings", MessageBoxButton.OK);
        }

        void SetValue()
        {
            //GPS set value
            m_UseGPSDll.SetParam(GPS_GALRALIO_CONFIG_TEST_TYPE, nGpsTestType);        // Set Test Type

            // An empty box saves a try count of 0; other text has already passed
            // ConvertStringToInt.
            nAirTestSt.try_number = String.IsNullOrEmpty(textBox1.Text) ? 0 : Convert.ToUInt32(textBox1.Text);
            m_UseGPSDll.SetParamAir(GPS_GALRALIO_CONFIG_AIRTEST, nAirTestSt);    // Set Air Test Type
        }

        private void NavigateListPage(int nStrings, int nItem, string str)
        {
            // The shared state must be set before navigating, because ListItemsPage reads it in
            // its constructor.
            listItems.SetSelectStrings(nStrings);   // Select String
            listItems.SetSelectItem(nItem); 
            listItems.SetTitle(str);
            PhoneApplicationFrame rootFrame = Application.Current.RootVisual as PhoneApplicationFrame;
            rootFrame.Navigate(new Uri("/FactoryMenu/6.Engineer Menu/2.Device Test/6.Sensor Test/4.GPS Test/ListItemsPage.xaml", UriKind.Relative));
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            LoadGpsValue();
        }

        void LoadGpsValue()
        {
            // First load, or after SetSaveBtnVisible(true): show the values read from the GPS
            // layer.
            if (nLoadFlag == 0)
            {
                if (res != 0)
                {
                    button1.Content = "";
                    button2.Content = "";
                    button3.Content = "";
                    nGpsTestType = 0;
                    test_type = 1;
                    search_type = 0;
                }
                else
                {
                    if (nGpsTestType > 0)
                    {
                        // List 6 holds test types indexed by value minus one: a test type of 2
                        // shows entry 1.
                        listItems.SetSelectStrings(6);
                        button1.Content = listItems.GetSelectString(nGpsTestType-1);
                    }
                    else
                    {
                        button1.Content = "";
                    }

                    if (test_type >= 0)
                    {
                        if (test_type == 0)
                        {
                            test_type = 1;
                        }
                        listItems.SetSelectStrings(7);
                        button2.Content = listItems.GetSelectString(test_type - 1);
                    }
                    else
                    {
                        button2.Content = "";
                    }

                    if (search_type >= 0)
                    {
                        listItems.SetSelectStrings(8);
                        button3.Content = listItems.GetSelectString(search_type);
                    }
                    else
                    {
                        button3.Content = "";
                    }
                }
            }
            else
            {
                // Later loads follow a return from ListItemsPage; the list number last set tells
                // which button was edited. Picking entry 0 of list 7 sets test_type to 1.
                if (listItems.GetSelectStringsNum() == 6)//gps test type
                {
                    button1.Content = listItems.GetSelectString(listItems.GetSelectItem());
                    nGpsTestType = listItems.GetSelectItem()+1;
                }
                else if (listItems.GetSelectStringsNum() == 7)//air test type
                {
                    button2.Content = listItems.GetSelectString(listItems.GetSelectItem());
                    test_type = listItems.GetSelectItem() + 1;
                    nAirTestSt.test_type = (GPS_AIRTEST_E_TYPE)test_type;
                }
                else if(listItems.GetSelectStringsNum() == 8)//air search type
                {
                    button3.Content = listItems.GetSelectString(listItems.GetSelectItem());
                    // Search type is kept 0-based, the same as the list index.
                    search_type = listItems.GetSelectItem();
                    nAirTestSt.search_type = (GPS_AIRTEST_SEARCH_E_TYPE)listItems.GetSelectItem();
                }
            }
            nLoadFlag = 1;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Converts to the list page's zero-based index: 0 stays 0, otherwise value minus one.
            if (nGpsTestType == 0)
            {
                NavigateListPage(6, nGpsTestType, "Test Type");
            }
            else
            {
                NavigateListPage(6, nGpsTestType-1, "Test Type");
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            if (test_type == 0)
            {
                NavigateListPage(7, test_type, "Air Test Type");
            }
            else
            {
                NavigateListPage(7, test_type-1, "Air Test Type");
            }
        }
       

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            // Search type is already 0-based, so it is passed unchanged.
            NavigateListPage(8, search_type, "Search Type");
        }

        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Setting Text raises this event again, so the filter repeats until the text passes;
            // the caret is then moved to the end.
            textBox1.Text = ConvertStringToInt(textBox1.Text);
            textBox1.SelectionStart = textBox1.Text.Length;
        }

        /// <summary>
        /// Drops the last character when the text isn't a non-negative Int32: "12a" becomes "12",
        /// and "-5" (overflow on the unsigned conversion) becomes "-", then "" on the next pass.
        /// For empty text Substring throws and the inner catch leaves "" as it is.
        /// </summary>
        string ConvertStringToInt(string str)
        {
            try
            {
                Convert.ToUInt32(Convert.ToInt32(str));
            }
            catch (Exception)
            {
                try
                {
                    str = str.Substring(0, str.Length - 1);
                }
                catch (Exception)
                {
                }
            }
            return str;
        }
    }
}
