/*
 * Represents a NullValue record for a point and an observation type. It holds each link twice:
 * once as an integer id and once as an object reference, and the setters update these separately,
 * so changing one leaves the other as it was. Every setter writes its field and calls
 * OnPropertyChanged only when the value actually changes; the epoch is compared after ToDbTime
 * conversion and the double through IsDifferent. Assign copies the fields declared here and then
 * calls the base copy. Equals and GetHashCode use only the fields declared here, so two records
 * whose base data differ can still compare equal.
 */
using System;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    [Serializable]
    public class GmNullMeasurement : GmBaseNamedIdEx, IAssignable<GmNullMeasurement>, IEquatable<GmNullMeasurement>
    {
        #region Data members

        private int              _pointId;
        private int              _observationTypeId;
        private double           _nullValue;
        private DateTime         _epoch;
        private string           _description;
        /// <summary>
        /// These object links are kept apart from _pointId and _observationTypeId, and nothing in
        /// this class checks that a link matches its id.
        /// </summary>
        private GmPoint          _point;
        private GmObservationType _observationType;

        #endregion

        #region Constructor

        public GmNullMeasurement()
        {
        }

        /// <summary>
        /// A null source leaves every field at its default, because Assign returns false without
        /// copying and its result is ignored here.
        /// </summary>
        public GmNullMeasurement(GmNullMeasurement gmNullMeasurement)
        {
            Assign(gmNullMeasurement);
        }

        #endregion

        #region Assignable<GmNullMeasurement> implementation

        /// <summary>
        /// Returns false only for null. Self-assignment returns true without touching any field.
        /// Otherwise the result is whatever the base copy returns, after the fields declared here
        /// have been copied.
        /// </summary>
        public bool Assign(GmNullMeasurement other)
        {
            if (other == null) { return false; }
            if (ReferenceEquals(other, this)) { return true; }

            _pointId = other._pointId;
            _observationTypeId = other._observationTypeId;
            _nullValue = other._nullValue;
            _epoch = other._epoch;
            _description = other._description;
	        // _observationType is copied as a reference, so the source and the copy share one
	        // GmObservationType instance.
	        _point = other._point;
            _observationType = other._observationType;

            return base.Assign(other);
        }

        public override bool Assign(object other)
        {
            // The runtime type must match exactly, so an instance of a derived type is rejected
            // with false rather than partly copied.
            if (ReferenceEquals(null, other) || other.GetType() != GetType()) { return false; }
            return ReferenceEquals(this, other) || Assign((GmNullMeasurement)other);
        }

        /// <summary>
        /// The base fields are not compared here, and GetHashCode leaves them out too.
        /// </summary>
        public bool Equals(GmNullMeasurement other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // The two links are compared with their == operators, so they take part in equality
            // even though the hash leaves them out.
            return _pointId == other._pointId &&
                   _observationTypeId == other._observationTypeId &&
                   _nullValue.IsEqual(other._nullValue) &&
                   _epoch == other._epoch &&
                   _description == other._description &&
                   _point == other._point &&
                   _observationType == other._observationType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == GetType() && Equals((GmNullMeasurement) obj);
        }

        /// <summary>
        /// Point and ObservationType are left out of the hash; records that differ only in those
        /// links still share a bucket. The base fields and the null value, which Equals compares
        /// within a tolerance, are left out as well.
        /// </summary>
        public override int GetHashCode()
        {
            // Every hashed field is compared exactly in Equals, so equal records always hash
            // alike. For example, pointId 3 and then observationTypeId 5 give 3*397 xor 5 = 1186
            // after two steps.
            var hashCode = 0;
            hashCode = (hashCode*397) ^ _pointId.GetHashCode();
            hashCode = (hashCode*397) ^ _observationTypeId.GetHashCode();
            hashCode = (hashCode*397) ^ _epoch.GetHashCode();
            hashCode = (hashCode*397) ^ (_description != null ? _description.GetHashCode() : 0);
            return hashCode;
        }

        public static bool operator ==(GmNullMeasurement left, GmNullMeasurement right)
        {
            // object.Equals settles the null cases first (both null is true, one null is false)
            // and then calls the virtual Equals(object), so == and != agree with Equals.
            return Equals(left, right);
        }

        public static bool operator !=(GmNullMeasurement left, GmNullMeasurement right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Link/Foreign Key properies

        public int PointId
        {
            get { return _pointId; }
            set
            {
                if (value != _pointId) 
                {
                    _pointId = value;
                    OnPropertyChanged("PointId");
                }
            }
        }

        public int ObservationTypeId
        {
            get { return _observationTypeId; }
            set
            {
                if (value != _observationTypeId)
                {
                    _observationTypeId = value;
                    OnPropertyChanged("ObservationTypeId");
                }
            }
        }

        #endregion

        #region Properties

        public double NullValue
        {
            get { return _nullValue; }
            set
            {
                // IsDifferent decides whether this is a change, so a value it treats as equal to
                // the current one is dropped and nothing is stored.
                if (value.IsDifferent(_nullValue))
                {
                    _nullValue = value;
                    OnPropertyChanged("NullValue");
                }
            }
        }

        public DateTime Epoch
        {
            // The field keeps the ToDbTime form and the getter converts back with FromDbTime.
            // Because the setter compares in stored form, setting a time that converts to the
            // stored value raises no notification.
            get { return _epoch.FromDbTime(); }
            set {
                var newValue = value.ToDbTime();
                if (newValue != _epoch)
                {
	                _epoch = newValue;
	                OnPropertyChanged("Epoch");
				}
            }
        }
        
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

        public GmPoint Point
        {
            get { return _point; }
            set
            {
                // A change is decided by ==, so assigning an object that == reports equal keeps
                // the old instance and raises nothing.
                if (value != _point)
                {
                    _point = value;
                    OnPropertyChanged("Point");
                }
            }
        }

        public GmObservationType ObservationType
        {
            get { return _observationType; }
            set
            {
                if (value != _observationType)
                {
                    _observationType = value;
                    OnPropertyChanged("ObservationType");
                }
            }
        }

        #endregion

        #region Methods

        public override bool IsValid
        {
            get
            {
                // Validity depends only on the inherited _name being non-empty; the ids, the value
                // and the links are not checked.
                return !string.IsNullOrEmpty(_name);
            }
        }

        #endregion
    }
}
