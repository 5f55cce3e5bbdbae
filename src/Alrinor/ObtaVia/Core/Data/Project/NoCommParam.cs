/*
 * Represents a sensor with no communication link. It carries no data, is always valid, and renders
 * the fixed raw string NONE, which CreateFromRawParam maps back to this type.
 */
using System;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
	[Serializable]
	public class NoCommParam : CommunicationParam, IAssignable<NoCommParam>, IEquatable<NoCommParam>
	{
		#region fields

		private const string m_strTypeKey = "NONE";

		#endregion

		#region constructors and destructors
		public NoCommParam()
		{
		}

		/// <summary>
		/// The raw string is ignored, since there is nothing to parse.
		/// </summary>
		public NoCommParam(string strRawParam)
		{
		}

		public NoCommParam(NoCommParam other)
		{
			Assign(other);
		}

		#endregion

		#region Interface IAssignable<NoCommParam>

		public bool Assign(NoCommParam other)
		{
			if (other == null)
			{
				return (false);
			}

			return true;
		}

		#endregion

		#region Interface IEquatable<NoCommParam>

		/// <summary>
		/// Any two non-null instances are equal, which matches the constant hash below.
		/// </summary>
		public bool Equals(NoCommParam other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return (true);
		}

		public override int GetHashCode()
		{
			return 397;
		}

		#endregion
		#region CommunicationParam

		public override bool IsValid()
		{
			return true;
		}

		public override string GetRawParam()
		{
			return (m_strTypeKey);
		}

		public override CommunicationType CommType
		{
			get { return (CommunicationType.ctNone); }
		}

		#endregion
	}
}
