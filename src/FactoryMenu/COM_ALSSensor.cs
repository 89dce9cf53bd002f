/*
 * Wraps the ambient light sensor's COM component. The constructor registers the native DLL with
 * ComBridge, creates the COM object and casts it to IALS. Each public method then forwards to that
 * interface and keeps no state of its own. Default hands out one shared instance, created on first
 * access.
 */
using System;
using Microsoft.Phone.InteropServices;

namespace FactoryMenu
{
    public class COM_ALSSensor
    {
        private CCOM_ALSSensorComObject testComObject;
        private IALS testInterface;

        private static COM_ALSSensor _default;
        public static COM_ALSSensor Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new COM_ALSSensor();
                }
                return _default;
            }
        }
        public COM_ALSSensor()
        {
            InitializeCOM();
        }

        public void OpenALSSensor()
        {
            testInterface.OpenALSSensor();
        }
        public void StatusALSSensor(int inBuf)
        {
            testInterface.StatusALSSensor(inBuf);
        }
        public void GetDataALSSensor(out int ALSDataBuf)
        {
            testInterface.GetDataALSSensor(out ALSDataBuf);
        }
        public void CloseHandleSensor()
        {
            testInterface.CloseHandleSensor();
        }

	    private void InitializeCOM()
	    {
		        try
		        {
			        string dllName = "Wp7Com_ALSSensor.dll";
			        Guid guid = new Guid("0A17ED96-AE9F-4896-A955-DED0F5F9BD50");
			        // A nonzero registration result returns at once, so testInterface stays null
			        // and any later sensor call throws NullReferenceException. An exception here
			        // is only logged, and creation is still tried.
			        uint error = ComBridge.RegisterComDll(dllName, guid);

			        if (error != 0)
				        return;
		        }
		        catch(Exception e)
		        {
			        Console.WriteLine("ComBridge.RegisterComDll failed\r\n"+ e.Message);
		        }

		        try
		        {
			        testComObject = new CCOM_ALSSensorComObject();
		        }
		        catch(Exception e)
		        {
			        Console.WriteLine("new CTestComObject() failed\r\n"+ e.Message);
		        }

		        try
		        {
			        // Casting a null testComObject gives null without an exception, so a failed
			        // creation also leaves testInterface null.
			        testInterface = (IALS)testComObject;
		        }
		        catch(Exception e)
		        {
			        Console.WriteLine("typecast failed\r\n"+ e.Message);
		        }
	    }
    }
}
