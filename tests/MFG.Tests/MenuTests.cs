/*
 * Checks the factory menu tree: the titles and numbered items each menu shows, the page each item
 * opens, and what a few leaf items tell the user or send to the device. Open walks from the start
 * page into the Factory Menu and then down one list index per level. AssertMenu compares the
 * titles and the item list, and AssertOpens selects an item, checks the page and goes back. Some
 * tests also read static flags on PhoneState.Phone and FactoryMenu.App, which the pages set as
 * they open and close.
 */
using System.Linq;
using Xunit;

namespace MFG.Tests
{
    public class MenuTests
    {
        /// <summary>From the start: Factory Menu, then the items at PATH of each menu in turn.</summary>
        static Phone Open(params int[] path)
        {
            var phone = new Phone();
            // Index 0 on the start page is the Factory Menu, and PATH starts below it, so Open(3,
            // 1) means Engineer Menu, then Device Test.
            phone.Do("select MainListBox 0");
            foreach (int index in path)
                phone.Do("select MainListBox " + index);
            return phone;
        }

        /// <summary>
        /// Checks the page title, the list title and the exact item list. Items must be numbered
        /// from 1 in list order, such as "1. Automatic Mode", with nothing selected.
        /// </summary>
        static void AssertMenu(Phone phone, string pageTitle, string listTitle, params string[] items)
        {
            Assert.Contains("ApplicationTitle: \"" + pageTitle + "\"", phone.Show());
            Assert.Contains("ListTitle: \"" + listTitle + "\"", phone.Show());
            string numbered = string.Join(", ", items.Select((item, i) => "\"" + (i + 1) + ". " + item + "\""));
            Assert.Equal("  MainListBox: items [" + numbered + "] selected -1", phone.Line("MainListBox"));
        }

        /// <summary>Selecting ITEM opens PAGE; Back returns to the menu with nothing selected.</summary>
        static void AssertOpens(Phone phone, int item, string page)
        {
            // Kept before selecting, so that Back can be checked against the same menu page.
            string menu = phone.Page;
            phone.Do("select MainListBox " + item);
            Assert.Equal(page, phone.Page);
            phone.Do("back");
            Assert.Equal(menu, phone.Page);
            Assert.EndsWith("selected -1", phone.Line("MainListBox"));
        }

        [Fact]
        public void FactoryMenusOpenWithTheirItems()
        {
            var phone = Open(0);
            AssertMenu(phone, "Factory Menu", "Device Test", "Auto All Test", "Auto All Test Result", "Key Press Test", "RGB Display",
                "Sound Test", "Vibrator Test", "GPS Test", "Touch Test", "Camera Test", "Video Test", "Accelerometer Test", "Loopback Test");

            phone = Open(1);
            AssertMenu(phone, "Factory Menu", "ELT Mode", "Automatic Mode", "Manual Mode");
            // Item 1 of ELT Mode opens the manual page, with the chosen index and the menu title
            // in its query.
            AssertOpens(phone, 1, "/FactoryMenu/2.ELT Mode/2.Manual Mode/Manual_ELT_Mode.xaml?selectedItem=1&pageName=ELT Mode");

            phone = Open(2);
            AssertMenu(phone, "Factory Menu", "SW Sanity Test", "FPRI Test", "SW CRC Check", "E Serial NO", "UA String", "Unlock SIM");

            phone = Open(4);
            AssertMenu(phone, "Factory Menu", "Folder Tester", "Automatic Mode", "Manual Mode");
            AssertOpens(phone, 1, "/FactoryMenu/7.Folder Tester/2.Manual/Manual_Folder_Tester.xaml?selectedItem=1&pageName=Folder Tester");
        }

        [Fact]
        public void DeviceTestCapturesTheKeysAndLeavesOnItsExitKey()
        {
            var phone = Open(0);
            // Entering Device Test captures all keys. Leaving with back must return to the start
            // page, release the keys and leave bIdleReset false.
            Assert.True(PhoneState.Phone.AllKeys);
            phone.Do("back");
            Assert.Equal("/FactoryMenu/MainPage.xaml?selectedItem=0&pageName=MFG", phone.Page);
            Assert.False(PhoneState.Phone.AllKeys);
            Assert.False(FactoryMenu.App.bIdleReset);
        }

        [Fact]
        public void ThirdLevelMenusOpenWithTheirItems()
        {
            var phone = Open(1, 1);
            AssertMenu(phone, "ELT Mode", "Manual Mode", "LCD Backlight", "Ringtone", "Vibrator", "Camera", "Audio Loopback");
            // Reaching ELT manual mode sets bIdleReset.
            Assert.True(FactoryMenu.App.bIdleReset);

            phone = Open(4, 1);
            AssertMenu(phone, "Folder Tester", "Manual Mode", "LCD RCV", "Touch", "Light Sensor", "Proximity Sensor");

            phone = Open(3, 0);
            AssertMenu(phone, "Engineer Menu", "Version Info", "SW Version Info");
            // Item 0 on Version Info opens the SW version page; its query again carries the index
            // and the parent title.
            AssertOpens(phone, 0, "/FactoryMenu/6.Engineer Menu/1.Version Info/SW_Version_Info.xaml?selectedItem=0&pageName=Version Info");

            phone = Open(3, 1);
            AssertMenu(phone, "Engineer Menu", "Device Test", "LCD Test", "LED Test", "Camera Test", "Sound Test", "Key Test",
                "Sensor Test", "DSP Loopback Test", "WIFI Test", "Touch Test");

            phone = Open(3, 2);
            AssertMenu(phone, "Engineer Menu", "Port Setting", "USB Switching");

            phone = Open(3, 3);
            AssertMenu(phone, "Engineer Menu", "Modem Setting", "Band Setting");
            AssertOpens(phone, 0, "/FactoryMenu/6.Engineer Menu/4.Modem Setting/2.Band Setting/Band_Setting.xaml?selectedItem=0&pageName=Modem Setting");
        }

