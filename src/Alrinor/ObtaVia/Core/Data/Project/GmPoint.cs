using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Class to model a point.
    /// </summary>
    [Serializable, DataContract(Name = "Point", Namespace = "http://obtavia.example/ObtaVia.Services.RestApi/v1")]
    public class GmPoint : GmBaseNamedIdEx, IAssignable<GmPoint>, IEquatable<GmPoint>
    {
        #region Private Data Members

        /// <summary>
        /// Kept in database time form. The CreationTime getter converts it back with FromDbTime,
        /// and it is serialized only through CreationTimeUtcString.
        /// </summary>
        private DateTime _creationTime;

        /// <summary>
        /// EmitDefaultValue false leaves a null coordinate list out of the serialized output.
        /// DataContractSerializer runs no constructor, so after deserialization this list exists
        /// only if the payload carried it.
        /// </summary>
        [DataMember(Name = "Coordinates", Order = 1, EmitDefaultValue = false)]
        private List<GmCoordinate> _coordinates;

        /// <summary>
        /// This initializer runs only for constructed instances, not for data-contract
        /// deserialization, so a payload without Description can leave the field null.
        /// </summary>
        [DataMember(Name = "Description", Order = 2)]
        private string _description = "";

        [DataMember(Name = "ExAcross", Order = 3)]
        private double _exAcross;

        [DataMember(Name = "ExLength", Order = 4)]
        private double _exLength;

        [DataMember(Name = "ReflectorHeight", Order = 5)]
        private double _reflectorHeight;

        [DataMember(Name = "ReflectorConstant", Order = 6)]
        private double _reflectorConstant;

        [DataMember(Name = "ReflectorType", Order = 7)]
        private enumReflectorType _reflectorType;

        [DataMember(Name = "Role", Order = 8)]
        private enumPointRole _role;

        [DataMember(Name = "ScanType", Order = 9)]
        private int _scanType;


        /// <summary>
        /// These fields are not data members. The data contract neither writes nor restores them,
        /// so a deserialized point keeps default zero and null values for them.
        /// </summary>
        private int _monitoringSysId;
        private int _limitClassId;
        private GmLimitClass _limitClass;
        private int _profileId;
        private GmProfile _profile;

        #endregion

        #region Enumerations

        /// <summary>
        /// Enumeartion of the possible point roles.
        /// </summary>
        public enum enumPointRole
        {
            typeUndefined = -1,
            typeMeasurementPoint = 0,
            typeControlPoint = 1,
            typeScanReferencePoint = 2,
            typeScanAreaPoint = 3
        }

        /// <summary>
        /// Enumeration to reflector types.
        /// </summary>
        public enum enumReflectorType
        {
            typeMeasureDistanceIR = 0,
            typeMeasureDistanceLO,
            typeMeasureWithATR,
            typeMeasureWithATRUsingSmallFieldOfView,
            typeMeasureReflectorless,
            typeMeasureWithSignalScanIR,
            typeMeasureWithSignalScanLO,
            typeMeasureATRWithoutDistance,
            typeMeasureTapeDistance,
            typeMeasureATRReflTape,
            typeMeasureAnglesOnly,
            typeMeasureWithATRLowVisibility,
            typeMeasureWithATRSmallFOVLowVisibility
        }

        #endregion

        #region Ctors

        /// <summary>
        /// Ctor.
        /// </summary>
        public GmPoint()
        {
            // New points belong to monitoring system 1 unless it is set otherwise. GmProfile uses
            // the same default.
            _monitoringSysId = Constants.DefaultMonitoringSysId;
            _coordinates = new List<GmCoordinate>();
        }

        /// <summary>
        /// Overloaded constructor.
        /// </summary>
        /// <param name="gmCoord">
        /// <see cref="GmCoordinate"/>
        /// </param>
        public GmPoint(GmCoordinate gmCoord)
        {
            // Four separate copies of the input are made, one per coordinate type, so changing one
            // entry never changes the others or the caller's object.
            var scanedCoordinate = new GmCoordinate(gmCoord);
            scanedCoordinate.Type = GmCoordinate.enumCoordinateType.typeScanedCoord;

            var currentCoordinate = new GmCoordinate(gmCoord);
            currentCoordinate.Type = GmCoordinate.enumCoordinateType.typeCurrentCoord;

            var referenceCoordinate = new GmCoordinate(gmCoord);
            referenceCoordinate.Type = GmCoordinate.enumCoordinateType.typeReferenceCoord;

            var nullCoordinate = new GmCoordinate(gmCoord);
            nullCoordinate.Type = GmCoordinate.enumCoordinateType.typeNullCoord;

            // The list order is scanned, current, reference, null.
            _coordinates = new List<GmCoordinate> {
                scanedCoordinate,
                currentCoordinate,
                referenceCoordinate,
                nullCoordinate
            };

            _monitoringSysId = Constants.DefaultMonitoringSysId;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="gmPoint"></param>
        public GmPoint(GmPoint gmPoint)
        {
            // No field initializer sets the coordinate list here. The list is passed to
            // ListHelper.Assign by ref, so the helper can replace it.
            Assign(gmPoint);
        }


        /// <summary>
        /// Assigns the data in this instance of the class by data in the
        /// passed instance of the same class.
        /// </summary>
        /// <param name="other"> <see cref="GmPoint"/> </param>
        /// <returns> True, if the data has been assigned, otherwise false.</returns>
        public bool Assign(GmPoint other)
        {
            if (other == null) return false;
            // Self-assignment returns early and leaves every field as it is.
            if (ReferenceEquals(other, this)) return true;

            _description = other._description;
            _creationTime = other._creationTime;
            _exAcross = other._exAcross;
            _exLength = other._exLength;
            _reflectorHeight = other._reflectorHeight;
            _reflectorConstant = other._reflectorConstant;
            _reflectorType = other._reflectorType;
            _scanType = other._scanType;
            _monitoringSysId = other._monitoringSysId;
            _role = other._role;
            // Coordinates go through ListHelper, while the limit class and profile below are
            // copied as references and so are shared with the source.
            ListHelper.Assign(ref _coordinates, other._coordinates);
            _limitClassId = other._limitClassId;
            _limitClass = other._limitClass;
            _profileId = other._profileId;
            _profile = other._profile;

            // The base part is assigned last, and its result becomes the return value.
            return base.Assign(other);
        }

        /// <summary>
        /// <see cref="Assign(GmPoint other)"/>
        /// </summary>
        /// <param name="other">
        /// An object to be assigned.
        /// </param>
        /// <remarks>
        /// Note that the name of the input parameter has been slightly changed for the ease in
        /// understanding the context.
        /// </remarks>
        /// <returns>
        /// <c>true</c>, if the data has been assigned, otherwise <c>false</c>.
        /// </returns>
        public override bool Assign(object other)
        {
            // Only the exact runtime type is accepted. A derived instance is rejected and false is
            // returned.
            if (ReferenceEquals(null, other) || other.GetType() != GetType()) return false;
            if (ReferenceEquals(this, other)) return true;
            return Assign((GmPoint)other);
        }

        /// <summary>
        /// Returns true, if the passed object is the same as this instance of the class.
        /// </summary>
        /// <param name="other"> <see cref="GmPoint"/> </param>
        /// <returns>True, if both instances are equal, false otherwise.</returns>
        public bool Equals(GmPoint other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // Coordinate lists are compared by ListHelper with Epoch as the key.
            if (!ListHelper.IsEqual(_coordinates, other._coordinates, p => p.Epoch)) return false;
            if (!base.Equals(other)) return false;
            if (!string.Equals(_description, other._description)) return false;
            // Creation times count as equal within 5 ms, so 12:00:00.000 and 12:00:00.004 match,
            // but 12:00:00.000 and 12:00:00.006 do not.
            if (!_creationTime.IsEqual(other._creationTime, TimeSpan.FromMilliseconds(5))) return false;
            // The double fields are compared with the IsEqual extension, not with exact equality.
            if (!_exAcross.IsEqual(other._exAcross)) return false; 
            if (!_exLength.IsEqual(other._exLength)) return false;
            if (!_reflectorHeight.IsEqual(other._reflectorHeight)) return false; 
            if (!_reflectorConstant.IsEqual(other._reflectorConstant)) return false; 
            if (_reflectorType != other._reflectorType) return false;
            if (_scanType != other._scanType) return false; 
            if (_monitoringSysId != other._monitoringSysId) return false; 
            if (_role != other._role) return false;
            if (_limitClassId != other._limitClassId) return false; 
            // This uses the == defined for GmLimitClass. For _profile below, the GmProfile
            // operator gives value equality.
            if (_limitClass != other._limitClass) return false; 
            if (_profileId != other._profileId) return false; 
            if (_profile != other._profile) return false; 

            return true;
        }

        /// <summary>
        /// <see cref="Equals(GmPoint other)"/>
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GmPoint)obj);
        }

        /// <summary>
        /// Overridden GetHashCode.
        /// </summary>
        /// <returns>
        /// hash code of the current created object
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Coordinates, limit class and profile references are left out of the hash, and
                // so are the creation time and the doubles, which Equals compares within a
                // tolerance.
                int hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (_description != null ? _description.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)_reflectorType;
                hashCode = (hashCode * 397) ^ _scanType;
                hashCode = (hashCode * 397) ^ _monitoringSysId;
                hashCode = (hashCode * 397) ^ (int)_role;
                hashCode = (hashCode * 397) ^ _limitClassId;
                hashCode = (hashCode * 397) ^ _profileId;
                return hashCode;
            }
        }

        /// <summary>
        /// Checks two instances of the class are equal.
        /// </summary>
        /// <param name="left">Left instance of the class</param>
        /// <param name="right">Right instance of the class</param>
        /// <returns>True, if both instances are equal, otherwise false.</returns>
        public static bool operator ==(GmPoint left, GmPoint right)
        {
            // The static object.Equals treats two nulls as equal and one null as unequal before it
            // calls the virtual Equals.
            return Equals(left, right);
        }

        /// <summary>
        /// Checks two instances of the class are not equal.
        /// </summary>
        /// <param name="left">Left instance of the class</param>
        /// <param name="right">Right instance of the class</param>
        /// <returns>True, if both instances are not equal, otherwise false.</returns>
        public static bool operator !=(GmPoint left, GmPoint right)
        {
            return !Equals(left, right);
        }


        #endregion

        #region Properties

        /// <summary>
        /// <see cref="GmPoint.IsValid"/>
        /// </summary>
        public override bool IsValid => !string.IsNullOrEmpty(_name);

        /// <summary>
        /// Verbose presentation of the instance of the class.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            return Name;
        }

        public DateTime CreationTime
        {
            // The getter converts back from database form, so the value read may differ from the
            // value assigned.
            get { return _creationTime.FromDbTime(); }
            set
            {
                // The value is converted to database form before the comparison. A change
                // notification is raised only when the stored form differs.
                var creationTime = value.ToDbTime();
                if (creationTime != _creationTime)
                {
                    _creationTime = creationTime;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Order 0 serializes this ahead of all other point members.
        /// </summary>
        [DataMember(Name = "CreationTimeUtc", Order = 0)]
        [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
        public string CreationTimeUtcString
        {
        // Written in the round-trip "o" format in UTC, independent of the local time zone.
        get { return CreationTime.ToUniversalTime().ToString("o"); }
        set
        {
            // A string without an offset is taken as UTC. Null throws ArgumentNullException, and
            // text not in "o" format throws FormatException.
            var date = DateTime.ParseExact(value, "o",
                System.Globalization.CultureInfo.InvariantCulture,
                System.Globalization.DateTimeStyles.AdjustToUniversal | 
                System.Globalization.DateTimeStyles.AssumeUniversal);
            // The value is converted to local time and passed through the CreationTime setter,
            // which applies the database conversion and the notification.
            CreationTime = date.ToLocalTime();
        } }

        /// <summary>
        /// List of <see cref="GmCoordinate"/>
        /// </summary>
        public List<GmCoordinate> Coordinates
        {
            get { return _coordinates; }
            set
            {
                // Only reference replacement is detected. Adding to or removing from the current
                // list raises no notification.
                if (ReferenceEquals(value, _coordinates)) return;

                _coordinates = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Description of the point.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                if (value == _description) return;

                _description = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets and Sets the property ExAcross.
        /// </summary>
        public double ExAcross
        {
            get { return _exAcross; }
            set
            {
                // double.Equals compares exactly, and NaN matches NaN, so setting NaN twice
                // notifies once.
                if (value.Equals(_exAcross)) return;

                _exAcross = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets and Sets the property ExLength.
        /// </summary>
        public double ExLength
        {
            get { return _exLength; }
            set
            {
                if (value.Equals(_exLength)) return;

                _exLength = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Height of the reflector.
        /// </summary>
        public double ReflectorHeight
        {
            get { return _reflectorHeight; }
            set
            {
                // object.Equals boxes both values and compares them exactly, as double.Equals
                // does.
                if (Equals(value, _reflectorHeight)) return;

                _reflectorHeight = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Constant of the reflector.
        /// </summary>
        public double ReflectorConstant
        {
            get { return _reflectorConstant; }
            set
            {
                if (Equals(value, _reflectorConstant)) return;

                _reflectorConstant = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Type of the reflector.
        /// </summary>
        public enumReflectorType ReflectorType
        {
            get { return _reflectorType; }
            set
            {
                if (value == _reflectorType) return;

                _reflectorType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Description of the point role.
        /// </summary>
        public enumPointRole Role
        {
            get { return _role; }
            set
            {
                if (value == _role) return;

                _role = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True, if the point is measured with ATR.
        /// </summary>
        public bool IsAtrPoint => ReflectorType == enumReflectorType.typeMeasureWithATR ||
                                  ReflectorType == enumReflectorType.typeMeasureWithATRUsingSmallFieldOfView;

        public bool IsControlPoint => Role == enumPointRole.typeControlPoint;


        public void SetControlPoint(bool controlPoint)
        {
            // Passing false always sets the measurement role, so a scan reference or scan area
            // role is replaced too, not restored.
            Role = controlPoint ? enumPointRole.typeControlPoint : enumPointRole.typeMeasurementPoint;
        }

        public int ScanType
        {
            get { return _scanType; }
            set
            {
                if (value == _scanType) return;

                _scanType = value;
                OnPropertyChanged();
            }
        }


        public int MonitoringSysId
        {
            get { return _monitoringSysId; }
            set
            {
                if (value == _monitoringSysId) return;

                _monitoringSysId = value;
                OnPropertyChanged();
            }
        }

        public int LimitClassId
        {
            get { return _limitClassId; }
            set
            {
                if (value == _limitClassId) return;

                _limitClassId = value;
                OnPropertyChanged();
            }
        }

        public GmLimitClass LimitClass
        {
            get { return _limitClass; }
            set
            {
                if (value == _limitClass) return;

                _limitClass = value;
                OnPropertyChanged();
            }
        }

        public int ProfileId
        {
            get { return _profileId; }
            set
            {
                if (value == _profileId) return;

                _profileId = value;
                OnPropertyChanged();
            }
        }

        public GmProfile Profile
        {
            get { return _profile; }
            set
            {
                if (value == _profile) return;

                _profile = value;
                OnPropertyChanged();
            }
        }

        #endregion

    }
}
