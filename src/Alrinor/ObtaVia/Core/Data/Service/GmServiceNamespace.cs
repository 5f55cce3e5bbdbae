using JetBrains.Annotations;

namespace Alrinor.ObtaVia.Core.Data.Service
{
	/// <summary>
	/// Class for ObtaVia services XSD namespace
	/// </summary>
	public class GmServiceNamespace
	{
		/// <summary>
		/// The ObtaVia Service namespace. This namepsace is used for all the 
		/// ObtaVia Restful Services (.NET 4.5 WCF REST service)
		/// </summary>
        public const string Namespace = "http://vendor.example/ObtaVia.Services.RestApi/v1";
	}
}
