namespace ObdaNia
{
    /// <summary>
    /// The GPS engine's state (UseGPSDll.GetGpsStatus).
    /// </summary>
    public enum GpsStatus
    {
        GPS_STATUS_NONE = 0,
        GPS_STATUS_SESSION_BEGIN = 1,
        GPS_STATUS_SESSION_END = 2
    }
}
