// Stand-in for the phone's native Wp7Com_DeviceTest.dll (IDeviceTest): the DPP partition (whether it
// exists, whether DPP.bin is written, writing it) over the phone's state ("dpp.exists",
// "dpp.written"); while "dpp.error" is set the device can't be reached and the calls answer it.
// The NV test-result item (the quick tests' result bits) is "nv.testresult".
using System;
using System.Text;
using PhoneState;

namespace FactoryMenu
{
    internal class CWp7Com_DeviceTestClass : IDeviceTest
    {
        public void GetDPPExists(out bool Result, StringBuilder strError)
        {
            Result = Phone.GetInt("dpp.exists") != 0;
            Phone.Log("DeviceTest.GetDPPExists() = " + Result);
            strError.Append(Phone.Get("dpp.error", "OK"));
        }

        public void GetDPPIsWritten(out bool Result, StringBuilder strError)
        {
            Result = Phone.GetInt("dpp.written") != 0;
            Phone.Log("DeviceTest.GetDPPIsWritten() = " + Result);
            strError.Append(Phone.Get("dpp.error", "OK"));
        }

        public void SetDPPWrite(out bool Result, StringBuilder strError)
        {
            string error = Phone.Get("dpp.error");
            Result = error == null && Phone.GetInt("dpp.exists") != 0;
            if (Result)
                Phone.Set("dpp.written", 1);
            Phone.Log("DeviceTest.SetDPPWrite() = " + Result);
            strError.Append(error ?? "OK");
        }

        public void SetTestResultNVITEM(uint TestResult, StringBuilder strError)
        {
            Phone.Log("DeviceTest.SetTestResultNVITEM(0x" + TestResult.ToString("X") + ")");
            Phone.Set("nv.testresult", TestResult.ToString());
            strError.Append("OK");
        }

        public void GetTestResultNVITEM(out uint TestResult, StringBuilder strError)
        {
            uint.TryParse(Phone.Get("nv.testresult", "0"), out TestResult);
            Phone.Log("DeviceTest.GetTestResultNVITEM() = 0x" + TestResult.ToString("X"));
            strError.Append("OK");
        }

        // Not called by these pages.
        public void FactoryReset(StringBuilder strError) { throw new NotSupportedException(); }
        public void GetIMEI(StringBuilder strIMEI) { throw new NotSupportedException(); }
        public void GetDMString(StringBuilder strDM, StringBuilder errorcode) { throw new NotSupportedException(); }
        public void GetFTMMode(StringBuilder strFTMMode, StringBuilder errorcode) { throw new NotSupportedException(); }
        public void GetCalUIString(StringBuilder strCal, StringBuilder errorcode) { throw new NotSupportedException(); }
        public void ReadFPRINVITEM(StringBuilder strFPRI, StringBuilder errorcode) { throw new NotSupportedException(); }
        public void GetFPRIResult(StringBuilder strFPRI, out uint nSize) { throw new NotSupportedException(); }
        public void GetFPRISize(out uint nSize, out char Token_Line, out char Token_Item, StringBuilder strError) { throw new NotSupportedException(); }
    }
}
