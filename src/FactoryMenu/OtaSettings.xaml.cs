/*
 * Reads and writes two Wi-Fi driver registry values, PowerSaveMode and RoamTrigger, under one
 * fixed key through WiFiClass. It also restyles combo boxes, borders and text boxes with the
 * current theme brushes. The get button shows both values in a message box, and the set button
 * writes fixed values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;


namespace FactoryMenu
{
    public partial class OtaSettings : PhoneApplicationPage
    {
        /// <summary>
        /// Helper used for every registry read and write on this page.
        /// </summary>
        WiFiClass Ota_OtaSettings = new WiFiClass();

        public OtaSettings()
        {
            InitializeComponent();
        }

        private void BTN_GetOtaSettigs_Click(object sender, RoutedEventArgs e)
        {
            string sWiFiReg, sWiFiRamReg;
            string value = "";
            int retVal = 0;
           
            sWiFiReg = "\\Comm\\BCMSDDHD1\\Parms";

            // Get PowerSaveMode
            Ota_OtaSettings.GetWiFiReg("PowerSaveMode", sWiFiReg, out sWiFiRamReg, out retVal);
            // An empty PowerSaveMode ends the method without showing anything.
            if (sWiFiRamReg.ToString() == "")
            {
                return;
            }
            
            // Get RoamTrigger 
            Ota_OtaSettings.GetWiFiReg("RoamTrigger", sWiFiReg, out value, out retVal);
            // An empty RoamTrigger is shown as 0.
            if (value.ToString() == "")
            {
                value = "0";
            }

            MessageBox.Show("PS mode= " + sWiFiRamReg + "    Roaming Trigger= " + value);

        }

        private void CB_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedCB = sender as ComboBox;
            
            // Every item is restyled on each change: its text takes the background brush, the
            // selected item gets the accent brush and the rest the foreground brush, so items read
            // inverted against the theme.
            foreach (ComboBoxItem cbItem in selectedCB.Items)
            {
                cbItem.Foreground = Resources["PhoneBackgroundBrush"] as SolidColorBrush;
                if (true == cbItem.IsSelected)
                {
                    cbItem.Background = Resources["PhoneAccentBrush"] as SolidColorBrush;
                }
                else
                {
                    cbItem.Background = Resources["PhoneForegroundBrush"] as SolidColorBrush;
                }
            }
        }

        private void Border_Loaded(object sender, RoutedEventArgs e)
        {
            var selectedBorder = sender as Border;
            selectedBorder.BorderBrush = Resources["PhoneForegroundBrush"] as SolidColorBrush;
        }

        private void TextBox_Loaded(object sender, RoutedEventArgs e)
        {
            var selectedTB = sender as TextBox;
            SolidColorBrush bgBrush = Resources["PhoneBackgroundBrush"] as SolidColorBrush;

            // Color.ToString yields #AARRGGBB, so this matches an opaque black or white theme
            // background and gives the box the opposite color; any other background leaves it
            // unchanged.
            if(bgBrush.Color.ToString() == "#FF000000")
                selectedTB.Background = new SolidColorBrush(Colors.White);

            if (bgBrush.Color.ToString() == "#FFFFFFFF")
                selectedTB.Background = new SolidColorBrush(Colors.Black);
        }

        /// <summary>
        /// Writes PowerSaveMode 0 and RoamTrigger -99 whatever the combo boxes hold.
        /// </summary>
        private void BTN_SetOtaSettigs_Click(object sender, RoutedEventArgs e)
        {
            string sWiFiReg;
            string ComboBoxValue = "";
            string value = "";
            int retVal = 0;

            sWiFiReg = "\\Comm\\BCMSDDHD1\\Parms";

            //Power Save mode 
            ComboBoxValue = "0";

            Ota_OtaSettings.SetWiFiReg("PowerSaveMode", sWiFiReg, ComboBoxValue, out retVal);
            if (ComboBoxValue.ToString() == "")
            {
                return;
            }

            // Roaming Trigger 
            value = "-99";
            Ota_OtaSettings.SetWiFiReg("RoamTrigger", sWiFiReg, value, out retVal);
            if (value.ToString() == "")
            {
                value = "0";
            }
        }
    }
}
