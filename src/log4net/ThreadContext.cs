/*
 * Holds one static property set and a stack collection built over it; declaration order creates
 * the properties before the stacks that take them.
 */
using log4net.Util;

namespace log4net
{
	public sealed class ThreadContext
	{
		private static readonly ThreadContextProperties s_properties = new ThreadContextProperties();
		private static readonly ThreadContextStacks s_stacks = new ThreadContextStacks(s_properties);

		private ThreadContext() { }

		public static ThreadContextProperties Properties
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
