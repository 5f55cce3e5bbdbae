using System;

namespace Alrinor.Common
{
    /// <summary>
    /// Helper class for equality checks and comparisons.
    /// </summary>
    public class EqualsHelper
    {
        //---------------------------------------------------------------------

        /// <summary>
        /// Compares two arrays based on their values.
        /// </summary>
        /// <typeparam name="T">Type of the objects.</typeparam>
        /// <param name="aLeft">First instance.</param>
        /// <param name="aRight">Second instance.</param>
        /// <returns>True if instances equal; otherwise False.</returns>
        public static bool IsEqual<T>(T aLeft, T aRight)
        {
            // Check null pointer condition.
            if (aLeft == null && aRight == null)
            {
                // Both null count as equal, so callers need no null checks of their own.
                return true;
            }

            // Only one of the instances is null => no equality.
            if (aLeft == null || aRight == null)
            {
                return false;
            }

            // Delegate equality check to base class / interface.
            return aLeft.Equals(aRight);
        }

        //---------------------------------------------------------------------

        /// <summary>
        /// Extends the IComparable.CompareTo method with null checks.
        /// </summary>
        /// <param name="aLeft">First instance.</param>
        /// <param name="aRight">Second instance.</param>
        /// <returns>Comparison result. (-1: value of aLeft is less than the value current instance, 
        /// 0: value of aLeft is equal to the value of aRight, 1: value of aLeft greater than value of aRight</returns>
        public static int CompareTo(IComparable aLeft, IComparable aRight)
        {
            // Here null sorts after any value: only aLeft null gives 1, and only aRight null gives
            // -1. In ArrayHelper.CompareTo and ListHelper.CompareTo, null comes first instead.
            if (aLeft == null && aRight == null)
            {
                return 0;
            }

            if (aLeft == null)
            {
                return 1;
            }

            if (aRight == null)
            {
                return -1;
            }

            // This is aLeft's own CompareTo result, not normalized to -1, 0 or 1.
            return aLeft.CompareTo(aRight);
        }
    }
}
