// Stand-in for the phone's native Wp7Com_MfgTest.dll (IPCOMTest): the GPS device over the
// phone's state.
using System;
using PhoneState;

namespace ObdaNia
{
    internal class CMfgTestComObject : IPCOMTest, FactoryMenu.IMfgTest
    {
        public void DoGPSOpenDeviceCOM(out int errorcode)
        {
            Phone.Log("MfgTest.DoGPSOpenDeviceCOM()");
            Phone.Set("gps.open", 1);
            errorcode = 0;
        }

        public void RunStopFixCOM(out int errorcode)
        {
            Phone.Log("MfgTest.RunStopFixCOM()");
            errorcode = 0;
        }

        public void DoGPSCloseDeviceCOM(out int errorcode)
        {
            Phone.Log("MfgTest.DoGPSCloseDeviceCOM()");
            Phone.Set("gps.open", 0);
            errorcode = 0;
        }

        // Not called by the app.
        public void BRCM_ON(out bool pRet) { throw new NotSupportedException(); }
        public void BRCM_OFF(out bool pRet) { throw new NotSupportedException(); }
        public void Test1() { throw new NotSupportedException(); }
        public void Test2(out int result) { throw new NotSupportedException(); }
        public void RegisterForAsyncResultUpdate(IMTDAsyncResultCallback callback) { throw new NotSupportedException(); }
        public void UnregisterAsyncResultUpdate() { throw new NotSupportedException(); }
        public void AsyncTest1() { throw new NotSupportedException(); }
        public void OpenGpsApiDLLCOM(int coldStart, int coldStartType, int nFixMode, int nQOSAccuracy, int nHintValue, out int startFix, out int restartFixCnt, out int error, out GPS_POSITION stSvInfo, out GPS_POSITION2 stSvInfo2) { throw new NotSupportedException(); }
        public void DoGPSSetDeviceParamIntCOM(out int inputMode, out int setValue, out int errorcode) { throw new NotSupportedException(); }
        public void DoGPSSetDeviceParamStrCOM(string pwszInput, out int errorcode) { throw new NotSupportedException(); }
        public void DoGPSGetDeviceParamIntCOM(out int inputMode, out int getValue, out int errorcode) { throw new NotSupportedException(); }
        public void DoGPSGetDeviceParamStrCOM(out string pnRtnValue, out int errorcode) { throw new NotSupportedException(); }
        public void DoGPSSetDeviceParamAirCOM(int inputMode, int test_type, int search_type, int try_number, out int errorcode) { throw new NotSupportedException(); }
        public void DoGPSGetDeviceParamAirCOM(int inputMode, out int test_type, out int search_type, out int try_number, out int errorcode) { throw new NotSupportedException(); }
        public void DoGPSSetDeviceParamMultiCOM(int inputMode, int setValue1, int setValue2, out int errorcode) { throw new NotSupportedException(); }
        public void DoGPSGetDeviceParamMultiCOM(int inputMode, out int getValue1, out int getValue2, out int errorcode) { throw new NotSupportedException(); }
        public void DoGPSSetColdStartTypeCOM(int coldStartType, out int errorcode) { throw new NotSupportedException(); }
        public void GetGpsStatusCOM(out int errorcode) { throw new NotSupportedException(); }
        public void SetNewLocationEventCOM() { throw new NotSupportedException(); }

        // IMfgTest, the provisioning members (IPCOMTest declares them alike): the phone's
        // provisioning document, a wap-provisioningdoc held in the phone's state as "provisioning";
        // a file ProcessConfigXML names is the phone's value of that name. The Registry
        // characteristic is the phone's registry.
        private const int CONFIG_E_NOERROR = 0, CONFIG_E_ENTRYNOTFOUND = 4, CONFIG_E_BAD_XML = 9, ERROR_FILE_NOT_FOUND = 2;

        // The registry values (HKLM) that the DLL's query asks for beside the document.
        private static readonly string[][] QueriedRegistry =
        {
            new[] { @"System\AutoDataConfig", "RunADC" },
            new[] { @"Software\Microsoft\Windows\DeviceUpdate\Agent\Client", "ShowNotification" },
        };

