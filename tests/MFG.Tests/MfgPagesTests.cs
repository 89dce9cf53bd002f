/*
 * Covers the operator test page, the system information page, two keypads and a magnetometer
 * helper. OpTest opens the operator page from state built by Provisioning and ProxyFile, and
 * AssertSettings reads the combo boxes in order from CB1. The operator tests check that each combo
 * reflects the provisioning, registry and boot menu state. They also check that each change
 * reaches the device, the provisioning document or the registry that Reg reads. The keypad tests
 * show a keypad in a Popup so the phone can tap its cells.
 */
using System.Text;
using System.Windows.Controls.Primitives;
using Xunit;
using Reg = PhoneState.Phone;

namespace MFG.Tests
{
    public class MfgPagesTests
    {
        /// <summary>
        /// Key behind the third combo; the device call gets root 2 and this path without HKLM.
        /// </summary>
        const string Client = @"HKLM\Software\Microsoft\Windows\DeviceUpdate\Agent\Client";

        /// <summary>The phone's provisioning: Always On of the internet APN, the operator's proxy.</summary>
        static string Provisioning(string alwaysOn, string proxyParm)
        {
            // ALWAYSON goes into the Internet APN's AlwaysOn parm, and PROXYPARM is inserted into
            // Proxy1 as given, so "" leaves Proxy1 without an Enable parm.
            return "provisioning=<wap-provisioningdoc><characteristic type=\"CM_CellularEntries\"><characteristic type=\"Internet\">" +
                "<parm name=\"AlwaysOn\" value=\"" + alwaysOn + "\"/></characteristic></characteristic><characteristic type=\"CM_ProxyEntries\">" +
                "<characteristic type=\"Proxy1\"><parm name=\"ConnectionName\" value=\"Internet@WAP\"/>" + proxyParm + "</characteristic></characteristic></wap-provisioningdoc>";
        }

        /// <summary>A provisioning file on the phone that sets the proxy's Enable parm as PARM gives.</summary>
        static string ProxyFile(string name, string parm)
        {
            // The state key is the file's path under \windows\ and the value is its content; NAME
            // picks the file the page processes.
            return @"\windows\" + name + "=<wap-provisioningdoc><characteristic type=\"CM_ProxyEntries\"><characteristic type=\"Proxy1\">" + parm +
                "</characteristic></characteristic></wap-provisioningdoc>";
        }

        static Phone OpTest(params string[] state)
        {
            var phone = new Phone(state);
            // Item 1 on the start page opens /OPTest_MainPage.xaml.
            phone.Do("select MainListBox 1");
            return phone;
        }

        static void AssertSettings(Phone phone, params int[] selected)
        {
            // Checks CB1, CB2 and onward against SELECTED in order; combos past the end of
            // SELECTED are not checked.
            for (int i = 0; i < selected.Length; i++)
                Assert.Contains("SelectedIndex " + selected[i], phone.Line("CB" + (i + 1)));
        }

