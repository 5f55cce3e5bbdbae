using System;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Represents a configured tps setup which is linked to a point and a tps sensor
    /// </summary>
    [Serializable]
    public class GmTpsSetup : GmBaseNamedIdEx, IAssignable<GmTpsSetup>, IEquatable<GmTpsSetup>
    {
        /// <summary>
        /// Flags to set the analyzer mask for different observation groups
        /// </summary>
        [Flags]
        public enum enumTPSSetupBitMaskFlags
        {
            /// <summary>
            /// Extrapolated horizontal circle correction
            /// </summary>
            eBitMask_Orientation = 0x01,
            /// <summary>
            /// Extrapolated vertical circle correction
            /// </summary>
            eBitMask_VzCorr = 0x02,
            /// <summary>
            /// Extrapolated longitudinal tilt
            /// </summary>
            eBitMask_LTilt = 0x04,
            /// <summary>
            /// Extrapolated transverse tilt
            /// </summary>
            eBitMask_TTilt = 0x08,
        }

        /// <summary>
        /// Each value is its own bit, so the state can hold several updates at once, for example
        /// 0x1 | 0x2 = 0x3 for coordinates and orientation changed; the enum has no Flags
        /// attribute, so ToString shows such a combined value as a number.
        /// </summary>
        public enum enumTPSSetupState
        {
            /// <summary>
            /// Unchanged setup
            /// </summary>
            typeSetupUnchanged = 0,

            /// <summary>
            /// Changed exogenous data (coordinates, setup ppm, add constant, reflector height)
            /// </summary>
            typeSetupCoordinatesUpdated = 0x1,

            /// <summary>
            /// Changed setup orientation
            /// </summary>
            typeSetupOrientationUpdated = 0x2,

            /// <summary>
            /// Changed setup ppm
            /// </summary>
            typeSetupPPMUpdated = 0x4,

            /// <summary>
            /// Changed setup vz correction
            /// </summary>
            typeSetupVzCorrectionUpdated = 0x8,

            /// <summary>
            /// Changed setup transverse tilt
            /// </summary>
            typeSetupTransverseTiltUpdated = 0x10,

            /// <summary>
            /// Changed setup longitudinal tilt
            /// </summary>
            typeSetupLongitudinalTiltUpdated = 0x20
        }

        /// <summary>
        /// typeTPSSetupLast marks the end of the range and is one past the last real setup type,
        /// not a type in its own right.
        /// </summary>
        public enum enumTPSSetups
        {
            /// <summary>
            /// Undefined setup index
            /// </summary>
            typeTPSSetupUndef = 0,

            /// <summary>
            /// Manual setup depicted by exogenous data only (from coordinates file or user input)
            /// </summary>
            typeTPSSetupManual = 1,

            /// <summary>
            /// Free station setup
            /// </summary>
            typeTPSSetupFreeStation = 2,

            /// <summary>
            /// Distance intersection setup
            /// </summary>
            typeTPSSetupDistanceIntersection = 3,

            /// <summary>
            /// GPS assigned TPS setup
            /// </summary>
            typeTPSSetupGPS = 4,

            /// <summary>
            /// Last setup marker
            /// </summary>
            typeTPSSetupLast = 5
        }

        private string _description;
        private DateTime _creationTime;
        
        private double m_ppm;
        private double m_addInstConstant;
        private double m_instrumentHeight;
        private double m_orientation;
        private double m_transverseTilt;
        private double m_longitudeTilt;
        private double m_hCircleIndexCorr;
        private double m_vCircleIndexCorr;
        private double m_exEasting;
        private double m_exNorthing;
        private double m_exHeight;
        private enumTPSSetups m_enumType;
        /// <summary>
        /// This holds a combination of enumTPSSetupBitMaskFlags values, for example 0x01 | 0x08 =
        /// 0x09 for orientation and transverse tilt.
        /// </summary>
        private int m_analyzerColumnBitMask;
        private enumTPSSetupState m_enumState;

        /// <summary>
        /// The id and the object reference are kept and set separately; nothing here keeps them in
        /// step with each other.
        /// </summary>
        private int _pointId;
        private GmPoint _point;
        private int _tpsSensorId;
        private GmTpsSensor _tpsSensor;

        #region Construction and Destruction

        /// <summary>
        /// Default constructor
        /// </summary>
        public GmTpsSetup()
        {
        }

        public GmTpsSetup(GmTpsSetup gmTpsSetup)
        {
            // Copies every field from the given setup; if it is null, the new object keeps its
            // default values.
            Assign(gmTpsSetup);
        }

        #endregion Construction and Destruction

        #region Operations

        /// <summary>
        /// copies the setup into this object
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Boolean Assign(GmTpsSetup other)
        {
            // A null source leaves this object unchanged and reports failure.
            if (other == null)
            {
                return false;
            }

            _description = other._description;
            _creationTime = other._creationTime;
            m_ppm = other.m_ppm;
            m_addInstConstant = other.m_addInstConstant;
            m_instrumentHeight = other.m_instrumentHeight;
            m_orientation = other.m_orientation;
            m_transverseTilt = other.m_transverseTilt;
            m_longitudeTilt = other.m_longitudeTilt;
            m_hCircleIndexCorr = other.m_hCircleIndexCorr;
            m_vCircleIndexCorr = other.m_vCircleIndexCorr;
            m_exEasting = other.m_exEasting;
            m_exNorthing = other.m_exNorthing;
            m_exHeight = other.m_exHeight;
            m_enumState = other.m_enumState;
            m_enumType = other.m_enumType;
            m_analyzerColumnBitMask = other.m_analyzerColumnBitMask;
            _pointId = other._pointId;
            // Point and sensor objects are shared by reference with the source, not copied, so
            // both setups see later changes to them.
            _point = other._point;
            _tpsSensorId = other._tpsSensorId;
            _tpsSensor = other._tpsSensor;
            // The base part is copied last, and its result is what the caller gets back once the
            // fields of this class are copied.
            return base.Assign(other);
        }

        #region Overrides of GmBaseNamedId

        public override bool Assign(object other)
        {
            // Only an object of exactly this runtime type is accepted; a derived or other type
            // returns false and copies nothing.
            if (ReferenceEquals(null, other) || other.GetType() != GetType())
            {
                return false;
            }

            // Assigning an object to itself returns true without copying anything.
            return ReferenceEquals(this, other) || Assign((GmTpsSetup)other);
        }

        #endregion

        #endregion Operations

        #region Properties

        /// <summary>
        /// Description of the setup
        /// </summary>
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
        /// Creation time and date of the setup
        /// </summary>
        public DateTime CreationTime
        {
            // The stored value is kept in database time form and converted back on every read, so
            // callers always see the converted time, never the stored value.
            get { return _creationTime.FromDbTime(); }
            set
            {
                // The incoming value is converted before the comparison, so two inputs that map to
                // the same database time raise no change notification.
                DateTime db = value.ToDbTime();
                if (db != _creationTime)
                {
                    _creationTime = db;
                    OnPropertyChanged("CreationTime");
                }
            }
        }

        /// <summary>
        /// Ppm value of the setup
        /// </summary>
        public double Ppm
        {
            get { return m_ppm; }
            set
            {
                if (value.IsDifferent(m_ppm))
                {
                    m_ppm = value;
                    OnPropertyChanged("Ppm");
                }
            }
        }

        /// <summary>
        /// Additional (non-Ppm) instrument constant
        /// </summary>
        public double AddInstConstant
        {
            get { return m_addInstConstant; }
            set
            {
                if (value.IsDifferent(m_addInstConstant))
                {
                    m_addInstConstant = value;
                    OnPropertyChanged("AddInstConstant");
                }
            }
        }

        /// <summary>
        /// Height of the instrument on the referenced sensor point
        /// </summary>
        public double InstrumentHeight
        {
            get { return m_instrumentHeight; }
            set
            {
                // Instrument height uses a distance comparison instead of IsDifferent, so its
                // change threshold may differ from the other double values.
                if (value.IsSameDistance(m_instrumentHeight) == false)
                {
                    m_instrumentHeight = value;
                    OnPropertyChanged("InstrumentHeight");
                }
            }
        }

        /// <summary>
        /// Orientation value of the setup
        /// </summary>
        public double Orientation
        {
            get { return m_orientation; }
            set
            {
                if (value.IsDifferent(m_orientation))
                {
                    m_orientation = value;
                    OnPropertyChanged("Orientation");
                }
            }
        }

        /// <summary>
        /// Extrapolated transverse tilt
        /// </summary>
        public double TransverseTilt
        {
            get { return m_transverseTilt; }
            set
            {
                if (value.IsDifferent(m_transverseTilt))
                {
                    m_transverseTilt = value;
                    OnPropertyChanged("TransverseTilt");
                }
            }
        }

        /// <summary>
        /// Extrapolated longitude tilt
        /// </summary>
        public double LongitudeTilt
        {
            get { return m_longitudeTilt; }
            set
            {
                if (value.IsDifferent(m_longitudeTilt))
                {
                    m_longitudeTilt = value;
                    OnPropertyChanged("LongitudeTilt");
                }
            }
        }

        /// <summary>
        /// Extrapolated horizontal circle index correction
        /// </summary>
        public double HCircleIndexCorr
        {
            get { return m_hCircleIndexCorr; }
            set
            {
                if (value.IsDifferent(m_hCircleIndexCorr))
                {
                    m_hCircleIndexCorr = value;
                    OnPropertyChanged("HCircleIndexCorr");
                }
            }
        }

        /// <summary>
        /// Extrapolated vertical circle index correction
        /// </summary>
        public double VCircleIndexCorr
        {
            get { return m_vCircleIndexCorr; }
            set
            {
                if (value.IsDifferent(m_vCircleIndexCorr))
                {
                    m_vCircleIndexCorr = value;
                    OnPropertyChanged("VCircleIndexCorr");
                }
            }
        }

        /// <summary>
        /// Easting
        /// </summary>
        public double ExEasting
        {
            get { return m_exEasting; }
            set
            {
                if (value.IsDifferent(m_exEasting))
                {
                    m_exEasting = value;
                    OnPropertyChanged("ExEasting");
                }
            }
        }

        /// <summary>
        /// Northing
        /// </summary>
        public double ExNorthing
        {
            get { return m_exNorthing; }
            set
            {
                if (value.IsDifferent(m_exNorthing))
                {
                    m_exNorthing = value;
                    OnPropertyChanged("ExNorthing");
                }
            }
        }

        /// <summary>
        /// Height
        /// </summary>
        public double ExHeight
        {
            get { return m_exHeight; }
            set
            {
                if (value.IsDifferent(m_exHeight))
                {
                    m_exHeight = value;
                    OnPropertyChanged("ExHeight");
                }
            }
        }

        /// <summary>
        /// Type of tps setup (manual, free station, distance intersection, GPS assigned, ...)
        /// </summary>
        public enumTPSSetups Type
        {
            get { return m_enumType; }
            set
            {
                if (!(value.Equals(m_enumType)))
                {
                    m_enumType = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Bitmask to determine which analyzer columns in the setup sheet are assigned to this setup
        /// </summary>
        public int AnalyzerColumnBitMask
        {
            get { return m_analyzerColumnBitMask; }
            set
            {
                if (!(value.Equals(m_analyzerColumnBitMask)))
                {
                    m_analyzerColumnBitMask = value;
                    OnPropertyChanged("AnalyzerColumnBitMask");
                }
            }
        }

        /// <summary>
        /// Observation states (coordinates updated, orientation updated, ...)
        /// </summary>
        public enumTPSSetupState State
        {
            get { return m_enumState; }
            set
            {
                if (!(value.Equals(m_enumState)))
                {
                    m_enumState = value;
                    OnPropertyChanged("State");
                }
            }
        }

        /// <summary>
        /// Check if setup is valid
        /// </summary>
        public override Boolean IsValid
        {
            // A setup counts as valid once it has a name that is not empty; no other field is
            // checked.
            get { return !string.IsNullOrEmpty(_name); }
        }

        /// <summary>
        /// Id of the GmPoint
        /// </summary>
        public int PointId
        {
            get
            {
                return _pointId;
            }
            set
            {
                if (value != _pointId)
                {
                    _pointId = value;
                    OnPropertyChanged("PointId");
                }
            }
        }

        /// <summary>
        /// GmPoint assigned to this setup
        /// </summary>
        public GmPoint Point
        {
            get
            {
                return _point;
            }
            set
            {
                // Unlike TpsSensor this uses the == operator, which may be overloaded for GmPoint,
                // so an equal but distinct point may be ignored.
                if (value != _point)
                {
                    _point = value;
                    OnPropertyChanged("Point");
                }
            }
        }

        /// <summary>
        /// Id of the tps sensor
        /// </summary>
        public int TpsSensorId
        {
            get
            {
                return _tpsSensorId;
            }
            set
            {
                if (value != _tpsSensorId)
                {
                    _tpsSensorId = value;
                    OnPropertyChanged("TpsSensorId");
                }
            }
        }

        /// <summary>
        /// Tps sensor assigned to this setup
        /// </summary>
        public GmTpsSensor TpsSensor
        {
            get
            {
                return _tpsSensor;
            }
            set
            {
                // The sensor is compared by reference, so an equal but distinct sensor object is
                // still stored and reported as changed.
                if (!ReferenceEquals(value, _tpsSensor))
                {
                    _tpsSensor = value;
                    OnPropertyChanged("TpsSensor");
                }
            }
        }

        #endregion Properties

        #region Equality

        /// <summary>
        /// Equality check
        /// </summary>
        /// <param name="other">Object to compare to</param>
        /// <returns>true if object is equal</returns>
        public bool Equals(GmTpsSetup other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // The double fields are compared with IsEqual rather than ==, so tiny floating point
            // differences do not make two setups unequal; point and sensor are compared by id and
            // by object.
            return base.Equals(other)
                && string.Equals(_description, other._description)
                && _creationTime.Equals(other._creationTime)
                && m_ppm.IsEqual(other.m_ppm)
                && m_addInstConstant.IsEqual(other.m_addInstConstant)
                && m_instrumentHeight.IsEqual(other.m_instrumentHeight)
                && m_orientation.IsEqual(other.m_orientation)
                && m_transverseTilt.IsEqual(other.m_transverseTilt)
                && m_longitudeTilt.IsEqual(other.m_longitudeTilt)
                && m_hCircleIndexCorr.IsEqual(other.m_hCircleIndexCorr)
                && m_vCircleIndexCorr.IsEqual(other.m_vCircleIndexCorr)
                && m_exEasting.IsEqual(other.m_exEasting)
                && m_exNorthing.IsEqual(other.m_exNorthing)
                && m_exHeight.IsEqual(other.m_exHeight)
                && m_enumType == other.m_enumType
                && m_analyzerColumnBitMask == other.m_analyzerColumnBitMask
                && m_enumState == other.m_enumState
                && _pointId == other._pointId
                && _tpsSensorId == other._tpsSensorId
                && EqualsHelper.IsEqual(_point, other._point)
                && EqualsHelper.IsEqual(_tpsSensor, other._tpsSensor);
        }

        /// <summary>
        /// Equality check
        /// </summary>
        /// <param name="obj">Object to compare to</param>
        /// <returns>true if object is equal</returns>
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
            // An exact type match is required, so a derived instance never equals a base instance,
            // which keeps equality symmetric.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((GmTpsSetup)obj);
        }

        /// <summary>
        /// Hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            // Only the ids, the base hash and the creation time feed the hash, so two setups that
            // are equal by Equals always hash alike, while the double fields compared with a
            // tolerance stay out of it.
            hashCode = (hashCode * 397) ^ _pointId;
            hashCode = (hashCode * 397) ^ _tpsSensorId;
            hashCode = (hashCode * 397) ^ _creationTime.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Equality operator
        /// </summary>
        /// <param name="left">Object to the left</param>
        /// <param name="right">Object to the right</param>
        /// <returns>true if objects are equal</returns>
        public static bool operator ==(GmTpsSetup left, GmTpsSetup right)
        {
            // The static object.Equals handles the case of one or both sides being null before it
            // calls the virtual Equals.
            return Equals(left, right);
        }

        /// <summary>
        /// Unique equality operator
        /// </summary>
        /// <param name="left">Object to the left</param>
        /// <param name="right">Object to the right</param>
        /// <returns>true if objects are unique</returns>
        public static bool operator !=(GmTpsSetup left, GmTpsSetup right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// Returns the bitmask for the correct analyzer column based on the observation type
        /// </summary>
        /// <param name="observationType"></param>
        /// <returns></returns>
        public static int GetAnalyzerBitmask(GmObservationType.enumObservationType observationType)
        {
            // Only orientation observations map to an analyzer bit; every other observation type
            // returns 0, meaning no column.
            switch (observationType)
            {
                case GmObservationType.enumObservationType.typeObservationOrientation:
                    {
                        return (int)enumTPSSetupBitMaskFlags.eBitMask_Orientation;
                    }
            }
            return 0;
        }
    }
}
