namespace ERSSettings.Library
{
    /// <summary>
    /// The ERS settings, stored as one number of two bits a setting (1 on, 2 off, 0 not set);
    /// error reporting is the lowest two. The default 5 has the first two settings on.
    /// Saving keeps the bits of the other settings as they were decoded.
    /// </summary>
    public class ERSSettingsClass
    {
        private const int ERS_MASK = 3;
        private const int SETTING_ON = 1;
        private const int SETTING_OFF = 2;

        private static ERSSettingsClass _instance;
        private int allSettings;

        public static ERSSettingsClass Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ERSSettingsClass();

                return _instance;
            }
        }

        public bool? IsERSEnabled { get; set; }

        public void DecodeAllSettings(int settings)
        {
            allSettings = settings;
            switch (settings & ERS_MASK)
            {
                case SETTING_ON:
                    IsERSEnabled = true;
                    break;
                case SETTING_OFF:
                    IsERSEnabled = false;
                    break;
                default:
                    IsERSEnabled = null;
                    break;
            }
        }

        public void SaveAllSettings()
        {
            int ers = IsERSEnabled == null ? 0 : ((bool)IsERSEnabled ? SETTING_ON : SETTING_OFF);
            allSettings = (allSettings & ~ERS_MASK) | ers;
            ERSLibrary.Instance.SaveSettings(allSettings);
        }
    }
}
