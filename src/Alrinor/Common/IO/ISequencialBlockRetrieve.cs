using System.Diagnostics.CodeAnalysis;
namespace Alrinor.Common.IO
{
    /// <summary>
    /// This interface accesses serquencial data and allows reading of a portion of this data.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
    public interface ISequencialBlockRetrieve
    {
        /// <summary>
        /// This method sets the start postition of the read operation of a portion of the sequencial data. 
        /// Attention if the user changes the retrieved size of data, this method must be initialized again.
        /// </summary>
        bool SetReadPosition (long nStartByte);
        /// <summary>
        /// This method reads the next block of data starting from the start position of the data stream. 
        /// </summary>
        bool RetrieveNextBlock (out byte[] block);
        /// <summary>
        /// Cleanup all retrieve task and closes the access to the sequencial data.
        /// </summary>
        void Close ();
        /// <summary>
        /// this property gets/sets the size of the block which will be retrieved in one single step. 
        /// </summary>
        uint BlockSize
        {
            get;
            // Setting a new block size makes the current read position stale. Call SetReadPosition
            // again before the next RetrieveNextBlock, or blocks may start at the wrong offset.
            set;
        }
    }
}
