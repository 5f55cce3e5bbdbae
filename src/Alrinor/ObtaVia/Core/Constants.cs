using System;

namespace Alrinor.ObtaVia.Core
{
    /// <summary>
    /// Compile-time constants.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Id of the monitoring system to use (only one known to this version).
        /// Used when...
        ///   no other monitoring system is used (single monitoring system systems)
        ///   monitoring system is not part of the interface and not modifiable (e.g. imported measurement)
        /// </summary>
        public const int DefaultMonitoringSysId = 1;

        /// <summary>
        /// Floating point comparison threshold.
        /// </summary>
        public const double Epsilon = 1e-12;

        /// <summary>
        /// coordinates in object space, e.g. for reference points and control points to check deviation
        /// </summary>
        public const double CoordinateEpsilon = 1e-6;

        /// <summary>
        /// Useful for sleep().
        /// </summary>
        public static readonly TimeSpan OneMilliSecond = new TimeSpan(0, 0, 0, 0, 1);
    }
}
