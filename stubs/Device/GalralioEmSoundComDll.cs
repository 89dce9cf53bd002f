// Stand-in for the phone's native GalralioEmSoundComDll.dll (IGalralioEmSoundComDll): the
// sound device ("sound.device"), the DSP loopback ("sound.loopback", 0 off) and the volume
// ("volume") over the phone's state; GetLogState reads a DWORD of HKLM (0 when absent), e.g.
// the headset state at System\State\Hardware\Headset (1 in, 0 out). Its reads are polled and
// not logged. The calibration: RX device volume per device and volume level
// ("sound.cal.rx.DEV.VOL" = "max,min") and the sub system gains per device
// ("sound.cal.sub.DEV" = "input,boost,output"), 0 until set; the sets are logged.
using System;
using PhoneState;

namespace FactoryMenu
{
    internal class CSoundCommComObject : IGalralioEmSoundComDll
    {
        private const int S_OK = 0;
        private const int HKEY_LOCAL_MACHINE = 2;

        public int IOCtrl_SetSoundDevice(int dev_id)
        {
            Phone.Log("Sound.IOCtrl_SetSoundDevice(" + dev_id + ")");
            Phone.Set("sound.device", dev_id);
            return S_OK;
        }

        public int GetLogState(string keyPath, string key, out int nState)
        {
            object data = Phone.GetRegistry(HKEY_LOCAL_MACHINE, keyPath, key);
            nState = data is uint ? (int)(uint)data : 0;
            return S_OK;
        }

        public int IOCtrl_DSPLoopback(int nIndex)
        {
            Phone.Log("Sound.IOCtrl_DSPLoopback(" + nIndex + ")");
            Phone.Set("sound.loopback", nIndex);
            return S_OK;
        }

        public int IOCtrl_DSPLoopbackLB(int nIndex)
        {
            Phone.Log("Sound.IOCtrl_DSPLoopbackLB(" + nIndex + ")");
            Phone.Set("sound.loopback", nIndex);
            return S_OK;
        }

        public int SetSoundVolume(uint nVolume)
        {
            Phone.Log("Sound.SetSoundVolume(0x" + nVolume.ToString("X") + ")");
            Phone.Set("volume", nVolume.ToString());
            return S_OK;
        }

        public int GetSoundVolume(out uint nVolume)
        {
            uint.TryParse(Phone.Get("volume", "0"), out nVolume);
            Phone.Log("Sound.GetSoundVolume() = 0x" + nVolume.ToString("X"));
            return S_OK;
        }

        public int IOCtrl_GetRxDeviceVolCAL(int dev_id, out int nMax, out int nMin, int nVolume)
        {
            int[] cal = Values("sound.cal.rx." + dev_id + "." + nVolume, 2);
            nMax = cal[0];
            nMin = cal[1];
            return S_OK;
        }

        public int IOCtrl_SetRxDeviceVolCAL(int dev_id, int nNewMax, int nNewMin, int nVolume)
        {
            Phone.Log("Sound.IOCtrl_SetRxDeviceVolCAL(" + dev_id + ", " + nNewMax + ", " + nNewMin + ", " + nVolume + ")");
            Phone.Set("sound.cal.rx." + dev_id + "." + nVolume, nNewMax + "," + nNewMin);
            return S_OK;
        }

        public int IOCtrl_GetSubSystemCAL(int dev_id, string lpFileName, out int nInput, out int nBoost, out int nOutput)
        {
            int[] cal = Values("sound.cal.sub." + dev_id, 3);
            nInput = cal[0];
            nBoost = cal[1];
            nOutput = cal[2];
            return S_OK;
        }

        public int IOCtrl_SetSubSystemCAL(int dev_id, string lpFileName, int nInput, int nBoost, int nOutput)
        {
            Phone.Log("Sound.IOCtrl_SetSubSystemCAL(" + dev_id + ", " + nInput + ", " + nBoost + ", " + nOutput + ")");
            Phone.Set("sound.cal.sub." + dev_id, nInput + "," + nBoost + "," + nOutput);
            return S_OK;
        }

        /// <summary>The COUNT numbers of the value NAME ("a,b,..."), 0 where none is set.</summary>
        static int[] Values(string name, int count)
        {
            int[] values = new int[count];
            string[] parts = Phone.Get(name, "").Split(',');
            for (int i = 0; i < count && i < parts.Length; i++)
                int.TryParse(parts[i], out values[i]);
            return values;
        }

        // Not called by the app.
        public int IOCtrl_GetRxStreamVolCAL(out int nMax, out int nMin) { throw new NotSupportedException(); }
        public int IOCtrl_SetRxStreamVolCAL(int nNewMax, int nNewMin) { throw new NotSupportedException(); }
        public int IOCtrl_GetMicAmpCAL(out int nVocoder, out int nAmpGain) { throw new NotSupportedException(); }
        public int IOCtrl_SetMicAmpCAL(int nVocoder, int nAmpGain) { throw new NotSupportedException(); }
        public int SetLogState(string keyPath, string key, int nState) { throw new NotSupportedException(); }
        public int IOCtrl_Record(string filename) { throw new NotSupportedException(); }
        public int IOCtrl_Play(string filename) { throw new NotSupportedException(); }
    }
}
