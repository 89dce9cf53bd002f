// Stand-in for the phone's native Wp7Com_KeybdEvent.dll (IKeybdEvent): a key it sends reaches
// the app as that hardware key (0x1B: Back); all-keys capture and the idle reset go to the phone.
using System;
using PhoneState;

namespace FactoryMenu
{
    internal class CKeybd_eventComObject : IKeybdEvent
    {
        private const uint KEYEVENTF_KEYUP = 0x0002;

        public void Win32AllKeys(bool bRet)
        {
            Phone.Log("KeybdEvent.Win32AllKeys(" + bRet + ")");
            Phone.AllKeys = bRet;
        }

        public void Win32Keybd_event(byte bVk, byte bScan, uint dwFlags, uint dwExtraInfo)
        {
            bool up = (dwFlags & KEYEVENTF_KEYUP) != 0;
            Phone.Log("KeybdEvent.Win32Keybd_event(0x" + bVk.ToString("X2") + (up ? ", up)" : ", down)"));
            if (up)
                Phone.SendKey(bVk);
        }

        public void idleTimeReset()
        {
            Phone.Log("KeybdEvent.idleTimeReset()");
        }

        public void QWertyOpen(out byte bRet)
        {
            // read every frame, like the sensors: not logged
            bRet = (byte)Phone.GetInt("qwerty");
        }
    }
}
