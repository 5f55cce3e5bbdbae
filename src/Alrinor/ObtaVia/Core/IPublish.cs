using Alrinor.ObtaVia.Core.Data.Project;

namespace Alrinor.ObtaVia.Core
{
    /// <summary>
    /// Interface for IPublish clients.
    /// </summary>
    public interface IPublish
    {
        /// <summary>
        /// Publish a new user message.
        /// </summary>
        /// <param name="strProjectName">Name of the project.</param>
        /// <param name="gmMessage">Message to publish.</param>
        void PubMessage(string strProjectName, GmMessage gmMessage);

        /// <summary>
        /// Hook to forward messages to the dd server e.g. database save
        /// </summary>
        /// <param name="gmDdTransfer">must be of type GmDdTransfer</param>
        bool SendToDdClient(object gmDdTransfer);
    }
}