        [Fact]
        public void EngineerDeviceTestMenusOpenWithTheirItems()
        {
            var phone = Open(3, 1, 0);
            AssertMenu(phone, "Device Test", "LCD Test", "Automatic", "Manual");

            phone = Open(3, 1, 3);
            AssertMenu(phone, "Device Test", "Sound Test", "DSP Loopback Test", "Audio Cal Tool");
            // Audio Cal Tool leads to a further menu, which is checked with the same helper.
            phone.Do("select MainListBox 1");
            AssertMenu(phone, "Sound Test", "Audio Cal Tool", "RX Voice CAL", "RX Vol CAL", "Sub CAL");

            phone = Open(3, 1, 5);
            AssertMenu(phone, "Device Test", "Sensor Test", "ALS/Proximity", "Accelerometer", "Compass", "GPS Test");

            phone = Open(3, 1, 7);
            AssertMenu(phone, "Device Test", "WIFI Test", "Net Info", "FTM Test", "TxRx Test", "WMM PS Test", "Chariot",
                "OtaSettings", "Avail Net", "Saved Net");

            phone = Open(3, 1, 8);
            AssertMenu(phone, "Device Test", "Touch Test", "Grid Test", "Touch Key Test");
        }

        [Fact]
        public void AnItemWithoutAPageStaysOnTheMenuUnselected()
        {
            var phone = Open(2);
            string menu = phone.Page;
            // FPRI Test has no page: the menu stays, the selection clears and Shell records no
            // exception.
            phone.Do("select MainListBox 0");
            Assert.Equal(menu, phone.Page);
            Assert.EndsWith("selected -1", phone.Line("MainListBox"));
            Assert.Empty(phone.Shell.Exceptions);
        }

        [Fact]
        public void SwVersionInfoShowsTheVersionsOfThePhone()
        {
            var phone = Open(3, 0, 0);
            // The values are set after the page is open, so each item reads its value when it is
            // selected.
            PhoneState.Phone.SetLine("os.version=WP 8.0.10211");
            PhoneState.Phone.SetLine(@"HKLM\Software\GALRALIO\SystemMetaData\VersionNameWM=E900-V10a");
            // The modem version is shown whole, including the part after '+'.
            PhoneState.Phone.SetLine("rpc.version.1=M8960-1.2+CR99");
            PhoneState.Phone.SetLine(@"HKLM\System\Platform\DeviceTargetingInfo\BootloaderVersion=BL-3");
            // A dword of 1A is shown in hex as 0x1A.
            PhoneState.Phone.SetLine(@"HKLM\System\Platform\DeviceTargetingInfo\TouchFWrev=dword:1A");

            Assert.Contains("message: OS Version: WP 8.0.10211", phone.Do("select MainListBox 0"));
            Assert.Contains("message: ROM Version: E900-V10a", phone.Do("select MainListBox 1"));
            Assert.Contains("message: BootloaderVersion: BL-3", phone.Do("select MainListBox 2"));
            Assert.Contains("message: Modem Version: M8960-1.2+CR99", phone.Do("select MainListBox 3"));
            Assert.Contains("message: Touch firmware Version: 0x1A", phone.Do("select MainListBox 4"));
            // After each message the list is left with nothing selected.
            Assert.EndsWith("selected -1", phone.Line("MainListBox"));

            // A new Phone starts without the bootloader value, so that item reports a registry
            // error instead of a version.
            phone = Open(3, 0, 0);
            Assert.Contains("message: BootloaderVersion_warning: GetRegistry Reg Error =>2", phone.Do("select MainListBox 2"));
        }

        [Fact]
        public void BandSettingSendsTheChosenBandToTheModem()
        {
            var phone = Open(3, 3, 0);
            AssertMenu(phone, "Modem Setting", "Band Setting", "Automatic", "WCDMA Only", "GSM Only", "WCDMA 850", "WCDMA 1900",
                "WCDMA 2100", "GSM 850", "GSM 900", "GSM 1800", "GSM 1900", "WCDMA 900");
            // GSM 900 is item 7; the index goes to the modem unchanged and is stored as
            // modem.band.
            Assert.Contains("device: CallTest.SetRPCBandSetting(7)", phone.Do("select MainListBox 7"));
            Assert.Equal("7", PhoneState.Phone.Get("modem.band"));
            Assert.EndsWith("selected -1", phone.Line("MainListBox"));
        }
    }
}
