// Stand-in for the phone's native Wp7Com_CompassSensor.dll (ICompass): the compass reads the
// phone's state ("compass" heading in degrees, "compass.accuracy", "compass.x/y/z"); the
// accelerometer calibration takes the present tilt as level ("accel.offset.x/y", which the
// platform's Accelerometer takes off its readings). Data reads are polled every frame and
// not logged.
using System;
using PhoneState;

namespace FactoryMenu
{
    internal class CCompassComObject : ICompass
    {
        public void OpenCompassSensor()
        {
            Phone.Log("Compass.OpenCompassSensor()");
        }

        public void StatusCompassSensor()
        {
            Phone.Log("Compass.StatusCompassSensor()");
        }

        public void GetDataCompassSensor(out int COMPASSDataBuf_Theta, out int COMPASSDataBuf_HDST, out int COMPASSDataBuf_X, out int COMPASSDataBuf_Y, out int COMPASSDataBuf_Z)
        {
            COMPASSDataBuf_Theta = Phone.GetInt("compass");
            COMPASSDataBuf_HDST = Phone.GetInt("compass.accuracy");
            COMPASSDataBuf_X = Phone.GetInt("compass.x");
            COMPASSDataBuf_Y = Phone.GetInt("compass.y");
            COMPASSDataBuf_Z = Phone.GetInt("compass.z");
        }

        public void CloseHandleSensor()
        {
            Phone.Log("Compass.CloseHandleSensor()");
        }

        public void OpenAccelerometerSensor()
        {
            Phone.Log("Compass.OpenAccelerometerSensor()");
            Phone.Set("accel.offset.x", Phone.Get("accel.x", "0"));
            Phone.Set("accel.offset.y", Phone.Get("accel.y", "0"));
        }
    }
}
