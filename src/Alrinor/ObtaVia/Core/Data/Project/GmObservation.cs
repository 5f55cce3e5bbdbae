/*
 * Holds one observed float value for a point at an epoch. The value is keyed by point, observation
 * type, generic setup and cycle history ids, and carries a state plus object links to the point,
 * the observation type and the setup. Setters store and announce a value only when it changes. The
 * setup link is compared by reference, both in its setter and in Equals, while the other two links
 * use ==. As an IGmMeasurement it hands out its value through GetMeasValue and
 * GetAllMeasurementValues, which read the type from the linked GmObservationType, so that link
 * must be set before either call. Equals allows small differences in epoch and value, and
 * GetHashCode hashes only fields that Equals compares exactly.
 */
using System;
using System.Reflection;
using Alrinor.Common;
using log4net;

namespace Alrinor.ObtaVia.Core.Data.Project
{
	/// <summary>
	/// Summary description for GmObservation. Ported from C#-GmObservation.
	/// </summary>
	[Serializable]
	public class GmObservation : GmBaseIdEx, IAssignable<GmObservation>, IEquatable<GmObservation>, IGmMeasurement
	{
		#region -	public definitions

        /// <summary>
        /// The values are not contiguous: 5 to 9 are unused and typeStateOutOfRange is 10, so the
        /// states must not be treated as a dense range. A new object starts at typeStateUndef (0).
        /// </summary>
        public enum EnumMeasurementState
        {
            typeStateUndef = 0,
            typeStateValid = 1,
            typeStateInvalid = 2,
            typeStateBlunder = 3,
            typeStateLimitExceeded = 4,
			typeStateOutOfRange = 10
        }
		#endregion

        #region -  Data members

        private int	    _pointId;					// fk to GmPoint
        private int     _observationTypeId;		    // fk to GmObservationType
        private int     _genericSetupId;			// fk to GmGenericSetup
        private int     _cycleHistoryId;		    // fk to GmCycleHistory

        private DateTime _epoch;					// Time of Measurement
        private double  _floatValue;				// Float value of Measurement

		private EnumMeasurementState _state;		// Valid / Invalid / Blunder

        /// <summary>
        /// These links are set separately from the id fields, and setting one leaves the other
        /// unchanged.
        /// </summary>
        private GmPoint         _point;
        private GmObservationType   _observationType;
        private GmGenericSetup      _genericSetup;

        #endregion

        #region -	Constructor

        public GmObservation()
        {
            // uninitialized base object
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="gmObservation"> Object to be copied</param>
        public GmObservation(GmObservation gmObservation)
        {
            // A null source leaves all fields at their defaults, since Assign returns false and
            // the result is dropped.
            Assign(gmObservation);
        }
        #endregion

        #region -	IAssignable Implementation

        /// <summary>
        /// Deep copy from other object
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Assign(GmObservation other)
        {
            // Returns false only for null and true for self-assignment without copying. Otherwise
            // it copies the ids, the epoch in stored form, the value, the state and the three
            // links by plain assignment, then returns the base copy's result.
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(other, this))
            {
                return true;
            }

            _pointId =              other._pointId;				 
            _observationTypeId =    other._observationTypeId;		 
            _genericSetupId =       other._genericSetupId;			 
            _cycleHistoryId =       other._cycleHistoryId;		 
	
            _epoch =                other._epoch;					 
            _floatValue =           other._floatValue;				 
                        
            _state =                other._state;				 

            _point =                other._point;
            // The type link is copied as a reference, so the source and the copy share one
            // GmObservationType instance rather than separate copies.
            _observationType = other._observationType;
            _genericSetup = other._genericSetup;

            return base.Assign(other);
        }

        /// <summary>
        /// Copy from an object reference
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool Assign(object other)
        {
            // The runtime type must match exactly; a derived-type instance gives false and nothing
            // is copied.
            if (ReferenceEquals(null, other) || other.GetType() != GetType())
            {
                return false;
            }

            return ReferenceEquals(this, other) || Assign((GmObservation)other);
        }

