using Xunit;
using Reg = PhoneState.Phone;

namespace MFG.Tests
{
    public class SettingsTests
    {
        /// <summary>From the start: Factory Menu, Engineer Menu, then the items at PATH.</summary>
        static Phone Engineer(Phone phone, params int[] path)
        {
            phone.Do("select MainListBox 0", "select MainListBox 3");
            foreach (int index in path)
                phone.Do("select MainListBox " + index);
            return phone;
        }

        [Fact]
        public void PvkSettingShowsDppAndWritesItOnceTheRebootIsConfirmed()
        {
            // Item 6 of the Engineer Menu is PVK Setting; dpp.exists=1 makes the page report Yes
            // for existence while the written field stays No.
            var phone = Engineer(new Phone("dpp.exists=1"), 6);
            Assert.Equal("  tbExistsResult: \"Yes\"", phone.Line("tbExistsResult"));
            Assert.Equal("  tbWrittenResult: \"No\"", phone.Line("tbWrittenResult"));
            Assert.Equal("  btnDPPWrite: \"DPP Write\"", phone.Line("btnDPPWrite"));

            // With Cancel given as the answer to the reboot question, the tap must not reach the
            // device; the next tap has no answer set and is expected to write, leaving dpp.written
            // at 1.
            Assert.DoesNotContain("SetDPPWrite", phone.Do("answer Cancel", "tap btnDPPWrite"));
            string output = phone.Do("tap btnDPPWrite");
            Assert.Contains("message: DPP.bin Write!: Device will reboot.\\nDon't remove battery!", output);
            Assert.Contains("device: DeviceTest.SetDPPWrite() = True", output);
            Assert.Equal("1", Reg.Get("dpp.written"));
        }

        [Fact]
        public void PvkSettingShowsTheDevicesErrorAndNoDppCannotBeWritten()
        {
            // The error text goes into the device, and the page is expected to show it as a
            // message, leave the existence field empty and disable the write button.
            var phone = new Phone("dpp.error=Open DPP failed");
            string output = Engineer(phone).Do("select MainListBox 6");
            Assert.Contains("message: Open DPP failed", output);
            Assert.Equal("  tbExistsResult: \"\"", phone.Line("tbExistsResult"));
            Assert.Equal("  btnDPPWrite: \"DPP Write\" disabled", phone.Line("btnDPPWrite"));
        }

        [Fact]
        public void UsbSwitchingShowsTheDriverAndSwitchesItThenResetsThePort()
        {
            const string key = @"HKLM\Drivers\USB\FunctionDrivers";
            // Path 2, 0 is Port Setting, then its first entry; a CompositeFN driver in the
            // registry shows as the ZUNE box checked.
            var phone = Engineer(new Phone(key + @"\DefaultClientDriver=CompositeFN"), 2, 0);
            Assert.Equal("  ZUNE_checkbox: checked", phone.Line("ZUNE_checkbox"));
            Assert.Equal("  Composite_checkbox: unchecked", phone.Line("Composite_checkbox"));

            // The button writes CompositeFN_QCOM to both the registry value and usb.function and
            // resets the port; tapping it again with that driver in place only reports it as
            // already loaded.
            string output = phone.Do("tap BTN_GALRALIO_EM_PORT_QC_COMPOSITE");
            Assert.Contains("message: USB Switching: Succcessfully set USB driver to LGComposite Driver", output);
            Assert.Contains("device: PortSetting.PortForReset()", output);
            Assert.Equal("CompositeFN_QCOM", Reg.GetRegistry(key, "DefaultClientDriver"));
            Assert.Equal("CompositeFN_QCOM", Reg.Get("usb.function"));
            Assert.Contains("already Loaded", phone.Do("tap BTN_GALRALIO_EM_PORT_QC_COMPOSITE"));
        }

        /// <summary>
        /// The two highlight lines differ only in the top margin, 12 for the Enable row and 84 for
        /// Disable, which is how these tests tell the selection apart.
        /// </summary>
        const string EnableShown = "  SelectedRectangle: background #FF1BA1E2 margin 12,12,12,12";
        const string DisableShown = "  SelectedRectangle: background #FF1BA1E2 margin 12,84,12,12";

        [Fact]
        public void ErsSettingsSwitchesErrorReportingAndShowsItOnTheNextVisit()
        {
            const string wer = @"HKLM\Software\Microsoft\Windows\Windows Error Reporting";
            var phone = Engineer(new Phone());
            string output = phone.Do("select MainListBox 8");
            // On a phone with no ERS settings, LoadSettings returns -1, so the page is expected to
            // save 5 and enable reporting, leaving Disabled at 0.
            Assert.Contains("device: ERS.LoadSettings() = -1\ndevice: ERS.SaveSettings(5)\ndevice: ERS.EnableErs(True)", output);
            Assert.Equal(0u, Reg.GetRegistry(wer, "Disabled"));
            Assert.Equal(EnableShown, phone.Line("SelectedRectangle"));

            // Disabling writes Disabled as 1; going back and reopening item 8 must read it again
            // and show the Disable row.
            phone.Do("tap DisableButton", "back");
            Assert.Equal(1u, Reg.GetRegistry(wer, "Disabled"));
            Assert.Contains("device: ERS.EnableErs(False)", phone.Do("select MainListBox 8"));
            Assert.Equal(DisableShown, phone.Line("SelectedRectangle"));
        }

