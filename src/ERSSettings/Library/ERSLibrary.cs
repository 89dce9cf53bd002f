namespace ERSSettings.Library
{
    public enum ERSTestType
    {
        WATCHDOG,
        DIVBYZERO,
        FATAL,
    }

    public class ERSLibrary
    {
        private static ERSLibrary _instance;

        public static ERSLibrary Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ERSLibrary();

                return _instance;
            }
        }

        /// <summary>The stored ERS settings (see ERSSettingsClass); -1 when none are stored.</summary>
        public int LoadSettings()
        {
            return ErrorReporting.LoadSettings();
        }

        public void SaveSettings(int settings)
        {
            ErrorReporting.SaveSettings(settings);
        }

        /// <summary>Turns the phone's error reporting on or off.</summary>
        public void EnableErs(bool enable)
        {
            ErrorReporting.EnableErs(enable);
        }

        /// <summary>Raises the error of the test (ERSTestType) on the device.</summary>
        public void ErrTest(int testType)
        {
            ErrorReporting.ErrTest(testType);
        }
    }
}