        [Fact]
        public void OpTestShowsTheProvisionedSettingsAndAppliesEachChange()
        {
            var phone = OpTest(Provisioning("1", ""), ProxyFile("SetProxyDisable.xml", "<parm name=\"Enable\" value=\"0\"/>"), Client + @"\ShowNotification=dword:0", "bootmenu=2");
            Assert.Equal("/OPTest_MainPage.xaml", phone.Page);
            // AlwaysOn 1 shows 0, the missing Enable parm shows 0, ShowNotification 0 shows 1, and
            // bootmenu 2 shows 2.
            AssertSettings(phone, 0, 0, 1, 2);

            string uart = phone.Do("select CB4 3");
            Assert.Contains("message: AT Command: You may need to reboot the phone for these changes to take effect.", uart);
            // Choosing 3 on the fourth combo changes the boot menu, reports 3 from the device and
            // asks for a reboot.
            Assert.Contains("device: SysInfo.BootMenuSettings(4) = 3", uart);

            // Choosing index 1 rewrites AlwaysOn to 0, both in the output and in the stored
            // provisioning.
            Assert.Contains("<parm name=\"AlwaysOn\" value=\"0\" />", phone.Do("select CB1 1"));
            Assert.Contains("<parm name=\"AlwaysOn\" value=\"0\" />", Reg.Get("provisioning"));

            // Turning the proxy off processes SetProxyDisable.xml, and its Enable 0 then appears
            // in the provisioning; a 2100 ms wait comes before each later change.
            Assert.Contains(@"device: MfgTest.ProcessConfigXML(\windows\SetProxyDisable.xml) = 0", phone.Do("wait 2100", "select CB2 1"));
            Assert.Contains("<parm name=\"Enable\" value=\"0\" />", Reg.Get("provisioning"));

            // Index 0 writes 1, the reverse of the stored 0 that was shown as index 1.
            Assert.Contains(@"device: SysInfo.RegSetValueDWORD(2, Software\Microsoft\Windows\DeviceUpdate\Agent\Client, ShowNotification, 1)", phone.Do("wait 2100", "select CB3 0"));
            Assert.Equal(1u, Reg.GetRegistry(Client, "ShowNotification"));
            Assert.Empty(phone.Shell.Exceptions);
        }

        [Fact]
        public void OpTestRevertToDefaultSetsEverySettingBack()
        {
            var phone = OpTest(Provisioning("0", ""), Client + @"\ShowNotification=dword:0", "bootmenu=1",
                @"\windows\NetworkProvision_ELDEVAN.provxml=<wap-provisioningdoc><characteristic type=""CM_CellularEntries""><characteristic type=""Internet"">" +
                @"<parm name=""AlwaysOn"" value=""1""/></characteristic></characteristic></wap-provisioningdoc>");
            // AlwaysOn 0 shows 1, the missing Enable parm shows 0, ShowNotification 0 shows 1, and
            // bootmenu 1 shows 1.
            AssertSettings(phone, 1, 0, 1, 1);

            string revert = phone.Do("tap BT1");
            Assert.Contains("message: Deafult setting: You may need to reboot the phone for these changes to take effect.", revert);
            Assert.Contains("device: SysInfo.BootMenuSettings(5) = 0", revert);
            // After the revert the first three combos are at 0, with CB1 taking AlwaysOn 1 from
            // the NetworkProvision file, and the update server URL is written.
            AssertSettings(phone, 0, 0, 0);
            Assert.Equal("https://www.update.microsoft.com/v6", Reg.GetRegistry(@"HKLM\Software\Microsoft\Windows\DeviceUpdate\Agent\Protocol", "ClientServerUrl"));
        }

        [Fact]
        public void OpTestClosingAnOpenListKeepsTheSetting()
        {
            var phone = OpTest(Provisioning("0", ""));
            // The first tap opens the list and the second closes it, so no config change is made
            // and CB1 keeps 1.
            Assert.DoesNotContain("ChangeConfigXML", phone.Do("tap SelectedItem", "tap SelectedItem"));
            AssertSettings(phone, 1);
        }

        [Fact]
        public void OpTestShowsTheProxyOnWhenItsEnableParmIsOne()
        {
            // Enable 1 shows the proxy at index 0, the same as with no Enable parm.
            AssertSettings(OpTest(Provisioning("1", "<parm name=\"Enable\" value=\"1\"/>")), 0, 0);
        }

