// Stand-in for the phone's native Wp7Com_WiFiSetting.dll (IWp7Com_WiFiSetting): the Broadcom
// Wi-Fi driver's parameters, kept in the phone's registry under its Parms key, and the Wi-Fi
// address, over the phone's state.
using System;
using System.Text;
using PhoneState;

namespace FactoryMenu
{
    internal class CWiFiClassComObject : IWp7Com_WiFiSetting
    {
        private const int HKEY_LOCAL_MACHINE = 2;
        private const int ERROR_FILE_NOT_FOUND = 2;
        private const string Parms = "Comm\\BCMSDDHD1\\Parms";

        public void GetRegistry(string value, string regPath, StringBuilder retregGet, out int retCode)
        {
            Phone.Log("WiFiSetting.GetRegistry(" + value + ", " + regPath + ")");
            object data = Phone.GetRegistry(HKEY_LOCAL_MACHINE, regPath.TrimStart('\\'), value);
            retCode = data == null ? ERROR_FILE_NOT_FOUND : 0;
            retregGet.Append(data);
        }

        public void SetRegistry(string value, string regPath, string regSet, out int retCode)
        {
            Phone.Log("WiFiSetting.SetRegistry(" + value + ", " + regPath + ", " + regSet + ")");
            Phone.SetRegistry(HKEY_LOCAL_MACHINE, regPath.TrimStart('\\'), value, regSet);
            retCode = 0;
        }

        public void OnCbnSelchangePsmodeMenu(int iSelPSMode)
        {
            Phone.Log("WiFiSetting.OnCbnSelchangePsmodeMenu(" + iSelPSMode + ")");
            Set("PowerSaveMode", iSelPSMode.ToString());
        }

        public void OnBnClickedListenItvExe(string CmdOp, string CmdOpIndex)
        {
            Phone.Log("WiFiSetting.OnBnClickedListenItvExe(" + CmdOp + ", " + CmdOpIndex + ")");
            Set("ListenInt", CmdOpIndex);
        }

        /// <summary>The roaming delta menu: 10, 20 or 30.</summary>
        public void OnBnClickedRoamingDeltaSet(int iSelMenuPSMode)
        {
            Phone.Log("WiFiSetting.OnBnClickedRoamingDeltaSet(" + iSelMenuPSMode + ")");
            Set("RoamDelta", ((iSelMenuPSMode + 1) * 10).ToString());
        }

        public void OnBnClickedScanPeriodSet(string PeriodVal)
        {
            Phone.Log("WiFiSetting.OnBnClickedScanPeriodSet(" + PeriodVal + ")");
            Set("RoamScanPrd", PeriodVal);
        }

        public void OnBnClickedTriggerValSet(string TriggerVal)
        {
            Phone.Log("WiFiSetting.OnBnClickedTriggerValSet(" + TriggerVal + ")");
            Set("RoamTrigger", TriggerVal);
        }

        /// <summary>QoS info: VO, VI, BK, BE in bits 0-3, the max service period menu index above them.</summary>
        public void OnBnClickedUApsdAutoItvSet(int ServicePeriod, bool m_QoSBEModeOn, bool m_QoSBKModeOn, bool m_QoSVIModeOn, bool m_QoSVOModeOn, string AutoTriggerVal)
        {
            Phone.Log("WiFiSetting.OnBnClickedUApsdAutoItvSet(" + ServicePeriod + ", " + m_QoSBEModeOn + ", " + m_QoSBKModeOn + ", "
                + m_QoSVIModeOn + ", " + m_QoSVOModeOn + ", " + AutoTriggerVal + ")");
            int qosinfo = (ServicePeriod << 4) | (m_QoSBEModeOn ? 0x8 : 0) | (m_QoSBKModeOn ? 0x4 : 0) | (m_QoSVIModeOn ? 0x2 : 0) | (m_QoSVOModeOn ? 0x1 : 0);
            Set("WME_qosinfo", qosinfo.ToString());
            Set("ApsdTriggerPrd", AutoTriggerVal);
        }

        public void GetIpMacAddr(StringBuilder Ipaddr, StringBuilder Ipmac, out int retCode)
        {
            Phone.Log("WiFiSetting.GetIpMacAddr()");
            Ipaddr.Append(Phone.Get("wifi.ip", ""));
            Ipmac.Append(Phone.Get("wifi.mac", ""));
            retCode = 0;
        }

        private static void Set(string name, string value)
        {
            Phone.SetRegistry(HKEY_LOCAL_MACHINE, Parms, name, value);
        }

        // Not called by the app.
        public void OnBnClickedFtmTxStart(int SelBandList, int SelChannelList) { throw new NotSupportedException(); }
        public void OnBnClickedFtmTxstop() { throw new NotSupportedException(); }
        public void OnBnClickedFtmTxStartNoMod(int m_FTMMenuBand) { throw new NotSupportedException(); }
        public void OnBnClickedFtmTxstopNoMod() { throw new NotSupportedException(); }
        public void OnBnClickedTxrxTestMode(bool m_TxrxButtonTestModeOn) { throw new NotSupportedException(); }
        public void OnBnClickedTxrxButtonExe(string wstringCmdOp) { throw new NotSupportedException(); }
        public void OnBnClickedTxrxTxStart(int SelTxrxBandList, int SelTxrxChannelList, int SelTxrxPowerList) { throw new NotSupportedException(); }
        public void OnBnClickedTxrxTxstop() { throw new NotSupportedException(); }
        public void OnBnClickedTxrxRxStart(int SelTxrxBandList, int SelTxrxChannelList) { throw new NotSupportedException(); }
        public void OnBnClickedTxrxGetStat(out int m_TxrxmenuGoodFrame) { throw new NotSupportedException(); }
        public void OnBnClickedTxrxGetRssi(out int m_TXRX_RX_RSSI) { throw new NotSupportedException(); }
        public void OnBnClickedTxrxRxstop() { throw new NotSupportedException(); }
        public void GetSSID(out string pRetSSID) { throw new NotSupportedException(); }
        public void OnBnClickedChariotButtonExe() { throw new NotSupportedException(); }
    }
}
