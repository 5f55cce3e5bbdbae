using System;
using System.Text;
using System.Security.Cryptography;

namespace Alrinor.Common.Security
{
    /// <summary>
    /// provides static methods to encrypt strings using the different hash algorithms
    /// </summary>
    public static class Hash
    {
        /// <summary>
        /// get SHA1 hash value of a string
        /// </summary>
        /// <param name="password">string to hash</param>
        /// <returns>raw binary data</returns>
        public static byte[] GetSHA1Hash(string password)
        {
            // Convert the string into an array of bytes
            UTF8Encoding encoding = new UTF8Encoding();
            // GetBytes throws ArgumentNullException for a null password. Characters outside ASCII
            // take several UTF-8 bytes, so the hash depends on that byte form and not on the
            // UTF-16 chars.
            byte[] buffer = encoding.GetBytes(password);
            // Return hash-value
            using (HashAlgorithm hash = new SHA1CryptoServiceProvider())
            {
                // A new provider per call means calls share no state. The result is always 20
                // bytes.
                return hash.ComputeHash(buffer);
            }
        }

        /// <summary>
        /// get MD5 hash value of a string
        /// </summary>
        /// <param name="password">string to hash</param>
        /// <returns>raw binary data</returns>
        public static byte[] GetMD5Hash(string password)
        {
            // Convert the string into an array of bytes
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] buffer = encoding.GetBytes(password);
            // Return hash-value
            using (HashAlgorithm hash = new MD5CryptoServiceProvider())
            {
                // The MD5 result is always 16 bytes.
                return hash.ComputeHash(buffer);
            }           
        }

        /// <summary>
        /// get SHA1 hash value of a string
        /// </summary>
        /// <param name="password">string to hash</param>
        /// <returns>hash as base64 string</returns>
        public static string GetSHA1HashAsBase64String(string password)
        {
            var byteHash = GetSHA1Hash(password);
            // 20 bytes give a 28-character Base64 string ending in one '='.
            return Convert.ToBase64String(byteHash);
        }

        /// <summary>
        /// get MD5 hash value of a string
        /// </summary>
        /// <param name="password">string to hash</param>
        /// <returns>hash as base64 string</returns>
        public static string GetMD5HashAsBase64String(string password)
        {
            var byteHash = GetMD5Hash(password);
            // 16 bytes give a 24-character Base64 string ending in "==".
            return Convert.ToBase64String(byteHash);
        }

        /// <summary>
        /// get SHA1 hash value of a string
        /// </summary>
        /// <param name="password">string to hash</param>
        /// <returns>hash as hex string</returns>
        public static string GetSHA1HashAsHexString(string password)
        {
            var byteHash = GetSHA1Hash(password);
            return Encryption.ConvertByteToHexString(byteHash);
        }

        /// <summary>
        /// get MD5 hash value of a string
        /// </summary>
        /// <param name="password">string to hash</param>
        /// <returns>hash as hex string</returns>
        public static string GetMD5HashAsHexString(string password)
        {
            var byteHash = GetMD5Hash(password);
            return Encryption.ConvertByteToHexString(byteHash);
        }
    }
}
