using System;
using System.Collections.Generic;
using System.Linq;

namespace Alrinor.Common
{
    /// <summary>
    /// Helper class for generic list objects.
    /// </summary>
    public class ListHelper
    {
        /// <summary>
        /// Compares two arrays based on their values.
        /// </summary>
        /// <typeparam name="T">Type of the list objects.</typeparam>
        /// <param name="aLeft">First instance.</param>
        /// <param name="aRight">Second instance.</param>
        /// <returns>True if instances equal; otherwise False.</returns>
        public static bool IsEqual<T>(List<T> aLeft, List<T> aRight)
        {
            // Two null lists are equal; a single null list is not equal to anything.
            if (aLeft == null && aRight == null)
            {
                return true;
            }

            if (aLeft == null || aRight == null)
            {
                return false;
            }

            // Check element count.
            if (aLeft.Count != aRight.Count)
            {
                return false;
            }

            // Compare all elements.
            for (int i = 0; i < aLeft.Count; i++)
            {
                // Equals is called on the elements of aLeft, so they must not be null.
                if (!aLeft[i].Equals(aRight[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares two arrays based on their values.
        /// </summary>
        /// <typeparam name="T">Type of the list objects.</typeparam>
        /// <param name="aLeft">First instance.</param>
        /// <param name="aRight">Second instance.</param>
        /// <param name="orderBy">Predicate on how to order</param>
        /// <returns>True if instances equal; otherwise False.</returns>
        public static bool IsEqual<T, TOrderBy>(List<T> aLeft, List<T> aRight, Func<T, TOrderBy> orderBy)
            where T : IEquatable<T>
        {
            // Two null lists are equal; a single null list is not equal to anything.
            if (aLeft == null && aRight == null)
            {
                return true;
            }

            if (aLeft == null || aRight == null)
            {
                return false;
            }

            // Check element count.
            if (aLeft.Count != aRight.Count)
            {
                return false;
            }

            // Ordering both lists by the same key makes the original order irrelevant, e.g. [2, 1]
            // equals [1, 2] with orderBy x => x. OrderBy is stable, so items with equal keys keep
            // their list order and must line up in that order.
            var aLeftOrdered = aLeft.OrderBy(orderBy);
            var aRightOrdered = aRight.OrderBy(orderBy);

            // SequenceEqual uses the default equality comparer, which goes through T's
            // IEquatable<T>.
            return aLeftOrdered.SequenceEqual(aRightOrdered);
        }


        /// <summary>
        /// Compares two arrays of objects.
        /// </summary>
        /// <typeparam name="T">Type of the list objects.</typeparam>
        /// <param name="aLeft">First instance.</param>
        /// <param name="aRight">Second instance.</param>
        /// <returns>Comparison result. (-1: value of aLeft is less than the value current instance, 
        /// 0: value of aLeft is equal to the value of aRight, 1: value of aLeft greater than value of aRight</returns>
        public static int CompareTo<T>(List<T> aLeft, List<T> aRight) where T : IComparable<T>
        {
            // Null sorts before any list: both null give 0, and only aLeft null gives -1.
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
            if (aLeft.Count != aRight.Count)
            {
                // A shorter list always precedes a longer one regardless of items.
                if (aLeft.Count <= aRight.Count)
                {
                    return -1;
                }
                return 1;
            }

            // Compare all elements.
            int iCompareResult = 0;
            for (int i = 0; i < aLeft.Count; i++)
            {
                // The first differing element decides, and its raw CompareTo value is returned.
                // Two empty lists give 0.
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
        public static bool Assign<T>(ref List<T> aLeft, List<T> aRight) where T : IAssignable<T>, new()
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

            // A new list of fresh T instances is built through Assign, with its capacity preset to
            // the source count.
            aLeft = new List<T>(aRight.Count);
            for (int i = 0; i < aRight.Count; i++)
            {
                T tAssignment = new T();
                tAssignment.Assign(aRight[i]);
                aLeft.Add(tAssignment);
            }

            return true;
        }        
    }
}
