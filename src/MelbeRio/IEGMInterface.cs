using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MelbeRio
{
    /// <summary>
    /// The registry of the system-info COM DLL (SysInfoComDLL.dll). The root key (0 HKCR, 1 HKCU,
    /// 2 HKLM, 3 HKU) and the DWORD to set go in through the preset out values.
    /// </summary>
    [ComImport, Guid("853D4FCF-CC34-4c04-8C87-70EFDDA2D38E"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEGMInterface
    {
        void RegGetLengthSZ(out int hKey, string subKey, string valueName, out uint length, out int status);
        void RegGetValueSZ(out int hKey, string subKey, string valueName, out uint length, StringBuilder value, out int status);
        void RegGetValueDWORD(out int hKey, string subKey, string valueName, out uint value, out int status);
        void RegSetValueSZ(out int hKey, string subKey, string valueName, string value, out int status);
        void RegSetValueDWORD(out int hKey, string subKey, string valueName, out uint value, out int status);
    }
}
