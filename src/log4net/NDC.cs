/*
 * Wraps the stack named "NDC" in ThreadContext.Stacks behind static calls; each call looks the
 * stack up by that name, so they all act on one shared stack.
 */
using System;
using System.Collections;

using log4net.Util;

namespace log4net
{
	public sealed class NDC
	{
		private NDC() { }

		public static int Depth
		{
			get { return ThreadContext.Stacks["NDC"].Count; }
		}

		public static void Clear()
		{
			ThreadContext.Stacks["NDC"].Clear();
		}

		public static Stack CloneStack()
		{
			return ThreadContext.Stacks["NDC"].InternalStack;
		}

		public static void Inherit(Stack stack)
		{
			ThreadContext.Stacks["NDC"].InternalStack = stack;
		}

		public static string Pop()
		{
			return ThreadContext.Stacks["NDC"].Pop();
		}

		public static IDisposable Push(string message)
		{
			return ThreadContext.Stacks["NDC"].Push(message);
		}

		public static void Remove()
		{
		}

		/// <summary>
		/// A negative depth does nothing and zero clears the stack; otherwise entries are popped
		/// from the top, so depth 5 with max 3 pops twice.
		/// </summary>
		public static void SetMaxDepth(int maxDepth)
		{
			if (maxDepth >= 0)
			{
				ThreadContextStack stack = ThreadContext.Stacks["NDC"];
				if (maxDepth == 0)
				{
					stack.Clear();
				}
				else
				{
					while (stack.Count > maxDepth)
					{
						stack.Pop();
					}
				}
			}
		}
	}
}
