/*
 * Wraps a native COM compass component behind one lazily created shared instance. The constructor
 * registers the native DLL with ComBridge under a fixed class GUID, creates the COM object and
 * casts it to ICompass. Each public method then forwards directly to that interface. Failures
 * during setup are written to the console rather than thrown, and a nonzero registration result
 * ends setup early, leaving both fields unset.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using Microsoft.Phone.Controls;
using Microsoft.Devices.Sensors;
using Microsoft.Xna.Framework;
using Microsoft.Phone.InteropServices;

namespace FactoryMenu
{
    public class COM_Compass
    {
        private CCompassComObject testComObject;
        private ICompass testInterface;

        /// <summary>
        /// Created on the first read of Default and returned on every later read.
        /// </summary>
        private static COM_Compass _default;
        public static COM_Compass Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new COM_Compass();
                }
                return _default;
            }
        }
        public COM_Compass()
        {
            InitializeCOM();
        }
        
        public void OpenCompassSensor()
        {
            testInterface.OpenCompassSensor();
        }
        public void StatusCompassSensor()
        {
            testInterface.StatusCompassSensor();
        }
        /// <summary>
        /// All five values come straight from the COM interface's out parameters.
        /// </summary>
        public void GetDataCompassSensor(out int COMPASSDataBuf_Theta, out int COMPASSDataBuf_HDST, out int COMPASSDataBuf_X, out int COMPASSDataBuf_Y, out int COMPASSDataBuf_Z)
        {
            testInterface.GetDataCompassSensor(out COMPASSDataBuf_Theta, out COMPASSDataBuf_HDST, out COMPASSDataBuf_X, out COMPASSDataBuf_Y, out COMPASSDataBuf_Z);
        }
        public void CloseHandleSensor()
        {
            testInterface.CloseHandleSensor();
        }
        /// <summary>
        /// Uses the same compass interface to open the accelerometer.
        /// </summary>
        public void OpenCalACC()
        {
            testInterface.OpenAccelerometerSensor();
        }

	    private void InitializeCOM()
	    {
		        try
		        {
			        string dllName = "Wp7Com_CompassSensor.dll";
			        Guid guid = new Guid("9a14c5e5-97d3-4a8a-94f7-613ca1baf314");
			        // A nonzero return is treated as failure and stops the remaining setup steps.
			        uint error = ComBridge.RegisterComDll(dllName, guid);

			        if (error != 0)
				        return;
		        }
		        catch(Exception e)
		        {
			        // An exception here is only logged, so setup still goes on to create the
			        // object.
			        Console.WriteLine("ComBridge.RegisterComDll failed\r\n"+ e.Message);
		        }

		        try
		        {
			        testComObject = new CCompassComObject();
		        }
		        catch(Exception e)
		        {
			        Console.WriteLine("new CTestComObject() failed\r\n"+ e.Message);
		        }

		        try
		        {
			        // Casting a COM object to ICompass queries it for that interface, while
			        // casting a null reference gives null without throwing.
			        testInterface = (ICompass)testComObject;
		        }
		        catch(Exception e)
		        {
			        Console.WriteLine("typecast failed\r\n"+ e.Message);
		        }
	    }
    }
}
