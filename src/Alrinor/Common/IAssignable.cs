using System;
using System.Linq;

namespace Alrinor.Common
{
    /// <summary>
    /// Interface Definition for a Assignable Object
    /// </summary>
    public interface IAssignable
    {
        /// <summary>
        /// Interface Method for assigning a Object to another
        /// </summary>
        bool Assign(object other);
    }

    /// <summary>
    /// Interface Definition for a Assignable Object
    /// </summary>
    public interface IAssignable<T>
    {
        /// <summary>
        /// Interface Method for assigning a Object to another
        /// </summary>
        bool Assign(T other);
    }
}
