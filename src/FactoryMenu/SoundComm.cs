using System;
using Microsoft.Phone.InteropServices;

namespace FactoryMenu
{
    public class SoundComm
    {
        private CSoundCommComObject testComObject;
        private IGalralioEmSoundComDll testInterface;
        private static SoundComm _default;

        public static SoundComm Default
        {
            get
            {
                if (_default == null)
                    _default = new SoundComm();

                return _default;
            }
        }

        public SoundComm()
        {
            InitializeCOM();
        }

        /// <summary>
        /// Headset state (HEADSET_STATE) as the phone's hardware state holds it
        /// </summary>
        public bool GetHeadsetState(ref int nState)
        {
            return testInterface.GetLogState(HEADSET_KEYPATH, HEADSET_KEY, out nState) == (int)Result_State.S_OK;
        }

        public bool SetSoundDevice(int nDevice)
        {
            return testInterface.IOCtrl_SetSoundDevice(nDevice) == (int)Result_State.S_OK;
        }

        public bool GetVolume(ref uint nVolume)
        {
            return testInterface.GetSoundVolume(out nVolume) == (int)Result_State.S_OK;
        }

        public bool SetVolume(uint nVolume)
        {
            return testInterface.SetSoundVolume(nVolume) == (int)Result_State.S_OK;
        }

        /// <summary>
        /// DSP loopback on a device (0: stop)
        /// </summary>
        public bool DSPLoopback(int nIndex)
        {
            return testInterface.IOCtrl_DSPLoopback(nIndex) == (int)Result_State.S_OK;
        }

        /// <summary>
        /// DSP loopback on a path (AUDIO_DEVICE, 0: stop)
        /// </summary>
        public bool DSPLoopbackLB(int nIndex)
        {
            return testInterface.IOCtrl_DSPLoopbackLB(nIndex) == (int)Result_State.S_OK;
        }

        private const string HEADSET_KEYPATH = "System\\State\\Hardware";
        private const string HEADSET_KEY = "Headset";

        private void InitializeCOM()
        {
            try
            {
                string DLL = "GalralioEmSoundComDll.dll";
                Guid id = new Guid("BB62ABA9-161E-4A0F-8ABB-1DE318B19679");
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
                testComObject = new CSoundCommComObject();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("new CTestComObject() failed" + "\r\n" + ex.Message);
            }

            try
            {
                testInterface = (IGalralioEmSoundComDll)testComObject;
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("typecast failed" + "\r\n" + ex.Message);
            }
        }

        #region Audio calibration (Audio Cal Tool)
        // RX Vol CAL's range is the device's own, at no volume level
        private const int RX_VOL_CAL_ALL_LEVELS = -1;

        /// <summary>
        /// Nothing entered (empty or blanks)
        /// </summary>
        public bool IsIgnoreChar(string strText)
        {
            return string.IsNullOrWhiteSpace(strText);
        }

        /// <summary>
        /// Only digits and hyphens (-)
        /// </summary>
        public bool AreAllValidNumericChars(string strText)
        {
            foreach (char c in strText)
            {
                if (!char.IsDigit(c) && c != '-')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// RX voice gain (and bands) of a device at a volume level
        /// </summary>
        public bool GetRxVoiceCAL(int nDevice, ref int nGain, ref int nBands, int nVolume)
        {
            return testInterface.IOCtrl_GetRxDeviceVolCAL(nDevice, out nGain, out nBands, nVolume) == (int)Result_State.S_OK;
        }

        public bool SetRxVoiceCAL(int nDevice, int nGain, int nBands, int nVolume)
        {
            return testInterface.IOCtrl_SetRxDeviceVolCAL(nDevice, nGain, nBands, nVolume) == (int)Result_State.S_OK;
        }

        /// <summary>
        /// RX volume range (max, min) of a device
        /// </summary>
        public bool GetRxDeviceVolCAL(int nDevice, ref int nMax, ref int nMin)
        {
            return testInterface.IOCtrl_GetRxDeviceVolCAL(nDevice, out nMax, out nMin, RX_VOL_CAL_ALL_LEVELS) == (int)Result_State.S_OK;
        }

        public bool SetRxDeviceVolCAL(int nDevice, int nNewMax, int nNewMin)
        {
            return testInterface.IOCtrl_SetRxDeviceVolCAL(nDevice, nNewMax, nNewMin, RX_VOL_CAL_ALL_LEVELS) == (int)Result_State.S_OK;
        }

        /// <summary>
        /// Input, boost and output gains of a sub system table
        /// </summary>
        public bool GetSubSystemCAL(int nTable, ref int nInput, ref int nBoost, ref int nOutput)
        {
            return testInterface.IOCtrl_GetSubSystemCAL(nTable, null, out nInput, out nBoost, out nOutput) == (int)Result_State.S_OK;
        }

        public bool SetSubSystemCAL(int nTable, int nInput, int nBoost, int nOutput)
        {
            return testInterface.IOCtrl_SetSubSystemCAL(nTable, null, nInput, nBoost, nOutput) == (int)Result_State.S_OK;
        }
        #endregion
    }

    /// <summary>
    /// Loopback paths, numbered as DSP_Loopback_Test's Handset (2), Headset (5) and Speaker (7)
    /// </summary>
    public enum AUDIO_DEVICE
    {
        HANDSET_TX_TO_HANDSET_RX = (int)DeviceType.DT_HANDSET_SPKR,
        HEADSET_TX_TO_HANDSET_RX = (int)DeviceType.DT_HEADSET_SPKR_STEREO,
        SPEAKER_TX_TO_RX = (int)DeviceType.DT_SPKR_PHONE_MONO,
    }

    public enum HEADSET_STATE
    {
        HEADSET_LEG_OUT = 0,
    }

    /// <summary>
    /// Sound output devices (dev_id of SetSoundDevice), numbered as DeviceType: LCDRCV plays to the handset on 2
    /// </summary>
    public enum SOUNDDEVICE
    {
        DEVICE_HANDSET = (int)DeviceType.DT_HANDSET_SPKR,
    }
}
