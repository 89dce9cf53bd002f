// Stand-in for the phone's native Wp7SimLockCom.dll (IMagnetometer): the magnetometer's event,
// signalled with the data sent and counted in the phone's state, and the key CloseApp sends,
// which reaches the app as that hardware key (0x1B: Back).
using System;
using System.Text;
using PhoneState;

namespace MagnetometerTestApp
{
    internal class CMagnetometerComObject : IMagnetometer
    {
        private const uint KEYEVENTF_KEYUP = 0x0002;

        public void SetEvent(StringBuilder strSendData, out int pOutData)
        {
            Phone.Log("Magnetometer.SetEvent(" + strSendData + ")");
            Phone.Set("magnetometer.data", strSendData.ToString());
            Phone.Set("magnetometer.events", Phone.GetInt("magnetometer.events") + 1);
            pOutData = 1;
        }

        public void SetEventCount(out int nOutData)
        {
            nOutData = Phone.GetInt("magnetometer.events");
            Phone.Log("Magnetometer.SetEventCount() = " + nOutData);
        }

        public void CloseApp(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo)
        {
            bool up = (dwFlags & KEYEVENTF_KEYUP) != 0;
            Phone.Log("Magnetometer.CloseApp(0x" + bVk.ToString("X2") + (up ? ", up)" : ", down)"));
            if (up)
                Phone.SendKey(bVk);
        }
    }
}
