/*
 * TCP/IP settings parsed from and rendered to a raw string of the form TCPIP_<address>_<port>,
 * optionally followed by _<password>_<user>. The same underscore layout is used in both
 * directions. Valid only with a non-empty address and a positive port.
 */
using System;

using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
	[Serializable]
	public class SocketCommParam : CommunicationParam, IAssignable<SocketCommParam>, IEquatable<SocketCommParam>
	{
		#region constructors and destructors

		public SocketCommParam()			{		}

		public SocketCommParam(string strRawParam)
		{
			ParseParams(strRawParam);
		}

		public SocketCommParam(SocketCommParam other)
		{
			Assign(other);
		}

		#endregion

		#region Interface IAssignable<SocketCommParam>

		public bool Assign(SocketCommParam other)
		{
			if (other == null)
			{
				return (false);
			}

			// Copies all four properties, credentials included, through the auto-properties.
			Address = other.Address;
			Port = other.Port;
			User = other.User;
			Password = other.Password;

			return true;
		}

		#endregion

		#region Interface IEquatable<SocketCommParam>

		public bool Equals(SocketCommParam other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return (string.Equals(Address, other.Address) &&
					Port == other.Port &&
					string.Equals(User, other.User) &&
					string.Equals(Password, other.Password));
		}

		/// <summary>
		/// Hashes the same four values that Equals compares, with null strings hashing as 0.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int result = Address != null ? Address.GetHashCode() : 0;
				result = (result*397) ^ Port;
				result = (result*397) ^ (User != null ? User.GetHashCode() : 0);
				result = (result*397) ^ (Password != null ? Password.GetHashCode() : 0);
				return result;
			}
		}

		#endregion

		#region CommunicationParam

		public override bool IsValid()
		{
			return (string.IsNullOrEmpty(Address) == false) && (Port > 0);
		}

		/// <summary>
		/// An invalid instance renders a fixed placeholder with port 0. Otherwise address "host"
		/// and port 80 render "TCPIP_host_80". The password and then the user are appended only
		/// when both are non-empty.
		/// </summary>
		public override string GetRawParam()
		{
			if (IsValid() == false)
			{
				return ("TCPIP_IsNoCommSensor_0");
			}

			string strRawParam = string.Format("TCPIP_{0}_{1}", Address, Port);

			if (!string.IsNullOrEmpty(User) && !string.IsNullOrEmpty(Password))
			{
				strRawParam += string.Format("_{0}_{1}", Password, User);
			}

			return (strRawParam);
		}

		public override CommunicationType CommType
		{
			get { return (CommunicationType.ctSocket); }
		}

		#endregion

		#region public properties

		public int Port { get; set; }
		public string Address { get; set; }
		public string User { get; set; }
		public string Password { get; set; }

		#endregion

		#region private methods

		/// <summary>
		/// The string splits on every '_', so an underscore inside the address, password or user
		/// shifts the later fields. If the port fails to parse, it keeps its old value while
		/// Address is already set. With five or more parts, index 3 is the password and index 4 the
		/// user, matching the order GetRawParam writes.
		/// </summary>
		private void ParseParams(string strRawParam)
		{
			if (string.IsNullOrEmpty(strRawParam))
			{
				return;
			}

			string[] aParts = strRawParam.Split(new char[]{ '_' });
			if (aParts.Length < 3)
			{
				return;
			}

			Address = aParts[1];

			int tempPort;
			if (int.TryParse(aParts[2], out tempPort))
			{
				Port = tempPort;
			}

			if (aParts.Length >= 5)
			{
				Password = aParts[3];
				User = aParts[4];
			}
		}

		#endregion
	}
}
