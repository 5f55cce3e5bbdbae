using System.Text;

namespace Alrinor.Common.Security
{
    /// <summary>
    /// Conversions for encrypted and hashed data.
    /// </summary>
    public static class Encryption
    {
        /// <summary>
        /// Converts binary data into a hex string, two lower case digits per byte.
        /// </summary>
        /// <param name="data">binary data</param>
        /// <returns>hex string</returns>
        public static string ConvertByteToHexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 2);
            foreach (byte b in data)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
