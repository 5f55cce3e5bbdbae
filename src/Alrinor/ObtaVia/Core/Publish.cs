using System.Diagnostics.CodeAnalysis;
using Alrinor.ObtaVia.Core.Data.Project;

namespace Alrinor.ObtaVia.Core
{
    /// <summary>
    /// global publisher for core class
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class Publish
    {
        /// <summary>
        /// publish interface
        /// </summary>
        private static IPublish m_publish = null;

        /// <summary>
        /// interface for core usage to publish e.g. messages
        /// </summary>
        /// <param name="ipublish">publish interface</param>
        public static void Init(IPublish ipublish)
        {
            // Init must run before Message or SendToDdClient, which use the stored interface
            // without a null check.
            m_publish = ipublish;
        }

        #region methods

        /// <summary>
        /// publish a message to the message handler, if project name is null or empty the message is directly
        /// published to the message server (all ui services than displays the message)
        /// </summary>
        /// <param name="strProjectName">project name</param>
        /// <param name="gmMessage">message to send</param>
        public static void Message(string strProjectName, GmMessage gmMessage)
        {
            // The project name is passed through unchanged; an empty one tells the handler to send
            // straight to the message server.
            m_publish.PubMessage(strProjectName, gmMessage);
        }


        /// <summary>
        /// sends the specified GM dd transfer object to the dd client. E.g is  the dd client listing  for  the specified object id
        /// Implemented in controller
        /// </summary>
        /// <param name="gmDdTransferObject">The GM dd transfer object to send.</param>
        public static void SendToDdClient(object gmDdTransferObject)
        {
            m_publish.SendToDdClient(gmDdTransferObject);
        }

        #endregion
    }
}