        public int QueryConfigXML(out string resultxml)
        {
            System.Xml.Linq.XElement doc = Document(), registry = Element("characteristic", Attribute("type", "Registry"));
            foreach (string[] value in QueriedRegistry)
            {
                object data = Phone.GetRegistry(@"HKLM\" + value[0], value[1]);
                if (data != null)
                    registry.Add(Element("characteristic", Attribute("type", @"HKLM\" + value[0]), Element("parm", Attribute("name", value[1]),
                        Attribute("datatype", data is uint ? "integer" : "string"), Attribute("value", data))));
            }
            if (registry.HasElements)
                Apply(doc, Element("wap-provisioningdoc", registry));
            resultxml = doc.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
            Phone.Log("MfgTest.QueryConfigXML()");
            return CONFIG_E_NOERROR;
        }

        public int ChangeConfigXML(string modifiedxml)
        {
            int result = Change(modifiedxml);
            Phone.Log("MfgTest.ChangeConfigXML(" + System.Text.RegularExpressions.Regex.Replace(modifiedxml, @"<\?xml.*?\?>|\s*\n\s*", "") + ") = " + result);
            return result;
        }

        public int ProcessConfigXML(string filename)
        {
            string xml = Phone.Get(filename);
            int result = xml == null ? ERROR_FILE_NOT_FOUND : Change(xml);
            Phone.Log("MfgTest.ProcessConfigXML(" + filename + ") = " + result);
            return result;
        }

        // Not called through IMfgTest (its callback type is FactoryMenu's).
        void FactoryMenu.IMfgTest.RegisterForAsyncResultUpdate(FactoryMenu.IMTDAsyncResultCallback callback) { throw new NotSupportedException(); }

        private static System.Xml.Linq.XElement Document()
        {
            return System.Xml.Linq.XElement.Parse(Phone.Get("provisioning", "<wap-provisioningdoc/>"));
        }

        private static System.Xml.Linq.XElement Element(string name, params object[] content) { return new System.Xml.Linq.XElement(name, content); }

        private static System.Xml.Linq.XAttribute Attribute(string name, object value) { return new System.Xml.Linq.XAttribute(name, value); }

        // Applies a wap-provisioningdoc to the document, which keeps nothing of a change that fails.
        private static int Change(string xml)
        {
            System.Xml.Linq.XElement doc = Document(), change;
            try
            {
                change = System.Xml.Linq.XElement.Parse(xml);
            }
            catch (System.Xml.XmlException)
            {
                return CONFIG_E_BAD_XML;
            }
            int result = change.Name == "wap-provisioningdoc" ? Apply(doc, change) : CONFIG_E_BAD_XML;
            if (result == CONFIG_E_NOERROR)
                Phone.Set("provisioning", doc.ToString(System.Xml.Linq.SaveOptions.DisableFormatting));
            return result;
        }

        // Characteristics by type and parms by name, each set or added (nocharacteristic and noparm
        // delete); a parm of a Registry key also sets the registry.
        private static int Apply(System.Xml.Linq.XElement held, System.Xml.Linq.XElement change)
        {
            foreach (System.Xml.Linq.XElement item in change.Elements())
            {
                bool delete = item.Name.LocalName.StartsWith("no");
                string kind = delete ? item.Name.LocalName.Substring(2) : item.Name.LocalName, id = kind == "parm" ? "name" : "type";
                System.Xml.Linq.XElement entry = null;
                foreach (System.Xml.Linq.XElement e in held.Elements(kind))
                    if (entry == null && (string)e.Attribute(id) == (string)item.Attribute(id))
                        entry = e;
                if (delete)
                {
                    if (entry == null)
                        return CONFIG_E_ENTRYNOTFOUND;
                    entry.Remove();
                }
                else if (kind == "parm")
                {
                    if (entry == null)
                        held.Add(entry = Element("parm"));
                    entry.ReplaceAttributes(item.Attributes());
                    if (held.Parent != null && (string)held.Parent.Attribute("type") == "Registry")
                    {
                        string value = (string)item.Attribute("value") ?? "";
                        Phone.SetRegistry((string)held.Attribute("type"), (string)item.Attribute("name"),
                            (string)item.Attribute("datatype") == "integer" ? (object)uint.Parse(value) : value);
                    }
                }
                else if (kind == "characteristic")
                {
                    if (entry == null)
                    {
                        held.Add(entry = Element("characteristic", Attribute("type", (string)item.Attribute("type"))));
                        // A new cellular entry holds what the CSP reports for every one.
                        if ((string)held.Attribute("type") == "CM_CellularEntries")
                            entry.Add(Element("parm", Attribute("name", "UseRequiresMappingsPolicy"), Attribute("value", "0")));
                    }
                    int result = Apply(entry, item);
                    if (result != CONFIG_E_NOERROR)
                        return result;
                }
            }
            return CONFIG_E_NOERROR;
        }
    }
}
