using System.Diagnostics.CodeAnalysis;
namespace Alrinor.Common.IO
{
    /// <summary>
    /// This interface handles the push operation for data without the knowledge of the size of the transfered data. 
    /// Within connection oriented storage streams e.g. sockets, open connections might be needed.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public interface ISequencialBlockStorage
    {
        /// <summary>
        /// This method stores a byte arry in the next block of the data stream.
        /// </summary>
        bool StoreNextBlock (byte[] data);
        /// <summary>
        /// This method aborts a storage operation successfully. Deleting file or closing sockets etc. 
        /// Has no influence in case of all client socket modules.
        /// </summary>
        bool Abort();
        /// <summary>
        /// This method closes the storage and returns saved bytes. If the storage is a file, 
        /// it calls close for associated file handle. In case of socket classes all connections 
        /// and handles are closed and clean up is done. After close a new storage operation is 
        /// possible if a reopen is done via appropriate StoreNextBlock() call.
        /// </summary>
        bool Close();
        /// <summary>
        /// Name of result file 
        /// </summary>
        string ResultFile
        {
            // Close ends one storage run, and a later StoreNextBlock reopens the storage. Read or
            // change this name between runs, not while blocks are still being stored.
            get;
            set;
        }
    }
}
