/*
 * Value types the GPS COM call fills through WaitEvent's out parameters.
 */
using System;

namespace ObdaNia
{
    /// <summary>
    /// Win32 SYSTEMTIME layout: the eight fields must keep this order and type for the native data
    /// to land in the right places.
    /// </summary>
    public struct SYSTEMTIME
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }

    /// <summary>
    /// The fix of GPS_POSITION: time, position, speed, errors and satellite counts.
    /// </summary>
    public struct GPS_POSITION2
    {
        /// <summary>
        /// Field order matters here too, as for SYSTEMTIME.
        /// </summary>
        public SYSTEMTIME stUTCTime;
        public double dblLatitude;
        public double dblLongitude;
        public float flSpeed;
        public float flHeading;
        public float flAltitudeWRTEllipsoid;
        public float flPositionDilutionOfPrecision;
        public float flHorizontalDilutionOfPrecision;
        public GPS_POSITION_ERROR PositionUncertaintyError;
        public uint dwSatelliteCount;
        public uint dwSatellitesInView;
    }
}
