using System;
using System.IO;

namespace Alrinor.Common.IO.Compression
{
    /// <summary>
    /// GZIP compression and gunzip routines.
    /// </summary>
    public static class GZip
    {
        //---------------------------------------------------------------------

        /// <summary>
        /// Gzip the specified file.
        /// </summary>
        /// <param name="filePath">File path of the uncompressed file.</param>
        /// <param name="zippedFilePath">File path of the gzipped file.</param>
        public static void ZipFile(String filePath, String zippedFilePath)
        {
            // A missing source file throws FileNotFoundException. FileMode.Create overwrites an
            // existing zipped file.
            using (FileStream source = new FileStream(filePath, FileMode.Open))
            {
                using (FileStream zippedStream = new FileStream(zippedFilePath, FileMode.Create))
                {
                    ZipStream(source, zippedStream);
                    zippedStream.Close();
                    source.Close();
                }
            }
        }

        //---------------------------------------------------------------------

        /// <summary>
        /// Unzip the gzipped file.
        /// </summary>
        /// <param name="filePath">File path of the uncompressed file.</param>
        /// <param name="zippedFilePath">File path of the gzipped file.</param>
        public static void UnZipFile(String filePath, String zippedFilePath)
        {
            // The destination path is the first argument and the zipped path the second. A missing
            // zipped file throws FileNotFoundException.
            using (FileStream zippedStream = new FileStream(zippedFilePath, FileMode.Open))
            {               
                using (FileStream destination = new FileStream(filePath, FileMode.Create))
                {
                    // The destination stream comes first here, the reverse of ZipStream's argument
                    // order.
                    UnZipStream(destination, zippedStream);
                    destination.Close();
                    zippedStream.Close();
                }
            }
        }

        //---------------------------------------------------------------------

        /// <summary>
        /// Take the input file and Zip it
        /// </summary>
        /// <param name="source">Stream input.</param>
        /// <param name="zippedStream">Stream output.</param>
        public static void ZipStream(Stream source, Stream zippedStream)
        {
            // The gzip footer is only written when compressedStream is closed. Closing it also
            // closes zippedStream, so the caller cannot use that stream afterwards.
            using (System.IO.Compression.GZipStream compressedStream = new System.IO.Compression.GZipStream(zippedStream, System.IO.Compression.CompressionMode.Compress))
            {
                Pump(source, compressedStream);
                compressedStream.Close();
            }
        }

        //---------------------------------------------------------------------

        /// <summary>
        /// Take an input stream, zip it and process it.
        /// </summary>
        /// <param name="destination">Stream output.</param>
        /// <param name="zippedStream">Input Stream.</param>
        public static void UnZipStream(Stream destination, Stream zippedStream)
        {
            using (System.IO.Compression.GZipStream decompressedStream = new System.IO.Compression.GZipStream(zippedStream, System.IO.Compression.CompressionMode.Decompress))
            {
                // Reading continues to the end of the compressed data. Disposing
                // decompressedStream also closes zippedStream.
                Pump(decompressedStream, destination);
                decompressedStream.Close();
            }
        }

        //---------------------------------------------------------------------

        private static void Pump(Stream input, Stream output)
        {
            // Read may return fewer bytes than requested, so only n bytes are written. A return of
            // 0 marks the end of the input.
            byte[] bytes = new byte[4096];
            int n;
            while ((n = input.Read(bytes, 0, bytes.Length)) != 0)
            {
                output.Write(bytes, 0, n);
            }
        }
    }
}
