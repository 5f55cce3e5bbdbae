/*
 * Holds one process-wide property set, which the static constructor creates once and seeds with
 * the host name under the "log4net:HostName" key before any caller can read it.
 */
namespace log4net
{
	public sealed class GlobalContext
	{
		private static readonly Util.GlobalContextProperties s_properties;

		private GlobalContext() { }

		static GlobalContext()
		{
			s_properties = new Util.GlobalContextProperties();
			GlobalContext.Properties["log4net:HostName"] = Util.SystemInfo.HostName;
		}

		public static Util.GlobalContextProperties Properties
		{
			get
			{
				return s_properties;
			}
		}
	}
}
