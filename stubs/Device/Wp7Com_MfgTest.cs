// Stand-in for the phone's native Wp7Com_MfgTest.dll (IPCOMTest, IMfgTest): the GPS device over the
// phone's state. Its parameters are gps.param.MODE (integers) and gps.air.MODE ("test,search,tries"),
// its engine state gps.status (a GpsStatus). A fix gives the satellites of gps.sats
// ("PRN:CN0:ELEVATION:AZIMUTH,..."), those of gps.used ("PRN,...") as used, and with them the position
// gps.lat, gps.lon, gps.alt (m), gps.heading, gps.speed (knots), gps.unc ("along,perp,vertical" m),
// gps.dop ("position,horizontal"); with no satellite in view it fails. In air test mode (test type 2)
// it runs one try a second, measuring the C/N0 of the satellites in view, until the tries are done
// or the fix is stopped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using PhoneState;

namespace ObdaNia
{
    internal class CMfgTestComObject : IPCOMTest, FactoryMenu.IMfgTest
    {
        private const int GPS_GALRALIO_CONFIG_TEST_TYPE = 3346;
        private const int GPS_GALRALIO_CONFIG_AIRTEST = 3347;
        private const int GPS_TEST_TYPE_AIR = 2;
        private const int GPS_EVENT_FAIL = 2;

        public void DoGPSGetDeviceParamIntCOM(out int inputMode, out int getValue, out int errorcode)
        {
            Unsafe.SkipInit(out inputMode);
            Phone.Log("MfgTest.DoGPSGetDeviceParamIntCOM(" + inputMode + ")");
            getValue = Phone.GetInt("gps.param." + inputMode);
            errorcode = 0;
        }

        public void DoGPSSetDeviceParamIntCOM(out int inputMode, out int setValue, out int errorcode)
        {
            Unsafe.SkipInit(out inputMode);
            Unsafe.SkipInit(out setValue);
            Phone.Log("MfgTest.DoGPSSetDeviceParamIntCOM(" + inputMode + ", " + setValue + ")");
            Phone.Set("gps.param." + inputMode, setValue);
            errorcode = 0;
        }

        public void DoGPSGetDeviceParamAirCOM(int inputMode, out int test_type, out int search_type, out int try_number, out int errorcode)
        {
            Phone.Log("MfgTest.DoGPSGetDeviceParamAirCOM(" + inputMode + ")");
            int[] air = AirParams(inputMode);
            test_type = air[0];
            search_type = air[1];
            try_number = air[2];
            errorcode = 0;
        }

        public void DoGPSSetDeviceParamAirCOM(int inputMode, int test_type, int search_type, int try_number, out int errorcode)
        {
            Phone.Log("MfgTest.DoGPSSetDeviceParamAirCOM(" + inputMode + ", " + test_type + ", " + search_type + ", " + try_number + ")");
            Phone.Set("gps.air." + inputMode, test_type + "," + search_type + "," + try_number);
            errorcode = 0;
        }

        public void DoGPSSetColdStartTypeCOM(int coldStartType, out int errorcode)
        {
            Phone.Log("MfgTest.DoGPSSetColdStartTypeCOM(" + coldStartType + ")");
            Phone.Set("gps.coldstart", coldStartType);
            errorcode = 0;
        }

        public void GetGpsStatusCOM(out int errorcode)
        {
            Phone.Log("MfgTest.GetGpsStatusCOM()");
            errorcode = Phone.GetInt("gps.status");
        }

