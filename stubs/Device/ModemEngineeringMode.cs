// Stand-in for the phone's modem engineering mode, which hands the field test its blocks in the
// shape of WM_COPYDATA (the parser's DataInfo: dwData the module, cbData and lpData the block).
// While started it delivers every second the block of each module that the phone's state holds:
// "fieldtest.ST", ".NAS", ".GSM", ".GPRS", ".RRC", ".HSDPA" = hex bytes (the block's first
// bytes; the rest of the module's block size is zero).
using System;
using System.Windows.Threading;
using PhoneState;

namespace WelveLio
{
    internal class ModemEngineeringMode
    {
        static readonly string[] Modules = { "ST", "NAS", "GSM", "GPRS", "RRC", "HSDPA" };
        static readonly int[] Sizes = { 62, 52, 152, 115, 56, 17 };
        readonly DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };

        public ModemEngineeringMode(Action<WelveLio_ParseString.DataInfo> deliver)
        {
            timer.Tick += (s, e) =>
            {
                for (int i = 0; i < Modules.Length; i++)
                {
                    string hex = Phone.Get("fieldtest." + Modules[i]);
                    if (hex == null)
                        continue;
                    byte[] block = Convert.FromHexString(hex.Replace(" ", ""));
                    Array.Resize(ref block, Math.Max(block.Length, Sizes[i]));
                    deliver(new WelveLio_ParseString.DataInfo { dwData = i, cbData = block.Length, lpData = block });
                }
            };
        }

        public void Start()
        {
            Phone.Log("ModemEM.Start()");
            timer.Start();
        }

        public void Stop()
        {
            Phone.Log("ModemEM.Stop()");
            timer.Stop();
        }
    }
}
