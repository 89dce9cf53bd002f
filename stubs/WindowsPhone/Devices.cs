// Stand-in for Microsoft.Devices (the vibrator) and Microsoft.Devices.Sensors (the
// accelerometer), over the phone's state: the vibrator marks the phone vibrating ("vibrator"
// 1, back to 0 when its time is up or it is stopped); the accelerometer reports the phone's
// reading ("accel.x/y/z" in g, lying flat 0,0,-1, less the calibration "accel.offset.x/y")
// about 50 times a second on a thread of its own, while the app that started it runs.
using System;
using System.Threading;
using System.Windows.Threading;

namespace Microsoft.Devices
{
    public sealed class VibrateController
    {
        static readonly VibrateController instance = new VibrateController();
        Timer timeUp;

        public static VibrateController Default { get { return instance; } }

        public void Start(TimeSpan duration)
        {
            PhoneState.Phone.Log("VibrateController.Start(" + duration.TotalMilliseconds + "ms)");
            PhoneState.Phone.Set("vibrator", 1);
            timeUp?.Dispose();
            timeUp = new Timer(s => PhoneState.Phone.Set("vibrator", 0), null, duration, Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            PhoneState.Phone.Log("VibrateController.Stop()");
            timeUp?.Dispose();
            PhoneState.Phone.Set("vibrator", 0);
        }
    }
}

namespace Microsoft.Devices.Sensors
{
    public sealed class AccelerometerReadingEventArgs : EventArgs
    {
        internal AccelerometerReadingEventArgs(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }
    }

    public sealed class Accelerometer
    {
        volatile object run;

        public event EventHandler<AccelerometerReadingEventArgs> ReadingChanged;

        public void Start()
        {
            if (run != null)
                return;
            object me = run = new object();
            Dispatcher app = Dispatcher.Current;
            new Thread(() =>
            {
                while (run == me && Dispatcher.Current == app)
                {
                    ReadingChanged?.Invoke(this, new AccelerometerReadingEventArgs(
                        PhoneState.Phone.GetDouble("accel.x") - PhoneState.Phone.GetDouble("accel.offset.x"),
                        PhoneState.Phone.GetDouble("accel.y") - PhoneState.Phone.GetDouble("accel.offset.y"),
                        PhoneState.Phone.GetDouble("accel.z", -1)));
                    Thread.Sleep(20);
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() { run = null; }
    }
}
