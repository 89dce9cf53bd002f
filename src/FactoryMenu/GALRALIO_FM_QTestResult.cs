using System.Text;

namespace FactoryMenu
{
    /// <summary>
    /// The quick tests' results in the phone's NV test-result item (DeviceTest_COM):
    /// one bit per test item (Auto_All_Test.NVItemResult), set when the item passed.
    /// </summary>
    public class GALRALIO_FM_QTestResult
    {
        private DeviceTest_COM cDeviceTest = DeviceTest_COM.Default;

        // singleton
        private static GALRALIO_FM_QTestResult _default = null;
        public static GALRALIO_FM_QTestResult Default
        {
            get
            {
                if (_default == null)
                {
                    _default = new GALRALIO_FM_QTestResult();
                }

                return _default;
            }
        }

        /// <summary>
        /// Reads the NV test-result item
        /// </summary>
        public void InitNVItem()
        {
            StringBuilder strError = new StringBuilder(256);
            cDeviceTest.GetTestResultNVITEM(out Auto_All_Test.nSetNVItemResult, strError);
        }

        /// <summary>
        /// Sets the bits of nNVItem in the NV test-result item
        /// </summary>
        public void SetNVItem(uint nNVItem)
        {
            StringBuilder strError = new StringBuilder(256);
            Auto_All_Test.nSetNVItemResult |= nNVItem;
            cDeviceTest.SetTestResultNVITEM(Auto_All_Test.nSetNVItemResult, strError);
        }

        /// <summary>
        /// A test item's result: a pass sets its bit, a fail is counted
        /// </summary>
        public void SetResult(uint nNVItem, int nResult)
        {
            if (nResult == (int)Auto_All_Test.ResultName.Pass)
            {
                SetNVItem(nNVItem);
            }
            else
            {
                Auto_All_Test.nFailCount++;
            }
        }
    }

    // The names the test pages give the NV test-result bits and the pass/fail values.
    public enum FuncTag
    {
        FTAG_VIBRATOR = (int)Auto_All_Test.NVItemResult.Vibrator,
    }

    public enum TestResult
    {
        TR_FAIL = (int)Auto_All_Test.ResultName.Fail,
        TR_PASS = (int)Auto_All_Test.ResultName.Pass,
    }

    public enum FM_Phone_Test_Menu_Type
    {
        Menu_Device_Accel = (int)Auto_All_Test.NVItemResult.Accelerometer,
    }

    public class GALRALIO_FM_CM
    {
        public enum TEST_KEY
        {
            RESULT = (int)Auto_All_Test.NVItemResult.Key,
        }

        public enum RESULT
        {
            FAIL = (int)Auto_All_Test.ResultName.Fail,
            SUCCESS = (int)Auto_All_Test.ResultName.Pass,
        }
    }

    public enum GALRALIO_FM_TEST_ID
    {
        FM_SND_AUDIO_DSP_LOOPBACK_ID = (int)Auto_All_Test.NVItemResult.LoopBack,
    }

    public enum GALRALIO_FM_TEST_RESULT
    {
        FM_FAIL = (int)Auto_All_Test.ResultName.Fail,
        FM_PASS = (int)Auto_All_Test.ResultName.Pass,
    }
}