        public void OpenGpsApiDLLCOM(int coldStart, int coldStartType, int nFixMode, int nQOSAccuracy, int nHintValue, out int startFix, out int restartFixCnt, out int error, out GPS_POSITION stSvInfo, out GPS_POSITION2 stSvInfo2)
        {
            Phone.Log("MfgTest.OpenGpsApiDLLCOM(" + coldStart + ", " + coldStartType + ", " + nFixMode + ", " + nQOSAccuracy + ", " + nHintValue + ")");
            startFix = 0;
            restartFixCnt = 0;
            error = 0;
            stSvInfo = new GPS_POSITION
            {
                rgdwSatellitesUsedPRNs = new uint[12],
                rgdwSatellitesInViewPRNs = new uint[12],
                rgdwSatellitesInViewElevation = new uint[12],
                rgdwSatellitesInViewAzimuth = new uint[12],
                rgdwSatellitesInViewSignalToNoiseRatio = new uint[12]
            };
            stSvInfo2 = new GPS_POSITION2();
            Phone.Set("gps.status", (int)GpsStatus.GPS_STATUS_SESSION_BEGIN);

            if (Phone.GetInt("gps.param." + GPS_GALRALIO_CONFIG_TEST_TYPE) == GPS_TEST_TYPE_AIR)
            {
                RunAirTest(stSvInfo.rgdwSatellitesInViewPRNs);
                return;
            }

            List<uint[]> inView = SatellitesInView();
            if (inView.Count == 0)
            {
                Phone.Set("gps.status", (int)GpsStatus.GPS_STATUS_SESSION_END);
                error = GPS_EVENT_FAIL;
                return;
            }
            uint[] used = Numbers<uint>("gps.used", "");
            for (int i = 0; i < inView.Count; i++)
            {
                stSvInfo.rgdwSatellitesInViewPRNs[i] = inView[i][0];
                stSvInfo.rgdwSatellitesInViewSignalToNoiseRatio[i] = inView[i][1];
                stSvInfo.rgdwSatellitesInViewElevation[i] = inView[i][2];
                stSvInfo.rgdwSatellitesInViewAzimuth[i] = inView[i][3];
                if (used.Contains(inView[i][0]))
                    stSvInfo.rgdwSatellitesUsedPRNs[stSvInfo2.dwSatelliteCount++] = inView[i][0];
            }
            stSvInfo2.dwSatellitesInView = (uint)inView.Count;

            DateTime now = DateTime.UtcNow;
            stSvInfo2.stUTCTime = new SYSTEMTIME
            {
                wYear = (ushort)now.Year, wMonth = (ushort)now.Month, wDayOfWeek = (ushort)now.DayOfWeek, wDay = (ushort)now.Day,
                wHour = (ushort)now.Hour, wMinute = (ushort)now.Minute, wSecond = (ushort)now.Second, wMilliseconds = (ushort)now.Millisecond
            };
            if (stSvInfo2.dwSatelliteCount == 0)
                return;
            stSvInfo2.dblLatitude = Phone.GetDouble("gps.lat");
            stSvInfo2.dblLongitude = Phone.GetDouble("gps.lon");
            stSvInfo2.flAltitudeWRTEllipsoid = (float)Phone.GetDouble("gps.alt");
            stSvInfo2.flHeading = (float)Phone.GetDouble("gps.heading");
            stSvInfo2.flSpeed = (float)Phone.GetDouble("gps.speed");
            uint[] unc = Numbers<uint>("gps.unc", "0,0,0");
            stSvInfo2.PositionUncertaintyError.dwHorizontalErrorAlong = unc[0];
            stSvInfo2.PositionUncertaintyError.dwHorizontalErrorPerp = unc[1];
            stSvInfo2.PositionUncertaintyError.dwVerticalError = unc[2];
            float[] dop = Numbers<float>("gps.dop", "0,0");
            stSvInfo2.flPositionDilutionOfPrecision = dop[0];
            stSvInfo2.flHorizontalDilutionOfPrecision = dop[1];
        }

        // The air test's result, as the air test viewer reads it: error, success and completed
        // counts, then the average C/N0 (0.1 dB-Hz) in four bytes, high byte first.
        private void RunAirTest(uint[] result)
        {
            int tries = AirParams(GPS_GALRALIO_CONFIG_AIRTEST)[2];
            int completed = 0, success = 0;
            double sumCno = 0;
            while (completed < tries)
            {
                Thread.Sleep(1000);
                if (Phone.GetInt("gps.status") != (int)GpsStatus.GPS_STATUS_SESSION_BEGIN)
                    break;
                List<uint[]> inView = SatellitesInView();
                completed++;
                if (inView.Count > 0)
                {
                    success++;
                    sumCno += inView.Average(sv => (double)sv[1]);
                }
            }
            uint avgCno = success == 0 ? 0 : (uint)Math.Round(sumCno / success * 10);
            result[0] = (uint)(completed - success);
            result[1] = (uint)success;
            result[2] = (uint)completed;
            result[3] = avgCno >> 24 & 0xFF;
            result[4] = avgCno >> 16 & 0xFF;
            result[5] = avgCno >> 8 & 0xFF;
            result[6] = avgCno & 0xFF;
        }

        private static int[] AirParams(int inputMode)
        {
            return Numbers<int>("gps.air." + inputMode, "0,0,0");
        }

        // PRN, C/N0, elevation, azimuth of each satellite in view (at most 12).
        private static List<uint[]> SatellitesInView()
        {
            return Phone.Get("gps.sats", "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Take(12)
                .Select(sv => sv.Split(':').Select(uint.Parse).ToArray()).ToList();
        }

        private static T[] Numbers<T>(string name, string defaultValue)
        {
            return Phone.Get(name, defaultValue).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(n => (T)Convert.ChangeType(n.Trim(), typeof(T), CultureInfo.InvariantCulture)).ToArray();
        }

        public void DoGPSOpenDeviceCOM(out int errorcode)
        {
            Phone.Log("MfgTest.DoGPSOpenDeviceCOM()");
            Phone.Set("gps.open", 1);
            errorcode = 0;
        }

        public void RunStopFixCOM(out int errorcode)
        {
            Phone.Log("MfgTest.RunStopFixCOM()");
            Phone.Set("gps.status", (int)GpsStatus.GPS_STATUS_SESSION_END);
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
        public void DoGPSSetDeviceParamStrCOM(string pwszInput, out int errorcode) { throw new NotSupportedException(); }
        public void DoGPSGetDeviceParamStrCOM(out string pnRtnValue, out int errorcode) { throw new NotSupportedException(); }
        public void DoGPSSetDeviceParamMultiCOM(int inputMode, int setValue1, int setValue2, out int errorcode) { throw new NotSupportedException(); }
        public void DoGPSGetDeviceParamMultiCOM(int inputMode, out int getValue1, out int getValue2, out int errorcode) { throw new NotSupportedException(); }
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
