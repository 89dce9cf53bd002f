/*
 * Wraps a native COM device-test component behind a lazily created shared instance. Construction
 * registers Wp7Com_DeviceTest.dll through ComBridge, creates the COM class and casts it to
 * IDeviceTest. Each public method then forwards its arguments unchanged to that interface. Results
 * come back through out parameters and caller-supplied StringBuilder buffers, error text included.
 * Each setup step catches and logs its own exception, so if setup stops early the fields stay
 * null.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using System.Runtime.InteropServices;
using Microsoft.Phone.InteropServices;

namespace FactoryMenu
{
    /// <summary>
    /// Holds the created COM object and the IDeviceTest view of it that all forwarding methods use.
    /// </summary>
    public class DeviceTest_COM
    {
        // 3. Wp7Com_DeviceTest.dll 파일에 있는 Class 와 당사의 Class 스위칭
        CWp7Com_DeviceTestClass DeviceTestComObject;
        IDeviceTest DeviceTestInterface;

        // singleton
        private static DeviceTest_COM _default = null;
        /// <summary>
        /// Created on first access and reused afterwards; the public constructor still allows
        /// separate instances.
        /// </summary>
        public static DeviceTest_COM Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new DeviceTest_COM();
                }

                return _default;
            }
        }

        public DeviceTest_COM()
        {
            InitializeCOM();
        }

        #region Devcie Test COM Test Function

        // 2. Dll 파일 로드
        private void InitializeCOM()
        {

            // dll 파일을 register로 등록하지 않고, 바로 실행 할 경우 예외처리 필요
            try
            {
                string strDllPath = "Wp7Com_DeviceTest.dll";
                // This GUID is passed with the DLL path to RegisterComDll.
                Guid WP7GUID = new Guid("A1B484A6-C39A-44a1-AEF1-FB01ED57AEA5");

                uint nCusBridgeReturn = Microsoft.Phone.InteropServices.ComBridge.RegisterComDll(strDllPath, WP7GUID);

                // Any nonzero return ends setup before the object is created, so both fields stay
                // null.
                if (0u != nCusBridgeReturn)
                {
                    return;
                }
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("ComBridge.RegisterComDll failed\r\n" + ex.Message);
            }


            // 3. Wp7Com_DeviceTest.dll 파일에 있는 Class 와 당사의 Class 스위칭
            try
            {
                DeviceTestComObject = new CWp7Com_DeviceTestClass();
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("new CTestComObject() failed\r\n" + ex.Message);
            }


            // 4. Wp7Com_DeviceTest.dll 파일 Class와 함께 있는 Interface 스위칭
            try
            {
                // If creation failed, the object is null, and casting null to an interface yields
                // null instead of throwing.
                DeviceTestInterface = (IDeviceTest)DeviceTestComObject;
            }
            catch (System.Exception ex)
            {
                System.Console.WriteLine("typecast failed\r\n" + ex.Message);
            }

        }

        /// <summary>
        /// The forwarding methods add no checks. The native side fills the StringBuilder buffers
        /// and out values, so callers read results from their own arguments.
        /// </summary>
        public void SetTestResultNVITEM(uint TestResult, StringBuilder strError)
        {
            DeviceTestInterface.SetTestResultNVITEM(TestResult, strError);
        }

        public void GetTestResultNVITEM(out uint TestResult, StringBuilder strError)
        {
            DeviceTestInterface.GetTestResultNVITEM(out TestResult, strError);
        }

        public void FactoryReset(StringBuilder strError)
        {
            DeviceTestInterface.FactoryReset(strError);
        }

        public void GetIMEI(StringBuilder strIMEI)
        {
            DeviceTestInterface.GetIMEI(strIMEI);
        }

        public void GetDPPExists(out bool Result, StringBuilder strError)
        {
            DeviceTestInterface.GetDPPExists(out Result, strError);
        }

        public void GetDPPIsWritten(out bool Result, StringBuilder strError)
        {
            DeviceTestInterface.GetDPPIsWritten(out Result, strError);
        }

        public void SetDPPWrite(out bool Result, StringBuilder strError)
        {
            DeviceTestInterface.SetDPPWrite(out Result, strError);
        }

        public void GetDMString(StringBuilder strDMString, StringBuilder strError)
        {
            DeviceTestInterface.GetDMString(strDMString, strError);
        }

        public void GetFTMMode(StringBuilder strFTMMode, StringBuilder strError)
        {
            DeviceTestInterface.GetFTMMode(strFTMMode, strError);
        }

        public void GetCalUIString(StringBuilder strCal, StringBuilder strError)
        {
            DeviceTestInterface.GetCalUIString(strCal, strError);
        }

        public void ReadFPRINVITEM(StringBuilder strFPRI, StringBuilder strError)
        {
            DeviceTestInterface.ReadFPRINVITEM(strFPRI, strError);
        }

        public void GetFPRIResult(StringBuilder strFPRI, out uint nSize)
        {
            DeviceTestInterface.GetFPRIResult(strFPRI, out nSize);
        }

        /// <summary>
        /// Returns the FPRI size and the two separator characters through out parameters.
        /// </summary>
        public void GetFPRISize(out uint nSize, out char Token_Line, out char Token_Item, StringBuilder strError)
        {
            DeviceTestInterface.GetFPRISize(out nSize, out Token_Line, out Token_Item, strError);
        }

        #endregion

    }
}
