/*
 * Tests the Other Setting pages of the Engineer Menu: the registry editor, the WAP profile editor,
 * the provisioning XML viewer and the ADC switch. It also tests the two-item on/off combo of the
 * operator page. Open reaches Other Setting from the start page with the given phone state. Apn
 * reads a parm back from the provisioning document held by PhoneState.Phone, so the tests check
 * what a page wrote and not only what it shows. The WAP tests start from the Provisioning constant
 * and follow each entry's Enabled parm as entries are added, edited and deleted.
 */
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace MFG.Tests
{
    public class OtherSettingTests
    {
        /// <summary>
        /// Prefix of the Other Setting page paths compared against Page.
        /// </summary>
        const string Folder = "/FactoryMenu/6.Engineer Menu/6.Other Setting/";

        // An internet APN and the MMS APN, which the WAP profile page leaves out, and a proxy.
        const string Provisioning = "provisioning=<wap-provisioningdoc><characteristic type=\"CM_CellularEntries\">" +
            "<characteristic type=\"Internet\"><parm name=\"UseRequiresMappingsPolicy\" value=\"0\"/><parm name=\"UserName\" value=\"\"/>" +
            "<parm name=\"AuthType\" value=\"\"/><parm name=\"Enabled\" value=\"1\"/><characteristic type=\"DevSpecificCellular\">" +
            "<parm name=\"GPRSInfoAccessPointName\" value=\"internet.op\"/></characteristic></characteristic>" +
            "<characteristic type=\"MMSAPN@WAP\"><parm name=\"UseRequiresMappingsPolicy\" value=\"0\"/><characteristic type=\"DevSpecificCellular\">" +
            "<parm name=\"GPRSInfoAccessPointName\" value=\"mms.op\"/></characteristic></characteristic></characteristic>" +
            "<characteristic type=\"CM_ProxyEntries\"><characteristic type=\"Proxy1\"><parm name=\"Enable\" value=\"1\"/></characteristic></characteristic>" +
            "</wap-provisioningdoc>";

        /// <summary>From the start: Factory Menu, Engineer Menu, Other Setting.</summary>
        static Phone Open(params string[] state)
        {
            var phone = new Phone(state);
            // Indices 0, 3 and 5: Factory Menu, Engineer Menu, then its item 5.
            phone.Do("select MainListBox 0", "select MainListBox 3", "select MainListBox 5");
            return phone;
        }

        /// <summary>The value of parm NAME of the cellular entry ENTRY in the phone's provisioning document.</summary>
        static string Apn(string entry, string name)
        {
            // Takes the first characteristic of type ENTRY anywhere in the document, nested ones
            // included; if there is none, held is null and Apn returns null.
            XElement held = XElement.Parse(PhoneState.Phone.Get("provisioning")).Descendants("characteristic")
                .FirstOrDefault(c => (string)c.Attribute("type") == entry);
            // Descendants also looks inside nested characteristics, which is how
            // GPRSInfoAccessPointName under DevSpecificCellular is found. First throws if the
            // entry exists but has no parm NAME.
            return held?.Descendants("parm").Where(p => (string)p.Attribute("name") == name).Select(p => (string)p.Attribute("value")).First();
        }

        [Fact]
        public void OtherSettingOpensEachPageWithCodeAndCloseLeaves()
        {
            var phone = Open();
            Assert.Equal(Folder + "GALRALIO_EM_OTHER.xaml?selectedItem=5&pageName=Engineer Menu", phone.Page);
            // pages[i] is the page that entries[i] opens, so the two arrays must stay in the same
            // order.
            string[] pages = { "EditRegistry", "SetWapProfile", "Viewconfigxml", "SetADC" };
            string[] entries = { "EditRegistryTB", "WapProfileTB", "ConfigXmlTB", "ADCTB" };
            for (int i = 0; i < pages.Length; i++)
            {
                phone.Do("tap " + entries[i]);
                Assert.Equal(Folder + pages[i] + ".xaml", phone.Page);
                phone.Do("back");
            }
            phone.Do("tap SecurityPolicyTB");
            // SecurityPolicyTB is expected to leave the page where it is.
            Assert.EndsWith("GALRALIO_EM_OTHER.xaml?selectedItem=5&pageName=Engineer Menu", phone.Page);
            phone.Do("tap CloseBT");
            // Close goes up to the Engineer Menu page.
            Assert.EndsWith("Engineer_Menu.xaml?selectedItem=3&pageName=Factory Menu", phone.Page);
            Assert.Empty(phone.Shell.Exceptions);
        }

        [Fact]
        public void EditRegistryQueriesAndSetsTheChosenValue()
        {
            var phone = Open(@"HKLM\Ident\Name=Phone");
            // Root key index 2 is HKEY_LOCAL_MACHINE; the query shows the full path and the value
            // as "Name" = Phone.
            phone.Do("tap EditRegistryTB", "select SP_Rootkey 2", "type SUBPATH_TB Ident", "type KEY_TB Name", "tap QueryBT");
            Assert.Equal(@"  ResultBlock_PATH: ""[ HKEY_LOCAL_MACHINE\Ident ]""", phone.Line("ResultBlock_PATH"));
            Assert.Equal(@"  ResultBlock_DATA: """"Name"" = Phone""", phone.Line("ResultBlock_DATA"));

            string set = phone.Do("select SP_Type 1", "type KEY_TB Level", "type DATA_TB 42", "tap SetBT");
            // Type index 1 writes a DWORD, and root index 2 is passed to the device call as it
            // stands, together with the subpath.
            Assert.Contains(@"device: SysInfo.RegSetValueDWORD(2, Ident, Level, 42)", set);
            Assert.Equal(42u, PhoneState.Phone.GetRegistry(@"HKLM\Ident", "Level"));
            Assert.Equal(@"  ResultBlock_DATA: """"Level"" = 42""", phone.Line("ResultBlock_DATA"));

            // The type selector is still at 1 from the write, and querying the text value Name now
            // fails.
            phone.Do("type KEY_TB Name", "tap QueryBT");
            Assert.Equal(@"  ResultBlock_PATH: ""Fail :""", phone.Line("ResultBlock_PATH"));
            Assert.Equal(@"  ResultBlock_DATA: ""Please check above input values or data type""", phone.Line("ResultBlock_DATA"));
        }

        [Fact]
        public void WapProfileListsAddsEditsAndDeletesTheCellularApns()
        {
            var phone = Open(Provisioning);
            phone.Do("tap WapProfileTB");
            // The MMS APN is left out, so the list has one item.
            Assert.Equal("  SPWapList: items [\"internet.op\"] SelectedIndex 0", phone.Line("SPWapList"));

            // Adding selects the new APN, which sits at index 1.
            string added = phone.Do("tap AddTB", "type apnnameTB new.apn", "type usernameTB joe", "check PAPRB", "tap SaveBT");
            Assert.Contains("message: SUCCESS: Network apn has been set successfully", added);
            Assert.Equal("  SPWapList: items [\"internet.op\", \"new.apn\"] SelectedIndex 1", phone.Line("SPWapList"));
            // The APN parm sits in DevSpecificCellular, so Parent.Parent is the new entry, whose
            // type names it.
            string entry = XElement.Parse(PhoneState.Phone.Get("provisioning")).Descendants("parm")
                .First(p => (string)p.Attribute("value") == "new.apn").Parent.Parent.Attribute("type").Value;
            // The new entry is enabled with PAP, and the Internet entry is disabled.
            Assert.Equal(new[] { "joe", "pap", "1", "0" }, new[] { Apn(entry, "UserName"), Apn(entry, "AuthType"), Apn(entry, "Enabled"), Apn("Internet", "Enabled") });

            phone.Do("select SPWapList 0", "tap EditTB", "type apnnameTB internet2.op", "tap SaveBT");
            Assert.Equal("internet2.op", Apn("Internet", "GPRSInfoAccessPointName"));
            // Editing the Internet entry enables it again and disables the new one, so of the two
            // only the edited one is enabled.
            Assert.Equal(new[] { "1", "0" }, new[] { Apn("Internet", "Enabled"), Apn(entry, "Enabled") });

            // Delete removes the selected entry, which is Internet after the edit, and Apn then
            // finds no Internet characteristic.
            Assert.Contains("message: SUCCESS: Network apn has been delete successfully", phone.Do("tap DeleteTB"));
            Assert.Null(Apn("Internet", "Enabled"));
            Assert.Equal("  SPWapList: items [\"new.apn\"] SelectedIndex 0", phone.Line("SPWapList"));
            // The MMS entry survives all of these changes.
            Assert.Equal("mms.op", Apn("MMSAPN@WAP", "GPRSInfoAccessPointName"));
            Assert.Empty(phone.Shell.Exceptions);
        }

        [Fact]
        public void WapProfileReportsAFailedChangeAndKeepsItsList()
        {
            var phone = Open(Provisioning);
            // The provisioning is emptied after the page has listed it, so the delete finds no
            // entry.
            phone.Do("tap WapProfileTB", "set provisioning=<wap-provisioningdoc/>");
            string deleted = phone.Do("tap DeleteTB");
            Assert.Contains("message: FAILED: Setting was failed (ENTRYNOTFOUND)", deleted);
            Assert.DoesNotContain("SUCCESS", deleted);
            Assert.Null(Apn("Internet", "Enabled"));
            Assert.Equal("  SPWapList: items [\"internet.op\"] SelectedIndex 0", phone.Line("SPWapList"));
            // A failed delete leaves the list and the button label as they were.
            Assert.Equal("  DeleteTB: \"Delete\"", phone.Line("DeleteTB"));
        }

        [Fact]
        public void OnOffComboKeepsToItsTwoItemsAndClears()
        {
            var phone = new Phone();
            // Item 1 opens the operator page; index 2 is past the two items, and the combo ends at
            // 1.
            phone.Do("select MainListBox 1", "select CB1 2", "wait 2100");
            Assert.Equal("  CB1: items [\"ON\", \"OFF\"] SelectedIndex 1", phone.Line("CB1"));
            // -1 clears the selection without an exception.
            phone.Do("select CB1 -1", "wait 2100");
            Assert.Equal("  CB1: items [\"ON\", \"OFF\"] SelectedIndex -1", phone.Line("CB1"));
            Assert.Empty(phone.Shell.Exceptions);
        }

        [Fact]
        public void ViewConfigXmlShowsTheProvisioningXmlOfThePhone()
        {
            var phone = Open(Provisioning, @"HKLM\System\AutoDataConfig\RunADC=dword:1");
            phone.Do("tap ConfigXmlTB");
            // The document is spread over text blocks from TB0: cellular entries, then proxy
            // entries, then RunADC taken from the registry, and TB3 is empty.
            Assert.StartsWith("  TB0: \"<wap-provisioningdoc>\\n<characteristic type=\"CM_CellularEntries\">", phone.Line("TB0"));
            Assert.StartsWith("  TB1: \"<characteristic type=\"CM_ProxyEntries\">", phone.Line("TB1"));
            Assert.Contains("<parm name=\"RunADC\" datatype=\"integer\" value=\"1\" />", phone.Line("TB2"));
            Assert.Equal("  TB3: \"\"", phone.Line("TB3"));
        }

        [Fact]
        public void SetAdcShowsRunAdcAndSwitchesItInHklm()
        {
            var phone = Open(@"HKLM\System\AutoDataConfig\RunADC=dword:1");
            phone.Do("tap ADCTB");
            // RunADC 1 shows Enable.
            Assert.Equal("  CurrentADC: items [\"Disable\", \"Enable\"] SelectedIndex 1", phone.Line("CurrentADC"));

            // Choosing Disable writes 0 to RunADC under root 2.
            Assert.Contains(@"device: SysInfo.RegSetValueDWORD(2, System\AutoDataConfig, RunADC, 0)", phone.Do("select CurrentADC 0"));
            Assert.Equal(0u, PhoneState.Phone.GetRegistry(@"HKLM\System\AutoDataConfig", "RunADC"));
            // Reopening the page reads the new value back.
            phone.Do("back", "tap ADCTB");
            Assert.EndsWith("SelectedIndex 0", phone.Line("CurrentADC"));
        }
    }
}