        [Fact]
        public void ErsSettingsWithErrorReportingNotSetShowDisableAndKeepTheOtherSettings()
        {
            // Settings is seeded as 0xA with no Disabled value; the page shows Disable, and
            // enabling is expected to save 9 rather than the 5 used on an empty phone.
            var phone = Engineer(new Phone(@"HKLM\Software\ERSSettings\Settings=dword:A"));
            Assert.Contains("device: ERS.EnableErs(False)", phone.Do("select MainListBox 8"));
            Assert.Equal(DisableShown, phone.Line("SelectedRectangle"));
            Assert.Contains("device: ERS.SaveSettings(9)", phone.Do("tap EnableButton"));
            Assert.Equal(EnableShown, phone.Line("SelectedRectangle"));
        }

        [Fact]
        public void ErsTestRaisesEachErrorOnTheDevice()
        {
            var phone = new Phone();
            phone.Do("open /ERSSettings/Pages/ERSTest.xaml");
            Assert.Contains("device: ERS.ErrTest(WATCHDOG)", phone.Do("tap WatchDogButton"));
            Assert.Contains("device: ERS.ErrTest(DIVBYZERO)", phone.Do("tap DivByZeroButton"));
            Assert.Contains("device: ERS.ErrTest(FATAL)", phone.Do("tap FatalButton"));
            // The QM test may raise any one of the three errors, so only the set of possible calls
            // is checked.
            Assert.Matches("device: ERS.ErrTest\\((WATCHDOG|DIVBYZERO|FATAL)\\)", phone.Do("tap QMTestButton"));
        }

        [Fact]
        public void IrtTestSendsItsStatesFromFtmToOnline()
        {
            var phone = new Phone();
            phone.Do("select MainListBox 0");
            // Opening the page sends FTM at once and sets AllKeys, which stays true until the exit
            // button is tapped.
            Assert.Contains("device: IRT.SetTestIRTState(FTM)", phone.Do("open /FactoryMenu/IRT_Test.xaml"));
            Assert.True(Reg.AllKeys);
            // INIT arrives only after simulated time passes, as ONLINE does after DEINIT, after
            // which the app is back on the Factory Menu page with irt.state ONLINE.
            Assert.Contains("device: IRT.SetTestIRTState(INIT)", phone.Do("wait 1100"));
            Assert.Contains("device: IRT.SetTestIRTState(START)", phone.Do("tap btStart"));
            Assert.Contains("device: IRT.SetTestIRTState(STOP)", phone.Do("tap btStop"));
            Assert.Contains("device: IRT.SetTestIRTState(DEINIT)", phone.Do("tap btExit"));
            Assert.False(Reg.AllKeys);
            Assert.Contains("device: IRT.SetTestIRTState(ONLINE)", phone.Do("wait 1100"));
            Assert.Equal("/FactoryMenu/MainPage.xaml?selectedItem=0&pageName=MFG", phone.Page);
            Assert.Equal("ONLINE", Reg.Get("irt.state"));
        }

        [Fact]
        public void IrtTestShowsAReplyOtherThanOk()
        {
            // irt.error makes the device reply with that text, which the page reports in place of
            // an OK reply.
            var phone = new Phone("irt.error=NOT FTM");
            Assert.Contains("message: Start function process: NOT FTM", phone.Do("open /FactoryMenu/IRT_Test.xaml"));
        }

        [Fact]
        public void RilDebugPagesShowTheirStateAndSwitchTheDriverAndZones()
        {
            var phone = new Phone(@"HKLM\Drivers\BuiltIn\RIL\Dll=MmRil.dll", @"HKLM\DebugZones\mmrildbg=dword:0",
                @"HKLM\DebugZones\rillog=dword:7fffffff", @"HKLM\DebugZones\k.rillog=dword:7fffffff");
            phone.Do("open /FactoryMenu/MmRilDebug.xaml");
            // MmRil.dll with a zero zone shows OFF; checking ON is expected to switch the driver
            // to MmRilDbg.dll and set the zone to 0x7fffffff.
            Assert.EndsWith("\" checked", phone.Line("RADIO_OFF"));
            Assert.Contains("message: MmRIL Debug: Enable State", phone.Do("check RADIO_ON"));
            Assert.Equal("MmRilDbg.dll", Reg.GetRegistry(@"HKLM\Drivers\BuiltIn\RIL", "Dll"));
            Assert.Equal(0x7fffffffu, Reg.GetRegistry(@"HKLM\DebugZones", "mmrildbg"));

            phone.Do("open /FactoryMenu/RILProxyDebug.xaml");
            // With both log zones at 0x7fffffff the proxy page shows ON, and checking OFF zeroes
            // both.
            Assert.EndsWith("\" checked", phone.Line("RADIO_ON"));
            Assert.Contains("message: RILProxyDebug: Disable State", phone.Do("check RADIO_OFF"));
            Assert.Equal(0u, Reg.GetRegistry(@"HKLM\DebugZones", "rillog"));
            Assert.Equal(0u, Reg.GetRegistry(@"HKLM\DebugZones", "k.rillog"));
        }

        [Fact]
        public void MmRilDebugInAnUnknownStateSwitchesOffAndShowsOff()
        {
            // A driver name the page does not know is shown as OFF and replaced with MmRil.dll.
            var phone = new Phone(@"HKLM\Drivers\BuiltIn\RIL\Dll=Other.dll", @"HKLM\DebugZones\mmrildbg=dword:0");
            phone.Do("open /FactoryMenu/MmRilDebug.xaml");
            Assert.EndsWith("OFF\" checked", phone.Line("RADIO_OFF"));
            Assert.Equal("MmRil.dll", Reg.GetRegistry(@"HKLM\Drivers\BuiltIn\RIL", "Dll"));
        }
    }
}
