using System;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Class to model a point group item, the content of the point group.
    /// </summary>
    [Serializable]
    public class GmPointGroupItem : GmBaseIdEx, IAssignable<GmPointGroupItem>, IEquatable<GmPointGroupItem>
    {
        #region Enumerations

        public enum enumPointGroupItemType
        {
            /// <summary>
            /// Undefined is -1. The defined item types run 0, 1 and 2 after it.
            /// </summary>
            typeItemUndefined = -1,
            typeItemMeasurementPoint,
            typeItemScanReferencePoint,
            typeItemScanAreaPoint
        }

        #endregion

        #region Private Data Members

        /// <summary>
        /// These fields carry no data contract attributes. Only the [Serializable] field
        /// serialization includes them.
        /// </summary>
        private enumPointGroupItemType _type;
        private int _sequenceNumber;
        private int _pointId;
        private GmPoint _point;
        private int _profileId;
        private GmProfile _profile;

        #endregion

        #region Ctors

        /// <summary>
        /// Ctor.
        /// </summary>
        public GmPointGroupItem() { }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other"><see cref="GmPointGroupItem"/></param>
        public GmPointGroupItem(GmPointGroupItem other)
        {
            Assign(other);
        }

        #endregion

        #region Public Functions

        #region IAssignable Functions

        /// <summary>
        /// Assigns the data in this instance of the class by data in the
        /// passed instance of the same class.
        /// </summary>
        /// <param name="other">An object of class <see cref="GmPointGroupItem"/> to be assigned.</param>
        /// <remarks> This function is required to be implemented in order to comply with
        /// <see cref="IAssignable{T}"/>.</remarks>
        /// <returns>True, if the data has been assigned, otherwise false.</returns>
        public bool Assign(GmPointGroupItem other)
        {
            // There is no self-check, so assigning an item to itself copies each field onto itself
            // and then runs the base assignment.
            if (other == null) return false;

            _type = other._type;
            _sequenceNumber = other._sequenceNumber;
            _pointId = other._pointId;
            _point = other._point;
            _profileId = other._profileId;
            _profile = other._profile;

            return base.Assign(other);
        }

        /// <summary>
        /// <see cref="Assign(GmPointGroupItem other)"/>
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
            // A derived instance is rejected here, even though the typed overload would accept it.
            if (ReferenceEquals(null, other) || other.GetType() != GetType()) return false;
            if (ReferenceEquals(this, other)) return true;
            return Assign((GmPointGroupItem)other);
        }

        /// <summary>
        /// Returns true, if the passed object is the same as this instance of the class.
        /// </summary>
        /// <param name="other"> <see cref="GmPointGroupItem"/> </param>
        /// <returns>True, if both instances are equal, false otherwise.</returns>
        /// <remarks> This function is required to be impelmented updating
        ///  <see cref="IEquatable{T}"/>.</remarks>
        public bool Equals(GmPointGroupItem other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // The point uses GmPoint value equality, including its tolerances, and the profile
            // uses GmProfile value equality, not reference identity.
            return base.Equals(other) && _type == other._type && 
            _sequenceNumber == other._sequenceNumber
            && _pointId == other._pointId && 
            Equals(_point, other._point) 
            && _profileId == other._profileId && 
            _profile == other._profile;
        }

        /// <summary>
        /// <see cref="Equals(GmPointGroupItem other)"/>
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GmPointGroupItem)obj);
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
                // The point and profile objects are left out of the hash. Only their ids take
                // part.
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)_type;
                hashCode = (hashCode * 397) ^ _sequenceNumber;
                hashCode = (hashCode * 397) ^ _pointId;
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
        public static bool operator ==(GmPointGroupItem left, GmPointGroupItem right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Checks two instances of the class are not equal.
        /// </summary>
        /// <param name="left">Left instance of the class</param>
        /// <param name="right">Right instance of the class</param>
        /// <returns>True, if both instances are not equal, otherwise false.</returns>
        public static bool operator !=(GmPointGroupItem left, GmPointGroupItem right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region IVerifiable Functions

        /// <summary>
        /// <see cref="GmPointGroupItem.IsValid"/>
        /// </summary>
        public override bool IsValid => PointId != 0 || ProfileId != 0 ;

        #endregion
        #endregion

        #region Public Properties

        /// <summary>
        /// Type of the item.
        /// </summary>
        public enumPointGroupItemType Type
        {
            get { return _type; }
            set
            {
                if (value == _type) return;
                _type = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// GmPointGroup uses this value as the key when it compares item lists.
        /// </summary>
        public int SequenceNumber
        {
            get { return _sequenceNumber; }
            set
            {
                if (value == _sequenceNumber) return;
                _sequenceNumber = value;
                OnPropertyChanged();
            }
        }

        public int PointId
        {
            get { return _pointId; }
            set
            {
                if (value == _pointId) return;

                _pointId = value;
                OnPropertyChanged();
            }
        }

        public GmPoint Point
        {
            get { return _point; }
            set
            {
                if (value == _point) return;

                _point = value;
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