        /// <summary>
        /// Epochs within 5 ms of each other count as equal, so GetHashCode leaves the epoch out.
        /// </summary>
        public bool Equals(GmObservation other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // The setup must be the very same instance, while the point and type links use ==. For
            // GmObservationType, == compares field values, so two separately built but identical
            // type records still match.
            return _pointId == other._pointId &&
                   _observationTypeId == other._observationTypeId &&
                   _genericSetupId == other._genericSetupId &&
                   _cycleHistoryId == other._cycleHistoryId &&
                   _epoch.IsEqual(other._epoch, TimeSpan.FromMilliseconds(5)) &&
                   _floatValue.IsEqual(other._floatValue) &&
                   _state == other._state &&
                   _point == other._point &&
                   _observationType == other._observationType &&
                   ReferenceEquals(_genericSetup, other._genericSetup);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so an instance of a derived type never equals
            // this one even when every field agrees.
            return obj.GetType() == GetType() && Equals((GmObservation) obj);
        }

        /// <summary>
        /// The base fields, which Equals does not compare, and the epoch and value, which it
        /// compares within a tolerance, are left out.
        /// </summary>
        public override int GetHashCode()
        {
            // Only fields that Equals compares exactly are mixed in (ids and state, not links,
            // epoch or value), so two equal observations always get the same hash. For example,
            // pointId 2 and then observationTypeId 1 give 2*397 xor 1 = 795.
            var hashCode = 0;
            hashCode = (hashCode*397) ^ _pointId.GetHashCode();
            hashCode = (hashCode*397) ^ _observationTypeId.GetHashCode();
            hashCode = (hashCode*397) ^ _genericSetupId.GetHashCode();
            hashCode = (hashCode*397) ^ _cycleHistoryId.GetHashCode();
            hashCode = (hashCode*397) ^ _state.GetHashCode();
            return hashCode;
        }

        public static bool operator ==(GmObservation left, GmObservation right)
        {
            // object.Equals handles both-null and one-null first and then calls the virtual
            // Equals(object), so == follows the tolerant comparison above.
            return Equals(left, right);
        }

        public static bool operator !=(GmObservation left, GmObservation right)
        {
            return !Equals(left, right);
        }

        #endregion

		#region -	Link/Foreign Key properties

         /// <summary>
         /// Changing this id does not touch the Point link, and setting Point does not change the
         /// id.
         /// </summary>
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

		public int GenericSetupId
		{
			get { return _genericSetupId; }
			set
			{
				if (value != _genericSetupId) 
				{
					_genericSetupId = value;
					OnPropertyChanged("GenericSetupId");
				}
			}
		}

		public int CycleHistoryId
		{
			get { return _cycleHistoryId; }
			set
			{
				if (value != _cycleHistoryId) 
				{
					_cycleHistoryId = value;
					OnPropertyChanged("CycleHistoryId");
				}
			}
		}
		#endregion

		#region -	Properties

        /// <summary>
        /// The epoch is stored in ToDbTime form and compared in that form, so a new time that
        /// converts to the stored value raises no notification. The getter converts back with
        /// FromDbTime.
        /// </summary>
        public DateTime Epoch
		{
			get { return _epoch.FromDbTime(); }
			set 
			{
				DateTime newValue = value.ToDbTime();
				if (newValue != _epoch)
				{
					_epoch = newValue;
					OnPropertyChanged("Epoch");
				}
			}
		}

		public double FloatValue
		{
			get { return _floatValue; }
			set
			{
				// Whether this counts as a change is decided by IsDifferent, so a value it treats
				// as equal is neither stored nor announced.
				if (value.IsDifferent(_floatValue))
				{
					_floatValue = value;
					OnPropertyChanged("FloatValue");
				}
			}
		}

