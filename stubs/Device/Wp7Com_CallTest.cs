// Stand-in for the phone's native Wp7Com_CallTest.dll (ICallTest): the OS and modem versions,
// the band setting and the registry, over the phone's state.
using System;
using System.Text;
using PhoneState;

namespace FactoryMenu
{
    internal class CUtilTestCVBComObject : ICallTest
    {
        private const int HKEY_LOCAL_MACHINE = 2;
        private const int ERROR_FILE_NOT_FOUND = 2;

        public void GetOSVersion(string tResult, StringBuilder retOut)
        {
            Phone.Log("CallTest.GetOSVersion(" + tResult + ")");
            retOut.Append(Phone.Get("os.version", ""));
        }

        public void GetRPCVersion(int pwszInput, StringBuilder retOut)
        {
            Phone.Log("CallTest.GetRPCVersion(" + pwszInput + ")");
            retOut.Append(Phone.Get("rpc.version." + pwszInput, ""));
        }

        public void SetRPCBandSetting(int nSet)
        {
            Phone.Log("CallTest.SetRPCBandSetting(" + nSet + ")");
            Phone.Set("modem.band", nSet);
        }

        public void GetMyRegistry(string value, int nRegKey, string regPath, StringBuilder retregGet, out int retCode)
        {
            Phone.Log("CallTest.GetMyRegistry(" + value + ", " + nRegKey + ", " + regPath + ")");
            string data = Phone.GetRegistry(nRegKey, regPath, value) as string;
            retCode = data == null ? ERROR_FILE_NOT_FOUND : 0;
            retregGet.Append(data);
        }

        public void GetMyRegistryDWORD(string value, int nRegKey, string regPath, StringBuilder retregGet, out int retCode)
        {
            Phone.Log("CallTest.GetMyRegistryDWORD(" + value + ", " + nRegKey + ", " + regPath + ")");
            object data = Phone.GetRegistry(nRegKey, regPath, value);
            retCode = data is uint ? 0 : ERROR_FILE_NOT_FOUND;
            if (data is uint)
                retregGet.Append((uint)data);
        }

        public void SetMyRegistry(string value, string regPath, string regSet, out int retCode)
        {
            Phone.Log("CallTest.SetMyRegistry(" + value + ", " + regPath + ", " + regSet + ")");
            Phone.SetRegistry(HKEY_LOCAL_MACHINE, regPath, value, regSet);
            retCode = 0;
        }

        public void SetMyRegistryDWORD(string value, string regPath, int regSet, out int retCode)
        {
            Phone.Log("CallTest.SetMyRegistryDWORD(" + value + ", " + regPath + ", " + regSet + ")");
            Phone.SetRegistry(HKEY_LOCAL_MACHINE, regPath, value, (uint)regSet);
            retCode = 0;
        }

        // Not called by the app.
        public void CallStatus(out int bRet, out int dwOldVal) { throw new NotSupportedException(); }
        public void HangUp() { throw new NotSupportedException(); }
        public void HangUp_KeyPad(int nVkey) { throw new NotSupportedException(); }
        public void AnswerCall() { throw new NotSupportedException(); }
        public void GetMyRegistryBtAddress(string key, string reg_path, StringBuilder retregGet, out int retCode) { throw new NotSupportedException(); }
        public void TouchCallButtonEvent(int x, int y) { throw new NotSupportedException(); }
    }
}
