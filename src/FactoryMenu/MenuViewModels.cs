/*
 * Menu lists: MenuViewModel turns its label names into ItemViewModel entries in argument order,
 * and each subclass fixes one menu's labels. MenuPage matches these entries by index to its page
 * paths and reads the parent's entry at selectedItem for the list title, so the order here must
 * line up with those paths.
 */
using System;
using System.Collections.ObjectModel;

namespace FactoryMenu
{
    /// <summary>
    /// A menu page's list: the items in the order of the page's StateMenuList.
    /// </summary>
    public class MenuViewModel
    {
        /// <summary>
        /// The private setter fixes the collection object once it is built, though entries can
        /// still be added or removed.
        /// </summary>
        public ObservableCollection<ItemViewModel> Items { get; private set; }

        public MenuViewModel(params string[] labelNames)
        {
            this.Items = new ObservableCollection<ItemViewModel>();
            // Passing no names gives an empty list, as for Automatic_ELT_Mode, Camera_Test,
            // USB_Switching and Call_Test.
            foreach (string labelName in labelNames)
            {
                // Only the name is set; LabelCount stays null until numbered, and visibility and
                // opacity keep their defaults, Visible and dbEnabledOpacity.
                this.Items.Add(new ItemViewModel() { LabelName = labelName });
            }
        }
    }

    public class MainPageViewModel : MenuViewModel
    {
        /// <summary>
        /// Five entries, in the order of MainPage's five page paths.
        /// </summary>
        public MainPageViewModel() : base("Device Test", "ELT Mode", "SW Sanity Test", "Engineer Menu", "Folder Tester") { }
    }

    public class Device_Test_ViewModel : MenuViewModel
    {
        public Device_Test_ViewModel()
            : base("Auto All Test", "Auto All Test Result", "Key Press Test", "RGB Display", "Sound Test", "Vibrator Test",
                   "GPS Test", "Touch Test", "Camera Test", "Video Test", "Accelerometer Test", "Loopback Test")
        {
            // Device_Test has no numbering loop of its own
            for (int i = 0; i < this.Items.Count; i++)
            {
                // Fixed numbers from position: index 0 gets "1." and index 11 gets "12.", whatever
                // each item's visibility.
                this.Items[i].LabelCount = (i + 1) + ".";
            }
        }
    }

    public class ELT_Mode_ViewModel : MenuViewModel
    {
        public ELT_Mode_ViewModel() : base("Automatic Mode", "Manual Mode") { }
    }

    public class Automatic_ELT_Mode_ViewModel : MenuViewModel
    {
        public Automatic_ELT_Mode_ViewModel() : base() { }
    }

    public class Manual_ELT_Mode_ViewModel : MenuViewModel
    {
        public Manual_ELT_Mode_ViewModel() : base("LCD Backlight", "Ringtone", "Vibrator", "Camera", "Audio Loopback") { }
    }

    public class SW_Sanity_Test_ViewModel : MenuViewModel
    {
        public SW_Sanity_Test_ViewModel() : base("FPRI Test", "SW CRC Check", "E Serial NO", "UA String", "Unlock SIM") { }
    }

    /// <summary>
    /// Parent list of Device_Test_Engineer, Port_Setting and Modem_Setting, whose list titles read
    /// the entry at selectedItem; selectedItem 1, for example, gives "Device Test".
    /// </summary>
    public class Engineer_Menu_ViewModel : MenuViewModel
    {
        public Engineer_Menu_ViewModel()
            : base("Version Info", "Device Test", "Port Setting", "Modem Setting", "Call Test", "Other Setting",
                   "PVK Setting", "DM Account", "ERS Settings", "RTC Setting") { }
    }

    public class Version_Info_ViewModel : MenuViewModel
    {
        public Version_Info_ViewModel() : base("SW Version Info") { }
    }

    public class SW_Version_Info_ViewModel : MenuViewModel
    {
        public SW_Version_Info_ViewModel()
            : base("OS Version", "ROM Version", "Bootloader Version", "Modem Version", "Touch firmware Version") { }
    }

