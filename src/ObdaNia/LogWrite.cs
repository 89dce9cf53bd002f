/*
 * Records GPS fixes as CSV rows in an isolated-storage file named from the local time when the
 * logger is constructed. The constructor creates the file and writes a header with fixed columns
 * plus 12 satellite column groups. Each LogFileWrite call reopens the file for appending, formats
 * one row from the two position structures and lets LogWriteSV add the per-satellite fields. Every
 * write opens and disposes its own store and stream, so nothing stays open between rows.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;

namespace ObdaNia
{
    public class LogWrite
    {
        private string LogFileName;

        public LogWrite()
        {
            LogFileName = MakeLogFileName();

            LogHEADWrite();
        }

        private string MakeLogFileName()
        {
            DateTime now = DateTime.Now;

            // Gives LG_YYYYMMDD-HHMMSS.csv with each part zero-padded and the hour on the 24-hour
            // clock, so names are unique only to the second.
            return String.Format("LG_{0:D4}{1:D2}{2:D2}-{3:D2}{4:D2}{5:D2}.csv", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
        }

        private void LogHEADWrite()
        {
            string tmpString;

            // Storage의 파일 제어하기.
            IsolatedStorageFile myStore = IsolatedStorageFile.GetUserStoreForApplication();
            // CreateNew throws if a file with this name already exists, for example when a second
            // logger is created within the same second.
            IsolatedStorageFileStream mfStrem =
            new IsolatedStorageFileStream(LogFileName, FileMode.CreateNew, FileAccess.Write, myStore);

            // Twelve fixed column names followed by 4 × 12 = 48 satellite columns, each ending
            // with ", ", so the header has a trailing separator.
            tmpString = String.Format("GPS UTC, LAT, LON, ALT, HEAD, SPD, UNC A, UNC P, UNC V, DOP P, DOP H, nSAT, ");
            for (int satCount = 0; satCount < 12; satCount++)
            {
                tmpString += String.Format("SV ID[{0}], ", satCount);
                tmpString += String.Format("SV Elevation[{0}], ", satCount);
                tmpString += String.Format("SV Azimuth[{0}], ", satCount);
                tmpString += String.Format("SV CNo[{0}], ", satCount);
            }

            // Disposing the writer flushes the header line to the stream.
            using (StreamWriter sw = new StreamWriter(mfStrem))
            {
                sw.WriteLine(tmpString);
            }

            mfStrem.Close();
            myStore.Dispose();
        }

        public void LogFileWrite(GPS_POSITION m_stSvInfo, GPS_POSITION2 m_stSvInfo2)
        {
            string tmpString;

            // Storage의 파일 제어하기.
            IsolatedStorageFile myStore = IsolatedStorageFile.GetUserStoreForApplication();
            // Append requires the file created by LogHEADWrite, so the constructor must run before
            // the first row is written.
            IsolatedStorageFileStream mfStrem =
            new IsolatedStorageFileStream(LogFileName, FileMode.Append, FileAccess.Write, myStore);

            // 문자열에 추가하기.
            tmpString = String.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}, ",
                                                        m_stSvInfo2.stUTCTime.wYear,
                                                        m_stSvInfo2.stUTCTime.wMonth,
                                                        m_stSvInfo2.stUTCTime.wDay,
                                                        m_stSvInfo2.stUTCTime.wHour,
                                                        m_stSvInfo2.stUTCTime.wMinute,
                                                        m_stSvInfo2.stUTCTime.wSecond);

            // Alignment 0 adds no padding; F8 prints 8 decimal places.
            tmpString += String.Format("{0,0:F8}, ", m_stSvInfo2.dblLatitude);
            tmpString += String.Format("{0,0:F8}, ", m_stSvInfo2.dblLongitude);
            tmpString += String.Format("{0,0:F1} , ", m_stSvInfo2.flAltitudeWRTEllipsoid);
            // Multiplying by 1852/1000 converts knots to km/h: 10 knots gives 18.52, which F1
            // prints as 18.5.
            tmpString += String.Format("{0,0:F1}, {1,0:F1}, ", m_stSvInfo2.flHeading, m_stSvInfo2.flSpeed * 1852 / 1000);
            tmpString += String.Format("{0}, {1}, {2}, ",
                                            m_stSvInfo2.PositionUncertaintyError.dwHorizontalErrorAlong,
                                            m_stSvInfo2.PositionUncertaintyError.dwHorizontalErrorPerp,
                                            m_stSvInfo2.PositionUncertaintyError.dwVerticalError);
            tmpString += String.Format("{0,0:F1}, {1,0:F1}, ",
                                            m_stSvInfo2.flPositionDilutionOfPrecision,
                                            m_stSvInfo2.flHorizontalDilutionOfPrecision);

            tmpString += String.Format("{0}, ", m_stSvInfo2.dwSatelliteCount);

            // Uses the count of satellites used in the fix and the count in view; the string is
            // passed by ref so the appended fields come back to this row.
            LogWriteSV((int)m_stSvInfo2.dwSatelliteCount, (int)m_stSvInfo2.dwSatellitesInView, ref tmpString, m_stSvInfo);

            using (StreamWriter sw = new StreamWriter(mfStrem))
            {
                sw.WriteLine(tmpString);
            }

            mfStrem.Close();
            myStore.Dispose();
        }

        // Log에 SAT 정보를 출력하기 위함.
        private void LogWriteSV(int nSVFixCount, int nSVCount, ref string lastString, GPS_POSITION m_stSvInfo)
        {

            // For each used PRN, scans the in-view list and on a match appends the ID, elevation,
            // azimuth and CNo taken from the in-view index. For example, used [5, 12] and in view
            // [12, 7, 5] append 5's fields from index 2, then 12's fields from index 0. A row can
            // therefore hold fewer than the 12 header groups, and a used PRN listed twice in view
            // adds two groups.
            for (int satcount = 0; satcount < nSVFixCount; satcount++)
            {
                for (int satinViewCount = 0; satinViewCount < nSVCount; satinViewCount++)
                {
                    if (m_stSvInfo.rgdwSatellitesUsedPRNs[satcount] == m_stSvInfo.rgdwSatellitesInViewPRNs[satinViewCount])
                    {
                        lastString += String.Format("{0}, ", m_stSvInfo.rgdwSatellitesUsedPRNs[satcount]);
                        lastString += String.Format("{0}, ", m_stSvInfo.rgdwSatellitesInViewElevation[satinViewCount]);
                        lastString += String.Format("{0}, ", m_stSvInfo.rgdwSatellitesInViewAzimuth[satinViewCount]);
                        lastString += String.Format("{0}, ", m_stSvInfo.rgdwSatellitesInViewSignalToNoiseRatio[satinViewCount]);
                    }
                }
            }
        }
    }
}
