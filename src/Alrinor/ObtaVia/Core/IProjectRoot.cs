using System.Collections.Generic;

using Alrinor.ObtaVia.Core.Data.Project;
using Alrinor.ObtaVia.Core.Light;


namespace Alrinor.ObtaVia.Core
{
    /// <summary>
    /// Interface of class ProjectRoot
    /// </summary>
    public interface IProjectRoot
    {
        /// <summary>
        /// name of project
        /// </summary>
        string ProjectName
        {
            // Name and id are get-only, so they cannot be changed through this interface.
            get;
        }
        /// <summary>
        /// Id of project
        /// </summary>
        int ProjectId
        {
            get;
        }
        /// <summary>
        /// Executor for delegates
        /// </summary>
        DelegateExecutor DelegateExec
        {
            // Get-only, so callers use this executor but cannot replace it.
            get;
        }
        /// <summary>
        /// Adds a message to the GmMessageList of the project.
        /// </summary>
        /// <param name="gmMessage">the new message</param>
        ErrorType AddMessage(GmMessage gmMessage);
        /// <summary>
        /// Adds a set of messages to the GmMessageList of the project.
        /// </summary>
        ErrorType AddMessages(List<GmMessage> listMessages);
        /// <summary>
        /// Checks GmMeasurements acc. to project rules and sends messages
        /// </summary>
        void CheckMeasurements(List<IGmMeasurement> listMeasurement, int iGenericSensorId, int iTpsSensorId, int iTpsMeasId, int iPointGroupId);
    }
}
