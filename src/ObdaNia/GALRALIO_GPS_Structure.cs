/*
 * Declares the GPS test vocabulary shared with the native layer: enums that give air-test, search,
 * fix and hardware states fixed numeric values; structs for device, position, error and field-test
 * records; and COM interfaces bound by GUID. A caller drives the GPS through IPCOMTest and can
 * receive results asynchronously by handing a managed IMTDAsyncResultCallback to a register
 * method. All three interfaces use InterfaceIsIUnknown, so calls go by vtable slot: declaration
 * order must match the native interface exactly, and reordering or inserting a method shifts every
 * later call.
 */
namespace ObdaNia
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Valid test types run from 0 to 3. MAX is 4, one past the last value, so it bounds or counts
    /// the range rather than naming a test. Members are listed out of numeric order, so go by the
    /// assigned values, not their position.
    /// </summary>
    public enum GPS_AIRTEST_E_TYPE
    {
        GPS_AIRTEST_TYPE_MAX = 4,
        GPS_AIRTEST_TYPE_MP = 0,
        GPS_AIRTEST_TYPE_CALL_ONLY = 3,
        GPS_AIRTEST_TYPE_SMS_ONLY = 1,
        GPS_AIRTEST_TYPE_SMS_WITHCALL = 2
    }

    public enum GPS_AIRTEST_SEARCH_E_TYPE
    {
        GPS_AIRTEST_SEARCH_TYPE_1SV = 1,
        GPS_AIRTEST_SEARCH_TYPE_1SV_CONT = 3,
        GPS_AIRTEST_SEARCH_TYPE_DWELL = 0,
        GPS_AIRTEST_SEARCH_TYPE_DWELL_CONT = 2,
        /// <summary>
        /// END is 0xff (255), set well apart from the contiguous search types 0 through 5.
        /// </summary>
        GPS_AIRTEST_SEARCH_TYPE_END = 0xff,
        GPS_AIRTEST_SEARCH_TYPE_Q = 4,
        GPS_AIRTEST_SEARCH_TYOE_Q_CONT = 5
    }

    /// <summary>
    /// Holds the same three quantities that DoGPSSetDeviceParamAirCOM and DoGPSGetDeviceParamAirCOM
    /// exchange as separate ints. Converting between them needs explicit casts, and try_number is
    /// unsigned here but signed there.
    /// </summary>
    public struct GPS_AIRTEST_S_TYPE
    {
        public ObdaNia.GPS_AIRTEST_E_TYPE test_type;
        public ObdaNia.GPS_AIRTEST_SEARCH_E_TYPE search_type;
        public uint try_number;
    }

    /// <summary>
    /// Its array fields carry no fixed-size marshaling attribute, unlike those in GPS_POSITION.
    /// Their length is whatever the code that fills them allocates.
    /// </summary>
    public struct GPS_DEVICE
    {
        public ulong dwVersion;
        public ulong dwSize;
        public ulong dwServiceState;
        public ulong dwDeviceState;
        public DateTime ftLastDataReceived;
        public ushort[] szGPSDriverPrefix;
        public ushort[] szGPSMultiplexPrefix;
        public ushort[] szGPSFriendlyName;
        public ObdaNia.GPS_DEVICE_STATUS gdsDeviceStatus;
    }

    public struct GPS_DEVICE_STATUS
    {
        public ulong dwValidFields;
        public ObdaNia.GPS_HW_STATE ghsHardwareState;
        public ulong dwEphSVMask;
        public ulong dwAlmSVMask;
        public ulong[] rgdwSatellitesInViewPRNs;
        public ulong[] rgdwSatellitesInViewCarrierToNoiseRatio;
        public ulong dwDeviceError;
    }

    /// <summary>
    /// UNKNOWN is 0 and COUNT is 4, one past the last mode. These values are separate from the
    /// nFixMode integer documented on OpenGpsApiDLLCOM, where 1 means MS Based. Here MSB is 2, so
    /// check before casting one to the other.
    /// </summary>
    public enum GPS_FIX_MODE
    {
        GPS_FIX_MODE_COUNT = 4,
        GPS_FIX_MODE_MSA = 1,
        GPS_FIX_MODE_MSB = 2,
        GPS_FIX_MODE_MSS = 3,
        GPS_FIX_MODE_UNKNOWN = 0
    }

    public enum GPS_FIX_QUALITY
    {
        GPS_FIX_QUALITY_DGPS = 2,
        GPS_FIX_QUALITY_GPS = 1,
        GPS_FIX_QUALITY_UNKNOWN = 0
    }

    public enum GPS_FIX_SELECTION
    {
        GPS_FIX_SELECTION_AUTO = 1,
        GPS_FIX_SELECTION_MANUAL = 2,
        GPS_FIX_SELECTION_UNKNOWN = 0
    }

    public enum GPS_FIX_TYPE
    {
        GPS_FIX_2D = 1,
        GPS_FIX_3D = 2,
        GPS_FIX_UNKNOWN = 0
    }

    public enum GPS_HW_STATE
    {
        GPS_HW_STATE_IDLE = 2,
        GPS_HW_STATE_ON = 1,
        GPS_HW_STATE_UNKNOWN = 0
    }

    /// <summary>
    /// Each array marshals inline as exactly 12 uints, making the native layout 5 × 12 × 4 = 240
    /// bytes. An instance sent to native code should hold 12-element arrays. OpenGpsApiDLLCOM
    /// returns one of these as an out parameter.
    /// </summary>
    public struct GPS_POSITION
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=12)]
        public uint[] rgdwSatellitesUsedPRNs;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=12)]
        public uint[] rgdwSatellitesInViewPRNs;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=12)]
        public uint[] rgdwSatellitesInViewElevation;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=12)]
        public uint[] rgdwSatellitesInViewAzimuth;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=12)]
        public uint[] rgdwSatellitesInViewSignalToNoiseRatio;
    }

    public struct GPS_POSITION_ERROR
    {
        public uint dwHorizontalErrorAlong;
        public uint dwHorizontalErrorAngle;
        public uint dwHorizontalErrorPerp;
        public uint dwVerticalError;
        public uint dwHorizontalConfidence;
    }

    public struct GPS_START_FIX_CONFIG
    {
        public ulong dwFlags;
    }

    /// <summary>
    /// Implemented on the managed side and passed to a register method. The native side then calls
    /// AsyncResultUpdate with each result. The GUID matches the interface of the same name in
    /// FactoryMenu, so both declarations describe one COM interface.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("6E9E3A37-AD27-4966-8EFB-DE033429FD46")]
    internal interface IMTDAsyncResultCallback
    {
        /// <summary>
        /// The result arrives as a BSTR, which the marshaler converts to a managed string.
        /// </summary>
        void AsyncResultUpdate([MarshalAs(UnmanagedType.BStr)] string result);
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("EBAB4FAE-CE5F-44c9-8607-FDF2673D0EC7")]
    internal interface IMTDNotificationManager
    {
        /// <summary>
        /// The returned cookie identifies this registration. Keep it and pass the same value to
        /// UnregisterAsyncResultUpdate to end the callbacks.
        /// </summary>
        void RegisterForAsyncResultUpdate([In, Out] ref IMTDAsyncResultCallback callback, out uint cookie);
        void UnregisterAsyncResultUpdate(uint cookie);
    }

    /// <summary>
    /// Shares its GUID with IMfgTest in FactoryMenu, and its slots match that interface through
    /// RunStopFixCOM. Both declarations can therefore be used on the same object for those methods.
    /// </summary>
    [ComImport, Guid("9663810F-02BD-4611-958B-F1D805871922"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface IPCOMTest
    {
        void BRCM_ON(out bool pRet);
        void BRCM_OFF(out bool pRet);
        void Test1();
        void Test2(out int result);
        /// <summary>
        /// Unlike IMTDNotificationManager, this pair exchanges no cookie: registration returns
        /// nothing and UnregisterAsyncResultUpdate takes no argument.
        /// </summary>
        void RegisterForAsyncResultUpdate([In] IMTDAsyncResultCallback callback);
        void UnregisterAsyncResultUpdate();
        void AsyncTest1();
        /// <summary>
        /// PreserveSig is not set, so a failing HRESULT from these calls surfaces as a
        /// COMException. The int is the method's own return value, not the HRESULT.
        /// </summary>
        int ProcessConfigXML(string filename);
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
        /// <summary>
        /// The string comes back through an out parameter filled by the native side, not through a
        /// caller-sized StringBuilder as in the registry getters.
        /// </summary>
        void DoGPSGetDeviceParamStrCOM(out string pnRtnValue, out int errorcode);
        void DoGPSCloseDeviceCOM(out int errorcode);
        void DoGPSSetDeviceParamAirCOM(int inputMode, int test_type, int search_type, int try_number, out int errorcode);
        void DoGPSGetDeviceParamAirCOM(int inputMode, out int test_type, out int search_type, out int try_number, out int errorcode);
        void DoGPSSetDeviceParamMultiCOM(int inputMode, int setValue1, int setValue2, out int errorcode);
        void DoGPSGetDeviceParamMultiCOM(int inputMode, out int getValue1, out int getValue2, out int errorcode);
        void DoGPSSetColdStartTypeCOM(int coldStartType, out int errorcode);
        void GetGpsStatusCOM(out int errorcode);
        void RunStopFixCOM(out int errorcode);
        /// <summary>
        /// Occupies the slot after RunStopFixCOM, which IMfgTest does not declare. Calling it
        /// through IMfgTest is not possible; use this interface.
        /// </summary>
        void SetNewLocationEventCOM();
    }

    /// <summary>
    /// Each dw counter for an event sits beside a DateTime field of the matching name, for example
    /// dwCallAttempt with tCallAttempt.
    /// </summary>
    public struct S_FIELD_TEST_INFO
    {
        public ulong dwTestStateEvent;
        public ulong dwTimeCountCallAttempt;
        public ulong dwTimeCountCallConnected;
        public ulong dwTimeCountIdle;
        public ulong dwCallAttempt;
        public ulong dwCallRedial;
        public ulong dwCallConnected;
        public ulong dwCallRRLP;
        public ulong dwNewLocation;
        public ulong dwCallDisconnected;
        public DateTime tCallAttempt;
        public DateTime tCallConnected;
        public DateTime tNewLocation;
        public DateTime tCallDisconnected;
    }

    public struct S_PD_EVENT_INFO
    {
        public ulong dwPdEvent;
        public ulong dwPdEventCommBegin;
        public ulong dwPdEventBegin;
        public ulong dwPdEventCommConnect;
        public ulong dwPdEventCommDone;
        public ulong dwPdEventGpsBegin;
        public ulong dwPdEventPosition;
        public ulong dwPdEventEnd;
        public ulong dwPdEventDone;
        public ulong dwPdEventGpsDone;
        public DateTime tPdEventCommBegin;
        public DateTime tPdEventBegin;
        public DateTime tPdEventCommConnect;
        public DateTime tPdEventCommDone;
        public DateTime tPdEventGpsBegin;
        public DateTime tPdEventPosition;
        public DateTime tPdEventEnd;
        public DateTime tPdEventDone;
        public DateTime tPdEventGpsDone;
    }

    /// <summary>
    /// Follows the same pairing of dw counters with DateTime fields as S_FIELD_TEST_INFO, plus
    /// dwTimeCount fields for each waiting phase.
    /// </summary>
    public struct S_SUPL_TEST_INFO
    {
        public ulong dwTestStateEvent;
        public ulong dwTimeCountWaitCommBegin;
        public ulong dwTimeCountWaitConnected;
        public ulong dwTimeCountWaitAssist;
        public ulong dwTimeCountWaitDisconnected;
        public ulong dwTimeCountIdle;
        public ulong dwSuplAttemptCommBegin;
        public ulong dwSuplCommBegin;
        public ulong dwSuplServerConnected;
        public ulong dwSuplServerAssisted;
        public ulong dwNewLocation;
        public ulong dwSuplServerDisconnected;
        public DateTime tSuplAttemptCommBegin;
        public DateTime tSuplCommBegin;
        public DateTime tSuplServerConnected;
        public DateTime tSuplServerAssisted;
        public DateTime tNewLocation;
        public DateTime tSuplServerDisconnected;
    }
}
