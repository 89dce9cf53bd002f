namespace FactoryMenu
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// The native side sees these numbers, not their position in the list, which is not in numeric
    /// order. DT_INVALID is 0, so default(DeviceType) is DT_INVALID.
    /// </summary>
    public enum DeviceType
    {
        DT_VOICE = 0x15,
        DT_SPKR_PHONE_MIC = 6,
        DT_SPKR_PHONE_MIC_BROADSIDE = 0x2b,
        DT_SPKR_PHONE_MIC_ENDFIRE = 0x2d,
        DT_SPKR_PHONE_MONO = 7,
        DT_SPKR_PHONE_STEREO = 8,
        DT_BT_SCO_MIC = 9,
        DT_BT_SCO_SPKR = 10,
        DT_BT_A2DP_SPKR = 11,
        DT_BT_A2DP_TX = 0x10,
        DT_TTY_HEADSET_MIC = 12,
        DT_TTY_HEADSET_SPKR = 13,
        DT_HEADSET_MONO_PLUS_SPKR_MONO_RX = 0x11,
        DT_HEADSET_MONO_PLUS_SPKR_STEREO_RX = 0x12,
        DT_HEADSET_STEREO_PLUS_SPKR_MONO_RX = 0x13,
        DT_HEADSET_STEREO_PLUS_SPKR_STEREO_RX = 20,
        DT_HANDSET_MIC = 1,
        DT_HANDSET_MIC_BROADSIDE = 0x2c,
        DT_HANDSET_MIC_ENDFIRE = 0x2e,
        DT_HANDSET_SPKR = 2,
        DT_HEADSET_MIC = 3,
        DT_HEADSET_SPKR_MONO = 4,
        DT_HEADSET_SPKR_STEREO = 5,
        DT_HEADSET_SPKR_MONO_LB = 0x23,
        DT_HEADSET_SPKR_STEREO_LB = 0x22,
        DT_SPEAKER_SPKR_MONO_LB = 0x25,
        DT_SPEAKER_SPKR_STEREO_LB = 0x24,
        DT_NULL_RX = 0x2a,
        DT_I2S_RX = 0x20,
        DT_I2S_TX = 0x21,
        DT_HOST_PCM = 0x2f,
        DT_DEFAULT_TX = 14,
        DT_DEFAULT_RX = 15,
        /// <summary>
        /// DT_MAX_NUM (0x30, 48) is one past the highest member, DT_HOST_PCM (0x2f, 47). 0x16 to
        /// 0x1f and 0x26 to 0x29 have no member, so a value below 48 is not always a named device.
        /// </summary>
        DT_MAX_NUM = 0x30,
        DT_INVALID = 0
    }

    /// <summary>
    /// Each method of a ComImport IUnknown interface takes a vtable slot in declaration order,
    /// after the three IUnknown slots. Reordering, inserting or removing a member makes calls land
    /// on the wrong native function. No member uses PreserveSig, so a failing HRESULT surfaces as
    /// an exception.
    /// </summary>
    [ComImport, Guid("0A17ED96-AE9F-4896-A955-DED0F5F9BD50"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IALS
    {
        /// <summary>
        /// ALS Open
        /// </summary>
        void OpenALSSensor();
        /// <summary>
        /// ALS Start
        /// </summary>
        /// <param name="inBuf">Sampling speed ms</param>
        void StatusALSSensor(int inBuf);
        /// <summary>
        /// ALS Data Get
        /// </summary>
        /// <param name="ALSDataBuf">get ALS data</param>
        void GetDataALSSensor(out int ALSDataBuf);
        /// <summary>
        /// ALS Sensor Handle Close
        /// </summary>
        void CloseHandleSensor();
    }

    [ComImport, Guid("04205755-FCFD-4EF7-9C32-148EAF3F5E7E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ICallTest
    {
        /// <summary>
        /// Get OS Version
        /// </summary>
        /// <param name="tResult">Named Test</param>
        void GetOSVersion(string tResult, StringBuilder retOut);
        /// <summary>
        /// Get RPC Version
        /// </summary>
        /// <param name="pwszInput">Named pwszInput</param>
        void GetRPCVersion(int pwszInput, StringBuilder retOut);
        void SetRPCBandSetting(int nSet);
        void CallStatus(out int bRet, out int dwOldVal);
        void HangUp();
        void HangUp_KeyPad(int nVkey);
        void AnswerCall();
        /// <summary>
        /// The native code writes into retregGet's existing buffer, so set its Capacity large
        /// enough before the call. A larger value cannot grow it.
        /// </summary>
        void GetMyRegistry(string value, int nRegKey, string regPath, StringBuilder retregGet, out int retCode);
        void GetMyRegistryDWORD(string value, int nRegKey, string regPath, StringBuilder retregGet, out int retCode);
        void SetMyRegistry(string value, string regPath, string regSet, out int retCode);
        void SetMyRegistryDWORD(string value, string regPath, int regSet, out int retCode);
        void GetMyRegistryBtAddress(string key, string reg_path, StringBuilder retregGet, out int retCode);
        void TouchCallButtonEvent(int x, int y);
    }

    [ComImport, Guid("4EE22C18-EBC6-4C97-9A2B-EB65C9DD8964"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ICompass
    {
        /// <summary>
        /// COMPASS Open
        /// </summary>
        void OpenCompassSensor();
        /// <summary>
        /// COMPASS Status
        /// </summary>
        void StatusCompassSensor();
        /// <summary>
        /// Get COMPASS Sensor Data
        /// </summary>
        /// <param name="COMPASSDataBuf_Theta">get COMPASS data</param>
        /// <param name="COMPASSDataBuf_HDST">Named COMPASSDataBuf_HDST</param>
        /// <param name="COMPASSDataBuf_X">Named COMPASSDataBuf_X</param>
        /// <param name="COMPASSDataBuf_Y">Named COMPASSDataBuf_Y</param>
        /// <param name="COMPASSDataBuf_Z">Named COMPASSDataBuf_Z</param>
        void GetDataCompassSensor(out int COMPASSDataBuf_Theta, out int COMPASSDataBuf_HDST, out int COMPASSDataBuf_X, out int COMPASSDataBuf_Y, out int COMPASSDataBuf_Z);
        /// <summary>
        /// COMPASS Sensor Handle Close
        /// </summary>
        void CloseHandleSensor();
        /// <summary>
        /// Accelerometer Open
        /// </summary>
        void OpenAccelerometerSensor();
    }

    /// <summary>
    /// Every StringBuilder here is filled in place by native code and needs enough Capacity set
    /// beforehand.
    /// </summary>
    [ComImport, Guid("1588DB33-68B4-4BCE-AD6A-162BA687D1E1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IDeviceTest
    {
        void SetTestResultNVITEM(uint TestResult, StringBuilder strError);
        void GetTestResultNVITEM(out uint TestResult, StringBuilder strError);
        void FactoryReset(StringBuilder strError);
        void GetIMEI(StringBuilder strIMEI);
        /// <summary>
        /// A bool with no MarshalAs crosses COM interop as a VARIANT_BOOL, so the native signature
        /// must use that type.
        /// </summary>
        void GetDPPExists(out bool Result, StringBuilder strError);
        void GetDPPIsWritten(out bool Result, StringBuilder strError);
        void SetDPPWrite(out bool Result, StringBuilder strError);
        void GetDMString(StringBuilder strDM, StringBuilder errorcode);
        void GetFTMMode(StringBuilder strFTMMode, StringBuilder errorcode);
        void GetCalUIString(StringBuilder strCal, StringBuilder errorcode);
        void ReadFPRINVITEM(StringBuilder strFPRI, StringBuilder errorcode);
        void GetFPRIResult(StringBuilder strFPRI, out uint nSize);
        /// <summary>
        /// The two out char tokens and nSize come back together in one call. strError carries any
        /// message text.
        /// </summary>
        void GetFPRISize(out uint nSize, out char Token_Line, out char Token_Item, StringBuilder strError);
    }

    [ComImport, Guid("F4A1C2AC-C7DA-465E-9F14-9DF89054EAA3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IIRT
    {
        void SetTestIRTState(int IRTInput, StringBuilder IRTDataBuf);
    }

    [ComImport, Guid("F9644D77-D6C2-4990-BBB8-B31A3F0FA6DA"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IKeybdEvent
    {
        /// <summary>
        /// QwertyOpen
        /// </summary>
        /// <param name="bRet">idleTimeReset on/off</param>
        void Win32AllKeys(bool bRet);
        /// <summary>
        /// keybd_event
        /// </summary>
        /// <param name="bVk">keybd</param>
        void Win32Keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);
        /// <summary>
        /// Trigger timer let time processing for LP mode 
        /// </summary>
        void idleTimeReset();
        /// <summary>
        /// Qwerty Open
        /// </summary>
        /// <param name="bRet">Qwerty Open</param>
        void QWertyOpen(out byte bRet);
    }

    /// <summary>
    /// Without PreserveSig, each int return here is the native [out, retval] argument, not the
    /// HRESULT. A failing HRESULT still throws before any value is returned.
    /// </summary>
    [ComImport, Guid("BB62ABA9-161E-4A0F-8ABB-1DE318B19679"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IGalralioEmSoundComDll
    {
        /// <summary>
        /// IOCtrl_SetSoundDevice
        /// </summary>
        /// <param name="dev_id">Hardware device Id. Please refer to GalralioEmSoundCtrl.h.</param>
        int IOCtrl_SetSoundDevice(int dev_id);
        /// <summary>
        /// IOCtrl_GetRxDeviceVolCAL
        /// </summary>
        int IOCtrl_GetRxDeviceVolCAL(int dev_id, out int nMax, out int nMin, int nVolume);
        /// <summary>
        /// IOCtrl_SetRxDeviceVolCAL
        /// </summary>
        int IOCtrl_SetRxDeviceVolCAL(int dev_id, int nNewMax, int nNewMin, int nVolume);
        /// <summary>
        /// IOCtrl_GetRxStreamVolCAL
        /// </summary>
        int IOCtrl_GetRxStreamVolCAL(out int nMax, out int nMin);
        /// <summary>
        /// IOCtrl_SetRxStreamVolCAL
        /// </summary>
        int IOCtrl_SetRxStreamVolCAL(int nNewMax, int nNewMin);
        /// <summary>
        /// IOCtrl_GetSubSystemCAL
        /// </summary>
        /// <param name="dev_id">Hardware device Id. Please refer to GalralioEmSoundCtrl.h.</param>
        /// <param name="nInput">Input gains of selected hardware device, which was set by IOCtrl_SetSoundDevice(dev_id) before.</param>
        /// <param name="nBoost">Boost gains of selected hardware device, which was set by IOCtrl_SetSoundDevice(dev_id) before.</param>
        /// <param name="nOutput">Output gains of selected hardware device, which was set by IOCtrl_SetSoundDevice(dev_id) before.</param>
        int IOCtrl_GetSubSystemCAL(int dev_id, string lpFileName, out int nInput, out int nBoost, out int nOutput);
        /// <summary>
        /// IOCtrl_SetSubSystemCAL
        /// </summary>
        /// <param name="dev_id">Hardware device Id. Please refer to GalralioEmSoundCtrl.h.</param>
        /// <param name="nInput">Input gains of selected hardware device, which was set by IOCtrl_SetSoundDevice(dev_id) before.</param>
        /// <param name="nBoost">Boost gains of selected hardware device, which was set by IOCtrl_SetSoundDevice(dev_id) before.</param>
        /// <param name="nOutput">Output gains of selected hardware device, which was set by IOCtrl_SetSoundDevice(dev_id) before.</param>
        int IOCtrl_SetSubSystemCAL(int dev_id, string lpFileName, int nInput, int nBoost, int nOutput);
        /// <summary>
        /// IOCtrl_GetMicAmpCAL
        /// </summary>
        int IOCtrl_GetMicAmpCAL(out int nVocoder, out int nAmpGain);
        /// <summary>
        /// IOCtrl_SetMicAmpCAL
        /// </summary>
        /// <param name="nVocoder">some hardware devices whose MIC gain cmmand(hw_codec_output_control) can only be actived after VOCODER had been initialed.  
        /// So this parameter is used to initial VOCODER.  If the MIC gain will take no effect after invoking IOCtrl_SetMicAmpCAL(), then please set nVocoder to 1 and try again.</param>
        /// <param name="nAmpGain">MIC gain</param>
        int IOCtrl_SetMicAmpCAL(int nVocoder, int nAmpGain);
        /// <summary>
        /// GetLogState
        /// </summary>
        int GetLogState(string keyPath, string key, out int nState);
        /// <summary>
        /// SetLogState
        /// </summary>
        int SetLogState(string keyPath, string key, int nState);
        /// <summary>
        /// IOCtrl_DSPLoopback
        /// </summary>
        int IOCtrl_DSPLoopback(int nIndex);
        /// <summary>
        /// IOCtrl_DSPLoopbackLB
        /// </summary>
        int IOCtrl_DSPLoopbackLB(int nIndex);
        /// <summary>
        /// IOCtrl_Record
        /// </summary>
        int IOCtrl_Record(string filename);
        /// <summary>
        /// IOCtrl_Play
        /// </summary>
        int IOCtrl_Play(string filename);
        /// <summary>
        /// SetSoundVolume
        /// </summary>
        int SetSoundVolume(uint nVolume);
        /// <summary>
        /// GetSoundVolume
        /// </summary>
        int GetSoundVolume(out uint nVolume);
    }

    /// <summary>
    /// Firware CB function pointer
    /// </summary>
    /// <param name="mode">TRUE, notify  FALSE, query</param>
    /// <param name="cur">current completed</param>
    /// <param name="max">maximal size</param>
    public delegate void delProcHandler(bool mode, int cur, int max);

    /// <summary>
    /// FactoryMenu and ObdaNia each declare this interface with the same IID. Both declarations
    /// must keep the same single method and signature.
    /// </summary>
    [ComImport, Guid("6E9E3A37-AD27-4966-8EFB-DE033429FD46"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IMTDAsyncResultCallback
    {
        /// <summary>
        /// The result string crosses as a BSTR, which the marshaler converts to a managed string.
        /// </summary>
        void AsyncResultUpdate([MarshalAs(UnmanagedType.BStr)] string result);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("EBAB4FAE-CE5F-44c9-8607-FDF2673D0EC7")]
    internal interface IMTDNotificationManager
    {
        /// <summary>
        /// With [In, Out] ref, the callee may hand back a different callback reference. The cookie
        /// it returns is the only handle UnregisterAsyncResultUpdate accepts.
        /// </summary>
        void RegisterForAsyncResultUpdate([In, Out] ref IMTDAsyncResultCallback callback, out uint cookie);
        void UnregisterAsyncResultUpdate(uint cookie);
    }

    /// <summary>
    /// ObdaNia.IPCOMTest has the same IID and the same members in the same order, plus one extra
    /// slot at the end. Any change here must keep the two aligned.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("9663810F-02BD-4611-958B-F1D805871922")]
    internal interface IMfgTest
    {
        void BRCM_ON(out bool pRet);
        void BRCM_OFF(out bool pRet);
        void Test1();
        void Test2(out int result);
        /// <summary>
        /// This registration takes no cookie, and UnregisterAsyncResultUpdate takes no argument to
        /// pick one.
        /// </summary>
        void RegisterForAsyncResultUpdate([In] IMTDAsyncResultCallback callback);
        void UnregisterAsyncResultUpdate();
        void AsyncTest1();
        int ProcessConfigXML(string filename);
        /// <summary>
        /// The out string arrives as a BSTR allocated by the callee, and the marshaler frees it
        /// after copying.
        /// </summary>
        int QueryConfigXML(out string resultxml);
        int ChangeConfigXML(string modifiedxml);
        /// <summary>
        /// OpenGpsApiDLLCOM
        /// </summary>
        /// <param name="coldStart">0 _ normal ; 1 _ cold start test</param>
        /// <param name="coldStartType">0 _ Hot start ; 1 _ Cold start ; 2 _ Factory start</param>
        /// <param name="nFixMode">0 _ Stand alone mode; 1 _ MS Based ; 3 _ MS Assisted(or internet)</param>
        /// <param name="nQOSAccuracy">QOS Accuracy</param>
        /// <param name="nHintValue">Optional Altitude value Hint(-500, search area 500m~9000)</param>
        /// <param name="startFix">std::vector<GPS_START_FIX_CONFIG> arrStartFixConfigs.push_back(startFix)</param>
        /// <param name="restartFixCnt">TestConfig.nReStartFixCnt out int (중요함.)</param>
        /// <param name="error">return error</param>
        /// <param name="stSvInfo">SasSvInfo out int</param>
        /// <param name="stSvInfo2">SasSvInfo2 out int</param>
        void OpenGpsApiDLLCOM(int coldStart, int coldStartType, int nFixMode, int nQOSAccuracy, int nHintValue, out int startFix, out int restartFixCnt, out int error, out ObdaNia.GPS_POSITION stSvInfo, out ObdaNia.GPS_POSITION2 stSvInfo2);
        void DoGPSOpenDeviceCOM(out int errorcode);
        void DoGPSSetDeviceParamIntCOM(out int inputMode, out int setValue, out int errorcode);
        void DoGPSSetDeviceParamStrCOM(string pwszInput, out int errorcode);
        void DoGPSGetDeviceParamIntCOM(out int inputMode, out int getValue, out int errorcode);
        void DoGPSGetDeviceParamStrCOM(out string pnRtnValue, out int errorcode);
        void DoGPSCloseDeviceCOM(out int errorcode);
        void DoGPSSetDeviceParamAirCOM(int inputMode, int test_type, int search_type, int try_number, out int errorcode);
        void DoGPSGetDeviceParamAirCOM(int inputMode, out int test_type, out int search_type, out int try_number, out int errorcode);
        void DoGPSSetDeviceParamMultiCOM(int inputMode, int setValue1, int setValue2, out int errorcode);
        void DoGPSGetDeviceParamMultiCOM(int inputMode, out int getValue1, out int getValue2, out int errorcode);
        void DoGPSSetColdStartTypeCOM(int coldStartType, out int errorcode);
        void GetGpsStatusCOM(out int errorcode);
        void RunStopFixCOM(out int errorcode);
    }

    [ComImport, Guid("60082624-7025-4906-A3A5-10C4815ABB4F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IProxi
    {
        /// <summary>
        /// PROXI Open
        /// </summary>
        void OpenProxiSensor();
        /// <summary>
        /// PROXI Start
        /// </summary>
        /// <param name="inBuf">Does not set off PROXI Sensor (FF: off, 00: on)</param>
        void StatusProxiSensor(int inBuf);
        /// <summary>
        /// PROXI Data Get
        /// </summary>
        /// <param name="PROXIDataBuf">get PROXI data</param>
        void GetDataProxiSensor(out int PROXIDataBuf);
        /// <summary>
        /// PROXI Sensor Handle Close
        /// </summary>
        void CloseHandleSensor();
    }

    [ComImport, Guid("81D6CB68-D8D9-40E9-AA09-0470165508C3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IWp7Com1_PortSetting
    {
        /// <summary>
        /// USB Serial Conntrol
        /// </summary>
        /// <param name="lpParam">param usbmgr</param>
        /// <param name="Result">It is a value that is returned.</param>
        void StartUsbMgr(string lpParam, out int Result);
        /// <summary>
        /// As with the other registry calls, retregGet is written in place and must have enough
        /// Capacity first.
        /// </summary>
        void GetRegistry(string value, string regPath, StringBuilder retregGet, out int GetretCode);
        void SetRegistry(string value, string regPath, string regSet, out int SetretCode);
        void PortForReset();
    }

    [ComImport, Guid("43F29941-04D6-4D38-8A37-A5899507E3F7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IWp7Com_Backlight
    {
        /// <summary>
        /// LCD Backlight Set
        /// </summary>
        /// <param name="nlevel">backlight Level default value: 5</param>
        /// <param name="errorno">error code return </param>
        void BacklightLevelCtl(int nlevel, out int errorno);
        /// <summary>
        /// LCD Backlight Drv Set
        /// </summary>
        /// <param name="nlevel">backlight Level default value: 5</param>
        /// <param name="errorno">error code return</param>
        void BacklightLevelDrv(int nlevel, out int errorno);
        /// <summary>
        /// LCD ALC Set
        /// </summary>
        /// <param name="inBuf">Sampling speed ms (FF: ALC Off, 00: ALC On)</param>
        /// <param name="errorno">error code return</param>
        void ALCControl(int inBuf, out int errorno);
    }

    [ComImport, Guid("A21E1F07-4491-41AC-9D63-FF0913DC1E96"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IWp7Com_BlueTooth
    {
        void SSPRead(out byte bRet);
        void SSPWrite(byte bRet);
    }

    [ComImport, Guid("7926104E-9021-4FEC-903C-20D36D20B338"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IWp7Com_WiFiSetting
    {
        /// <summary>
        /// Firware Tx Start On Cancel
        /// </summary>
        /// <param name="SelBandList">Firware Tx Band</param>
        /// <param name="SelChannelList">Firware Tx Channel</param>
        void OnBnClickedFtmTxStart(int SelBandList, int SelChannelList);
        /// <summary>
        /// Firware Tx Start Off Cancel
        /// </summary>
        void OnBnClickedFtmTxstop();
        /// <summary>
        /// Firware Tx Start On
        /// </summary>
        /// <param name="m_FTMMenuBand">Firware Tx Band</param>
        void OnBnClickedFtmTxStartNoMod(int m_FTMMenuBand);
        /// <summary>
        /// Firware Tx Start Off
        /// </summary>
        void OnBnClickedFtmTxstopNoMod();
        /// <summary>
        /// Excution TX/RX Command
        /// </summary>
        void OnBnClickedTxrxTestMode(bool m_TxrxButtonTestModeOn);
        void OnBnClickedTxrxButtonExe(string wstringCmdOp);
        void OnBnClickedTxrxTxStart(int SelTxrxBandList, int SelTxrxChannelList, int SelTxrxPowerList);
        void OnBnClickedTxrxTxstop();
        void OnBnClickedTxrxRxStart(int SelTxrxBandList, int SelTxrxChannelList);
        void OnBnClickedTxrxGetStat(out int m_TxrxmenuGoodFrame);
        void OnBnClickedTxrxGetRssi(out int m_TXRX_RX_RSSI);
        void OnBnClickedTxrxRxstop();
        void OnBnClickedListenItvExe(string CmdOp, string CmdOpIndex);
        /// <summary>
        /// Get server info
        /// </summary>
        /// <param name="value">named value</param>
        /// <param name="regPath">named regPath</param>
        /// <param name="retregGet">Result</param>
        /// <param name="retCode">It is a value that is returned.</param>
        void GetRegistry(string value, string regPath, StringBuilder retregGet, out int retCode);
        /// <summary>
        /// Set server info
        /// </summary>
        /// <param name="value">named value</param>
        /// <param name="regPath">named regPath</param>
        /// <param name="regSet">value set</param>
        /// <param name="retCode">he value set</param>
        void SetRegistry(string value, string regPath, string regSet, out int retCode);
        void OnCbnSelchangePsmodeMenu(int iSelPSMode);
        void OnBnClickedRoamingDeltaSet(int iSelMenuPSMode);
        void OnBnClickedScanPeriodSet(string PeriodVal);
        void OnBnClickedTriggerValSet(string TriggerVal);
        /// <summary>
        /// The four bool flags cross as VARIANT_BOOL. The string AutoTriggerVal crosses as a BSTR.
        /// </summary>
        void OnBnClickedUApsdAutoItvSet(int ServicePeriod, bool m_QoSBEModeOn, bool m_QoSBKModeOn, bool m_QoSVIModeOn, bool m_QoSVOModeOn, string AutoTriggerVal);
        /// <summary>
        /// IP / MAC Address Get
        /// </summary>
        /// <param name="Ipaddr"> Get IP Address</param>
        /// <param name="Ipmac"> Get Mac Address</param>
        /// <param name="retCode">It is a value that is returned.</param>
        void GetIpMacAddr(StringBuilder Ipaddr, StringBuilder Ipmac, out int retCode);
        /// <summary>
        /// WIFI Get SSID
        /// </summary>
        /// <param name="pRetSSID">Get SSID info</param>
        void GetSSID(out string pRetSSID);
        /// <summary>
        /// Execute Chariot Command
        /// </summary>
        void OnBnClickedChariotButtonExe();
    }

    /// <summary>
    /// These are the HRESULT success codes 0 and 1. A void member returning S_FALSE looks the same
    /// to the caller as S_OK, because the HRESULT is checked but not returned.
    /// </summary>
    public enum Result_State
    {
        S_FALSE = 1,
        S_OK = 0
    }

    /// <summary>
    /// 0xffff is 65535, the largest 16-bit unsigned value. S_MIN is 0.
    /// </summary>
    public enum S_Volume
    {
        S_MAX = 0xffff,
        S_MIN = 0
    }
}
