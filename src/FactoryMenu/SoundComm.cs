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
