/*
 * Wraps a COM interface loaded from Wp7SimLockCom.dll, turning thrown exceptions into fixed return
 * values so callers get plain ints. The constructor registers the DLL and creates the object.
 * Every other method goes through cominterface.
 */
using System;
using System.Text;
using Microsoft.Phone.InteropServices;

namespace MagnetometerTestApp
{
    public class Magnetometer
    {
        public IMagnetometer cominterface { get; set; }

        public Magnetometer()
        {
            ComBridge.RegisterComDll("Wp7SimLockCom.dll", new Guid("0a81498e-e097-43bb-b47e-a0e234537bfe"));
            cominterface = (IMagnetometer)new CMagnetometerComObject();
        }

        public int SetEvent(StringBuilder strSendData)
        {
            int nSetEventError = 0;
            int pOutData = 0;
            try
            {
                cominterface.SetEvent(strSendData, out pOutData);
            }
            catch (Exception)
            {
                // Any exception returns 0.
                return nSetEventError;
            }
            return pOutData;
        }

        public int SetEventCount()
        {
            // Returned only when the call throws; otherwise the count from the COM call is passed
            // through.
            int MAG_SET_EVENT_COUNT_ERROR = 1234;
            int nOutData = 0;
            try
            {
                cominterface.SetEventCount(out nOutData);
            }
            catch (Exception)
            {
                return MAG_SET_EVENT_COUNT_ERROR;
            }
            return nOutData;
        }

        public void CloseApp()
        {
            try
            {
                // The two calls differ only in the third argument, 0 and then 2. Exceptions from
                // either are swallowed, and a throw in the first skips the second.
                cominterface.CloseApp(27, 0x0, 0x0, 0x0);
                cominterface.CloseApp(27, 0x0, 0x2, 0x0);
            }
            catch (Exception)
            {
            }
        }
    }
}
