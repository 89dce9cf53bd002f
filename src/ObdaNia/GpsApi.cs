using System;

namespace ObdaNia
{
    public struct S_GPS_TEST_TYPE
    {
        public UInt64 dwGpsTestType;
        public UInt64 dwGpsTestTypeField;
    }

    /// <summary>
    /// The state of the GPS test in progress: its type and the field and SUPL test events, one for the app.
    /// </summary>
    public class GpsApi
    {
        private static GpsApi _instance;

        public S_GPS_TEST_TYPE m_stCurrTestType;
        public S_FIELD_TEST_INFO g_FieldTestInfo;
        public S_SUPL_TEST_INFO g_SuplTestInfo;
        public S_PD_EVENT_INFO g_PdEventInfo;

        public static GpsApi GetInstance()
        {
            if (_instance == null)
                _instance = new GpsApi();

            return _instance;
        }

        private GpsApi()
        {
        }
    }
}
