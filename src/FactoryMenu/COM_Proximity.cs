/*
 * Wraps the proximity sensor's COM component in the same way. Construction registers
 * Wp7Com_ProxiSensor.dll with ComBridge under its class GUID, creates the COM object and casts it
 * to IProxi, and the four public methods pass straight through to that interface. Default keeps
 * one instance, made on first use, but the public constructor can build more, and each one
 * registers again.
 */
using System;
using Microsoft.Phone.InteropServices;

namespace FactoryMenu
{
    public class COM_Proximity
    {
        private CCOM_ProximityComObject testComObject;
        private IProxi testInterface;

        private static COM_Proximity _default;
        public static COM_Proximity Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new COM_Proximity();
                }
                return _default;
            }
        }
        public COM_Proximity()
        {
            InitializeCOM();
        }

        public void OpenProxiSensor()
        {
            testInterface.OpenProxiSensor();
        }
        public void StatusProxiSensor(int inBuf)
        {
            testInterface.StatusProxiSensor(inBuf);
        }
        public void GetDataProxiSensor(out int PROXIDataBuf)
        {
            // The reading arrives through the out parameter; the wrapper neither checks nor
            // converts it.
            testInterface.GetDataProxiSensor(out PROXIDataBuf);
        }
        public void CloseHandleSensor()
        {
            testInterface.CloseHandleSensor();
        }

	    private void InitializeCOM()
	    {
		        try
		        {
			        string dllName = "Wp7Com_ProxiSensor.dll";
			        Guid guid = new Guid("60082624-7025-4906-A3A5-10C4815ABB4F");
			        uint error = ComBridge.RegisterComDll(dllName, guid);

			        // On a nonzero registration result the object is never created, so
			        // testInterface stays null and later calls throw NullReferenceException.
			        if (error != 0)
				        return;
		        }
		        catch(Exception e)
		        {
			        Console.WriteLine("ComBridge.RegisterComDll failed\r\n"+ e.Message);
		        }

		        try
		        {
			        testComObject = new CCOM_ProximityComObject();
		        }
		        catch(Exception e)
		        {
			        Console.WriteLine("new CTestComObject() failed\r\n"+ e.Message);
		        }

		        try
		        {
			        testInterface = (IProxi)testComObject;
		        }
		        catch(Exception e)
		        {
			        Console.WriteLine("typecast failed\r\n"+ e.Message);
		        }
	    }
    }
}
