using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MagnetometerTestApp
{
    /// <summary>
    /// The magnetometer of Wp7SimLockCom.dll: SetEvent signals the magnetometer's event with the
    /// data sent (pOutData nonzero on success), SetEventCount gives how often it was signalled,
    /// CloseApp sends a key (keybd_event: virtual key, scan code, flags, 0x2 key up).
    /// </summary>
    [ComImport, Guid("0a81498e-e097-43bb-b47e-a0e234537bfe"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMagnetometer
    {
        void SetEvent(StringBuilder strSendData, out int pOutData);
        void SetEventCount(out int nOutData);
        void CloseApp(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo);
    }
}
