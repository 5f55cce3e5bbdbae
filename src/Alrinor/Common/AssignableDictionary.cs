using System;
using System.Collections.Generic;
using System.Text;

namespace Alrinor.Common
{
    /// <summary>
    /// Assignable dictionary.
    /// </summary>
    /// <typeparam name="TKey">Type of the dictionary key.</typeparam>
    /// <typeparam name="TValue">Type of the dictionary value.</typeparam>
    [Serializable]
    public class AssignableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IEquatable<AssignableDictionary<TKey, TValue>>, IComparable, IComparable<AssignableDictionary<TKey, TValue>>, IAssignable<AssignableDictionary<TKey, TValue>>
        where TKey : IEquatable<TKey>, IComparable, IComparable<TKey>, IAssignable<TKey>, new()
        where TValue : IEquatable<TValue>, IComparable, IComparable<TValue>, IAssignable<TValue>, new()
    {
        /// <summary>
        /// Checks the equality of the compared object.
        /// </summary>
        /// <param name="obj">Compared object.</param>
        /// <returns>True if equal; otherwise False.</returns>
        public override bool Equals(object obj)
        {
            // Anything that is not an AssignableDictionary with the same TKey and TValue becomes
            // null here and compares unequal.
            return this.Equals(obj as AssignableDictionary<TKey, TValue>);
        }

        /// <summary>
        /// Creates a string representation of the current instance.
        /// </summary>
        /// <returns>String representation of the current instance.</returns>
        public override string ToString()
        {
            // One line per entry, in the dictionary's enumeration order. An empty dictionary gives
            // an empty string.
            StringBuilder sbTemp = new StringBuilder();
            foreach (TKey tKey in this.Keys)
            {
                sbTemp.AppendFormat("Key={0}, Value={1}", tKey.ToString(), this[tKey].ToString());
                sbTemp.AppendLine();
            }
            return sbTemp.ToString();
        }

        /// <summary>
        /// Builds the hash code for the current instance.
        /// </summary>
        /// <returns>Hash code of current instance.</returns>
        public override int GetHashCode()
        {
            // XOR does not depend on enumeration order, so dictionaries that are equal by Equals
            // get the same hash whatever their insertion order. An empty dictionary hashes to 0.
            int iHash = 0;
            foreach (TKey tKey in this.Keys)
            {
                iHash = iHash ^ tKey.GetHashCode(); // Xor of all hashes.
                iHash = iHash ^ this[tKey].GetHashCode(); // Xor of all hashes.
            }

            return iHash;
        }

        /// <summary>
        /// Compares two arrays based on their values.
        /// </summary>
        /// <param name="other">Compared object.</param>
        /// <returns>True if instances equal; otherwise False.</returns>
        public bool Equals(AssignableDictionary<TKey, TValue> other)
        {
            // Recognize null object case of compared type.
            if (other == null)
            {
                return false;
            }

            // Check size.
            if (this.Count != other.Count)
            {
                return false;
            }

            // Check values.
            foreach (TKey tKeySelf in this.Keys)
            {
                // With equal counts, finding every key of this in other with an equal value also
                // proves that the key sets match.
                if (!other.ContainsKey(tKeySelf))
                {
                    return false;
                }

                // Compare base object.
                if (!this[tKeySelf].Equals(other[tKeySelf]))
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
            return this.CompareTo(obj as AssignableDictionary<TKey, TValue>);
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
        public int CompareTo(AssignableDictionary<TKey, TValue> other)
        {
            // Check if equal.
            if (other == null)
            {
                // Any instance follows null.
                return 1;
            }

            // Check size.
            if (this.Count != other.Count)
            {
                // Count decides before content: a smaller dictionary always precedes a larger one.
                if (this.Count <= other.Count)
                {
                    return -1;
                }
                return 1;
            }

           
            // Check values.
            int iCompareResult = 0;
            // Keys are visited in this dictionary's enumeration order, so when several values
            // differ, the first key visited decides. A key missing from other ranks this after
            // other.
            foreach (TKey tKeySelf in this.Keys)
            {
                if (!other.ContainsKey(tKeySelf))
                {
                    return 1;
                }

                // Compare base object.
                iCompareResult = this[tKeySelf].CompareTo(other[tKeySelf]);
                if (iCompareResult != 0)
                {
                    // The value's raw CompareTo result is returned, not normalized to -1 or 1.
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
        public bool Assign(AssignableDictionary<TKey, TValue> other)
        {
            // Check if assignment can be performed.
            if (other == null)
            {
                return false;
            }

            // Self-assignment returns early, because Clear below would otherwise empty the source
            // before copying.
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Existing entries are dropped. Afterwards this holds new key and value instances
            // filled through TKey.Assign and TValue.Assign.
            this.Clear();
            // Check values.
            foreach (TKey tKeyOther in other.Keys)
            {
                TKey tKeyLeft = new TKey();
                tKeyLeft.Assign(tKeyOther);

                TValue tValueLeft = new TValue();
                tValueLeft.Assign(other[tKeyOther]);
                this[tKeyLeft] = tValueLeft;
            }

            return true;
        }
    }

}
