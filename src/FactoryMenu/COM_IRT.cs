/*
 * Provides one shared instance that registers a native COM library through ComBridge, creates its
 * COM object and casts it to IIRT. It then forwards SetTestIRTState calls to that interface. All
 * of this setup runs in the constructor, so the interface is already set, or left unset, before
 * the first call.
 */
using System;
using System.Text;
using Microsoft.Phone.InteropServices;

namespace FactoryMenu
{
    public class COM_IRT
    {
        private CCOM_IRTComObject testComObject;
        private IIRT testInterface;
        /// <summary>
        /// Created on the first read of Default and reused after that.
        /// </summary>
        private static COM_IRT _default;

        public static COM_IRT Default
        {
            get
            {
                if (_default == null)
                    _default = new COM_IRT();

                return _default;
            }
        }

        public COM_IRT()
        {
            InitializeCOM();
        }

        public void SetTestIRTState(int IRTInput, StringBuilder IRTDataBuf)
        {
            // Depends on InitializeCOM having set testInterface. The input and the buffer are
            // passed to the COM call as given.
            testInterface.SetTestIRTState(IRTInput, IRTDataBuf);
        }

        private void InitializeCOM()
        {
            try
            {
                string DLL = "Wp7Com_IRT.dll";
                Guid id = new Guid("570BB189-CB1D-4083-8B84-B2CBD52E2C5F");
                uint nError = ComBridge.RegisterComDll(DLL, id);

                // A nonzero registration code ends setup here, so neither the object nor the
                // interface is created. If registration throws instead, the exception is only
                // logged and setup goes on.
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
                // Now you are ready to instantiate the COM object
                testComObject = new CCOM_IRTComObject();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("new CTestComObject() failed" + "\r\n" + ex.Message);
            }

            try
            {
                testInterface = (IIRT)testComObject;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("typecast failed" + "\r\n" + ex.Message);
            }
        }
    }
}
