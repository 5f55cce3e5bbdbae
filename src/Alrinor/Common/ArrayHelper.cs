using System;

namespace Alrinor.Common
{
    /// <summary>
    /// Helper class for array objects.
    /// </summary>
    public class ArrayHelper
    {
        /// <summary>
        /// Compares two arrays based on their values.
        /// </summary>
        /// <param name="aLeft">First instance.</param>
        /// <param name="aRight">Second instance.</param>
        /// <returns>True if instances equal; otherwise False.</returns>
        public static bool IsEqual(object[] aLeft, object[] aRight)
        {
            // Two null arrays count as equal. A single null array never equals anything.
            if (aLeft == null && aRight == null)
            {
                return true;
            }

            if (aLeft == null || aRight == null)
            {
                return false;
            }

            // Check element count.
            if (aLeft.Length != aRight.Length)
            {
                return false;
            }

            // Compare all elements.
            for (int i = 0; i < aLeft.Length; i++)
            {
                // Equals is called on each element of aLeft, so aLeft must not contain null
                // elements.
                if (!aLeft[i].Equals(aRight[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares two arrays of objects.
        /// </summary>
        /// <typeparam name="T">Type of the array objects.</typeparam>
        /// <param name="aLeft">First instance.</param>
        /// <param name="aRight">Second instance.</param>
        /// <returns>Comparison result. (-1: value of aLeft is less than the value current instance, 
        /// 0: value of aLeft is equal to the value of aRight, 1: value of aLeft greater than value of aRight</returns>
        public static int CompareTo<T>(T[] aLeft, T[] aRight) where T : IComparable<T>
        {
            // Null sorts before any array: both null give 0, and only aLeft null gives -1.
            if (aLeft == null && aRight == null)
            {
                return 0;
            }
            if (aLeft != null && aRight == null)
            {
                return 1;
            }
            if (aLeft == null && aRight != null)
            {
                return -1;
            }

            // Check element count.
            if (aLeft.Length != aRight.Length)
            {
                // Length decides before content, so a shorter array always precedes a longer one,
                // e.g. {9} precedes {1, 2}.
                if (aLeft.Length <= aRight.Length)
                {
                    return -1;
                }

                return 1;
            }

            // Compare all elements.
            int iCompareResult = 0;
            for (int i = 0; i < aLeft.Length; i++)
            {
                // For equal lengths the first differing element decides. Its raw CompareTo value
                // is returned, so callers must test the sign rather than expect -1 or 1. Two empty
                // arrays give 0.
                iCompareResult = aLeft[i].CompareTo(aRight[i]);
                if (iCompareResult != 0)
                {
                    return iCompareResult;
                }
            }
            return iCompareResult;
        }

        /// <summary>
        /// Assigns a complete array object to its destination.
        /// </summary>
        /// <remarks>
        /// Creates object instances of TAssignable on demand.
        /// </remarks>
        /// <typeparam name="T">Type which implements the IAssignable&lt;T&gt; interface.</typeparam>
        /// <param name="aLeft">Destination array.</param>
        /// <param name="aRight">Source array.</param>
        /// <returns></returns>
        public static bool Assign<T>(ref T[] aLeft, T[] aRight) where T : IAssignable<T>, new()
        {
            // The same reference, including both null, needs no copy.
            if (object.ReferenceEquals(aLeft, aRight))
            {
                return true;
            }

            if (aRight == null)
            {
                aLeft = null;
                return true;
            }

            // A new array of fresh T instances is always built and filled through Assign, so aLeft
            // holds no element object of aRight. The result is always true.
            aLeft = new T[aRight.Length];
            for (int i = 0; i < aRight.Length; i++)
            {
                T tAssignment = new T();
                tAssignment.Assign(aRight[i]);
                aLeft[i] = tAssignment;
            }

            return true;
        }

        /// <summary>
        /// Assigns a native array type to its destination.
        /// </summary>
        /// <typeparam name="T">Type which is not derived from type IAssignable.</typeparam>
        /// <param name="aLeft">Desitination array.</param>
        /// <param name="aRight">Source array.</param>
        /// <returns>Result of assignment.</returns>
        public static bool AssignNative<T>(ref T[] aLeft, T[] aRight)
        {
            if (object.ReferenceEquals(aLeft, aRight))
            {
                return true;
            }

            if (aRight == null)
            {
                aLeft = null;
                return true;
            }

            // Only the array is new. Elements are copied as they are, so reference-type elements
            // are shared with aRight.
            aLeft = new T[aRight.Length];
            for (int i = 0; i < aRight.Length; i++)
            {
                aLeft[i] = aRight[i];
            }

            return true;
        }
    }
}
