using System;
using System.Runtime.InteropServices;
using System.Text;

namespace HybridApp
{
    /// <summary>
    /// The system-info COM DLL (SysInfoComDLL.dll): its registry (the root key, 0 HKCR, 1 HKCU,
    /// 2 HKLM, 3 HKU, and the DWORD to set go in through the preset out values), the boot menu
    /// (UART) setting, the battery level and the storage.
    /// </summary>
    [ComImport, Guid("853D4FCF-CC34-4c04-8C87-70EFDDA2D38E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ILGEComSysteminfo
    {
        void RegGetLengthSZ(out int hKey, string subKey, string valueName, out uint length, out int status);
        void RegGetValueSZ(out int hKey, string subKey, string valueName, out uint length, StringBuilder value, out int status);
        void RegGetValueDWORD(out int hKey, string subKey, string valueName, out uint value, out int status);
        void RegSetValueSZ(out int hKey, string subKey, string valueName, string value, out int status);
        void RegSetValueDWORD(out int hKey, string subKey, string valueName, out uint value, out int status);
        /// <summary>value 1 reads the setting; 5 Default, 2 QXDM, 3 QXDM(tp), 4 AT Command set it.
        /// flag: the setting then, 0 Default, 1 QXDM, 2 QXDM(tp), 3 AT Command.</summary>
        void BootMenuSettings(out int value, out int flag, out int errorcode);
        void GetBetteryLifePercent(out byte percent);
        /// <summary>The storage's total and free size in MB, and the power status.</summary>
        void getMemoryInfo(out double totalSize, out double freeSize, out double acPowerOnline, out double lastPowerSource);
    }
}
