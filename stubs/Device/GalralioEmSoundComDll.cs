// Stand-in for the phone's native GalralioEmSoundComDll.dll (IGalralioEmSoundComDll): the
// sound device ("sound.device"), the DSP loopback ("sound.loopback", 0 off) and the volume
// ("volume") over the phone's state; GetLogState reads a DWORD of HKLM (0 when absent), e.g.
// the headset state at System\State\Hardware\Headset (1 in, 0 out). Its reads are polled and
// not logged.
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

        // Not called by the app.
        public int IOCtrl_GetRxDeviceVolCAL(int dev_id, out int nMax, out int nMin, int nVolume) { throw new NotSupportedException(); }
        public int IOCtrl_SetRxDeviceVolCAL(int dev_id, int nNewMax, int nNewMin, int nVolume) { throw new NotSupportedException(); }
        public int IOCtrl_GetRxStreamVolCAL(out int nMax, out int nMin) { throw new NotSupportedException(); }
        public int IOCtrl_SetRxStreamVolCAL(int nNewMax, int nNewMin) { throw new NotSupportedException(); }
        public int IOCtrl_GetSubSystemCAL(int dev_id, string lpFileName, out int nInput, out int nBoost, out int nOutput) { throw new NotSupportedException(); }
        public int IOCtrl_SetSubSystemCAL(int dev_id, string lpFileName, int nInput, int nBoost, int nOutput) { throw new NotSupportedException(); }
        public int IOCtrl_GetMicAmpCAL(out int nVocoder, out int nAmpGain) { throw new NotSupportedException(); }
        public int IOCtrl_SetMicAmpCAL(int nVocoder, int nAmpGain) { throw new NotSupportedException(); }
        public int SetLogState(string keyPath, string key, int nState) { throw new NotSupportedException(); }
        public int IOCtrl_Record(string filename) { throw new NotSupportedException(); }
        public int IOCtrl_Play(string filename) { throw new NotSupportedException(); }
    }
}
