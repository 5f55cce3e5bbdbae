using System.Collections.Generic;
using System.Linq;

using Alrinor;

namespace System.Linq
{
    /// <summary>
    /// Extensions to <see cref="IEnumerable{T}"/>.
    /// </summary>
    public static class EnumerableExtensions
    {
        //----------------------------------------------------------------------

        /// <summary>
        /// Determines whether the source IEnumerable is empty.
        /// </summary>
        /// <typeparam name="T">Type of the elements of "source".</typeparam>
        /// <param name="source">Collection to check for emptiness.</param>
        /// <returns>True if "source" is empty; otherwise, False.</returns>
        public static bool Empty<T>(this IEnumerable<T> source)
        {
            // Any stops at the first element, so a lazy sequence is only partly enumerated. A null
            // source throws ArgumentNullException.
            return !source.Any();
        }
		
		//----------------------------------------------------------------------
		
		/// <summary>
        /// Runs a function against each collection item.
        /// </summary>
        /// <typeparam name="T">Type of the element in the collection.</typeparam>
        /// <param name="collection">Collection.</param>
        /// <param name="action">Action.</param>
        /// <returns>Collection.</returns>
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> collection, Action<T> action)
        {
            // This runs eagerly, unlike LINQ operators. The same collection is returned, so a lazy
            // sequence is enumerated again by the caller's next use.
            foreach (var item in collection)
                action.Invoke(item);

            return collection;
        }

        //----------------------------------------------------------------------

        /// <summary>
        /// Runs a function against each collection item.
        /// </summary>
        /// <typeparam name="T">Type of the element in the collection.</typeparam>
        /// <param name="collection">Collection.</param>
        /// <param name="action">Action.</param>
        /// <returns>Collection.</returns>
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> collection, Action<T, int> action)
        {
            // The index starts at 0 and follows enumeration order.
            int index = 0;
            foreach (var item in collection)
                action.Invoke(item, index++);

            return collection;
        }

        //----------------------------------------------------------------------

        /// <summary>
        /// Check if two collections are of the same type and have the same elements.
        /// </summary>
        /// <typeparam name="T">Type of the elements in the collections.</typeparam>
        /// <param name="collectionThis">Collection to check for equality.</param>
        /// <param name="collectionOther">Collection to check for equality.</param>
        /// <returns>True if collection are EXACTLY the same.</returns>
        public static bool Equals<T>(IEnumerable<T> collectionThis, IEnumerable<T> collectionOther)
        {
            // Two null collections are equal; a single null collection is not equal to anything.
            if (collectionThis == null && collectionOther == null)
            {
                return true;
            }

            if (collectionThis == null || collectionOther == null)
            {
                return false;
            }

            // Both sequences are materialized once, so the count and indexed access below do not
            // enumerate them again. Order matters: the same elements in another order are unequal.
            List<T> listThis = collectionThis.ToList<T>();
            List<T> listOther = collectionOther.ToList<T>();
            if (listThis.Count() != listOther.Count())
            {
                return false;
            }

            for (int i = 0; i < listThis.Count(); i++)
            {
                // Equals is called on the elements of collectionThis, so they must not be null.
                if (!listThis[i].Equals(listOther[i]))
                {
                    return false;
                }
            }

            return true;
        }

    }
    
}
