/*
 * Drives the GPS engine through the IPCOMTest interface of Wp7Com_MfgTest.dll and keeps the user's
 * GPS test settings in the isolated storage settings. The single instance registers the DLL and
 * creates the COM object on first use; if that fails, testInterface stays null and every device
 * method throws NullReferenceException. The device methods forward to the interface and mostly
 * return its error code, while GetParam and GetGpsStatus return the value read. WaitEvent runs a
 * fix and returns after its event, which is why AirTestBackground calls it on a worker thread.
 */
using System;
using System.IO.IsolatedStorage;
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

        public int GetParam(int inputMode)
        {
            int getValue;
            int errorcode;
            // inputMode and the result go by reference, as the interface declares them out; only
            // getValue is returned and errorcode stays local.
            testInterface.DoGPSGetDeviceParamIntCOM(out inputMode, out getValue, out errorcode);
            return getValue;
        }

        public int SetParam(int inputMode, int setValue)
        {
            int errorcode;
            // The parameters are locals of this method, so whatever the native side writes to them
            // is not seen by the caller.
            testInterface.DoGPSSetDeviceParamIntCOM(out inputMode, out setValue, out errorcode);
            return errorcode;
        }

        public void GetParamAir(int inputMode, out int test_type, out int search_type, out int try_number, out int errorcode)
        {
            testInterface.DoGPSGetDeviceParamAirCOM(inputMode, out test_type, out search_type, out try_number, out errorcode);
        }

        public int SetParamAir(int inputMode, GPS_AIRTEST_S_TYPE airTest)
        {
            int errorcode;
            // The air-test fields are cast to int for the COM call.
            testInterface.DoGPSSetDeviceParamAirCOM(inputMode, (int)airTest.test_type, (int)airTest.search_type, (int)airTest.try_number, out errorcode);
            return errorcode;
        }

        public int SetColdStartType(int coldStartType)
        {
            int errorcode;
            testInterface.DoGPSSetColdStartTypeCOM(coldStartType, out errorcode);
            return errorcode;
        }

        /// <summary>
        /// The engine's state: a GpsStatus value.
        /// </summary>
        public int GetGpsStatus()
        {
            int status;
            testInterface.GetGpsStatusCOM(out status);
            return status;
        }

        /// <summary>
        /// Runs a fix (or, in air test mode, the air test) and waits for its event: 0 _ GPS event ; 2 _ fail.
        /// </summary>
        public int WaitEvent(int coldStart, int coldStartType, int nFixMode, int nQOSAccuracy, int nHintValue, out int startFix, out int restartFixCnt, out GPS_POSITION stSvInfo, out GPS_POSITION2 stSvInfo2)
        {
            int error;
            // startFix and restartFixCnt pass straight through; AirTestBackground receives them as
            // nTotalFixed and sec.
            testInterface.OpenGpsApiDLLCOM(coldStart, coldStartType, nFixMode, nQOSAccuracy, nHintValue, out startFix, out restartFixCnt, out error, out stSvInfo, out stSvInfo2);
            return error;
        }

        // The user settings: kept in the isolated storage settings.
        public int NumberOfFixes
        {
            get { return GetSetting("NumberOfFixes"); }
            // The setter changes the in-memory settings only; SetIsolatedStorageSettings writes
            // them to storage.
            set { IsolatedStorageSettings.ApplicationSettings["NumberOfFixes"] = value; }
        }

        public int QOSAccuracyStatus
        {
            get { return GetSetting("QOSAccuracyStatus"); }
            set { IsolatedStorageSettings.ApplicationSettings["QOSAccuracyStatus"] = value; }
        }

        public int NoFixData
        {
            get { return GetSetting("NoFixData"); }
            set { IsolatedStorageSettings.ApplicationSettings["NoFixData"] = value; }
        }

        public int FixModeStatus
        {
            get { return GetSetting("FixModeStatus"); }
            set { IsolatedStorageSettings.ApplicationSettings["FixModeStatus"] = value; }
        }

        public int ColdStartStatus
        {
            get { return GetSetting("ColdStartStatus"); }
            set { IsolatedStorageSettings.ApplicationSettings["ColdStartStatus"] = value; }
        }

        public int HintValue
        {
            get { return GetSetting("HintValue"); }
            set { IsolatedStorageSettings.ApplicationSettings["HintValue"] = value; }
        }

        public void SetIsolatedStorageSettings()
        {
            // Writes all pending changes of the properties above to isolated storage at once.
            IsolatedStorageSettings.ApplicationSettings.Save();
        }

        private int GetSetting(string name)
        {
            IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
            // A missing key gives 0; a stored value that is not a boxed int throws
            // InvalidCastException.
            return settings.Contains(name) ? (int)settings[name] : 0;
        }

        private void InitializeCOM()
        {
            try
            {
                string DLL = "Wp7Com_MfgTest.dll";
                Guid id = new Guid("9663810F-02BD-4611-958B-F1D805871922");
                uint nError = ComBridge.RegisterComDll(DLL, id);

                // A nonzero code from ComBridge ends setup before the COM object is made.
                if (0 != nError)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // A thrown registration error is only logged, and the object is still created.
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
                // A null testComObject casts to null without an exception.
                testInterface = (IPCOMTest)testComObject;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("typecast failed" + "\r\n" + ex.Message);
            }
        }
    }
}
