/*
 * Offers static string access to ThreadContext.Properties: Set stores, Remove and Clear delete,
 * and Get returns the value's ToString() or null.
 */
namespace log4net
{
	public sealed class MDC
	{
		private MDC() { }

		public static string Get(string key)
		{
			object val = ThreadContext.Properties[key];

			if (val == null)
			{
				return null;
			}

			return val.ToString();
		}

		public static void Set(string key, string value)
		{
			ThreadContext.Properties[key] = value;
		}

		public static void Remove(string key)
		{
			ThreadContext.Properties.Remove(key);
		}

		public static void Clear()
		{
			ThreadContext.Properties.Clear();
		}
	}
}
