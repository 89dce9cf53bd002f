// Stand-in for the phone's native Wp7Com_ProxiSensor.dll (IProxi): the proximity sensor reads
// the phone's state ("proximity": 1 far, the default, 0 near). Data reads are polled every
// frame and not logged.
using System;
using PhoneState;

namespace FactoryMenu
{
    internal class CCOM_ProximityComObject : IProxi
    {
        public void OpenProxiSensor()
        {
            Phone.Log("Proxi.OpenProxiSensor()");
        }

        public void StatusProxiSensor(int inBuf)
        {
            Phone.Log("Proxi.StatusProxiSensor(" + inBuf + ")");
        }

        public void GetDataProxiSensor(out int PROXIDataBuf)
        {
            PROXIDataBuf = Phone.GetInt("proximity", 1);
        }

        public void CloseHandleSensor()
        {
            Phone.Log("Proxi.CloseHandleSensor()");
        }
    }
}
