/*
 * Supplies the current time for the program, from either the real clock or a virtual clock that
 * starts at a chosen instant and then runs at real speed. SetNowUtc switches to the virtual clock
 * and Clear returns to the real one; Now is always derived from UtcNow, so both follow the same
 * source.
 */
using System;
using System.Diagnostics;

namespace Alrinor.ObtaVia.Core
{
    public static class SysTime
    {
        private static VirtualTime m_virtTime = null;

        public static DateTime UtcNow
        {
            get
            {
                if (m_virtTime == null)
                    return DateTime.UtcNow;

                return m_virtTime.UtcNow;
            }
        }

        public static DateTime Now
        {
            get
            {
                return UtcNow.ToLocalTime();
            }
        }

        public static void Clear()
        {
            m_virtTime = null;
        }

        public static void SetNowUtc(DateTime dtNowUtc)
        {
            m_virtTime = new VirtualTime(dtNowUtc);
        }

        /// <summary>
        /// A new counter is created and disposed on every read, so each call also pays for the
        /// priming sample.
        /// </summary>
        public static TimeSpan UpTime
        {
            get
            {
                using (var uptime = new PerformanceCounter("System", "System Up Time"))
                {
                    uptime.NextValue(); //Call this an extra time before reading its value
                    return TimeSpan.FromSeconds(uptime.NextValue()); //Get the uptime in seconds
                }
            }
        }

        internal class VirtualTime
        {
            private DateTime m_dtVirtualStartTimeUtc = DateTime.MinValue;
            private DateTime m_dtRealStartTimeUtc = DateTime.MinValue;

            internal VirtualTime(DateTime dtVirtalStartTimeUtc)
            {
                m_dtVirtualStartTimeUtc = dtVirtalStartTimeUtc;
                m_dtRealStartTimeUtc = DateTime.UtcNow;
            }

            internal DateTime UtcNow
            {
                get
                {
                    DateTime dtRealNowUtc = DateTime.UtcNow;
                    // Virtual time is the chosen start plus the real time elapsed since SetNowUtc:
                    // set to T and read 90 seconds later, it returns T plus 90 seconds.
                    return m_dtVirtualStartTimeUtc.Add(dtRealNowUtc - m_dtRealStartTimeUtc);
                }
            }

        }
    }
}
