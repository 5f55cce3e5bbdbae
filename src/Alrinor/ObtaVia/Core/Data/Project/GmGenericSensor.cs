using System.Linq;
using System;
using System.Collections.Generic;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Data class representing a generic sensor
    /// </summary>
    [Serializable]
    public class GmGenericSensor : GmSensor, IAssignable<GmGenericSensor>, IEquatable<GmGenericSensor>
    {
        #region private member variables
        private string _formula;
        private List<GmGenericSetup> _setups;
        #endregion

        #region constructors 
        /// <summary>
        /// Default constructor
        /// </summary>
        public GmGenericSensor()
        { }

        /// <summary>
        /// Copy constructor 
        /// </summary>
        /// <param name="other">Instance that data should be copied from</param>
        public GmGenericSensor(GmGenericSensor other)
        {
            Assign(other);
        }
        #endregion

        #region methods
        /// <summary>
        /// Copy data from other instance to this instance.
        /// </summary>
        /// <param name="other">Instance to copy data from</param>
        public bool Assign(GmGenericSensor other)
        {
            // A null source is reported as failure and nothing is copied.
            if (other == null)
            {
                return false;
            }

            // same object
            if (ReferenceEquals(other, this))
            {
                return true;
            }

            _formula = other._formula;
            // The setups list is handed to ListHelper.Assign by reference so the helper can
            // replace the field. Its result decides success together with the base copy.
            bool resSetup = ListHelper.Assign(ref _setups, other.Setups);

            // The base copy runs only when the setup copy succeeds, because && stops at the first
            // false.
            return resSetup && base.Assign(other);
        }

        #endregion methods 

        #region overrides: IAssignable, IEquatable , IValid, Object

        /// <summary> Assign property values of other object. </summary>
        /// <param name="other">Object instance. </param>
        /// <returns>return true if success</returns>
        public override bool Assign(Object other)
        {
            // perform the different types check
            if (ReferenceEquals(null, other) || other.GetType() != GetType())
            {
                return false;
            }

            // check if same object
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Assign((GmGenericSensor) other);
        }

        /// <summary>
        /// Compares values of this and other instance
        /// </summary>
        /// <param name="other">Instance to compare with</param>
        /// <returns>Result of value comparison</returns>
        public bool Equals(GmGenericSensor other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Setups are compared through ListHelper.IsEqual with a CreationTime selector, so the
            // order in which they were created matters to the comparison.
            return base.Equals(other)
                && ListHelper.IsEqual(_setups, other.Setups, p => p.CreationTime) 
                && String.Equals(_formula, other._formula);
        }

        /// <summary>
        /// Compares values of this and other instance (if concrete types are identical)
        /// </summary>
        /// <param name="obj">Object instance to compare with</param>
        /// <returns>Result of value comparison</returns>
        public override bool Equals(Object obj)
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

            return Equals((GmGenericSensor) obj);
        }

        /// <summary>Serves as a hash function for a particular type.</summary>
        /// <returns>A hash code for the current. See also <see cref="T:System.Object"/>.GetHashCode.</returns>
        public override int GetHashCode()
        {
            // Setups do not enter the hash, so equal sensors still hash the same.
            return (base.GetHashCode() * 397) ^ (_formula != null ? _formula.GetHashCode() : 0);
        }

        /// <summary>Equal operator replacement to Equals.</summary>
        /// <param name="left">Object instance to compare.</param>
        /// <param name="right">Object instance to compare.</param>
        /// <returns>Result of equality</returns>
        public static bool operator ==(GmGenericSensor left, GmGenericSensor right)
        {
            return Equals(left, right);
        }

        /// <summary>Not Equal operator replacement to Equals.</summary>
        /// <param name="left">Object instance to compare.</param>
        /// <param name="right">Object instance to compare.</param>
        /// <returns>Result of equality</returns>
        public static bool operator !=(GmGenericSensor left, GmGenericSensor right)
        {
            return !Equals(left, right);
        }    

        /// <summary> test if all mandatory props of object instance have valid content</summary>
        /// <returns>flag if whole instance is valid for a save to project database </returns>
        public override bool IsValid
        {
            get
            {
                // A generic sensor also needs at least one setup to be saved.
                return base.IsValid && (_setups != null && _setups.Count > 0);
            }
        }

        #endregion overrides: IAssignable, IEquatable , IValid, Object

        #region public methods

        /// <summary>
        /// Get the coordinates of a generic point name setup 
        /// </summary>
        /// <param name="eType">Coordinate type</param>
        /// <returns>Coordinate of concrete type</returns>
        public GmCoordinate GetCoordinate(GmCoordinate.enumCoordinateType eType)
        {
            // Only the first setup is used. Any missing link on the way to its coordinates gives
            // null instead of an exception.
            if (_setups == null || _setups.Count == 0 || _setups[0].Point == null || _setups[0].Point.Coordinates == null || _setups[0].Point.Coordinates.Count == 0)
            {
                return null;
            }

            // If no coordinate has the requested type, Find returns null.
            return _setups[0].Point.Coordinates.Find(p => p.Type == eType);
        }

        /// <summary>
        /// Get Point of generic sensor setup
        /// </summary>
        /// <returns>GmPoint</returns>
        public GmPoint GetPoint()
        {
            if (_setups == null || _setups.Count == 0 || _setups[0].Point == null)
            {
                return null;
            }

            return _setups[0].Point;
        }
        #endregion public methods

        #region properties 
        /// <summary>
        /// Formula of the generic sensor
        /// </summary>
        public string Formula
        {
            get
            {
                return _formula;
            }

            set
            {
                if (value != _formula)
                {
                    _formula = value;
                    OnPropertyChanged("Formula");
                }
            }
        }

        /// <summary>
        /// List of setups
        /// </summary>
        public List<GmGenericSetup> Setups
        {
            get
            {
                return _setups;
            }

            set
            {
                // Only a different list reference raises the event, so changes made inside the
                // same list do not notify.
                if (!ReferenceEquals(value, _setups))
                {
                    _setups = value;
                    OnPropertyChanged("Setups");
                }
            }
        }
        #endregion properties
    }
}
