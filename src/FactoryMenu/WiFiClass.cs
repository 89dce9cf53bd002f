/*
 * Wraps the IWp7Com_WiFiSetting COM interface of Wp7Com_WiFiSetting.dll: registry reads and
 * writes, the IP and MAC address query, and a set of On… handler calls that get their arguments
 * unchanged. Each new instance registers the DLL through ComBridge and creates its own COM object,
 * as there is no shared instance. Text outputs come back through StringBuilder buffers with 256
 * characters of capacity, copied into the out strings after the call.
 */
using System;
using System.Text;
using Microsoft.Phone.InteropServices;

namespace FactoryMenu
{
    public class WiFiClass
    {
        private CWiFiClassComObject testComObject;
        private IWp7Com_WiFiSetting testInterface;

        public WiFiClass()
        {
            InitializeCOM();
        }

        public void GetWiFiReg(string value, string regPath, out string retregGet, out int retCode)
        {
            StringBuilder sb = new StringBuilder(256);
            // The buffer is read whatever retCode reports, so a failed read still yields a string.
            testInterface.GetRegistry(value, regPath, sb, out retCode);
            retregGet = sb.ToString();
        }

        public void SetWiFiReg(string value, string regPath, string regSet, out int retCode)
        {
            testInterface.SetRegistry(value, regPath, regSet, out retCode);
        }

        public void SelchangePsmodeMenu(int iSelPSMode)
        {
            testInterface.OnCbnSelchangePsmodeMenu(iSelPSMode);
        }

        public void ListenItvExe(string CmdOp, string CmdOpIndex)
        {
            testInterface.OnBnClickedListenItvExe(CmdOp, CmdOpIndex);
        }

        public void RoamingDeltaSet(int iSelMenuPSMode)
        {
            testInterface.OnBnClickedRoamingDeltaSet(iSelMenuPSMode);
        }

        public void ScanPeriodSet(string PeriodVal)
        {
            testInterface.OnBnClickedScanPeriodSet(PeriodVal);
        }

        public void TriggerValSet(string TriggerVal)
        {
            testInterface.OnBnClickedTriggerValSet(TriggerVal);
        }

        public void UApsdAutoISet(int ServicePeriod, bool m_QoSBEModeOn, bool m_QoSBKModeOn, bool m_QoSVIModeOn, bool m_QoSVOModeOn, string AutoTriggerVal)
        {
            testInterface.OnBnClickedUApsdAutoItvSet(ServicePeriod, m_QoSBEModeOn, m_QoSBKModeOn, m_QoSVIModeOn, m_QoSVOModeOn, AutoTriggerVal);
        }

        public void GetIpMacAddress(out string Ipaddr, out string Ipmac, out int retCode)
        {
            // Two separate buffers, one per address; both are read after the single call has
            // filled them.
            StringBuilder sbIp = new StringBuilder(256);
            StringBuilder sbMac = new StringBuilder(256);
            testInterface.GetIpMacAddr(sbIp, sbMac, out retCode);
            Ipaddr = sbIp.ToString();
            Ipmac = sbMac.ToString();
        }

        private void InitializeCOM()
        {
            try
            {
                string DLL = "Wp7Com_WiFiSetting.dll";
                Guid id = new Guid("7926104E-9021-4FEC-903C-20D36D20B338");
                uint nError = ComBridge.RegisterComDll(DLL, id);

                // A nonzero code skips creation and leaves testInterface null, so every later
                // method throws NullReferenceException.
                if (0 != nError)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // Only logged: a thrown failure still lets creation go ahead.
                System.Console.WriteLine("ComBridge.RegisterComDll failed" + "\r\n" + ex.Message);
            }

            try
            {
                testComObject = new CWiFiClassComObject();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("new CTestComObject() failed" + "\r\n" + ex.Message);
            }

            try
            {
                // Casting a null testComObject yields null rather than throwing; an object without
                // this interface throws InvalidCastException, which is logged here.
                testInterface = (IWp7Com_WiFiSetting)testComObject;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("typecast failed" + "\r\n" + ex.Message);
            }
        }
    }
}
