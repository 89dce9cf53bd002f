/*
 * Edits GPS test settings held by the shared UseGPSDll instance and saves them back. The
 * constructor stops any running fix and copies the stored values into page fields. Each choice
 * button records in the shared ListItems object which list, item and title ListItemsPage should
 * show, then opens that page. On return, LoadGpsValue copies the picked item back into the
 * matching field and button. The Save button writes every field to UseGPSDll and persists it, the
 * two text boxes are filtered to integer text as typed, and SetGpsStatusAvailable re-enables the
 * controls and reloads all values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace ObdaNia
{
    public partial class QCT1 : PhoneApplicationPage
    {
        private int ReadGPSLock;
        private int nFixMode;
        private int nQOSAccuracy;
        private int nColdStart;
        private int n2GMOLRSupport;
        private int n3GMOLRSupport;
        private int nAllMOLRSupport;
        private int nPositionMode;
        private int nAutoAnswer;
        private int nMoMethod;
        private int nSupl_Security;
        private int nGpsTestType;
        private GPS_AIRTEST_S_TYPE nAirTestSt;
        private string strUMTSPDEServerURL = new string(' ', 128);

        /// <summary>
        /// Parameter identifiers for UseGPSDll's GetParam and SetParam; of these, this page reads
        /// and writes only GPS_GALRALIO_CONFIG_AUTO_ANSWER.
        /// </summary>
        public int GPS_CONFIG_CUSTOM_1X_PDE = 1142;
        public int GPS_CONFIG_CUSTOM_UMTS_PDE = 1143;
        public int GPS_CONFIG_CUSTOM_1X_MPC = 1144;
        public int GPS_CONFIG_CUSTOM_LOCAL_PDE = 1145;
        public int GPS_CONFIG_CUSTOM_WRITE_GPS_LOCK = 1146;
        public int GPS_CONFIG_CUSTOM_READ_GPS_LOCK = 1147;
        public int GPS_CONFIG_CUSTOM_DELETE_AIDING_DATA = 1148;
        public int GPS_CONFIG_CUSTOM_ON_DEMAND_READY_MODE = 1149;
        public int GPS_CONFIG_CUSTOM_ON_DEMAND_LOW_POWER_MODE = 1150;
        public const int GPS_CONFIG_CUSTOM = 256;
        public const int GPS_GALRALIO_CONFIG_CUSTOM = 3256;

        public int GPS_GALRALIO_CONFIG_AUTO_ANSWER = 3257;
        public int GPS_GALRALIO_CONFIG_MO_METHOD = 3258;
        public int GPS_GALRALIO_CONFIG_POSITION_MODE = 3259;

        public int GPS_CONFIG_CUSTOM_SBAS = 1151;
        public int GPS_GALRALIO_CONFIG_UMTS_CALL_FLOW_SELECT = 3266;
        public int GPS_GALRALIO_CONFIG_SUPL_USE_SECURITY = 3276;
        public int GPS_GALRALIO_CONFIG_TEST_TYPE = 3346;
        public int GPS_GALRALIO_CONFIG_AIRTEST = 3347;

        private UseGPSDll m_UseGPSDll;

        private int test_type = 0;
        private int search_type = 0;
        private int try_number = 0;

        private ListItems listItems;

        // Constructor
        public QCT1()
        {
            InitializeComponent();

            // Both are shared singletons: UseGPSDll holds the stored settings, and ListItems
            // carries the selection to and from ListItemsPage.
            m_UseGPSDll = UseGPSDll.GetInstance();

            listItems = ListItems.GetInstance();

            // Stops any active fix before the stored values are read.
            m_UseGPSDll.RunStopFix();

            GetGpsValues();

            textBox1.Text = Convert.ToString(m_UseGPSDll.NumberOfFixes);
        }

        private void GetGpsValues()
        {
            nAutoAnswer = m_UseGPSDll.GetParam(GPS_GALRALIO_CONFIG_AUTO_ANSWER);
            // Its return value is unused; the call matters because it sets nHintValue to the list
            // index.
            GetHintValue();
            S1_textBox2.Text = Convert.ToString(m_UseGPSDll.QOSAccuracyStatus);
            nNoFixData = m_UseGPSDll.NoFixData;
            nFixModeStatus = m_UseGPSDll.FixModeStatus;
            nColdStartStatus = m_UseGPSDll.ColdStartStatus;
        }
        private void SetSaveBtnVisible(Boolean b)
        {
            // The control changes run on the UI thread through the page Dispatcher, queued rather
            // than applied at once.
            Dispatcher.BeginInvoke(delegate()
            {
                if (b)
                {
                    S1_button6.Visibility = System.Windows.Visibility.Visible;
                    textBlock1.Visibility = System.Windows.Visibility.Collapsed;
                    button1.IsEnabled = true;
                    button2.IsEnabled = true;
                    button3.IsEnabled = true;
                    button4.IsEnabled = true;
                    S1_textBox2.IsEnabled = true;
                    textBox1.IsEnabled = true;
                    GetGpsValues();
                    // Resetting the flag makes LoadGpsValue refill every button from the freshly
                    // read fields instead of applying a single list choice.
                    nLoadFlag = 0;
                    LoadGpsValue();
                }
                else
                {
                    S1_button6.Visibility = System.Windows.Visibility.Collapsed;
                    textBlock1.Visibility = System.Windows.Visibility.Visible;
                    button1.IsEnabled = false;
                    button2.IsEnabled = false;
                    button3.IsEnabled = false;
                    button4.IsEnabled = false;
                    S1_textBox2.IsEnabled = false;
                    textBox1.IsEnabled = false;
                }
            });
        }

        public void SetGpsStatusAvailable()
        {
            SetSaveBtnVisible(true);
        }

        private void S1_button6_Click(object sender, RoutedEventArgs e)
        {
            // For cold-start choices 0, 1 and 3 the save is refused while the engine reports an
            // active session; any other choice saves without that check.
            if (nColdStartStatus == 0 || nColdStartStatus == 1 || nColdStartStatus == 3)
            {
                if (m_UseGPSDll.GetGpsStatus() == (int)GpsStatus.GPS_STATUS_SESSION_BEGIN)
                {
                    MessageBox.Show("Please Restart later. Current Engine is active");
                }
                else
                {
                    SetValue();
                    // Blocks the UI thread for one second before the confirmation appears.
                    System.Threading.Thread.Sleep(1000);
                    MessageBox.Show("Saved", "Settings", MessageBoxButton.OK);
                }
            }
            else
            {
                SetValue();
                System.Threading.Thread.Sleep(1000);
                MessageBox.Show("Saved", "Settings", MessageBoxButton.OK);
            }
            
        }

        private void SetValue()
        {
            m_UseGPSDll.SetParam(GPS_GALRALIO_CONFIG_AUTO_ANSWER, nAutoAnswer);
            // Applies the cold-start type to the engine as well as storing it in the property
            // below.
            m_UseGPSDll.SetColdStartType(nColdStartStatus);
            m_UseGPSDll.ColdStartStatus = nColdStartStatus;
            // Empty boxes save as 0; the TextChanged filters keep any other text numeric for
            // Convert.ToInt32.
            m_UseGPSDll.QOSAccuracyStatus = String.IsNullOrEmpty(S1_textBox2.Text) ? 0 : Convert.ToInt32(S1_textBox2.Text);
            m_UseGPSDll.NumberOfFixes = String.IsNullOrEmpty(textBox1.Text) ? 0 : Convert.ToInt32(textBox1.Text);
            m_UseGPSDll.FixModeStatus = nFixModeStatus;
            // Converts the list index back into the raw interval value before storing it.
            m_UseGPSDll.HintValue = SetHintValue();
            m_UseGPSDll.NoFixData = nNoFixData;
            // Persists the values just assigned; without this call they live only in the UseGPSDll
            // instance.
            m_UseGPSDll.SetIsolatedStorageSettings();
        }

        private int GetHintValue()
        {
            // Maps raw values 0, 1, 2, 5, 10, 20, 30 and 60 to list indices 0 through 7, e.g. 20
            // gives 5; any other value leaves nHintValue unchanged.
            int hintValue = m_UseGPSDll.HintValue;

            if (hintValue == 0)
            {
                nHintValue = 0;
            }
            else if (hintValue == 1)
            {
                nHintValue = 1;
            }
            else if (hintValue == 2)
            {
                nHintValue = 2;
            }
            else if (hintValue == 5)
            {
                nHintValue = 3;
            }
            else if (hintValue == 10)
            {
                nHintValue = 4;
            }
            else if (hintValue == 20)
            {
                nHintValue = 5;
            }
            else if (hintValue == 30)
            {
                nHintValue = 6;
            }
            else if (hintValue == 60)
            {
                nHintValue = 7;
            }

            return hintValue;
        }

        private int SetHintValue()
        {
            // Inverse of GetHintValue: index 5 yields 20, and an index outside 0 to 7 yields 0.
            int hintValue = 0;
            if (nHintValue == 0)
            {
                hintValue = 0;
            }
            else if (nHintValue == 1)
            {
                hintValue = 1;
            }
            else if (nHintValue == 2)
            {
                hintValue = 2;
            }
            else if (nHintValue == 3)
            {
                hintValue = 5;
            }
            else if (nHintValue == 4)
            {
                hintValue = 10;
            }
            else if (nHintValue == 5)
            {
                hintValue = 20;
            }
            else if (nHintValue == 6)
            {
                hintValue = 30;
            }
            else if (nHintValue == 7)
            {
                hintValue = 60;
            }
            return hintValue;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            NavigateListPage(0, nColdStartStatus, "Aiding Data");
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            NavigateListPage(1, nAutoAnswer, "Auto Answer");
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            // List 9 is indexed by nHintValue, the list position, not by the raw interval value.
            NavigateListPage(9, nHintValue, "Interval");
        }

        private void button4_Click(object sender, RoutedEventArgs e)
        {
            // The operation-mode list sits one behind the stored status: status 3 selects item 2,
            // while statuses 0 and 1 both select item 0. LoadGpsValue adds the 1 back.
            if (nFixModeStatus == 0)
            {
                NavigateListPage(10, nFixModeStatus, "Operation Mode");
            }
            else
            {
                NavigateListPage(10, nFixModeStatus - 1, "Operation Mode");
            }
        }

        private void button5_Click(object sender, RoutedEventArgs e)
        {
            NavigateListPage(11, nNoFixData, "Intermediate Data");
        }

        private void NavigateListPage(int nStrings, int nItem, string str)
        {
            // ListItems is the only channel to ListItemsPage; LoadGpsValue reads the picked item
            // from it when this page loads again.
            listItems.SetSelectStrings(nStrings);
            listItems.SetSelectItem(nItem);
            listItems.SetTitle(str);
            ((PhoneApplicationFrame)Application.Current.RootVisual).Navigate(new Uri("/FactoryMenu/6.Engineer Menu/2.Device Test/6.Sensor Test/4.GPS Test/ListItemsPage.xaml", UriKind.Relative));
        }

        /// <summary>
        /// Fires on first display and again on each return from ListItemsPage.
        /// </summary>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            LoadGpsValue();
        }

        private void LoadGpsValue()
        {
            // On the first load, or after SetSaveBtnVisible(true), every button is filled from the
            // stored fields; later loads apply only the list that was just opened.
            if (nLoadFlag == 0)
            {
                listItems.SetSelectStrings(0);
                button1.Content = listItems.GetSelectString(nColdStartStatus);
                listItems.SetSelectStrings(1);
                button2.Content = listItems.GetSelectString(nAutoAnswer);
                listItems.SetSelectStrings(9);
                button3.Content = listItems.GetSelectString(nHintValue);
                listItems.SetSelectStrings(10);
                // On this path GetGpsValues has just copied UseGPSDll.FixModeStatus into
                // nFixModeStatus, so both hold the same status.
                if (m_UseGPSDll.FixModeStatus == 0)
                {
                    button4.Content = listItems.GetSelectString(nFixModeStatus);
                }
                else
                {
                    button4.Content = listItems.GetSelectString(nFixModeStatus - 1);
                }
                listItems.SetSelectStrings(11);
                button5.Content = listItems.GetSelectString(nNoFixData);
            }
            else
            {
                // Branches on which list ListItemsPage last showed, as recorded by
                // NavigateListPage.
                if (listItems.GetSelectStringsNum() == 0)
                {
                    button1.Content = listItems.GetSelectString(listItems.GetSelectItem());
                    nColdStartStatus = listItems.GetSelectItem();
                }
                else if (listItems.GetSelectStringsNum() == 1)
                {
                    button2.Content = listItems.GetSelectString(listItems.GetSelectItem());
                    nAutoAnswer = listItems.GetSelectItem();
                }
                else if (listItems.GetSelectStringsNum() == 9)
                {
                    button3.Content = listItems.GetSelectString(listItems.GetSelectItem());
                    nHintValue = listItems.GetSelectItem();
                }
                else if (listItems.GetSelectStringsNum() == 10)
                {
                    button4.Content = listItems.GetSelectString(listItems.GetSelectItem());
                    // Adds back the offset removed in button4_Click, e.g. item 2 stores status 3.
                    nFixModeStatus = listItems.GetSelectItem() + 1;
                }
                else if (listItems.GetSelectStringsNum() == 11)
                {
                    button5.Content = listItems.GetSelectString(listItems.GetSelectItem());
                    nNoFixData = listItems.GetSelectItem();
                }
            }
            // Until the flag is reset, later loads apply only single list choices.
            nLoadFlag = 1;
        }

        int nLoadFlag;
        int nHintValue;

        int nNoFixData;
        int nFixModeStatus;
        int nColdStartStatus;
        private void S1_textBox2_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Rewriting Text keeps the box to integer text, and setting SelectionStart puts the
            // caret back after the last character.
            S1_textBox2.Text = ConvertStringToInt(S1_textBox2.Text);
            S1_textBox2.SelectionStart = S1_textBox2.Text.Length;
        }

        private string ConvertStringToInt(string str)
        {
            try
            {
                // The parsed value is discarded; only whether parsing throws matters.
                Convert.ToInt32(str);
            }
            catch (Exception)
            {
                // For an empty string, parsing fails and Substring(0, -1) throws; the inner catch
                // absorbs that, so the empty text is returned unchanged.
                try
                {
                    // Drops only the last character on any failure, including overflow: "12a"
                    // becomes "12".
                    str = str.Substring(0, str.Length - 1);
                }
                catch (Exception)
                {
                }
            }
            return str;
        }

        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {

            // Applies the same integer filter as the accuracy box.
            textBox1.Text = ConvertStringToInt(textBox1.Text);
            textBox1.SelectionStart = textBox1.Text.Length;
        }
    }
}
