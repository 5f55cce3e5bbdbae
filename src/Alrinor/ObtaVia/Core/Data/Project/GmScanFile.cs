/*
 * Links a scan, identified by id and name, to a GmFile. Assign copies, Equals and CompareTo give
 * value equality and an ordering, and setters notify on change. An instance counts as valid only
 * once a file is set.
 */
using System;

namespace Alrinor.ObtaVia.Core.Data.Project
{
	using Alrinor.Common;

	#region using

	#endregion

	[Serializable]
	public class GmScanFile : GmBaseEx, IAssignable<GmScanFile>, IEquatable<GmScanFile>
	{
		#region fields

		private GmFile _gmFile;

		private int _scanId;
		private string _scanName;

		#endregion

		#region constructors and destructors

		public GmScanFile()
		{
		}

		public GmScanFile(GmScanFile gmFile)
		{
			Assign(gmFile);
		}

		#endregion

		#region Interface IAssignable

		public bool Assign(GmScanFile other)
		{
			if (other == null)
			{
				return false;
			}

			// Fields are written directly, so Assign raises no PropertyChanged events.
			_gmFile = other._gmFile;

			_scanId = other._scanId;
			_scanName = other._scanName;

			return base.Assign(other);
		}

		public override bool Assign(object other)
		{
			if (ReferenceEquals(null, other) || other.GetType() != GetType())
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return Assign((GmScanFile)other);
		}

		#endregion

		#region Interface IComparable

		/// <summary>
		/// Orders by the base first, then the file through EqualsHelper.CompareTo, then the id,
		/// then the name by ordinal comparison. A null argument throws NullReferenceException.
		/// </summary>
		public int CompareTo(GmScanFile other)
		{
			if (other == null)
			{
				throw new NullReferenceException();
			}

			int erg = base.CompareTo(other);
			if (erg != 0)
			{
				return (erg);
			}

			erg = EqualsHelper.CompareTo(_gmFile, other._gmFile);
			if (erg != 0)
			{
				return (erg);
			}

			erg = _scanId.CompareTo(other._scanId);
			if (erg != 0)
			{
				return erg;
			}

			return string.Compare(_scanName, other._scanName, StringComparison.Ordinal);
		}

		/// <summary>
		/// An argument that is not a GmScanFile also throws NullReferenceException.
		/// </summary>
		public override int CompareTo(object other)
		{
			if (other == null)
			{
				throw new NullReferenceException();
			}

			if (other is GmScanFile)
			{
				return CompareTo((GmScanFile)other);
			}

			throw new NullReferenceException();
		}

		#endregion

		#region Interface IEquatable<GmScanFile>

		public bool Equals(GmScanFile other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			return (base.Equals(other) &&
					EqualsHelper.IsEqual(_gmFile, other._gmFile) &&
					_scanId == other._scanId &&
					string.Equals(_scanName, other._scanName));
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}

			if (ReferenceEquals(this, obj))
			{
				return true;
			}

			if (obj.GetType() != GetType())
			{
				return false;
			}

			return Equals((GmScanFile)obj);
		}

		/// <summary>
		/// _gmFile is left out of the hash. Objects that are equal still hash alike, because every
		/// field used here is also compared in Equals.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int result = base.GetHashCode();
				result = (result*397) ^ _scanId;
				result = (result*397) ^ (_scanName != null ? _scanName.GetHashCode() : 0);
				return result;
			}
		}

		public static bool operator ==(GmScanFile left, GmScanFile right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(GmScanFile left, GmScanFile right)
		{
			return !Equals(left, right);
		}

		#endregion

		#region Interface GmBaseEx

		public override bool IsValid
		{
			get { return GmFile != null; }
		}

		#endregion

		#region public properties

		public GmFile GmFile
		{
			get { return (_gmFile); }
			set
			{
				// The static Equals dispatches to GmFile's own equality, so assigning an equal but
				// distinct file object keeps the old reference and raises no event.
				if (Equals(value, _gmFile) == false)
				{
					_gmFile = value;
					OnPropertyChanged("GmFile");
				}
			}
		}

		public int ScanId
		{
			get { return _scanId; }
			set
			{
				if (value != _scanId)
				{
					_scanId = value;
					OnPropertyChanged("ScanId");
				}
			}
		}

		public string ScanName
		{
			get { return _scanName; }
			set
			{
				// String != compares values, so assigning an identical string raises no event.
				if (value != _scanName)
				{
					_scanName = value;
					OnPropertyChanged("ScanName");
				}
			}
		}

		#endregion
	}
}
