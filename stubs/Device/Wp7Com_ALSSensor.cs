// Stand-in for the phone's native Wp7Com_ALSSensor.dll (IALS): the ambient light sensor reads
// the phone's state ("als", lux). Data reads are polled every frame and not logged.
using System;
using PhoneState;

namespace FactoryMenu
{
    internal class CCOM_ALSSensorComObject : IALS
    {
        public void OpenALSSensor()
        {
            Phone.Log("ALS.OpenALSSensor()");
        }

        public void StatusALSSensor(int inBuf)
        {
            Phone.Log("ALS.StatusALSSensor(" + inBuf + ")");
        }

        public void GetDataALSSensor(out int ALSDataBuf)
        {
            ALSDataBuf = Phone.GetInt("als");
        }

        public void CloseHandleSensor()
        {
            Phone.Log("ALS.CloseHandleSensor()");
        }
    }
}
