/*
 * Forwards key-related calls to a COM component. Construction registers Wp7Com_KeybdEvent.dll with
 * ComBridge, creates the object and casts it to IKeybdEvent, and every public method calls that
 * interface directly. If registration returns nonzero, the interface stays null and each later
 * call throws NullReferenceException.
 */
using System;
using Microsoft.Phone.InteropServices;

namespace FactoryMenu
{
    public class Keybd_event
    {
        private CKeybd_eventComObject testComObject;
        private IKeybdEvent testInterface;
        private static Keybd_event _default;

        public static Keybd_event Default
        {
            get
            {
                if (_default == null)
                    _default = new Keybd_event();

                return _default;
            }
        }

        public Keybd_event()
        {
            InitializeCOM();
        }

        /// <summary>
        /// All hardware keys to the app (true) or back to the phone (false)
        /// </summary>
        public void AllKeys(bool bRet)
        {
            testInterface.Win32AllKeys(bRet);
        }

        /// <summary>
        /// A hardware key press (down and up): 0x1B Back
        /// </summary>
        public void KeyPress(int nKey)
        {
            // The key code is cut to its low byte, so 0x1B stays 27 but 0x11B would also become
            // 27. The key-down event goes first, then the key-up flagged with KEYEVENTF_KEYUP, so
            // one call makes a complete press.
            testInterface.Win32Keybd_event((byte)nKey, 0, 0, 0);
            testInterface.Win32Keybd_event((byte)nKey, 0, KEYEVENTF_KEYUP, 0);
        }

        public void Win32IdleTimeReset()
        {
            testInterface.idleTimeReset();
        }

        public void QWertyOpen(out byte bRet)
        {
            testInterface.QWertyOpen(out bRet);
        }

        /// <summary>
        /// Win32 keybd_event flag that marks a key release.
        /// </summary>
        private const uint KEYEVENTF_KEYUP = 0x0002;

        private void InitializeCOM()
        {
            try
            {
                string DLL = "Wp7Com_KeybdEvent.dll";
                Guid id = new Guid("F9644D77-D6C2-4990-BBB8-B31A3F0FA6DA");
                uint nError = ComBridge.RegisterComDll(DLL, id);

                if (0 != nError)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("ComBridge.RegisterComDll failed" + "\r\n" + ex.Message);
            }

            try
            {
                testComObject = new CKeybd_eventComObject();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("new CTestComObject() failed" + "\r\n" + ex.Message);
            }

            try
            {
                // A failed creation leaves testComObject null, and casting null gives null rather
                // than throwing.
                testInterface = (IKeybdEvent)testComObject;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("typecast failed" + "\r\n" + ex.Message);
            }
        }
    }
}
