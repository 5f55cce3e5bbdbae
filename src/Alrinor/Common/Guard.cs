using System;

namespace Alrinor.Common
{
    /// <summary>
    /// Argument checks.
    /// </summary>
    public static class Guard
    {
        /// <summary>
        /// Throws an <see cref="ArgumentNullException"/> if the value is null.
        /// </summary>
        /// <param name="value">value to check</param>
        /// <param name="name">name of the argument</param>
        public static void AssertNotNull(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }
    }
}
