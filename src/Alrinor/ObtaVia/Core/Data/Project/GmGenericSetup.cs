using System;
using System.Xml.Serialization;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Data class representing a setup of a generic sensor
    /// </summary>
    [Serializable]
    public class GmGenericSetup : GmBaseNamedIdEx, IAssignable<GmGenericSetup>, IEquatable<GmGenericSetup>
    {
        #region private member variables

        private int _genericSensorId;
        private string _description;
        private DateTime _creationTime;
        private GmPoint _point;

        #endregion

        #region constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public GmGenericSetup()
        { }


        /// <summary>
        /// Copy constructor 
        /// </summary>
        /// <param name="gmGenericSetup">Instance that data should be copied from</param>
        public GmGenericSetup(GmGenericSetup gmGenericSetup)
        {
            Assign(gmGenericSetup);
        }
        #endregion

        #region methods
        /// <summary>
        /// Copy data from other instance to this instance.
        /// </summary>
        /// <param name="other">Instance to copy data from</param>
        public bool Assign(GmGenericSetup other)
        {
            if (other == null)
                return false;

            _genericSensorId = other._genericSensorId;
            _description = other._description;
            _creationTime = other._creationTime;
            // The point object is shared with the source, not duplicated.
            _point = other._point;
            // The base part is copied last, and its result becomes the result of the whole copy.
            return base.Assign(other);
        }

        #endregion methods

        #region overrides: IAssignable, IEquatable , IValid, Object

        /// <summary> Assign property values of another class instance. </summary>
        /// <param name="other">instance for property reference. </param>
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

            return Assign((GmGenericSetup)other);
        }

        /// <summary>
        /// Compares values of this instance and other object for equality
        /// </summary>
        /// <param name="other">Object to campare to</param>
        /// <returns>Result of value comparison</returns>
        public bool Equals(GmGenericSetup other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The point is compared by value through its own Equals.
            return base.Equals(other)
                && _genericSensorId == other._genericSensorId
                && string.Equals(_description, other._description)
                && _creationTime.Equals(other._creationTime)
                && Equals(_point, other._point);
        }

        /// <summary>
        /// Compares values of this instance and other object for equality
        /// </summary>
        /// <param name="obj">Object to campare to</param>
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
            return Equals((GmGenericSetup)obj);
        }

        /// <summary>Serves as a hash function for a particular type.</summary>
        /// <returns>A hash code for the current. <see cref="T:System.Object"/>.GetHashCode.</returns>
        public override int GetHashCode()
        {
            // Only the base part is hashed. This stays consistent with Equals because equal setups
            // also have equal base parts.
            return base.GetHashCode();
        }

        /// <summary> test if all mandatory props of object instance have valid content</summary>
        /// <returns>flag if whole instance is valid for a save to project database </returns>
        public override bool IsValid
        {
            get
            {
                // Only a non-empty name is required for saving.
                return !string.IsNullOrEmpty(Name);
            }
        }

        #endregion overrides: IAssignable, IEquatable , IValid, Object

        #region properties

        /// <summary>
        /// foreign key to generic sensor table
        /// </summary>
        public int GenericSensorId
        {
            get
            {
                return _genericSensorId;
            }
            set
            {
                if (value != _genericSensorId)
                {
                    _genericSensorId = value;
                    OnPropertyChanged("GenericSensorId");
                }
            }
        }

        /// <summary>
        /// Textual description
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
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
        /// Creation time
        /// </summary>
        public DateTime CreationTime
        {
            get
            {
                return _creationTime.FromDbTime();
            }
            set
            {
                // The value is converted to database form before comparing, so change detection
                // works on stored values.
                DateTime creationTime = value.ToDbTime();

                if (creationTime != _creationTime)
                {
                    _creationTime = creationTime;
                    OnPropertyChanged("CreationTime");
                }
            }
        }

        /// <summary>
        /// Generic sensor related point
        /// </summary>
        public GmPoint Point
        {
            get
            {
                return _point;
            }

            set
            {
                // For GmPoint this comparison uses that type's == operator if it defines one,
                // otherwise reference inequality.
                if (value != _point)
                {
                    _point = value;
                    OnPropertyChanged("Point");
                }
            }
        }

        #endregion properties
    }
}
