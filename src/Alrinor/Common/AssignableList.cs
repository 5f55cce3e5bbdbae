using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

namespace Alrinor.Common
{
    /// <summary>
    /// Assignable list.
    /// </summary>
    /// <remarks>
    /// Only use comparable types as template type.
    /// IAssignable&lt;T&gt; and IComparable&lt;T&gt; interfaces are not mandatory.
    /// They are used for more performant implementations.
    /// </remarks>
    /// <typeparam name="T">Type which implements the IAssignable&lt;T&gt; interface.</typeparam>
    [Serializable]
    public class AssignableList<T> : List<T>, IEquatable<AssignableList<T>>, IComparable, IComparable<AssignableList<T>>, IAssignable<AssignableList<T>>
        where T : IEquatable<T>, IComparable, IComparable<T>, IAssignable<T>, new()
    {
        /// <summary>
        /// Checks the equality of the compared object.
        /// </summary>
        /// <param name="obj">Compared object.</param>
        /// <returns>True if equal; otherwise False.</returns>
        public override bool Equals(object obj)
        {
            // Anything that is not an AssignableList of the same T becomes null here and compares
            // unequal.
            return this.Equals(obj as AssignableList<T>);
        }

        /// <summary>
        /// Creates a string representation of the current instance.
        /// </summary>
        /// <returns>String representation of the current instance.</returns>
        public override string ToString()
        {
            // One line per item, in list order. An empty list gives an empty string.
            StringBuilder sbTemp = new StringBuilder();
            foreach (T tItem in this)
            {
                sbTemp.AppendLine(tItem.ToString());
            }
            return sbTemp.ToString();
        }

        /// <summary>
        /// Builds the hash code for the current instance.
        /// </summary>
        /// <returns>Hash code of current instance.</returns>
        public override int GetHashCode()
        {
            // XOR ignores position, so the same items in another order give the same hash. Equal
            // lists still always share a hash, and an empty list hashes to 0.
            int iHash = 0;
            foreach (T tItem in this)
            {
                iHash = iHash ^ tItem.GetHashCode();
            }

            return iHash;
        }

        /// <summary>
        /// Compares two arrays based on their values.
        /// </summary>
        /// <param name="other">Compared object.</param>
        /// <returns>True if instances equal; otherwise False.</returns>
        public bool Equals(AssignableList<T> other)
        {
            // Recognize null object case of compared type.
            if (other == null)
            {
                // A null other is never equal. Otherwise the counts must match and the items must
                // be equal index by index; Equals is called on this[i], so items of this must not
                // be null.
                return false;
            }

            // Size mismatch.
            if (this.Count != other.Count)
            {
                return false;
            }

            // Check every item of the list (make sure it has been created).
            for (int i = 0; i < this.Count; i++)
            {
                // Compare base object.
                if (!this[i].Equals(other[i]))
                {
                    return false;
                }
            }

            // Everything is fine...
            return true;
        }

        /// <summary>
        /// Compares the current instance to a second instance and returns an integer that indicates whether the current instance precedes, 
        /// follows, or occurs in the same position in the sort order as the second object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// A signed integer that indicates the relative values of this instance and value:
        ///    Less than zero: This instance precedes value in the sort order.
        ///    Zero: This instance occurs in the same position in the sort order as value.
        ///    Greater than zero: This instance follows value in the sort order
        /// </returns>
        public int CompareTo(object obj)
        {
            return this.CompareTo(obj as AssignableList<T>);
        }

        /// <summary>
        /// Compares the current instance to a second instance and returns an integer that indicates whether the current instance precedes, 
        /// follows, or occurs in the same position in the sort order as the second object.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
        /// A signed integer that indicates the relative values of this instance and value:
        ///    Less than zero: This instance precedes value in the sort order.
        ///    Zero: This instance occurs in the same position in the sort order as value.
        ///    Greater than zero: This instance follows value in the sort order
        /// </returns>
        public int CompareTo(AssignableList<T> other)
        {
            // Check if equal.
            if (other == null)
            {
                // Any instance follows null.
                return 1;
            }

            // Size mismatch.
            if (this.Count != other.Count)
            {
                // A shorter list always precedes a longer one regardless of items, e.g. [9]
                // precedes [1, 2].
                if (this.Count <= other.Count)
                {
                    return -1;
                }
                return 1;
            }

            // Check every item of the list (make sure it has been created).
            int iCompareResult = 0;
            // For equal lengths the first index with a non-zero item comparison decides, and its
            // raw value is returned. Two empty lists give 0.
            for (int i = 0; i < this.Count; i++)
            {
                // Compare base object.
                iCompareResult = this[i].CompareTo(other[i]);
                if (iCompareResult != 0)
                {
                    return iCompareResult;
                }
            }

            // Everything is fine...
            return iCompareResult;
        }

        /// <summary>
        /// Assigns the other instance into the current instance.
        /// </summary>
        /// <param name="other">Other instance which has to be assigned into the current instance.</param>
        /// <returns>Result of the assignment.</returns>
        public bool Assign(AssignableList<T> other)
        {
            // Check if assignment can be performed.
            if (other == null)
            {
                return false;
            }

            // Self-assignment returns early, because Clear would otherwise wipe the source.
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Previous items are discarded. Afterwards the list holds new T instances filled
            // through Assign, in source order.
            this.Clear();

            foreach (T tItem in other)
            {
                T tAssigned = new T();
                tAssigned.Assign(tItem);
                this.Add(tAssigned);
            }

            return true;
        }
    }
}
