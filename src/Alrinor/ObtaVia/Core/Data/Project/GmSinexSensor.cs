using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
	/// <summary>
	/// Class that represents a Sinex sensor item
	/// </summary>
	[Serializable]
	public class GmSinexSensor : GmGenericSensor, IAssignable<GmSinexSensor>, IEquatable<GmSinexSensor>
	{

        /// <summary>
        /// Initializes a new instance of the <see cref="GmSinexSensor"/> class.
        /// </summary>
        public GmSinexSensor()
        {
            // The sensor type is fixed to Sinex, and no communication parameters are used.
            Type = GmSensor.enumGenericSensors.typeGenericSensorSinex;
            CommParam = new NoCommParam();
        }

		#region fields
		/// <summary>
		/// The Name of the GPS Antenna
		/// </summary>
		[DataMember( Name = "Antenna" )]
		private string _antenna = "";

		/// <summary>
		/// The antenna's serial number
		/// </summary>
		[DataMember( Name = "AntennaSerial" )]
		private string _antennaSerial = "";

		/// <summary>
		/// The prefix used to store the Sinex files on disk
		/// </summary>
		[DataMember( Name = "FilePrefix" )]
		private string _filePrefix = "";

		/// <summary>
		/// The location used to store the Sinex files on disk
		/// </summary>
		[DataMember( Name = "FilePath" )]
		private string _filePath = "";

		/// <summary>
		/// The Name of the GPS Receiver
		/// </summary>
		[DataMember( Name = "Receiver" )]
		private string _receiver = "";
		#endregion

		#region Assignment

		/// <summary>
		/// Assigns the specified other for the ObtaVia Class.
		/// </summary>
		/// <param name="other">The GmSinexSensor object.</param>
		/// <returns><c>true</c> if succeeded, else <c>false</c>.</returns>
		public bool Assign( GmSinexSensor other )
		{
			if ( other == null ) return false;
			if ( ReferenceEquals(other, this) ) return true;

			_antenna = other._antenna;
			_antennaSerial = other._antennaSerial;
			_filePrefix = other._filePrefix;
			_filePath = other._filePath;
			_receiver = other._receiver;
			return base.Assign( other );
		}

		/// <summary>
		/// Assigns the specified other for the ObtaVia Class.
		/// </summary>
		/// <param name="other">The object of GmSinexSensor.</param>
		/// <returns><c>true</c> if succeeded, else <c>false</c>.</returns>
		public override bool Assign( object other )
		{
			if ( ReferenceEquals( null, other ) || ( other.GetType() != GetType() ) )
			{
				return false;
			}

			if ( ReferenceEquals( this, other ) )
			{
				return true;
			}

			return Assign( (GmSinexSensor) other);
		}
		#endregion

		#region equality
		/// <summary>
		/// Determines whether the specified <see cref="GmSinexSensor"/> is equal to this instance.
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="GmSinexSensor"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public bool Equals( GmSinexSensor other )
		{
			if ( ReferenceEquals( null, other ) )
			{
				return false;
			}
			if ( ReferenceEquals( this, other ) )
			{
				return true;
			}

			// String comparison is ordinal and case-sensitive. Null and "" count as different
			// values.
			return base.Equals( other ) && string.Equals( _antenna, other._antenna ) &&
			       string.Equals( _antennaSerial, other._antennaSerial ) && string.Equals( _filePrefix, other._filePrefix ) &&
			       string.Equals( _filePath, other._filePath ) && string.Equals( _receiver, other._receiver );
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals( object obj )
		{
			if ( ReferenceEquals( null, obj ) )
			{
				return false;
			}
			if ( ReferenceEquals( this, obj ) )
			{
				return true;
			}
			if ( obj.GetType() != GetType() )
			{
				return false;
			}

			return Equals( (GmSinexSensor) obj );
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = base.GetHashCode();
				// Every field that Equals compares also feeds the hash. The unchecked block lets
				// the multiplication overflow and wrap.
				hashCode = ( hashCode*397 ) ^ ( _antenna != null ? _antenna.GetHashCode() : 0 );
				hashCode = ( hashCode*397 ) ^ ( _antennaSerial != null ? _antennaSerial.GetHashCode() : 0 );
				hashCode = ( hashCode*397 ) ^ ( _filePrefix != null ? _filePrefix.GetHashCode() : 0 );
				hashCode = ( hashCode*397 ) ^ ( _filePath != null ? _filePath.GetHashCode() : 0 );
				hashCode = ( hashCode*397 ) ^ ( _receiver != null ? _receiver.GetHashCode() : 0 );
				return hashCode;
			}
		}

		/// <summary>
		/// Returns true / false depending on whether or not the two <see cref="GmSinexSensor" /> pointed to by <c>left</c>
		/// and <c>right</c> are equivelent.
		/// </summary>
		/// <returns>If left and right are equivelent.</returns>
		/// <param name="left">The add <see cref="GmSinexSensor" />.</param>
		/// <param name="right">The augend <see cref="GmSinexSensor" />.</param>
		/// <filterpriority>3</filterpriority>
		/// <remarks>Added in v1.0.</remarks>
		public static bool operator ==( GmSinexSensor left, GmSinexSensor right )
		{
			return Equals( left, right );
		}

		/// <summary>
		/// Returns true / false depending on whether or not the two <see cref="GmSinexSensor" /> pointed to by <c>left</c>
		/// and <c>right</c> are not equivelent.
		/// </summary>
		/// <returns>If <c>left</c>and <c>right</c> are not equivelent.</returns>
		/// <param name="left">The left <see cref="GmSinexSensor" />.</param>
		/// <param name="right">The right <see cref="GmSinexSensor" />.</param>
		/// <filterpriority>3</filterpriority>
		/// <remarks>Added in v1.0.</remarks>
		public static bool operator !=( GmSinexSensor left, GmSinexSensor right )
		{
			return !Equals( left, right );
		}
		#endregion

		#region public methods
		/// <summary>
		/// Gets the name of the prefixed.
		/// </summary>
		/// <param name="strName">Name of the string.</param>
		/// <param name="strPrefix">The string prefix.</param>
		/// <returns>The prefixed name.</returns>
		public static string GetPrefixedName( string strName, string strPrefix )
		{
			// Any existing short prefix is removed first, so re-prefixing replaces the old prefix
			// instead of stacking a second one.
			strName = GetUnprefixedName( strName );
			// Example: name "AB-PT1" with prefix "XY" gives "XY-PT1", and an empty prefix gives
			// "PT1" with no dash. A null name or prefix throws.
			return String.Format( "{0}{1}{2}", strPrefix, ( strPrefix.Length > 0 ? "-" : "" ), strName );
		}

		/// <summary>
		/// Gets the name of the unprefixed.
		/// </summary>
		/// <param name="strName">Name of the string.</param>
		/// <returns>The unprefixed name.</returns>
		public static string GetUnprefixedName( string strName )
		{
			int pos = strName.IndexOf( '-' );
			// Only a dash at index 0 to 3 counts as a prefix separator. Example: "AB-PT1" becomes
			// "PT1", while "LONGNAME-1" stays unchanged.
			if ( ( pos > -1 ) && ( pos < 4 ) )
			{
				strName = strName.Substring( pos + 1 );
			}

			return strName;
		}
		#endregion

		#region data members
		/// <summary>
		/// The Name of the GPS Antenna
		/// </summary>
		public string Antenna
		{
			get { return _antenna; }
			set
			{
				if ( value != _antenna )
				{
					_antenna = value;
					OnPropertyChanged();
				}
			}
		}


		/// <summary>
		/// The antenna's serial number
		/// </summary>
		public string AntennaSerial
		{
			get { return _antennaSerial; }
			set
			{
				if ( value != _antennaSerial )
				{
					_antennaSerial = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// The prefix used to store the Sinex files on disk
		/// </summary>
		public string FilePrefix
		{
			get { return _filePrefix; }
			set
			{
				if ( value != _filePrefix )
				{
					_filePrefix = value;
					OnPropertyChanged();
				}
			}
		}


		/// <summary>
		/// The location used to store the Sinex files on disk
		/// </summary>
		public string FilePath
		{
			get { return _filePath; }
			set
			{
				if ( value != _filePath )
				{
					_filePath = value;
					OnPropertyChanged();
				}
			}
		}


		/// <summary>
		/// The Name of the GPS Receiver
		/// </summary>
		public string Receiver
		{
			get { return _receiver; }
			set
			{
				if ( value != _receiver )
				{
					_receiver = value;
					OnPropertyChanged();
				}
			}
		}
		#endregion
	}
}
