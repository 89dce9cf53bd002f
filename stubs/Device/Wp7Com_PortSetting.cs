// Stand-in for the phone's native Wp7Com_PortSetting.dll (IWp7Com1_PortSetting): HKLM registry
// strings, and the USB port reset, which starts the function driver the registry names
// ("usb.function"), over the phone's state.
using System;
using System.Text;
using PhoneState;

namespace FactoryMenu
{
    internal class CTestComObject : IWp7Com1_PortSetting
    {
        private const int HKEY_LOCAL_MACHINE = 2;
        private const int ERROR_FILE_NOT_FOUND = 2;

        public void GetRegistry(string value, string regPath, StringBuilder retregGet, out int GetretCode)
        {
            Phone.Log("PortSetting.GetRegistry(" + value + ", " + regPath + ")");
            string data = Phone.GetRegistry(HKEY_LOCAL_MACHINE, regPath.TrimStart('\\'), value) as string;
            GetretCode = data == null ? ERROR_FILE_NOT_FOUND : 0;
            retregGet.Clear().Append(data);
        }

        public void SetRegistry(string value, string regPath, string regSet, out int SetretCode)
        {
            Phone.Log("PortSetting.SetRegistry(" + value + ", " + regPath + ", " + regSet + ")");
            Phone.SetRegistry(HKEY_LOCAL_MACHINE, regPath.TrimStart('\\'), value, regSet);
            SetretCode = 0;
        }

        public void PortForReset()
        {
            Phone.Log("PortSetting.PortForReset()");
            Phone.Set("usb.function", Phone.GetRegistry(HKEY_LOCAL_MACHINE, "Drivers\\USB\\FunctionDrivers", "DefaultClientDriver") as string ?? "");
        }

        // Not called by the app.
        public void StartUsbMgr(string lpParam, out int Result) { throw new NotSupportedException(); }
    }
}
