// Stand-in for the phone's native Wp7Com_MfgTest.dll (IPCOMTest): the GPS device over the
// phone's state.
using System;
using PhoneState;

namespace ObdaNia
{
    internal class CMfgTestComObject : IPCOMTest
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
        public int ProcessConfigXML(string filename) { throw new NotSupportedException(); }
        public int QueryConfigXML(out string resultxml) { throw new NotSupportedException(); }
        public int ChangeConfigXML(string modifiedxml) { throw new NotSupportedException(); }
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
    }
}
