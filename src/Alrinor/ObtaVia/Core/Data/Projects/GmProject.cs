/*
 * Describes a project: owner, description, creation time, database and log file paths and a
 * measurement state, on top of the name, ID and state kept in GmBaseNamedIdEx. The class is a data
 * contract. The marked private fields are written and read directly, while the creation time
 * travels only through CreationTimeUtcString as an ISO 8601 round-trip string. Equality and the
 * hash cover the inherited state, ID and name plus owner, description, both paths and creation
 * time, but not the measurement state. The setters mark the object Modified through
 * OnPropertyChanged, whereas Assign and the copy constructor copy fields without raising events.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Alrinor.ObtaVia.Core.Data.Project;
using Alrinor.Common;
using System.Runtime.Serialization;
using Alrinor.ObtaVia.Core.Data.Service;

namespace Alrinor.ObtaVia.Core.Data.Projects
{
    /// <summary>
    /// Projects properties
    /// </summary>
    [Serializable]
    [DataContract(Name = "Project", Namespace = GmServiceNamespace.Namespace)]
    public class GmProject : GmBaseNamedIdEx, IAssignable<GmProject>, IEquatable<GmProject>
    {
        #region Fields

        /// <summary>
        /// The data contract serializer reads and writes these marked private fields directly,
        /// bypassing the setters, so deserializing them raises no PropertyChanged and leaves
        /// StateOfObject alone.
        /// </summary>
        [DataMember(Name = "Owner", Order = 1)]
        private string _owner;
        [DataMember(Name = "Description", Order = 2)]
        private string _description;

        /// <summary>
        /// This field is not a data member itself and is serialized through CreationTimeUtcString;
        /// a new instance gets the current UTC time.
        /// </summary>
        private DateTime _creationTimeUtc = DateTime.UtcNow;

        /// <summary>
        /// Both paths share Order 3, so the data contract serializer orders them alphabetically by
        /// name. Their initial values come from GlobalFilesAndPaths.
        /// </summary>
        [DataMember(Name = "PathToDatabaseFile", Order = 3)]
        private string _pathToDatabaseFile = GlobalFilesAndPaths.DatabasePath;
        [DataMember(Name = "PathToDatabaseLogFile", Order = 3)]
        private string _pathToDatabaseLogFile = GlobalFilesAndPaths.DatabaseLogPath;
        [DataMember(Name = "MeasurementState", Order = 4)]
        private GmMeasState _measState = new GmMeasState();

        #endregion

        #region CTORs

        /// <summary>
        /// The field initializers have already set the creation time, the default paths and a new
        /// measurement state.
        /// </summary>
        public GmProject() { }

        public GmProject(GmProject gmProject)
        {
            // This call resolves to Assign(GmProject); a null argument returns false and leaves
            // the defaults from the field initializers in place.
            Assign(gmProject);
        }

        #endregion

        #region Validation, Assignment, Comparison

        public bool Assign(GmProject other)
        {
            if (other == null)
                return false;

            _owner = other._owner;
            _description = other._description;
            _pathToDatabaseFile = other._pathToDatabaseFile;
            _pathToDatabaseLogFile = other._pathToDatabaseLogFile;
            _measState = other._measState;
            _creationTimeUtc = other._creationTimeUtc;

            // GmBaseNamedIdEx.Assign then copies the name, the ID and finally the state, so the
            // copy ends with the source's state.
            return base.Assign(other);
        }

        public override bool Assign(object other)
        {
            // Only the exact same runtime type is accepted; assigning an instance to itself
            // returns true without copying.
            if (ReferenceEquals(null, other) || other.GetType() != GetType()) return false;
            if (ReferenceEquals(this, other)) return true;
            return Assign((GmProject)other);
        }

        public bool Equals(GmProject other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // MeasState is not compared, so two projects that differ only in measurement state are
            // equal. DateTime.Equals compares ticks.
            return base.Equals(other)
                && string.Equals(_owner, other._owner) 
                && string.Equals(_description, other._description) 
                && string.Equals(_pathToDatabaseFile, other._pathToDatabaseFile) 
                && string.Equals(_pathToDatabaseLogFile, other._pathToDatabaseLogFile)
                && _creationTimeUtc.Equals(other._creationTimeUtc);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GmProject)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Starts from the inherited hash of ID and name (ID * 397 ^ name hash) and mixes
                // in the same fields Equals compares, apart from the state; unchecked lets the
                // multiplications wrap.
                int hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (_owner != null ? _owner.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_description != null ? _description.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_pathToDatabaseFile != null ? _pathToDatabaseFile.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_pathToDatabaseLogFile != null ? _pathToDatabaseLogFile.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _creationTimeUtc.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(GmProject left, GmProject right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(GmProject left, GmProject right)
        {
            return !Equals(left, right);
        }

        public override bool IsValid
        {
            get
            {
                // Only the inherited Name is checked; the other fields may be null or empty.
                return !String.IsNullOrEmpty(Name);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the UTC create time.
        /// </summary>
        /// <value>The create time UTC.</value>
        public DateTime CreationTimeUtc
        {
            get { return _creationTimeUtc; }
            set 
            { 
                // Unlike the other setters there is no equality check, so every assignment,
                // including the one from CreationTimeUtcString, marks the object Modified and
                // raises PropertyChanged.
                _creationTimeUtc = value; 
                OnPropertyChanged("CreationTimeUtc"); 
            }
        }

        /// <summary>
        /// Gets or sets the UTC create time.
        /// Converts from and to json-compliant ISO 8601 format.
        /// </summary>
        /// <value>The create time UTC as string.</value>
        [DataMember(Name = "CreationTimeUtc", Order = 0)] //needed in case of parent class has element with lower order
        public string CreationTimeUtcString
        {
            // The "o" format writes the round-trip pattern with seven fractional digits, and a UTC
            // value ends in Z.
            get { return CreationTimeUtc.ToString("o"); }
            // The text must match that pattern exactly or DateTime.ParseExact throws
            // FormatException. AssumeUniversal reads a string without an offset as UTC, and
            // AdjustToUniversal returns the result as UTC.
            set { CreationTimeUtc = DateTime.ParseExact(value, "o", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal); }
        }

        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>The owner.</value>
        public string Owner
        {
            get { return _owner; }
            set
            {
                // String != compares text, so setting equal text leaves the state unchanged.
                if (value != _owner)
                {
                    _owner = value;
                    OnPropertyChanged("Owner");
                }
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description
        {
            get { return _description; }
            set
            {
                if (value != _description)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Gets or sets the path to database file.
        /// </summary>
        /// <value>The path to database file.</value>
        public string PathToDatabaseFile
        {
            get { return _pathToDatabaseFile; }
            set
            {
                if (value != _pathToDatabaseFile)
                {
                    _pathToDatabaseFile = value;
                    OnPropertyChanged("PathToDatabaseFile");
                }
            }
        }

        /// <summary>
        /// Gets or sets the path to database log file.
        /// </summary>
        /// <value>The path to database log file.</value>
        public string PathToDatabaseLogFile
        {
            get { return _pathToDatabaseLogFile; }
            set
            {
                if (value != _pathToDatabaseLogFile)
                {
                    _pathToDatabaseLogFile = value;
                    OnPropertyChanged("PathToDatabaseLogFile");
                }
            }
        }

        /// <summary>
        /// Gets or sets the measurement state.
        /// </summary>
        /// <value>The measurement state.</value>
        public GmMeasState MeasState
        {
            get { return _measState; }
            set
            {
                if (value != _measState)
                {
                    _measState = value;
                    OnPropertyChanged("MeasState");
                }
            }
        }

        #endregion 
    }
}
