using System;
using System.Collections.Generic;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Class to model a profile.
    /// </summary>
    [Serializable]
    public class GmProfile: GmBaseNamedIdEx, IAssignable<GmProfile>, IEquatable<GmProfile>
    {
        #region Enumerations

        public enum EnumProfileType
        {
            /// <summary>
            /// Undefined is -1. 2D is 0 and 3D is 1.
            /// </summary>
            typeProfileUndefined = -1,
            typeProfile2D,
            typeProfile3D
        }

        #endregion

        #region Private Data Members

        private double _azimuth;
        /// <summary>
        /// There is no initializer, so a new profile has a null description, while a point starts
        /// with an empty one.
        /// </summary>
        private string _description;
        private EnumProfileType _type;
        private int _monitoringSysId;

        private List<GmPoint> _points;

        #endregion

        #region Ctors

        public GmProfile()
        {
            // This goes through the property, so a change notification is raised during
            // construction.
            MonitoringSysId = Constants.DefaultMonitoringSysId;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="gmProfile"><see cref="GmProfile"/>The objec to be copied.</param>
        public GmProfile(GmProfile gmProfile)
        {
            // MonitoringSysId is not defaulted to 1 here. It comes only from the source profile.
            Assign(gmProfile);
        }

        #endregion

        #region Public Functions

        #region IAssignable Functions

        /// <summary>
        /// Assigns the data in this instance of the class by data in the
        /// passed instance of the same class.
        /// </summary>
        /// <param name="other"> <see cref="GmProfile"/> </param>
        /// <returns>True, if the data has been assigned, otherwise false.</returns>
        public bool Assign(GmProfile other)
        {
            if (other == null) return false;
            if (ReferenceEquals(other, this)) return true;

            _azimuth = other._azimuth;
            _description = other._description;
            _type = other._type;
            _monitoringSysId = other._monitoringSysId;
            // Points go through ListHelper, and the point objects hold their own profile
            // reference.
            ListHelper.Assign(ref _points, other._points);

            return base.Assign(other);
        }

        /// <summary>
        /// <see cref="Assign(GmProfile other)"/>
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
            if (ReferenceEquals(null, other) || other.GetType() != GetType()) return false;
            if (ReferenceEquals(this, other)) return true;
            return Assign((GmProfile)other);
        }

        /// <summary>
        /// Returns true, if the passed object is the same as this instance of the class.
        /// </summary>
        /// <param name="other"> <see cref="GmProfile"/> </param>
        /// <returns>True, if both instances are equal, false otherwise.</returns>
        public bool Equals(GmProfile other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // Azimuth is compared exactly, while its setter ignores differences that IsDifferent
            // does not report. Points are compared by ListHelper with no key.
            return _azimuth.Equals(other._azimuth) && string.Equals(_description, other._description)
                && _type == other._type && _monitoringSysId == other._monitoringSysId
                && ListHelper.IsEqual(_points, other._points);
        }

        /// <summary>
        /// <see cref="Equals(GmProfile other)"/>
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // An exact runtime type match is required before the typed comparison.
            return obj.GetType() == GetType() && Equals((GmProfile)obj);
        }

        /// <summary>
        /// <see cref="Object.GetHashCode"/>
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // Points and the base fields, which Equals does not compare, are left out of the
                // hash.
                var hashCode = 0;
                hashCode = (hashCode * 397) ^ _azimuth.GetHashCode();
                hashCode = (hashCode * 397) ^ (_description != null ? _description.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)_type;
                hashCode = (hashCode * 397) ^ _monitoringSysId;
                return hashCode;
            }
        }

        /// <summary>
        /// Checks two instances of the class are equal.
        /// </summary>
        /// <param name="left">Left instance of the class</param>
        /// <param name="right">Right instance of the class</param>
        /// <returns>True, if both instances are equal, otherwise false.</returns>
        public static bool operator ==(GmProfile left, GmProfile right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Checks two instances of the class are not equal.
        /// </summary>
        /// <param name="left">Left instance of the class</param>
        /// <param name="right">Right instance of the class</param>
        /// <returns>True, if both instances are not equal, otherwise false.</returns>
        public static bool operator !=(GmProfile left, GmProfile right)
        {
            return !Equals(left, right);
        }


        #endregion

        #region IVerifiable Functions

        /// <summary>
        /// <see cref="GmProfile.IsValid"/>
        /// </summary>
        public override bool IsValid => !string.IsNullOrEmpty(_name);

        #endregion
        #endregion
        #region Public Properties

        public double Azimuth
        {
            get { return _azimuth; }
            set
            {
                // Differences the IsDifferent extension does not report leave the value unchanged,
                // with no notification.
                if (!value.IsDifferent(_azimuth)) return;

                _azimuth = value;
                OnPropertyChanged();
            }
        }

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

        public EnumProfileType Type
        {
            get { return _type; }
            set
            {
                if (value == _type) return;

                _type = value;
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

        public List<GmPoint> Points
        {
            get { return _points; }
            set
            {
                // This is reference comparison, so changes to the contents of the current list
                // raise no notification.
                if (value == _points) return;

                _points = value;
                OnPropertyChanged();
            }
        }


        #endregion
    }
}
