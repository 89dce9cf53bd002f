using System;
using Microsoft.Phone.InteropServices;
using FactoryMenu;
using ObdaNia;

namespace MFG
{
    /// <summary>
    /// The provisioning XML (IMfgTest of the MfgTest COM DLL) for the OP Test page.
    /// </summary>
    internal static class OPTest_COMBridge
    {
        private static CMfgTestComObject testComObject;

        public static IMfgTest MfgTestInterface { get; private set; }

        public static void Initialize()
        {
            if (MfgTestInterface != null)
                return;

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
                MfgTestInterface = (IMfgTest)testComObject;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("typecast failed" + "\r\n" + ex.Message);
            }
        }
    }
}
