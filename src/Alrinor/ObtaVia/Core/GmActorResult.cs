using System.Collections.Generic;
using Alrinor.ObtaVia.Core.Data.Project;

// ReSharper disable once CheckNamespace
namespace Alrinor.ObtaVia.Core
{

    public class GmActorResult
    {
        // ----- member variables -----

        private List<GmMessage> m_listGmMessage;
        private List<GmResult> m_listGmResult;
        private List<GmCoordinate> m_listGmCoordinate;
        private object m_param;

        // ----- member functions -----

        /// <summary>
        /// Returns true if message, result or coordinate is in results
        /// </summary>
        public bool HasContent()
        {
            return (
                       m_listGmMessage != null && m_listGmMessage.Count > 0 ||
                       m_listGmResult != null && m_listGmResult.Count > 0 ||
                       m_listGmCoordinate != null && m_listGmCoordinate.Count > 0
                   );
        }

        /// <summary>
        /// GmMessage list
        /// </summary>
        public List<GmMessage> GmMessages
        {
            get { return m_listGmMessage ?? (m_listGmMessage = new List<GmMessage>()); }
            set { m_listGmMessage = value; }
        }

        /// <summary>
        /// GmResult list
        /// </summary>
        public List<GmResult> GmResults
        {
            get { return m_listGmResult ?? (m_listGmResult = new List<GmResult>()); }
            set { m_listGmResult = value; }
        }

        /// <summary>
        /// GmCoordinate list
        /// </summary>
        public List<GmCoordinate> GmCoordinates
        {
            get { return m_listGmCoordinate ?? (m_listGmCoordinate = new List<GmCoordinate>()); }
            set { m_listGmCoordinate = value; }
        }

        /// <summary>
        /// Param
        /// </summary>
        public object Param
        {
            get { return m_param; }
            set { m_param = value; }
        }

    }
}
