// Stand-in for the phone's native SysInfoComDLL.dll (ILGEComSysteminfo): registry
// values, the boot menu (UART) setting, the battery level and the storage, over the phone's state.
// The root key, the DWORD and the boot menu value to set come in through `out` values the caller
// presets; a status of 1 is success (the callers refresh on 1).
using System;
using System.Runtime.CompilerServices;
using System.Text;
using PhoneState;

// In no namespace: MelbeRio and HybridApp both create this one system-info object.
internal class CLGEComSysteminfoComObject : HybridApp.ILGEComSysteminfo
{
    private const int SUCCEEDED = 1, FAILED = 0;

    // What a DWORD read leaves in the value when there is none (the caller tests for it).
    private const uint DWORD_NOT_READ = 0x4408C0A4;

    public void RegGetLengthSZ(out int hKey, string subKey, string valueName, out uint length, out int status)
    {
        Unsafe.SkipInit(out hKey);
        string data = Phone.GetRegistry(hKey, subKey, valueName) as string;
        length = data == null ? 0 : (uint)data.Length + 1;
        status = data == null ? FAILED : SUCCEEDED;
        Phone.Log("SysInfo.RegGetLengthSZ(" + hKey + ", " + subKey + ", " + valueName + ") = " + length);
    }

    public void RegGetValueSZ(out int hKey, string subKey, string valueName, out uint length, StringBuilder value, out int status)
    {
        Unsafe.SkipInit(out hKey);
        string data = Phone.GetRegistry(hKey, subKey, valueName) as string;
        value.Append(data);
        length = data == null ? 0 : (uint)data.Length + 1;
        status = data == null ? FAILED : SUCCEEDED;
        Phone.Log("SysInfo.RegGetValueSZ(" + hKey + ", " + subKey + ", " + valueName + ") = " + data);
    }

    public void RegGetValueDWORD(out int hKey, string subKey, string valueName, out uint value, out int status)
    {
        Unsafe.SkipInit(out hKey);
        object data = Phone.GetRegistry(hKey, subKey, valueName);
        value = data is uint ? (uint)data : DWORD_NOT_READ;
        status = data is uint ? SUCCEEDED : FAILED;
        Phone.Log("SysInfo.RegGetValueDWORD(" + hKey + ", " + subKey + ", " + valueName + ") = " + data);
    }

    public void RegSetValueSZ(out int hKey, string subKey, string valueName, string value, out int status)
    {
        Unsafe.SkipInit(out hKey);
        Phone.Log("SysInfo.RegSetValueSZ(" + hKey + ", " + subKey + ", " + valueName + ", " + value + ")");
        Phone.SetRegistry(hKey, subKey, valueName, value);
        status = SUCCEEDED;
    }

    public void RegSetValueDWORD(out int hKey, string subKey, string valueName, out uint value, out int status)
    {
        Unsafe.SkipInit(out hKey);
        Unsafe.SkipInit(out value);
        Phone.Log("SysInfo.RegSetValueDWORD(" + hKey + ", " + subKey + ", " + valueName + ", " + value + ")");
        Phone.SetRegistry(hKey, subKey, valueName, value);
        status = SUCCEEDED;
    }

    // Boot menu values: 1 reads; 5 Default, 2 QXDM, 3 QXDM(tp), 4 AT Command set the flag 0..3.
    public void BootMenuSettings(out int value, out int flag, out int errorcode)
    {
        Unsafe.SkipInit(out value);
        if (value != 1)
            Phone.Set("bootmenu", value == 5 ? 0 : value - 1);
        flag = Phone.GetInt("bootmenu");
        errorcode = 0;
        Phone.Log("SysInfo.BootMenuSettings(" + value + ") = " + flag);
    }

    public void GetBetteryLifePercent(out byte percent)
    {
        percent = (byte)Phone.GetInt("battery");
        Phone.Log("SysInfo.GetBetteryLifePercent() = " + percent);
    }

    // Sizes in MB.
    public void getMemoryInfo(out double totalSize, out double freeSize, out double acPowerOnline, out double lastPowerSource)
    {
        totalSize = Phone.GetDouble("storage.total");
        freeSize = Phone.GetDouble("storage.free");
        acPowerOnline = Phone.GetDouble("power.ac");
        lastPowerSource = Phone.GetDouble("power.last");
        Phone.Log("SysInfo.getMemoryInfo() = " + totalSize + ", " + freeSize);
    }
}
