// Stand-in for the native side of ERSSettings.Library (the phone's error reporting service, ERS):
// the stored ERS settings, the OS error-reporting switch and the errors its tests raise, over the
// phone's state: registry HKLM\Software\ERSSettings\Settings and HKLM\Software\Microsoft\Windows\
// Windows Error Reporting\Disabled; an error raised while reporting is on is reported ("ers.report").
using System;
using PhoneState;

namespace ERSSettings.Library
{
    internal static class ErrorReporting
    {
        private const string ErsKey = "HKLM\\Software\\ERSSettings";
        private const string WerKey = "HKLM\\Software\\Microsoft\\Windows\\Windows Error Reporting";

        /// <summary>The stored settings; -1 when none are stored.</summary>
        public static int LoadSettings()
        {
            object data = Phone.GetRegistry(ErsKey, "Settings");
            int settings = data is uint ? (int)(uint)data : -1;
            Phone.Log("ERS.LoadSettings() = " + settings);
            return settings;
        }

        public static void SaveSettings(int settings)
        {
            Phone.Log("ERS.SaveSettings(" + settings + ")");
            Phone.SetRegistry(ErsKey, "Settings", (uint)settings);
        }

        public static void EnableErs(bool enable)
        {
            Phone.Log("ERS.EnableErs(" + enable + ")");
            Phone.SetRegistry(WerKey, "Disabled", enable ? 0u : 1u);
        }

        public static void ErrTest(int type)
        {
            string error = ((ERSTestType)type).ToString();
            Phone.Log("ERS.ErrTest(" + error + ")");
            if (!(Phone.GetRegistry(WerKey, "Disabled") is uint disabled && disabled != 0))
                Phone.Set("ers.report", error);
        }
    }
}
