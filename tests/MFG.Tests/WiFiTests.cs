/*
 * Checks the WIFI Test pages under Device Test. Each test seeds driver parameters under one
 * registry key, opens an item, and checks the shown controls, the printed device calls and the
 * values read back. Open prefixes each NAME=VALUE with that key and goes through Factory Menu,
 * Engineer Menu, Device Test and WIFI Test (index 7) before the item. Reg reads one value under
 * the same key.
 */
using Xunit;

namespace MFG.Tests
{
    public class WiFiTests
    {
        const string Parms = @"HKLM\Comm\BCMSDDHD1\Parms";

        /// <summary>From the start: Factory Menu, Engineer Menu, Device Test, WIFI Test, then ITEM.</summary>
        static Phone Open(int item, params string[] parms)
        {
            var phone = new Phone(System.Array.ConvertAll(parms, p => Parms + @"\" + p));
            phone.Do("select MainListBox 0", "select MainListBox 3", "select MainListBox 1", "select MainListBox 7", "select MainListBox " + item);
            return phone;
        }

        static object Reg(string name) { return PhoneState.Phone.GetRegistry(Parms, name); }

        [Fact]
        public void WmmPsTestShowsTheDriverParametersAndSendsItsSettings()
        {
            // The seeded values decide the page: PowerSaveMode 1 selects the second power-save
            // entry, and RoamDelta 25 selects the "20" entry.
            var phone = Open(3, "PowerSaveMode=1", "ListenInt=3", "WME=0", "WME_qosinfo=41", "ApsdAutoTrigger=0",
                "ApsdTriggerPrd=20", "RoamScanPrd=10", "RoamTrigger=-75", "RoamDelta=25");
            string page = phone.Show();
            foreach (string line in new[] { "WMMPSModeCombo: items [\"OFF\", \"802.11. PS\", \"FAST PS\"] SelectedIndex 1", "LisInter_CMD: \"3\"",
                "WMMMode_Text: \"OFF\"", "WMM_BE_Text: \"ON\"", "WMM_BK_Text: \"OFF\"", "WMM_VI_Text: \"OFF\"", "WMM_VO_Text: \"ON\"",
                "WMMSerPCombo: items [\"0\", \"2\", \"4\", \"6\"] SelectedIndex 2", "UAPSDAuto_Text: \"OFF\"", "WMM_Auto_Text: \"20\"",
                "Ro_PeriodSet_Text: \"10\"", "Ro_Trigger_Text: \"-75\"", "WMMDeltaCombo: items [\"10\", \"20\", \"30\"] SelectedIndex 1" })
                Assert.Contains(line, page);

            // Tapping the WME text switches it on, sending 1 through the device call and storing
            // it in the registry.
            Assert.Contains(@"device: WiFiSetting.SetRegistry(WME, Comm\BCMSDDHD1\Parms, 1)", phone.Do("tap WMMMode_Text"));
            Assert.Equal("1", Reg("WME"));
            Assert.Contains("device: WiFiSetting.OnCbnSelchangePsmodeMenu(2)", phone.Do("select WMMPSModeCombo 2"));
            // The listen interval sent is the typed value 5, which is also stored as ListenInt.
            Assert.Contains("device: WiFiSetting.OnBnClickedListenItvExe(bcn_li_bcn 5, 5)", phone.Do("type LisInter_CMD 5", "tap BTN_WMM_PSMode_Click"));
            Assert.Contains("device: WiFiSetting.OnBnClickedUApsdAutoItvSet(2, True, False, True, True, 40)",
                phone.Do("tap WMM_VI_Text", "type WMM_Auto_Text 40", "tap BTN_UApsdAutoSet_Click"));
            phone.Do("type Ro_PeriodSet_Text 30", "tap Ro_PeriodSet_Click", "type Ro_Trigger_Text -70", "tap BTN_RoTrigger_SET_Click",
                "select WMMDeltaCombo 2", "tap BTN_Rom_DeltaSet_Click");
            // After the taps and typing, each parameter holds its new value; WME_qosinfo moves
            // from 41 to 43 once VI is switched on, and delta entry 2 stores 30.
            Assert.Equal(new object[] { "2", "5", "43", "40", "30", "-70", "30" }, System.Array.ConvertAll(
                new[] { "PowerSaveMode", "ListenInt", "WME_qosinfo", "ApsdTriggerPrd", "RoamScanPrd", "RoamTrigger", "RoamDelta" }, Reg));
            Assert.Empty(phone.Shell.Exceptions);
        }

        [Fact]
        public void OtaSettingsGetShowsPowerSaveModeAndRoamTriggerAndSetWritesThem()
        {
            var phone = Open(5);
            // With no PowerSaveMode stored, Get shows no message; once SetLine stores one
            // mid-test, the next Get reads it.
            Assert.DoesNotContain("message:", phone.Do("tap BTN_GetOtaSettigs_Click"));
            PhoneState.Phone.SetLine(Parms + @"\PowerSaveMode=2");
            Assert.Contains("message: PS mode= 2    Roaming Trigger= 0", phone.Do("tap BTN_GetOtaSettigs_Click"));

            // Set writes PowerSaveMode 0 and RoamTrigger -99, which the following Get shows.
            Assert.Contains(@"device: WiFiSetting.SetRegistry(RoamTrigger, \Comm\BCMSDDHD1\Parms, -99)", phone.Do("tap BTN_SetOtaSettigs_Click"));
            Assert.Equal("0", Reg("PowerSaveMode"));
            Assert.Contains("message: PS mode= 0    Roaming Trigger= -99", phone.Do("tap BTN_GetOtaSettigs_Click"));
            Assert.Empty(phone.Shell.Exceptions);
        }

        [Fact]
        public void AvailNetOpensWithItsComboList()
        {
            var phone = Open(6);
            Assert.Equal("  AvailCombo: items [\"Scan\", \"Link_Up\", \"Add_Profile\"] SelectedIndex 0", phone.Line("AvailCombo"));
            // Tapping the selected item opens the list, the wait lets it open, and tapping item2
            // picks index 2.
            phone.Do("tap SelectedItem", "wait 300", "tap item2");
            Assert.EndsWith("SelectedIndex 2", phone.Line("AvailCombo"));
        }

        [Fact]
        public void SavedNetOpensWithItsComboList()
        {
            var phone = Open(7);
            // Item 7 is Saved Net, and its URI carries that index and the parent page name.
            Assert.Equal("/FactoryMenu/6.Engineer Menu/2.Device Test/8.WIFI Test/8.Saved_Net/SavedNet.xaml?selectedItem=7&pageName=WIFI Test", phone.Page);
            Assert.Equal("  SavedCombo: items [\"Renew\", \"View\", \"Delete\", \"Edit\"] SelectedIndex 0", phone.Line("SavedCombo"));
        }
    }
}
