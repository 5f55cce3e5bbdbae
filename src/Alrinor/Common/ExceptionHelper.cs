using System;
using System.Text;

namespace Alrinor.Common
{
    /// <summary>
    /// ExceptionHelper class.
    /// </summary>
    public class ExceptionHelper
    {
        /// <summary>
        /// Extracts a complete exception message (also for inner exceptions)
        /// </summary>
        /// <param name="ex">exception object</param>
        /// <returns>message string</returns>
        public static string GetMessage(Exception ex)
        {
            StringBuilder sb = new StringBuilder();
            // The messages of the exception and every inner exception are appended back to back
            // without separators. A null exception gives an empty string.
            while (ex != null)
            {
                sb.Append(ex.Message);
                ex = ex.InnerException;
            }
            return sb.ToString();
        }
    }
}
