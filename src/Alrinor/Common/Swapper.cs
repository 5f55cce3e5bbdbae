namespace Alrinor.Common {
    ///<summary>
    /// Swapper object.
    ///</summary>
    public class Swapper {
        //-------------------------------------------------------------------------
        /// <summary>
        ///     Function to swap 2 variables
        /// </summary>
        /// <typeparam name="T">a generic type</typeparam>
        /// <param name="lhs">Left value</param>
        /// <param name="rhs">Right value</param>
        public static void Swap<T> ( ref T lhs, ref T rhs ) {
            // The ref parameters let the swap reach the caller's variables. For reference types
            // only the references are exchanged, not the objects.
            T temp = lhs;
            lhs = rhs;
            rhs = temp;
        }
    }
}
