using System;
using System.Reflection;

namespace Alrinor.ObtaVia.Core
{
    /// <summary>
    /// convenience class for some implementations
    /// </summary>
    public class Reflection
    {

        /// <summary>
        /// generic Equals implementation
        /// Check set to get and set only
        /// </summary>
        /// <param name="first">object to compare</param>
        /// <param name="second">object to compare</param>
        /// <param name="type">type of threshold</param>
        /// <returns>true if the two objects are equal</returns>
        public static bool ReflectiveEquals(object first, object second, Type type)
        {
            // Two nulls count as equal; exactly one null counts as unequal.
            if (first == null && second == null)
            {
                return true;
            }

            if (first != null && second == null)
            {
                return false;
            }

            if (first == null)
            {
                return false;
            }

            if (object.ReferenceEquals(first, second))
            {
                return true;
            }

            // Only the public instance properties of the given type are compared, so properties
            // that exist only in a derived type are ignored.
            PropertyInfo[] apr = type.GetProperties();
            foreach (PropertyInfo pr in apr)
            {
                if (pr.CanRead)
                {
                    object val1 = pr.GetValue(first, null);
                    object val2 = pr.GetValue(second, null);

                    if ((val1 == null && val2 != null) || (val1 != null && val2 == null))
                    {
                        return false;
                    }
                    // Property values are compared with Equals, so properties that are collections
                    // or other reference types compare by reference unless they override Equals.
                    if (val1 != null && !val1.Equals(val2))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// generic Assign implementation 
        /// </summary>
        /// <param name="target">target object</param>
        /// <param name="source">source object</param>
        /// <param name="type">type of threshold</param>
        /// <returns>true if the assignment was successful</returns>
        public static bool ReflectiveAssign(object target, object source, Type type)
        {
            // Returns false only on a null argument; otherwise every property with both get and
            // set is copied.
            if (target == null || source == null)
            {
                return false;
            }

            if (object.ReferenceEquals(target, source))
            {
                return true;
            }

            // Properties without a setter are skipped, so read-only state is not copied and the
            // two objects can still differ after assignment.
            PropertyInfo[] apr = type.GetProperties();
            foreach (PropertyInfo pr in apr)
            {
                if (pr.CanRead && pr.CanWrite)
                {
                    object val1 = pr.GetValue(source, null);
                    // The value is copied as it is, so a reference-type property ends up shared
                    // between source and target.
                    pr.SetValue(target, val1, null);
                }
            }
            return true;
        }

        /// <summary>
        /// generic ToString implementation 
        /// </summary>
        /// <param name="o">object to convert</param>
        /// <param name="type">type of threshold</param>
        /// <returns>string with not null values</returns>
        public static string ReflectiveToString(object o, Type type)
        {
            string strBuf = "";

            PropertyInfo[] apr = type.GetProperties();
            foreach (PropertyInfo pr in apr)
            {
                if (pr.CanRead)
                {
                    object val1 = pr.GetValue(o, null);
                    // Null properties are left out, so for example "A=1,C=x" means B was null.
                    if (val1 != null)
                    {
                        if (!string.IsNullOrEmpty(strBuf))
                        {
                            strBuf += ",";
                        }
                        strBuf += pr.Name + "=" + val1;
                    }
                }
            }
            return strBuf;
        }

        /// <summary>
        /// generic GetHashCode implementation 
        /// </summary>
        /// <param name="o">object to get hashcode</param>
        /// <param name="type">type of threshold</param>
        /// <returns>the combined hash code of the not null property values</returns>
        public static int ReflectiveGetHashCode(object o, Type type)
        {
            int hashCode = 0;

            PropertyInfo[] apr = type.GetProperties();
            foreach (PropertyInfo pr in apr)
            {
                if (pr.CanRead)
                {
                    object val1 = pr.GetValue(o, null);
                    if (val1 != null)
                    {
                        // XOR gives zero for two equal values, so two properties holding the same
                        // value cancel each other out.
                        hashCode ^= val1.GetHashCode();
                    }
                }
            }
            return hashCode;
        }

        /// <summary>
        /// generic CompareTo implementation 
        /// </summary>
        /// <param name="first">object to compare</param>
        /// <param name="second">object to compare</param>
        /// <param name="type">type of threshold</param>
        /// <returns>
        /// -1 if first object is smaller, +1 if greater and 0 if objects are equal
        /// </returns>
        /// <exception cref="NullReferenceException">An object is null</exception>
        public static int ReflectiveCompareTo(object first, object second, Type type)
        {
            // Unlike ReflectiveEquals, nulls are not accepted here; a NullReferenceException is
            // thrown on purpose.
            if (first == null || second == null)
            {
                throw new NullReferenceException("Objects to compare may not be null.");
            }

            int cmp = 0;
            PropertyInfo[] apr = type.GetProperties();
            // Properties are compared in reflection order, and the first one that differs decides
            // the result.
            foreach (PropertyInfo pr in apr)
            {
                if (pr.CanRead)
                {
                    object val1 = pr.GetValue(first, null);
                    object val2 = pr.GetValue(second, null);
                    //both null values are ignored with compare because they're equals
                    if (val1 != null || val2 != null)
                    {
                        // A null property counts as smaller than any value that is not null.
                        if (val1 == null)
                        {
                            return -1;
                        }
                        else if (val2 == null)
                        {
                            return 1;
                        }
                        else if (val1 is IComparable && val2 is IComparable)
                        {
                            IComparable icomparable1 = (val1 as IComparable);
                            IComparable icomparable2 = (val2 as IComparable);

                            // CompareTo results are returned as they are, so values other than -1,
                            // 0 and 1 can come back.
                            cmp = icomparable1.CompareTo(icomparable2);
                            if (cmp != 0)
                            {
                                return cmp;
                            }
                        }
                    }
                }
            }
            return cmp;
        }

    }
}
