using System;

namespace Alrinor.ObtaVia.Core
{
    /// <summary>
    /// Comparisons of floating point values with the tolerances of <see cref="Constants"/>.
    /// </summary>
    public static class DoubleExtensions
    {
        /// <summary>
        /// Returns true if both values differ by epsilon at most.
        /// </summary>
        public static bool IsEqual(this double value, double other, double epsilon = Constants.Epsilon)
        {
            return Math.Abs(value - other) <= epsilon;
        }

        /// <summary>
        /// Returns true if both values differ by more than epsilon.
        /// </summary>
        public static bool IsDifferent(this double value, double other, double epsilon = Constants.Epsilon)
        {
            return !value.IsEqual(other, epsilon);
        }

        /// <summary>
        /// Returns true if both coordinates are the same within <see cref="Constants.CoordinateEpsilon"/>.
        /// </summary>
        public static bool IsSameCoordinate(this double value, double other)
        {
            return value.IsEqual(other, Constants.CoordinateEpsilon);
        }

        /// <summary>
        /// Returns true if both distances are the same within <see cref="Constants.CoordinateEpsilon"/>.
        /// </summary>
        public static bool IsSameDistance(this double value, double other)
        {
            return value.IsEqual(other, Constants.CoordinateEpsilon);
        }
    }

    /// <summary>
    /// Comparisons and database conversions of time values.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Returns true if both times differ by the tolerance at most.
        /// </summary>
        public static bool IsEqual(this DateTime value, DateTime other, TimeSpan tolerance)
        {
            return (value - other).Duration() <= tolerance;
        }

        /// <summary>
        /// Converts a time into the form the database keeps: UTC, cut to the whole millisecond.
        /// </summary>
        public static DateTime ToDbTime(this DateTime value)
        {
            if (value == DateTime.MinValue)
            {
                return value;
            }
            DateTime utc = value.ToUniversalTime();
            return new DateTime(utc.Ticks - utc.Ticks % TimeSpan.TicksPerMillisecond, DateTimeKind.Utc);
        }

        /// <summary>
        /// Converts a time kept by the database (UTC) back into local time.
        /// </summary>
        public static DateTime FromDbTime(this DateTime value)
        {
            if (value == DateTime.MinValue)
            {
                return value;
            }
            return DateTime.SpecifyKind(value, DateTimeKind.Utc).ToLocalTime();
        }
    }
}
