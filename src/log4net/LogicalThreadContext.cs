/*
 * Exposes one static property set and one stack collection through read-only properties, and the
 * private constructor blocks instances.
 */
using log4net.Util;

namespace log4net
{
	public sealed class LogicalThreadContext
	{
		private static readonly LogicalThreadContextProperties s_properties = new LogicalThreadContextProperties();
		/// <summary>
		/// The stacks are built over the same property set, which must already exist; static
		/// initializers run in textual order.
		/// </summary>
		private static readonly ThreadContextStacks s_stacks = new ThreadContextStacks(s_properties);

		private LogicalThreadContext() { }

		public static LogicalThreadContextProperties Properties
		{
			get
			{
				return s_properties;
			}
		}

		public static ThreadContextStacks Stacks
		{
			get
			{
				return s_stacks;
			}
		}
	}
}