    public class Device_Test_Engineer_ViewModel : MenuViewModel
    {
        /// <summary>
        /// Nine entries, matched by position to Device_Test_Engineer's nine page paths.
        /// </summary>
        public Device_Test_Engineer_ViewModel()
            : base("LCD Test", "LED Test", "Camera Test", "Sound Test", "Key Test", "Sensor Test", "DSP Loopback Test",
                   "WIFI Test", "Touch Test") { }
    }

    public class LCD_Test_ViewModel : MenuViewModel
    {
        public LCD_Test_ViewModel() : base("Automatic", "Manual") { }
    }

    public class LED_Test_ViewModel : MenuViewModel
    {
        public LED_Test_ViewModel() : base("Backlight On/Off", "BL Level Test", "Vibrator On/Off") { }
    }

    public class Camera_Test_ViewModel : MenuViewModel
    {
        public Camera_Test_ViewModel() : base() { }
    }

    public class Sound_Test_ViewModel : MenuViewModel
    {
        /// <summary>
        /// Parent list of Audio_Cal_Tool, whose list title is the entry at selectedItem: "Audio Cal
        /// Tool" at index 1.
        /// </summary>
        public Sound_Test_ViewModel() : base("DSP Loopback Test", "Audio Cal Tool") { }
    }

    public class Audio_Cal_Tool_ViewModel : MenuViewModel
    {
        /// <summary>
        /// Three entries, matched in order to Audio_Cal_Tool's voice, volume and sub calibration
        /// pages.
        /// </summary>
        public Audio_Cal_Tool_ViewModel() : base("RX Voice CAL", "RX Vol CAL", "Sub CAL") { }
    }

    public class DSP_Loopback_Test_ViewModel : MenuViewModel
    {
        public DSP_Loopback_Test_ViewModel() : base("Speaker", "Headset", "Handset", "Stop Loopback") { }
    }

    public class Sensor_Test_ViewModel : MenuViewModel
    {
        public Sensor_Test_ViewModel() : base("ALS/Proximity", "Accelerometer", "Compass", "GPS Test") { }
    }

    public class WIFI_Test_ViewModel : MenuViewModel
    {
        public WIFI_Test_ViewModel()
            : base("Net Info", "FTM Test", "TxRx Test", "WMM PS Test", "Chariot", "OtaSettings", "Avail Net", "Saved Net") { }
    }

    public class Touch_Test_ViewModel : MenuViewModel
    {
        public Touch_Test_ViewModel() : base("Grid Test", "Touch Key Test") { }
    }

    public class Port_Setting_ViewModel : MenuViewModel
    {
        /// <summary>
        /// A single entry, matching Port_Setting's single page path, USB_Switching.
        /// </summary>
        public Port_Setting_ViewModel() : base("USB Switching") { }
    }

    public class USB_Switching_ViewModel : MenuViewModel
    {
        public USB_Switching_ViewModel() : base() { }
    }

    public class Modem_Setting_ViewModel : MenuViewModel
    {
        /// <summary>
        /// A single entry, matching Modem_Setting's single page path, Band_Setting.
        /// </summary>
        public Modem_Setting_ViewModel() : base("Band Setting") { }
    }

    public class Band_Setting_ViewModel : MenuViewModel
    {
        public Band_Setting_ViewModel()
            : base("Automatic", "WCDMA Only", "GSM Only", "WCDMA 850", "WCDMA 1900", "WCDMA 2100", "GSM 850", "GSM 900",
                   "GSM 1800", "GSM 1900", "WCDMA 900") { }
    }

    public class Call_Test_ViewModel : MenuViewModel
    {
        public Call_Test_ViewModel() : base() { }
    }

    public class Folder_Tester_ViewModel : MenuViewModel
    {
        /// <summary>
        /// Parent list of Manual_Folder_Tester; selectedItem 1 gives the title "Manual Mode".
        /// </summary>
        public Folder_Tester_ViewModel() : base("Automatic Mode", "Manual Mode") { }
    }

    public class Manual_Folder_Tester_ViewModel : MenuViewModel
    {
        /// <summary>
        /// Four entries for Manual_Folder_Tester's four page paths, in the same order.
        /// </summary>
        public Manual_Folder_Tester_ViewModel() : base("LCD RCV", "Touch", "Light Sensor", "Proximity Sensor") { }
    }
}