		public EnumMeasurementState State
		{
			get { return _state; }
			set
			{
				if (value != _state)
				{
					_state = value;
					OnPropertyChanged("State");
				}
			}
		}

        public GmPoint Point 
		{
            get { return _point; }
            set
            {
                if (value != _point)
                {
                    _point = value;
                    OnPropertyChanged("Point");
                }
            }
        }

		/// <summary>
		/// Because == on GmObservationType compares field values, assigning a different but equal
		/// instance keeps the old instance and raises no notification.
		/// </summary>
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

        public GmGenericSetup GenericSetup 
		{
            get { return _genericSetup; }
            set
            {
                // The setup is compared by reference, so any different instance is stored and
                // announced even if its contents match.
                if (!ReferenceEquals(value, _genericSetup))
                {
                    _genericSetup = value;
                    OnPropertyChanged("GenericSetup");
                }
            }
        }
        #endregion
		
		#region -	Methods

        public override bool IsValid
        {
			// Only the point and type ids must be positive; the setup and cycle ids, epoch, value
			// and links are not checked.
			get { return (_pointId > 0 && _observationTypeId > 0);}
		}

        /// <summary>
        /// Checks if the previously stored object type (from DB) matches the desired object type an observation.
        /// </summary>
        /// <param name="eType">Object type to check for</param>
        /// <returns>true/false</returns>
        public bool IsValidObservationType(GmObservationType.enumObservationType eType)
        {
            // The type comes from the linked ObservationType object, not from _observationTypeId,
            // so the link must be non-null or a NullReferenceException follows.
            return (eType == _observationType.GetObservationType);
        }

        /// <summary>
        /// Checks if the observation type matches the already assigned observation type an returns the float value.
        /// </summary>
        /// <param name="eType">Desired observation type</param>
        /// <returns>observation float value</returns>
        public double GetMeasValue(GmObservationType.enumObservationType eType)
        {
            // A type other than the linked one returns 0.0, the same result as a measured value of
            // zero.
            if (!IsValidObservationType(eType)) { return (0.0); }

            if (eType != ObservationType.GetObservationType)
            {
                Log.ErrorFormat("GetMeasValue: asked for a wrong observation type: {0}, object holds type {1}.",
                    (int)eType, (int)ObservationType.GetObservationType);
            }
            return FloatValue;
        }

        /// <summary>
        /// Returns all measurement values in a dictionary.
        /// the key is the observation type
        /// The float value is the measured (displacement) value.
        /// A generic observation cannot contain a vector.
        /// </summary>
        /// <returns>Observation values</returns>
        public System.Collections.Generic.Dictionary<GmObservationType.enumObservationType, double> GetAllMeasurementValues()
        {
            // The dictionary always holds exactly one entry, keyed by the linked type's enum
            // value. For example, a linked type with ID 5 gives the single pair
            // typeObservationDistance to FloatValue.
            System.Collections.Generic.Dictionary<GmObservationType.enumObservationType, double> retValues
                = new System.Collections.Generic.Dictionary<GmObservationType.enumObservationType, double>();


            retValues[ObservationType.GetObservationType] = FloatValue;

            return retValues;
        }

        /// <summary>
        /// The id is read from the linked GenericSetup object, not from _genericSetupId, so
        /// GenericSetup must be set before this is read.
        /// </summary>
        public int SensorId { get { return GenericSetup.GenericSensorId; } }

        public GmTpsMeasurement.enumFaceType FaceType
        {
            // Always typeFaceTypeUndef, whatever the observation holds.
            get { return GmTpsMeasurement.enumFaceType.typeFaceTypeUndef; }
        }

        #endregion

		#region -	log4net
	    /// <summary>
	    /// A single static logger for the class, named after GmObservation through reflection;
	    /// GetMeasValue writes to it.
	    /// </summary>
	    private static readonly ILog Log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
		#endregion
    }
}
