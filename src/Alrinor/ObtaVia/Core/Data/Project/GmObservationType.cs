/*
 * Describes one observation type. Its inherited ID doubles as an enumObservationType value, and it
 * carries a text, a description and a value type. Static predicates map an observation type to a
 * storage table by checking enum ranges and single values, and instance wrappers apply them to the
 * object's own ID through GetObservationType. Unlike the two observation classes, Equals and
 * GetHashCode here include the base data. The == operator compares by value, and the observation
 * classes rely on that when they compare their type links.
 */
using System;
using System.Linq;
using Alrinor.Common;
using log4net;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Summary description for Type. Ported from C#-GmMeasurementType.
    /// </summary>
    [Serializable]
    public class GmObservationType : GmBaseIdEx, IAssignable<GmObservationType>, IEquatable<GmObservationType>
    {
        /// <summary>
        /// The values are sparse, so a cast from a stored number can yield a value with no named
        /// member. A new object starts at typeValueUndef (0).
        /// </summary>
        public enum EnumValueType
        {
            typeValueUndef         = 0,
            
            typeAngle              = 2,  
            typeDistance           = 3,
            typeVelocity           = 4,

            typeTemperature        = 8,
            typePressure           = 9,
            
            typeInclination        = 13,
            typePPM                = 14,
            typeInverseVelocity    = 15,
            typeSpeed              = 16,
            
            typeHail               = 17,
            
            typeVolume             = 18,

            typeUserDefinedValueType = 99,
            typeLastValueType      = 100
        }

        #region enum enumObservationType

        /// <summary>
        /// Each value is also the ID of a GmObservationType record and is read back through
        /// GetObservationType. The table predicates below depend on numeric order, so a new member
        /// must be placed by its value, not by where it is written.
        /// </summary>
        public enum enumObservationType
        {
            typeObservationUndef             = 0,
            typeObservationNivel20InclinationX = 1,
            typeObservationNivel20InclinationY = 2,
            typeObservationNivel20Temperature = 3,
            typeObservationRainGauge          = 4,
            typeObservationDistance           = 5,
            typeObservationVolume             =  10,
            typeObservationDeformation        =  11,   

            typeObservationTemperature       = 181,
            typeObservationPressure          = 182,
            typeObservationHumidity          = 183,

            typeObservationHorizontalDistance= 301,
            typeObservationRelativeHeight    = 302,
        
            typeObservationWindDirection     = 310,
            typeObservationWindSpeed         = 311,
            typeObservationHail              = 312,
            
            typeObservationTpsMeasurements   = 313,

            // Atmosphere/refraction corrections
            //
            typeObservationSlopeDistanceAtmosPpmCorrected = 390,
            typeObservationSlopeDistanceRefPpmCorrected   = 391,

            // GmObservation Tps Measurements type IDs (graphText table)
            // -> Tps Measurement heavily used for TPS Setups (calc result observations)
        
            typeObservationHzAngle                        = 401, 
            typeObservationVAngle                         = 402, 
            typeObservationSlopeDistanceRaw               = 403, 

            /// <summary>
            /// This shares 404 with typeObservationEasting, so the two names are the same value and
            /// no comparison can tell them apart. Together with
            /// typeObservationLastResultObservationType (412) it bounds the range that
            /// IsStoredInResultsTable accepts.
            /// </summary>
            typeObservationFirstResultObservationType = 404,
            typeObservationEasting                    = 404,
            typeObservationNorthing                   = 405, 
            typeObservationHeight                     = 406, 
            typeObservation2DVector                   = 407, 
            typeObservation3DVector                   = 408, 
            typeObservationLongitudinalDisplacement   = 409, 
            typeObservationTransverseDisplacement     = 410, 
            typeObservationHeightDisplacement         = 411, 
            typeObservationLastResultObservationType  = 412,

            // Tps Measurement Side Results
            //
            typeObservationCorrectedHzAngle  = 500, 
            typeObservationCorrectedVAngle   = 501, 
            typeObservationAtmosPpm          = 502, 
            typeObservationRefPpm            = 503, 

            typeObservationOrientation       = 504,
            typeObservationInstrumentHeight  = 505,

            // AccuMeasMon 
            typeObservationAdjustedEasting     = 901,
            typeObservationAdjustedNorthing    = 902,
            typeObservationAdjustedHeight      = 903,

            typeObservationHzAngleFaceI        = 951,
            typeObservationHzAngleFaceII       = 952,
            typeObservationHzAngleFaceAvg      = 953, 

            typeObservationVAngleFaceI         = 954,
            typeObservationVAngleFaceII        = 955,
            typeObservationVAngleFaceAvg       = 956,

            // Sensors
            typeObservationMinUserDefinedType  = 1000,
            /// <summary>
            /// Together with typeObservationMinUserDefinedType (1000) this bounds the user-defined
            /// range, inclusive, that IsStoredInObservationsTable accepts; 20001 and 100000 fall
            /// outside it.
            /// </summary>
            typeObservationMaxUserDefinedType = 20000,
            typeObservationLast                = 20001,

            /// <summary>
            /// This lies above every range and single value the table predicates test, so none of
            /// them matches it.
            /// </summary>
            typeObservationEpoch = 100000,
        }
        #endregion

        #region -  Data members

        private string _text;
        private string _description;
        private EnumValueType _valueType;

        #endregion

        #region -	Constructor

        public GmObservationType()
        {
            // base class without members
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="gmMessageType"> Object to be copied</param>
        public GmObservationType(GmObservationType gmMessageType)
        {
            // A null source leaves the fields at their defaults, since Assign returns false and
            // the result is ignored.
            Assign(gmMessageType);
        }
        #endregion

        #region -	IAssignable Implementation

        /// <summary>
        /// Deep copy from other object
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Assign(GmObservationType other)
        {
            // There is no self-assignment shortcut, so assigning an object to itself rewrites each
            // field with its own value and still calls the base copy.
            if (other == null)
            {
                return false;
            }

            _text =         other._text;
            _description =  other._description;
            _valueType =    other._valueType;
            return base.Assign(other);
        }

        /// <summary>
        /// Copy from an object reference
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool Assign(object other)
        {
            if (ReferenceEquals(null, other) || other.GetType() != GetType())
            {
                return false;
            }

            // When the source is this same object, the result is true before the typed Assign is
            // reached.
            return ReferenceEquals(this, other) || Assign((GmObservationType)other);
        }

        public bool Equals(GmObservationType other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // The base comparison runs first and short-circuits, so two types with the same text,
            // description and value type are still unequal if base.Equals says so.
            return base.Equals(other) &&
                   string.Equals(_text, other._text) &&
                   string.Equals(_description, other._description) &&
                   _valueType == other._valueType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == GetType() && Equals((GmObservationType) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The hash starts from the base hash so it covers the same data as Equals. The
                // unchecked block lets the multiply-by-397 chain wrap on overflow instead of
                // throwing under checked compilation.
                var hashCode = base.GetHashCode();
                hashCode = (hashCode*397) ^ (_text != null ? _text.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (_description != null ? _description.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (int) _valueType;
                return hashCode;
            }
        }

        public static bool operator ==(GmObservationType left, GmObservationType right)
        {
            // This is value equality through object.Equals; GmObservation and GmNullMeasurement
            // use it when they compare their type links with ==.
            return Equals(left, right);
        }

        public static bool operator !=(GmObservationType left, GmObservationType right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region -	Properties

        public string Text 
		{
            get { return _text; }
            set
            {
                if (value != _text)
                {
                    _text = value;
                    OnPropertyChanged("Text");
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

		public EnumValueType ValueType 
		{
            get { return _valueType; }
            set
            {
                if (value != _valueType)
                {
                    _valueType = value;
                    OnPropertyChanged("ValueType");
                }
            }
        }
        #endregion
		
		#region -	Methods

        public enumObservationType GetObservationType
        {
            get
            {
                // The inherited ID is cast straight to the enum, so any ID yields a value even
                // when no member has that number; for example, ID 7 gives an unnamed
                // enumObservationType of 7.
                return ((enumObservationType)ID);
            }
        }

        public override bool IsValid
        {
            // Any positive ID counts as valid, whether or not an enum member has that number.
            get { return (ID > 0); }
        }

        /// <summary>
        /// Only the orientation type (504) is routed to this table.
        /// </summary>
        public static bool IsStoredInTPSSetupsTable(enumObservationType observationType)
        { return (observationType == enumObservationType.typeObservationOrientation); }

        public static bool IsStoredInObservationsTable(enumObservationType observationType)
        {
            // Anything numbered below 313 qualifies, as does the range 1000 to 20000 inclusive.
            // For example, 182 (pressure), 312 (hail) and 1500 give true, while 313 itself, 401
            // and 20001 give false. typeObservationUndef (0) is below 313, so it passes too.
            return ((observationType < enumObservationType.typeObservationTpsMeasurements) ||
                    ((observationType >= enumObservationType.typeObservationMinUserDefinedType) &&
                     (observationType <= enumObservationType.typeObservationMaxUserDefinedType)));
        }

        public static bool IsStoredInResultsTable(enumObservationType observationType)
        {
            // Matches 404 to 412 inclusive plus the three adjusted coordinates 901, 902 and 903.
            // For example, 407 (2D vector) gives true, while 413 and 951 give false.
            return ((((observationType >= enumObservationType.typeObservationFirstResultObservationType) &&
                      (observationType <= enumObservationType.typeObservationLastResultObservationType)) ||
                     (observationType == enumObservationType.typeObservationAdjustedEasting) ||
                     (observationType == enumObservationType.typeObservationAdjustedNorthing) ||
                     (observationType == enumObservationType.typeObservationAdjustedHeight)));
        }

        public static bool IsStoredInTpsMeasurementsTable(enumObservationType observationType)
        {
            // This is a fixed list: 390 and 391, 401 to 403, and 500 to 503 match. Orientation
            // (504), instrument height (505) and the face angles 951 to 956 match none of the four
            // table predicates here.
            return ((observationType == enumObservationType.typeObservationHzAngle) ||
                    (observationType == enumObservationType.typeObservationVAngle) ||
                    (observationType == enumObservationType.typeObservationSlopeDistanceRaw) ||
                    (observationType == enumObservationType.typeObservationSlopeDistanceAtmosPpmCorrected) ||
                    (observationType == enumObservationType.typeObservationSlopeDistanceRefPpmCorrected) ||
                    (observationType == enumObservationType.typeObservationSlopeDistanceAtmosPpmCorrected) ||
                    (observationType == enumObservationType.typeObservationSlopeDistanceRefPpmCorrected) ||
                    
                    (observationType == enumObservationType.typeObservationCorrectedHzAngle) ||
                    (observationType == enumObservationType.typeObservationCorrectedVAngle) ||
                    (observationType == enumObservationType.typeObservationAtmosPpm) ||
                    (observationType == enumObservationType.typeObservationRefPpm));
        }
        
        /// <summary>
        /// The instance forms apply the static checks to this object's own ID through
        /// GetObservationType.
        /// </summary>
        public bool IsStoredInObservationsTable() { return (IsStoredInObservationsTable(GetObservationType)); }
        public bool IsStoredInResultsTable() { return (IsStoredInResultsTable(GetObservationType)); }
        public bool IsStoredInTpsMeasurementsTable() { return (IsStoredInTpsMeasurementsTable(GetObservationType)); }
        #endregion
    }
}
