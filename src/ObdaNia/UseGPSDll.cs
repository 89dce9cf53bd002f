using System;
using Microsoft.Phone.InteropServices;

namespace ObdaNia
{
    /// <summary>
    /// The GPS device (IPCOMTest of the MfgTest COM DLL), one for the app.
    /// </summary>
    public class UseGPSDll
    {
        private static UseGPSDll _instance;
        private CMfgTestComObject testComObject;
        private IPCOMTest testInterface;

        public static UseGPSDll GetInstance()
        {
            if (_instance == null)
                _instance = new UseGPSDll();

            return _instance;
        }

        private UseGPSDll()
        {
            InitializeCOM();
        }

        public int OpenDevice()
        {
            int errorcode;
            testInterface.DoGPSOpenDeviceCOM(out errorcode);
            return errorcode;
        }

        public int RunStopFix()
        {
            int errorcode;
            testInterface.RunStopFixCOM(out errorcode);
            return errorcode;
        }

        public int CloseDevice()
        {
            int errorcode;
            testInterface.DoGPSCloseDeviceCOM(out errorcode);
            return errorcode;
        }

        private void InitializeCOM()
        {
            try
            {
                string DLL = "Wp7Com_MfgTest.dll";
                Guid id = new Guid("9663810F-02BD-4611-958B-F1D805871922");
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
                testComObject = new CMfgTestComObject();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("new CTestComObject() failed" + "\r\n" + ex.Message);
            }

            try
            {
                testInterface = (IPCOMTest)testComObject;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("typecast failed" + "\r\n" + ex.Message);
            }
        }
    }
}
