/*
 * Wraps the ICallTest COM interface of Wp7Com_CallTest.dll for OS and RPC version queries, an RPC
 * band setting and registry reads and writes. The constructor registers the DLL through ComBridge,
 * creates the COM object and casts it to the interface, and every public method then forwards to
 * that interface. Methods with text output hand the native call a StringBuilder with 256
 * characters of capacity and copy what it holds into the out string. Default lazily creates one
 * shared instance, though the public constructor can still make others.
 */
using System;
using System.Text;
using Microsoft.Phone.InteropServices;

namespace FactoryMenu
{
    public class UtilTestCVB
    {
        private CUtilTestCVBComObject testComObject;
        private ICallTest testInterface;
        /// <summary>
        /// Made on the first read of Default and kept for the app's life.
        /// </summary>
        private static UtilTestCVB _default;

        public static UtilTestCVB Default
        {
            get
            {
                if (_default == null)
                    _default = new UtilTestCVB();

                return _default;
            }
        }

        public UtilTestCVB()
        {
            InitializeCOM();
        }

        public void MsgOSVersion(string tResult, out string retOut)
        {
            StringBuilder sb = new StringBuilder(256);
            testInterface.GetOSVersion(tResult, sb);
            retOut = sb.ToString();
        }

        public void GetRPCVersion(int pwszInput, out string retOut)
        {
            StringBuilder sb = new StringBuilder(256);
            testInterface.GetRPCVersion(pwszInput, sb);
            retOut = sb.ToString();
        }

        public void SetBandSetting(int nSet)
        {
            testInterface.SetRPCBandSetting(nSet);
        }

        public void GetRegistry(string value, int nRegKey, string regPath, out string retregGet, out int retCode)
        {
            StringBuilder sb = new StringBuilder(256);
            // retCode comes straight from the native call; retregGet is read from the buffer
            // whatever that code says.
            testInterface.GetMyRegistry(value, nRegKey, regPath, sb, out retCode);
            retregGet = sb.ToString();
        }

        public void GetRegistryDWORD(string value, int nRegKey, string regPath, out string retregGet, out int retCode)
        {
            StringBuilder sb = new StringBuilder(256);
            testInterface.GetMyRegistryDWORD(value, nRegKey, regPath, sb, out retCode);
            retregGet = sb.ToString();
        }

        public void SetRegistry(string value, string regPath, string regSet, out int retCode)
        {
            testInterface.SetMyRegistry(value, regPath, regSet, out retCode);
        }

        public void SetRegistryDWORD(string value, string regPath, int regSet, out int retCode)
        {
            testInterface.SetMyRegistryDWORD(value, regPath, regSet, out retCode);
        }

        private void InitializeCOM()
        {
            try
            {
                string DLL = "Wp7Com_CallTest.dll";
                Guid id = new Guid("04205755-FCFD-4EF7-9C32-148EAF3F5E7E");
                uint nError = ComBridge.RegisterComDll(DLL, id);

                // On a nonzero result no COM object is created, so testInterface stays null and
                // any later call through it throws NullReferenceException.
                if (0 != nError)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // A thrown registration failure is only logged; creation is still tried below.
                System.Console.WriteLine("ComBridge.RegisterComDll failed" + "\r\n" + ex.Message);
            }

            try
            {
                testComObject = new CUtilTestCVBComObject();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("new CTestComObject() failed" + "\r\n" + ex.Message);
            }

            try
            {
                // If creation failed, testComObject is null and the cast yields null without
                // throwing.
                testInterface = (ICallTest)testComObject;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("typecast failed" + "\r\n" + ex.Message);
            }
        }
    }
}