        [Fact]
        public void SystemInfoShowsThePhonesValuesAndRefreshesTheBattery()
        {
            var phone = new Phone(@"HKLM\Ident\FriendlyName=Lucid 3", @"HKLM\System\Versions\ParentBranchBuild=8.10.14219.", @"HKLM\System\Versions\Label=341",
                "rpc.version.1=VS876A+1", "rpc.version.2=Rev.1.0", "battery=80", "storage.total=16384", "storage.free=4096", "power.ac=1", "power.last=1",
                "wifi.ip=192.168.0.7", "wifi.mac=00:11:22:33:44:55");
            phone.Do("select MainListBox 2");
            // The leading spaces and trailing newline make each line match whole. The OS version
            // joins ParentBranchBuild and Label, and the SW version keeps the text before '+'.
            // Storage is 16384 - 4096 = 12288 used, and 12288/1024 and 16384/1024 give 12.00GB and
            // 16.00GB.
            foreach (string line in new[] { "PageTitle: \"Lucid 3\"", "tbOsVersionValue: \" : 8.10.14219.341\"", "tbSWVersionValue: \"VS876A\"",
                "tbHWVersionValue: \" : Rev.1.0\"", "tbBatteryPercentValue: \" : 80%\"", "tbStorageValue: \" : 12.00GB/16.00GB\"",
                "tbWiFiValue: \" : 00:11:22:33:44:55\"", "tbIPaddressValue: \" : 192.168.0.7\"" })
                Assert.Contains("  " + line + "\n", phone.Show());

            // Within 10000 ms the page must read the battery again.
            phone.Do("set battery=55", "wait 10000");
            Assert.Equal("  tbBatteryPercentValue: \" : 55%\"", phone.Line("tbBatteryPercentValue"));
        }

        [Fact]
        public void SystemInfoOnBatteryShowsTheStorageUsage()
        {
            var phone = new Phone("storage.total=16384", "storage.free=4096", "power.ac=0", "power.last=1");
            phone.Do("select MainListBox 2");
            // With power.ac at 0, the storage figure is shown the same way.
            Assert.Equal("  tbStorageValue: \" : 12.00GB/16.00GB\"", phone.Line("tbStorageValue"));
        }

        [Fact]
        public void SystemInfoWithoutWiFiShowsZeroAddresses()
        {
            var phone = new Phone();
            phone.Do("select MainListBox 2");
            // With no Wi-Fi state, both addresses show zeros.
            Assert.Equal("  tbWiFiValue: \" : 00:00:00:00:00:00\"", phone.Line("tbWiFiValue"));
            Assert.Equal("  tbIPaddressValue: \" : 0.0.0.0\"", phone.Line("tbIPaddressValue"));
        }

        [Fact]
        public void MfgKeypadTextIsTheKeyLastPressed()
        {
            var phone = new Phone();
            var keypad = new MFG.DialGrid();
            // Opening the Popup puts the keypad on screen so taps reach its Border cells: Border5
            // gives 4 and turns white, and Border16 gives D.
            new Popup { Child = keypad, IsOpen = true };
            phone.Do("tap Border5");
            Assert.Equal("4", keypad.text);
            Assert.Equal("  Border5: background #FFFFFFFF", phone.Line("Border5"));
            phone.Do("tap Border16");
            Assert.Equal("D", keypad.text);
        }

        [Fact]
        public void SimLockKeypadTextIsTheKeyLastPressed()
        {
            var phone = new Phone();
            var keypad = new SimLock.DialGrid();
            new Popup { Child = keypad, IsOpen = true };
            // Border15 on the SIM lock keypad gives #.
            phone.Do("tap Border15");
            Assert.Equal("#", keypad.text);
        }

        [Fact]
        public void MagnetometerSignalsItsEventCountsItAndClosesTheApp()
        {
            var phone = new Phone();
            var magnetometer = new MagnetometerTestApp.Magnetometer();
            // SetEvent with CAL returns 1, and the event count then reads 1.
            Assert.Equal(1, magnetometer.SetEvent(new StringBuilder("CAL")));
            Assert.Equal(1, magnetometer.SetEventCount());

            magnetometer.CloseApp();
            // The device call from the close and the app closing appear in the output of the next
            // Do, here a wait of 0 ms.
            string closed = phone.Do("wait 0");
            Assert.Contains("device: Magnetometer.CloseApp(0x1B, up)", closed);
            Assert.Contains("app closed", closed);
        }
    }
}
