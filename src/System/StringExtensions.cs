using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alrinor.Common;


namespace System
{
    /// <summary>
    /// String extensions.
    /// </summary>
    public static class StringExtensions
    {
        //---------------------------------------------------------------------

        /// <summary>
        /// Concatenates the <see cref="IEnumerable{T}"/> of strings with an empty separator.
        /// </summary>
        /// <param name="values">Collection of strings ot concatenate.</param>
        /// <returns>Concatenation of the strings of the collection.</returns>
        public static string Concatenate(this IEnumerable<string> values)
        {
            return values.Concatenate(string.Empty);
        }

        //---------------------------------------------------------------------

        /// <summary>
        /// Concatenates the <see cref="IEnumerable{T}>"/> of strings with the specified separator string.
        /// </summary>
        /// <param name="values">Collection of strings to concatenate.</param>
        /// <param name="separator">Separator string.</param>
        /// <returns>Concatenation of the strings of the collection separated by the specified <paramref name="separator"/>.</returns>
        public static string Concatenate(this IEnumerable<string> values, string separator)
        {
            return values.Concatenate(separator, string.Empty, string.Empty);
        }

        //---------------------------------------------------------------------

        /// <summary>
        /// Concatenates the <see cref="IEnumerable{T}>"/> of strings with the specified separator string.
        /// </summary>
        /// <param name="values">Collection of strings to concatenate.</param>
        /// <param name="separator">Separator string.</param>
        /// <param name="prefix">Prefix string.</param>
        /// <param name="suffix">Suffix string.</param>
        /// <returns>Concatenation of the strings of the collection.</returns>
        public static string Concatenate(this IEnumerable<string> values, string separator, string prefix, string suffix)
        {
            Guard.AssertNotNull(values, "values");
            Guard.AssertNotNull(separator, "separator");
            Guard.AssertNotNull(prefix, "prefix");
            Guard.AssertNotNull(suffix, "suffix");

            StringBuilder sb = new StringBuilder();
            sb.Append(prefix);

            foreach (string value in values)
            {
                // A separator is added only once text follows the prefix, so there is never a
                // leading separator. Because the test is on length, leading empty strings add no
                // separator: ["", "a"] with "," gives "a", while ["a", ""] gives "a,".
                if (sb.Length > prefix.Length)
                {
                    sb.Append(separator);
                }

                sb.Append(value);
            }

            sb.Append(suffix);

            return sb.ToString();
        }
        //-------------------------------------------------------------------------

        /// <summary>
        /// Encodes a normal string into base64
        /// </summary>
        /// <param name="data">normal string</param>
        /// <returns>Encoded string</returns>
        public static string EncodeToBase64(this string data)
        {
            // The text is encoded as UTF-8, so non-ASCII text round-trips through
            // DecodeFromBase64, e.g. "hi" becomes bytes 0x68 0x69 and then "aGk=". Null data
            // throws ArgumentNullException.
            byte[] encData_byte = System.Text.Encoding.UTF8.GetBytes(data);
            return Convert.ToBase64String(encData_byte);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// Decodes a string in base64 format into normal text
        /// </summary>
        /// <param name="data">Base64 encoded string</param>
        /// <returns>decoded string</returns>
        public static string DecodeFromBase64(this string data)
        {
            System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
            System.Text.Decoder utf8Decode = encoder.GetDecoder();
            // Input that is not valid Base64 (bad characters or length) throws FormatException.
            // Invalid UTF-8 bytes become replacement characters instead of throwing.
            byte[] todecode_byte = Convert.FromBase64String(data);
            // The characters are counted first so that the buffer is sized exactly.
            int charCount = utf8Decode.GetCharCount(todecode_byte, 0, todecode_byte.Length);
            char[] decoded_char = new char[charCount];
            utf8Decode.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
            return new String(decoded_char);
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// Encode to base64 for URL
        /// </summary>
        /// <param name="data">String that should be prepared for an url</param>
        /// <returns>encoded string</returns>
        public static string EncodeToBase64ForUrl(this string data)
        {
            string encodedData = EncodeToBase64(data);
            // '+' and '/' become '-' and '_' so the text can sit in a URL. The '=' padding is
            // kept, e.g. "aGk=" stays "aGk=".
            return encodedData.Replace('+', '-').Replace('/', '_');
        }

        //-------------------------------------------------------------------------

        /// <summary>
        /// Decode from base64 from url
        /// </summary>
        /// <param name="data">Some sring from an url</param>
        /// <returns>decoded string</returns>
        public static string DecodeFromBase64ForUrl(this string data)
        {
            // This reverses the mapping of EncodeToBase64ForUrl. The padding must still be
            // present, because FromBase64String requires a valid length.
            string replacedUrlEncoding = data.Replace('-', '+').Replace('_', '/');
            return DecodeFromBase64(replacedUrlEncoding);
        }
    }
}
