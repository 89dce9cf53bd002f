/*
 * Builds a Wi-Fi WMM power-save test page. The constructor adds three custom combo boxes to
 * WMMGrid, for power-save mode, service period and roaming delta. PrevRegistrySetting then reads
 * driver parameters under the Comm\BCMSDDHD1\Parms key through one WiFiClass instance and shows
 * them in the combos, the ON/OFF labels and the text boxes. The WMM, UAPSD and UAPSD auto-trigger
 * toggles flip a static flag, update their label and pass "1" or "0" to SetWiFiReg at once. The
 * four QoS access-category toggles only change flags, which BTN_UApsdAutoSet_Click later sends
 * with the service period and trigger period. The other buttons pass text-box or combo values
 * straight to WiFiClass methods.
 */
namespace FactoryMenu
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.Phone.Controls;
    using System;
    using System.Windows.Media;

    public partial class WMMPSTest : PhoneApplicationPage
    {
        /// <summary>
        /// The constructor creates these combo boxes, and PrevRegistrySetting then sets their
        /// SelectedIndex, so they must exist before it runs.
        /// </summary>
        UserComboBox WMMPSModeCombo = null;
        UserComboBox WMMSerPCombo = null;
        UserComboBox WMMDeltaCombo = null;
        /// <summary>
        /// Every registry read, registry write and driver command on this page goes through this
        /// one WiFiClass instance.
        /// </summary>
        WiFiClass WMMPS_Test = new WiFiClass();

        public WMMPSTest()
        {
            InitializeComponent();
            CreatePSModeComboBox();
            CreateServicePeriodComboBox();
            CreateDeltaComboBox();
            // Must run after the three Create calls, because it assigns SelectedIndex on all three
            // combos and would hit null fields otherwise.
            PrevRegistrySetting();
        }
        private void CreatePSModeComboBox()
        {
            StackPanel userComboBoxHolder = new StackPanel();
            // Item order matters: the selected index, 0 to 2, is what the handler passes on and
            // what the PowerSaveMode registry value is mapped back to.
            List<string> itemList = new List<string>() 
            {
                "OFF",
                "802.11. PS",
                "FAST PS",
            };

            WMMPSModeCombo = new UserComboBox(itemList, userComboBoxHolder, 4, 180, false);
            WMMPSModeCombo.SelectedIndexChanged += WMMPSModeCombo_SelectedIndexChanged;
            userComboBoxHolder.Margin = new Thickness(215, 42, 0, 0);
            userComboBoxHolder.HorizontalAlignment = HorizontalAlignment.Left;
            userComboBoxHolder.VerticalAlignment = VerticalAlignment.Top;
            userComboBoxHolder.Children.Add(WMMPSModeCombo);

            WMMGrid.Children.Add(userComboBoxHolder);
        }
        private void WMMPSModeCombo_SelectedIndexChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            int u32Mode_Value = 0;
            // The index is passed as the mode number, so OFF is 0, "802.11. PS" is 1 and "FAST PS"
            // is 2.
            u32Mode_Value = WMMPSModeCombo.SelectedIndex;
            WMMPS_Test.SelchangePsmodeMenu(u32Mode_Value);
        }
        private void CreateServicePeriodComboBox()
        {
            StackPanel userComboBoxHolder = new StackPanel();
            // Indices 0 to 3 map to the service periods shown. The upper four bits of WME_qosinfo
            // select this index, and the index, not the number, is what BTN_UApsdAutoSet_Click
            // sends.
            List<string> itemList = new List<string>()
            {
                "0",
                "2",
                "4",
                "6",
            };

            WMMSerPCombo = new UserComboBox(itemList, userComboBoxHolder, 5, 200, false);
            WMMSerPCombo.SelectedIndexChanged += WMMSerPCombo_SelectedIndexChanged;
            userComboBoxHolder.Margin = new Thickness(223, 293, 0, 0);
            userComboBoxHolder.HorizontalAlignment = HorizontalAlignment.Left;
            userComboBoxHolder.VerticalAlignment = VerticalAlignment.Top;
            WMMSerPCombo.SelectedIndex = 0;
            userComboBoxHolder.Children.Add(WMMSerPCombo);

            WMMGrid.Children.Add(userComboBoxHolder);
        }
        /// <summary>
        /// Does nothing; the chosen service period is only read when BTN_UApsdAutoSet_Click runs.
        /// </summary>
        private void WMMSerPCombo_SelectedIndexChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {

        }
        private void CreateDeltaComboBox()
        {
            StackPanel userComboBoxHolder = new StackPanel();
            // Indices 0 to 2 stand for deltas 10, 20 and 30. RoamDelta is mapped back to these
            // indices, and RoamingDeltaSet receives the index, not the number.
            List<string> itemList = new List<string>()
            {
                "10",
                "20",
                "30",
            };

            WMMDeltaCombo = new UserComboBox(itemList, userComboBoxHolder, 4, 240, true);
            WMMDeltaCombo.SelectedIndexChanged += WMMDeltaCombo_SelectedIndexChanged;
            userComboBoxHolder.Margin = new Thickness(93, 638, 0, 0);
            userComboBoxHolder.HorizontalAlignment = HorizontalAlignment.Left;
            userComboBoxHolder.VerticalAlignment = VerticalAlignment.Top;
            WMMDeltaCombo.spMargin = userComboBoxHolder.Margin;
            WMMDeltaCombo.SelectedIndex = 0;
            userComboBoxHolder.Children.Add(WMMDeltaCombo);

            WMMGrid.Children.Add(userComboBoxHolder);
        }
        /// <summary>
        /// Does nothing; the delta is only applied by BTN_Rom_DeltaSet_Click.
        /// </summary>
        private void WMMDeltaCombo_SelectedIndexChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {

        }

        /* WMM PS Test */

        //About OFF and ON Mode
        public static Boolean m_UAPSDModeOn = false;
        /// <summary>
        /// These seven flags are static, so every instance of the page shares them and they outlive
        /// it. PrevRegistrySetting overwrites all seven from the registry each time the page is
        /// constructed, so the initial values only matter before that.
        /// </summary>
        public static Boolean m_UAPSDAutoModeOn = true;
        public static Boolean m_WMMModeOn = false;
        public static Boolean m_QoSBEModeOn = true;
        public static Boolean m_QoSBKModeOn = true;
        public static Boolean m_QoSVIModeOn = true;
        public static Boolean m_QoSVOModeOn = true;

        /// <summary>
        /// Flips only the BE flag and its label; nothing reaches the driver until
        /// BTN_UApsdAutoSet_Click passes the four QoS flags on. The BK, VI and VO handlers below
        /// follow the same pattern.
        /// </summary>
        private void WmmPS_BE(object sender, RoutedEventArgs e)
        {
            if (m_QoSBEModeOn == false)
            {
                m_QoSBEModeOn = true;
                WMM_BE_Text.Text = "ON";
            }
            else
            {
                m_QoSBEModeOn = false;
                WMM_BE_Text.Text = "OFF";
            }
        }
        private void WmmPS_BK(object sender, RoutedEventArgs e)
        {
            if (m_QoSBKModeOn == false)
            {
                m_QoSBKModeOn = true;
                WMM_BK_Text.Text = "ON";
            }
            else
            {
                m_QoSBKModeOn = false;
                WMM_BK_Text.Text = "OFF";
            }
        }
        private void WmmPS_VI(object sender, RoutedEventArgs e)
        {
            if (m_QoSVIModeOn == false)
            {
                m_QoSVIModeOn = true;
                WMM_VI_Text.Text = "ON";
            }
            else
            {
                m_QoSVIModeOn = false;
                WMM_VI_Text.Text = "OFF";
            }
        }
        private void WmmPS_VO(object sender, RoutedEventArgs e)
        {
            if (m_QoSVOModeOn == false)
            {
                m_QoSVOModeOn = true;
                WMM_VO_Text.Text = "ON";
            }
            else
            {
                m_QoSVOModeOn = false;
                WMM_VO_Text.Text = "OFF";
            }
        }
        /// <summary>
        /// Unlike the QoS toggles, this takes effect at once: the new state goes to the WME value
        /// as "1" or "0". SetWiFiReg returns changeF, but it is not examined.
        /// </summary>
        private void WmmPS_WMMMode(object sender, RoutedEventArgs e)
        {
            int changeF;

            if (m_WMMModeOn == false)
            {
                string wme_Mod = "1";

                m_WMMModeOn = true;
                WMMMode_Text.Text = "ON";

                WMMPS_Test.SetWiFiReg("WME", "Comm\\BCMSDDHD1\\Parms", wme_Mod, out changeF);
            }
            else
            {
                string wme_Mod = "0";

                m_WMMModeOn = false;
                WMMMode_Text.Text = "OFF";

                WMMPS_Test.SetWiFiReg("WME", "Comm\\BCMSDDHD1\\Parms", wme_Mod, out changeF);
            }
        }
        /// <summary>
        /// Same toggle-and-write pattern as the WMM toggle, applied to the ApsdAutoTrigger value.
        /// </summary>
        private void WmmPS_UAPSDAuto(object sender, RoutedEventArgs e)
        {
            int changeF;

            if (m_UAPSDAutoModeOn == false)
            {
                string Auto_uapsd = "1";

                m_UAPSDAutoModeOn = true;
                UAPSDAuto_Text.Text = "ON";

                WMMPS_Test.SetWiFiReg("ApsdAutoTrigger", "Comm\\BCMSDDHD1\\Parms", Auto_uapsd, out changeF);
            }
            else
            {
                string Auto_uapsd = "0";

                m_UAPSDAutoModeOn = false;
                UAPSDAuto_Text.Text = "OFF";

                WMMPS_Test.SetWiFiReg("ApsdAutoTrigger", "Comm\\BCMSDDHD1\\Parms", Auto_uapsd, out changeF);
            }
        }
        /// <summary>
        /// Same toggle-and-write pattern as the WMM toggle, applied to the WmeApsd value.
        /// </summary>
        private void WmmPS_UAPSD(object sender, RoutedEventArgs e)
        {
            int changeF;

            if (m_UAPSDModeOn == false)
            {
                string apsd_Mod = "1";

                m_UAPSDModeOn = true;
                UAPSD_Text.Text = "ON";

                WMMPS_Test.SetWiFiReg("WmeApsd", "Comm\\BCMSDDHD1\\Parms", apsd_Mod, out changeF);
            }
            else
            {
                string apsd_Mod = "0";

                m_UAPSDModeOn = false;
                UAPSD_Text.Text = "OFF";

                WMMPS_Test.SetWiFiReg("WmeApsd", "Comm\\BCMSDDHD1\\Parms", apsd_Mod, out changeF);
            }
        }
        private void BTN_WMM_PSMode_Click(object sender, RoutedEventArgs e)
        {
            string CMD;
            string CMD_Val;

            var inputVal = LisInter_CMD;
            CMD_Val = inputVal.Text.ToString();
            // The raw text is appended without checks, so entering 3 gives the command "bcn_li_bcn
            // 3". Both the full command and the bare value are handed to ListenItvExe.
            CMD = "bcn_li_bcn " + CMD_Val;
            WMMPS_Test.ListenItvExe(CMD, CMD_Val);
        }

        /// <summary>
        /// Loads the current driver settings into the controls. An empty value stands for a missing
        /// setting and is replaced by a default. A value that is present is parsed with int.Parse,
        /// which throws FormatException on non-numeric text. Because the constructor calls this
        /// method, such a value would make page construction fail.
        /// </summary>
        private void PrevRegistrySetting()
        {
            string Source;
            string Get_Val = "";
            int changeF = 0;

            Source = "\\Comm\\BCMSDDHD1\\Parms";

            //1.Select PS Mode
            WMMPS_Test.GetWiFiReg("PowerSaveMode", Source, out Get_Val, out changeF);
            if (Get_Val.ToString() == "")
            {
                WMMPSModeCombo.SelectedIndex = 0;
            }
            else
            {
                // Precondition: PowerSaveMode must be 0 to 2 to match the three items of
                // WMMPSModeCombo.
                WMMPSModeCombo.SelectedIndex = int.Parse(Get_Val.ToString());
            }

            //2.Set ListenInterval
            WMMPS_Test.GetWiFiReg("ListenInt", Source, out Get_Val, out changeF);
            if (Get_Val.ToString() == "")
            {
                Get_Val = "0";
            }
            LisInter_CMD.Text = Get_Val;

            //3.WMM
            WMMPS_Test.GetWiFiReg("WME", Source, out Get_Val, out changeF);
            // Only the exact string "0" counts as off, so an empty or missing WME value shows ON.
            // WmeApsd below is treated the same way.
            if (Get_Val.ToString() == "0")
            {
                m_WMMModeOn = false;
                WMMMode_Text.Text = "OFF";
            }
            else
            {
                m_WMMModeOn = true;
                WMMMode_Text.Text = "ON";
            }

            //4.UAPSD
            WMMPS_Test.GetWiFiReg("WmeApsd", Source, out Get_Val, out changeF);
            if (Get_Val.ToString() == "0")
            {
                m_UAPSDModeOn = false;
                UAPSD_Text.Text = "OFF";
            }
            else
            {
                m_UAPSDModeOn = true;
                UAPSD_Text.Text = "ON";
            }

            //5~6. QoS_Info-Max SP Len/QoS-VOICE,VIDEO,BK,BE
            WMMPS_Test.GetWiFiReg("WME_qosinfo", Source, out Get_Val, out changeF);

            if (Get_Val.ToString() == "")
            {
                Get_Val = "0";
            }

            // WME_qosinfo holds the four QoS flags in its low four bits and the service-period
            // index in bits 4 to 7. For example, 43 (0x2B, binary 0010 1011) turns VO, VI and BE
            // on and BK off, and selects service-period index 2, shown as "4".
            int qosinfoStrChar = int.Parse(Get_Val.ToString());

            //QoS-VOICE&QoS-VIDEO&QoS-BK&QoS-BE
            if ((qosinfoStrChar & 0x1) == 0X1)
            {
                m_QoSVOModeOn = true;
                WMM_VO_Text.Text = "ON";
            }
            else
            {
                m_QoSVOModeOn = false;
                WMM_VO_Text.Text = "OFF";
            }
            if ((qosinfoStrChar & 0x2) == 0X2)
            {
                m_QoSVIModeOn = true;
                WMM_VI_Text.Text = "ON";
            }
            else
            {
                m_QoSVIModeOn = false;
                WMM_VI_Text.Text = "OFF";
            }
            if ((qosinfoStrChar & 0x4) == 0X4)
            {
                m_QoSBKModeOn = true;
                WMM_BK_Text.Text = "ON";
            }
            else
            {
                m_QoSBKModeOn = false;
                WMM_BK_Text.Text = "OFF";
            }
            if ((qosinfoStrChar & 0x8) == 0X8)
            {
                m_QoSBEModeOn = true;
                WMM_BE_Text.Text = "ON";
            }
            else
            {
                m_QoSBEModeOn = false;
                WMM_BE_Text.Text = "OFF";
            }

            // WMMSerPCombo has only indices 0 to 3, so an upper nibble of 4 to 15 falls back to
            // index 0.
            if (((qosinfoStrChar & 0xF0) >> 4) < 0 || ((qosinfoStrChar & 0xF0) >> 4) > 3)
            {
                WMMSerPCombo.SelectedIndex = 0;
            }
            else
            {
                WMMSerPCombo.SelectedIndex = ((qosinfoStrChar & 0xF0) >> 4);
            }

            //7. UApsdAutoTriggerUS
            WMMPS_Test.GetWiFiReg("ApsdAutoTrigger", Source, out Get_Val, out changeF);
            if (Get_Val.ToString() == "")
            {
                Get_Val = "0";
            }

            // An empty value was already mapped to "0", so a missing ApsdAutoTrigger shows OFF,
            // unlike WME and WmeApsd.
            if (Get_Val.ToString() == "0")
            {
                m_UAPSDAutoModeOn = false;
                UAPSDAuto_Text.Text = "OFF";
            }
            else
            {
                m_UAPSDAutoModeOn = true;
                UAPSDAuto_Text.Text = "ON";
            }

            //8. UApsdAutoTriggerStatePrd
            WMMPS_Test.GetWiFiReg("ApsdTriggerPrd", Source, out Get_Val, out changeF);
            if (Get_Val.ToString() == "")
            {
                Get_Val = "0";
            }
            // The trigger period, scan period and roam trigger are shown as raw text, and their
            // Set buttons send whatever text the user leaves there.
            WMM_Auto_Text.Text = Get_Val.ToString();

            //9. RoamScanPeriod
            WMMPS_Test.GetWiFiReg("RoamScanPrd", Source, out Get_Val, out changeF);
            if (Get_Val.ToString() == "")
            {
                Get_Val = "0";
            }
            Ro_PeriodSet_Text.Text = Get_Val.ToString();

            //10. RoamScanTrigger
            WMMPS_Test.GetWiFiReg("RoamTrigger", Source, out Get_Val, out changeF);
            if (Get_Val.ToString() == "")
            {
                Get_Val = "0";
            }
            Ro_Trigger_Text.Text = Get_Val.ToString();

            //11. RoamDelta
            WMMPS_Test.GetWiFiReg("RoamDelta", Source, out Get_Val, out changeF);
            // An empty RoamDelta only sets Get_Val and leaves the combo at index 0 from
            // CreateDeltaComboBox, which is also "10". Any value other than 10, 20 or 30 selects
            // index 1, shown as "20".
            if (Get_Val.ToString() == "")
            {
                Get_Val = "10";
            }
            else if (Get_Val.ToString() == "10")
            {
                WMMDeltaCombo.SelectedIndex = 0;
            }
            else if (Get_Val.ToString() == "20")
            {
                WMMDeltaCombo.SelectedIndex = 1;
            }
            else if (Get_Val.ToString() == "30")
            {
                WMMDeltaCombo.SelectedIndex = 2;
            }
            else
            {
                WMMDeltaCombo.SelectedIndex = 1;
            }
         }
        private void BTN_Rom_DeltaSet_Click(object sender, RoutedEventArgs e)
        {
            // Sends the combo index 0 to 2, not the delta value itself.
            int mainSP = WMMDeltaCombo.SelectedIndex;
            WMMPS_Test.RoamingDeltaSet(mainSP);
        }
        private void Ro_PeriodSet_Click(object sender, RoutedEventArgs e)
        {
            string CMD_Val;
            var inputVal = Ro_PeriodSet_Text;
            CMD_Val = inputVal.Text;
            WMMPS_Test.ScanPeriodSet(CMD_Val);
        }
        private void BTN_RoTrigger_SET_Click(object sender, RoutedEventArgs e)
        {
            string CMD_Val;
            var inputVal = Ro_Trigger_Text;
            CMD_Val = inputVal.Text;
            WMMPS_Test.TriggerValSet(CMD_Val);
        }
        private void BTN_UApsdAutoSet_Click(object sender, RoutedEventArgs e)
        {
            int mainSP;
            string CMD_Val;

            // Sends the service-period index and the four QoS flags as they stand after any
            // toggles, together with the auto-trigger period text.
            mainSP = WMMSerPCombo.SelectedIndex;
            var inputVal = WMM_Auto_Text;
            CMD_Val = inputVal.Text;

            WMMPS_Test.UApsdAutoISet(mainSP, m_QoSBEModeOn, m_QoSBKModeOn, m_QoSVIModeOn, m_QoSVOModeOn, CMD_Val);
        }
        private void Border_Loaded(object sender, RoutedEventArgs e)
        {
            Border _border = sender as Border;
            // Takes the border colour from the theme's foreground brush.
            _border.BorderBrush = Resources["PhoneForegroundBrush"] as SolidColorBrush;
        }
        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox _textbox = sender as TextBox;
            SolidColorBrush _brush = Resources["PhoneBackgroundBrush"] as SolidColorBrush;

            // Color.ToString gives #AARRGGBB, so these checks match opaque black and opaque white.
            // A black theme background gets a white box and a white one gets a black box; any
            // other colour leaves the background unchanged.
            if (_brush.Color.ToString() == "#FF000000")
            {
                _textbox.Background = new SolidColorBrush(Colors.White);
            }
            if (_brush.Color.ToString() == "#FFFFFFFF")
            {
                _textbox.Background = new SolidColorBrush(Colors.Black);
            }
        }
    }
}
