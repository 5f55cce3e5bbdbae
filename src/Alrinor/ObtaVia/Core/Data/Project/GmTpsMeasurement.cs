using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
	/// <summary>
	/// Class for TPS measurements
	/// </summary>
	[Serializable]
	public class GmTpsMeasurement : GmBaseIdEx, IAssignable<GmTpsMeasurement>, IEquatable<GmTpsMeasurement>, IGmMeasurement
	{
		#region public ctor
		/// <summary>
		/// Initializes a new instance of the <see cref="GmTpsMeasurement"/> class.
		/// </summary>
		public GmTpsMeasurement()
		{
			// New measurements start as valid; the copy constructor takes the state from the
			// source through Assign instead.
			m_enumState = GmObservation.EnumMeasurementState.typeStateValid;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="GmTpsMeasurement"/> class.
		/// </summary>
		/// <param name="other">The GmTpsMeasurement object which will be copied.</param>
		public GmTpsMeasurement( GmTpsMeasurement other ) { Assign( other ); }
		#endregion

		#region assignment

		/// <summary>
		/// Copies every field, then the base fields. Setup, point and point group are shared by
		/// reference, so changes to them show through both copies. A null source leaves this
		/// instance unchanged and returns false.
		/// </summary>
		public bool Assign( GmTpsMeasurement other )
		{
			if ( other == null )
			{
				return false; // not assigned
			}

			// Copies the stored epoch directly, not through the Epoch property, so no database
			// time conversion is applied and no change notification is raised.
			_epoch = other._epoch;
			m_hzAngle = other.m_hzAngle;
			m_vAngle = other.m_vAngle;
			m_slopeDistance = other.m_slopeDistance;
			m_hzAngleStdDev = other.m_hzAngleStdDev;
			m_vAngleStdDev = other.m_vAngleStdDev;
			m_slopeDistanceStdDev = other.m_slopeDistanceStdDev;
			m_reflectorHeight = other.m_reflectorHeight;
			m_reflectorConstant = other.m_reflectorConstant;
			m_temperature = other.m_temperature;
			m_pressure = other.m_pressure;
			m_humidity = other.m_humidity;
			m_wetTemperature = other.m_wetTemperature;
			m_refPpm = other.m_refPpm;
			m_atmosPpm = other.m_atmosPpm;
			m_reductionFlag = other.m_reductionFlag;
			m_editFlag = other.m_editFlag;
			m_enumFace = other.m_enumFace;
			m_customInteger1 = other.m_customInteger1;
			m_enumType = other.m_enumType;
			m_compensatorState = other.m_compensatorState;
			m_analyzerColumnBitMask = other.m_analyzerColumnBitMask;
            m_edmMode = other.m_edmMode;
            m_enumState = other.m_enumState;
            _tpsSetupId = other._tpsSetupId;
			_tpsSetup = other._tpsSetup;
			_pointId = other._pointId;
			_point = other._point;
			_pointGroupId = other._pointGroupId;
			_pointGroup = other._pointGroup;
			return base.Assign( other );
		}

		/// <summary>
		/// Assigns the specified other.
		/// </summary>
		/// <param name="other">The object of GmTpsMeasurement.</param>
		/// <returns><c>true</c> if succeeded, else <c>false</c>.</returns>
		public override bool Assign( object other )
		{
			// The exact runtime type must match, so a subclass instance is never assigned into a
			// base instance or the other way round.
			if ( ReferenceEquals( null, other ) || ( other.GetType() != GetType() ) )
			{
				return false;
			}

			if ( ReferenceEquals( this, other ) )
			{
				return true;
			}

			return Assign( (GmTpsMeasurement) other);
		}

		#endregion

		#region equality

		public bool Equals( GmTpsMeasurement other )
		{
			if ( ReferenceEquals( null, other ) )
			{
				return false;
			}

			if ( ReferenceEquals( this, other ) )
			{
				return true;
			}

			// Doubles are compared with IsEqual rather than ==, so values within its tolerance
			// count as equal. Linked setup, point and group objects are compared by value through
			// EqualsHelper, not by reference.
			return base.Equals( other ) &&
			       _epoch.Equals( other._epoch ) &&
			       m_hzAngle.IsEqual( other.m_hzAngle ) &&
			       m_vAngle.IsEqual( other.m_vAngle ) &&
			       m_slopeDistance.IsEqual( other.m_slopeDistance ) &&
			       m_hzAngleStdDev.IsEqual( other.m_hzAngleStdDev ) &&
			       m_vAngleStdDev.IsEqual( other.m_vAngleStdDev ) &&
			       m_slopeDistanceStdDev.IsEqual( other.m_slopeDistanceStdDev ) &&
			       m_reflectorHeight.IsEqual( other.m_reflectorHeight ) &&
			       m_reflectorConstant.IsEqual( other.m_reflectorConstant ) &&
			       m_temperature.IsEqual( other.m_temperature ) &&
			       m_pressure.IsEqual( other.m_pressure ) &&
			       m_humidity.IsEqual( other.m_humidity ) &&
			       m_wetTemperature.IsEqual( other.m_wetTemperature ) &&
			       m_refPpm.IsEqual( other.m_refPpm ) &&
			       m_atmosPpm.IsEqual( other.m_atmosPpm ) &&
			       m_reductionFlag == other.m_reductionFlag &&
			       m_editFlag == other.m_editFlag &&
			       m_enumFace == other.m_enumFace &&
			       m_customInteger1 == other.m_customInteger1 &&
			       m_enumType == other.m_enumType &&
			       m_compensatorState == other.m_compensatorState &&
			       m_analyzerColumnBitMask == other.m_analyzerColumnBitMask &&
                   m_edmMode == other.m_edmMode &&
                   m_enumState == other.m_enumState &&
                   _tpsSetupId == other._tpsSetupId &&
			       EqualsHelper.IsEqual( _tpsSetup, other._tpsSetup ) &&
			       _pointId == other._pointId &&
			       EqualsHelper.IsEqual( _point, other._point ) &&
			       _pointGroupId == other._pointGroupId &&
			       EqualsHelper.IsEqual( _pointGroup, other._pointGroup );
		}

		public override bool Equals( object obj )
		{
			if ( ReferenceEquals( null, obj ) )
			{
				return false;
			}

			if ( ReferenceEquals( this, obj ) )
			{
				return true;
			}

			if ( obj.GetType() != this.GetType() )
			{
				return false;
			}

			return Equals( (GmTpsMeasurement) obj );
		}

		public override int GetHashCode()
		{
			// Uses only the ids and the epoch. Tolerance-compared doubles are left out because two
			// equal measurements could otherwise hash differently.
			int hashCode = base.GetHashCode();
			// This runs in the project's default overflow context, with no unchecked block. If
			// that context is checked, the multiplication by 397 can throw on overflow.
			hashCode = ( hashCode * 397 ) ^ _pointId;
			hashCode = ( hashCode * 397 ) ^ _pointGroupId;
			hashCode = ( hashCode * 397 ) ^ _tpsSetupId;
			hashCode = ( hashCode * 397 ) ^ _epoch.GetHashCode();
			return hashCode;
		}

		public static bool operator ==( GmTpsMeasurement left, GmTpsMeasurement right )
		{
			// This calls static object.Equals, which handles null on either side and then calls
			// the virtual Equals. Two nulls compare equal.
			return Equals( left, right );
		}

		public static bool operator !=( GmTpsMeasurement left, GmTpsMeasurement right )
		{
			return !Equals( left, right );
		}
		#endregion

		#region validation
		/// <summary>
		/// Gets a value indicating whether the epoch of this measurement is valid.
		/// </summary>
		public override bool IsValid
		{
			get
			{
				// Only the default DateTime.MinValue is rejected; the upper bound always holds for
				// any DateTime.
				return Epoch > DateTime.MinValue && Epoch <= DateTime.MaxValue;
			}
		}
		#endregion

		#region bitmask flags
		/// <summary>
		/// Enumeration for TPSMeasurement bitmask flags
		/// </summary>
		[Flags]
		public enum enumTPSMeasurementBitMaskFlags : int
		{
			/// <summary>
			/// Nothing set
			/// </summary>
			eBitMask_Empty = 0,
			/// <summary>
			/// DM5000: Atmospheric ppm correction
			/// </summary>
			eBitMask_AtmosPPMCorr = 1,
			/// <summary>
			/// DM5000: Reflectrometer scale error correction
			/// </summary>
			eBitMask_RefPPMCorr = 2,
			/// <summary>
			/// Raw slope distance
			/// </summary>
			eBitMask_SlopeDistance = 4,
			/// <summary>
			/// DM5000: Reflectrometer scale error corrected slope distance
			/// </summary>
			eBitMask_RefPPMCorrectedSlopeDistance = 8,
			/// <summary>
			/// DM5000: Atmospheric ppm corrected slope distance
			/// </summary>
			eBitMask_AtmosPPMCorrectedSlopeDistance = 16,
			/// <summary>
			/// Raw Horizontalangle
			/// </summary>
			eBitMask_HzAngle = 32,
			/// <summary>
			/// DM5000: Corrected Horizontalangle
			/// </summary>
			eBitMask_CorrectedHzAngle = 64,
			/// <summary>
			/// Raw vertical angle
			/// </summary>
			eBitMask_VAngle = 128,
			/// <summary>
			/// DM5000: Corrected vertical angle
			/// </summary>
			eBitMask_CorrectedVAngle = 256,
			/// <summary>
			/// Nivel20 inclination in x
			/// </summary>
			eBitMask_NivelX = 512,
			/// <summary>
			/// Nivel20 inclination in Y
			/// </summary>
			eBitMask_NivelY = 1024,
			/// <summary>
			/// Temperature (outside) in °C
			/// </summary>
			eBitMask_Temperature = 2048,
			/// <summary>
			/// Pressure in hPa
			/// </summary>
			eBitMask_Pressure = 4096,
			/// <summary>
			/// Level height [mm]
			/// </summary>
			eBitMask_LevelHeight = 8192,
			/// <summary>
			/// TM30:  target distance [mm]
			/// </summary>
			eBitMask_Distance = 16384,
		} ;
		#endregion

		#region properties
		/// <summary>
		/// The epoch is stored in database time form; the getter converts it back on every read.
		/// </summary>
		private DateTime _epoch;
		/// <summary>
		/// Gets or sets the epoch.
		/// </summary>
		/// <value>The epoch.</value>
		public DateTime Epoch
		{
			get { return _epoch.FromDbTime(); }
			set 
			{ 
				// The new value is converted before it is compared, so two values that map to the
				// same database time raise no change notification.
				DateTime val = value.ToDbTime();

				if (val == _epoch)
				{
					return; // no property change
				}

				_epoch = val;
				OnPropertyChanged();
			}
		}

        /// <summary>
        /// Gets or sets the Epoch (with Utc)
        /// </summary>
        /// <value>The Epoch (Utc).</value>
        public string EpochUtcString
        {
            get
            {
                // Written as a round-trip "o" string in UTC, for example
                // 2020-01-01T10:00:00.0000000Z.
                return Epoch.ToUniversalTime().ToString("o");
            }

            set
            {
                // AdjustToUniversal gives a UTC DateTime. It is converted to local time before the
                // Epoch setter applies its database conversion.
                var tmpEpoch = DateTime.ParseExact(value, "o", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                Epoch = tmpEpoch.ToLocalTime();                
            }
        }

		private double m_hzAngle;
		/// <summary>
		/// HzAngle in rad
		/// </summary>
		public double HzAngle {
			get
			{
				return m_hzAngle;
			}
			set 
			{
				// IsDifferent is tolerance based, so changes smaller than its threshold are
				// dropped without notification.
				if (value.IsDifferent( m_hzAngle ))
				{
					m_hzAngle = value;
					OnPropertyChanged();
				}
			}
		}

		private double m_vAngle;
		/// <summary>
		///  in rad
		/// </summary>
		public double VAngle {
			get
			{
				return m_vAngle;
			}
			set 
			{
				if (value.IsDifferent( m_vAngle ))
				{
					m_vAngle = value;
					OnPropertyChanged();
				}
			}
		}

		private double m_slopeDistance;
		/// <summary>
		/// SlopeDistance without refl. reader constant and atmospheric constant applied in meter
		/// </summary>
		public double SlopeDistance {
			get
			{
				return m_slopeDistance;
			}
			set 
			{
				// Distances use a separate sameness test from the angles, so the threshold for a
				// change can differ.
				if (!value.IsSameDistance( m_slopeDistance ))
				{
					m_slopeDistance = value;
					OnPropertyChanged();
				}
			}
		}

		private double m_hzAngleStdDev;
		/// <summary>
		///  in rad
		/// </summary>
		public double StdDevHzAngle {
			get
			{
				return m_hzAngleStdDev;
			}
			set 
			{
				if (value.IsDifferent( m_hzAngleStdDev ))
				{
					m_hzAngleStdDev = value;
					OnPropertyChanged();
				}
			}
		}

		private double m_vAngleStdDev;
		/// <summary>
		///  in rad
		/// </summary>
		public double StdDevVAngle {
			get
			{
				return m_vAngleStdDev;
			}
			set 
			{
				if (value.IsDifferent( m_vAngleStdDev ))
				{
					m_vAngleStdDev = value;
					OnPropertyChanged();
				}
			}
		}

		private double m_slopeDistanceStdDev;
		/// <summary>
		/// in meters
		/// </summary>
		public double StdDevSlopeDistance {
			get
			{
				return m_slopeDistanceStdDev;
			}
			set 
			{
				if (value.IsDifferent( m_slopeDistanceStdDev ))
				{
					m_slopeDistanceStdDev = value;
					OnPropertyChanged();
				}
			}
		}

		private double m_reflectorHeight;
		/// <summary>
		/// Reflector height in meter
		/// </summary>
		public double ReflectorHeight {
			get
			{
				return m_reflectorHeight;
			}
			set 
			{
				if (value.IsDifferent( m_reflectorHeight ))
				{
					m_reflectorHeight = value;
					OnPropertyChanged();
				}
			}
		}

		private double m_reflectorConstant;
		/// <summary>
		/// in meters
		/// </summary>
		public double ReflectorConstant {
			get
			{
				return m_reflectorConstant;
			}
			set 
			{
				if (value.IsDifferent( m_reflectorConstant ))
				{
					m_reflectorConstant = value;
					OnPropertyChanged();
				}
			}
		}

		private double m_temperature;
		/// <summary>
		/// in Kelvin
		/// </summary>
		public double Temperature {
			get
			{
				return m_temperature;
			}
			set 
			{
				if (value.IsDifferent( m_temperature ))
				{
					m_temperature = value;
					OnPropertyChanged();
				}
			}
		}

		private double m_pressure;
		/// <summary>
		/// in Pa
		/// </summary>
		public double Pressure {
			get
			{
				return m_pressure;
			}
			set 
			{
				if (value.IsDifferent( m_pressure ))
				{
					m_pressure = value;
					OnPropertyChanged();
				}
			}
		}

		private double m_humidity;
		/// <summary>
		/// absolute ( in 0-1 )
		/// </summary>
		public double Humidity {
			get
			{
				return m_humidity;
			}
			set 
			{
				if (value.IsDifferent( m_humidity ))
				{
					m_humidity = value;
					OnPropertyChanged();
				}
			}
		}

		private double m_wetTemperature;
        /// <summary>
        /// in Celsius
        /// </summary>
        public double WetTemperature
        {
            get
            {
                return m_wetTemperature;
            }
            set
            {
                if (value.IsDifferent(m_wetTemperature))
                {
                    m_wetTemperature = value;
                    OnPropertyChanged();
                }
            }
        }

        private double m_refPpm;
		/// <summary>
		/// reflectormeter scale error correction constant in ppm
		/// </summary>
		public double RefPpm {
			get
			{
				return m_refPpm;
			}
			set 
			{
				if (value.IsDifferent( m_refPpm ))
				{
					m_refPpm = value;
					OnPropertyChanged();
				}
			}
		}

		private double m_atmosPpm;
		/// <summary>
		/// atmospheric scale error correction constant in ppm
		/// </summary>
		public double AtmosPpm {
			get
			{
				return m_atmosPpm;
			}
			set 
			{
				if (value.IsDifferent( m_atmosPpm ))
				{
					m_atmosPpm = value;
					OnPropertyChanged();
				}
			}
		}

		private int m_reductionFlag;
		public int ReductionFlag {
			get
			{
				return m_reductionFlag;
			}
			set 
			{
				// Integer and enum properties compare exactly; every real change notifies.
				if (!value.Equals( m_reductionFlag ))
				{
					m_reductionFlag = value;
					OnPropertyChanged();
				}
			}
		}

		private int m_editFlag;
		public int EditFlag {
			get
			{
				return m_editFlag;
			}
			set 
			{
				if (!value.Equals( m_editFlag ))
				{
					m_editFlag = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Enumeration of face types
		/// </summary>
		public enum enumFaceType
		{
			/// <summary>
			/// Undefined
			/// </summary>
			typeFaceTypeUndef = 0,
			/// <summary>
			/// Face 1
			/// </summary>
			typeFaceI,
			/// <summary>
			/// Face 2
			/// </summary>
			typeFaceII,
			/// <summary>
			/// Average of Face1 and Face2
			/// </summary>
			typeFaceAvgI_II
		} ;

		private enumFaceType m_enumFace;
		public enumFaceType Face {
			get
			{
				return m_enumFace;
			}
			set 
			{
				if (!value.Equals( m_enumFace ))
				{
					m_enumFace = value;
					OnPropertyChanged();
				}
			}
		}

		private int m_customInteger1;
		public int CustomInteger1 {
			get
			{
				return m_customInteger1;
			}
			set 
			{
				if (!value.Equals( m_customInteger1 ))
				{
					m_customInteger1 = value;
					OnPropertyChanged();
				}
			}
		}

		private GmGroup.enumPointGroups m_enumType;
		/// <summary>
		/// Type of point where measurement is done
		/// </summary>
		public GmGroup.enumPointGroups Type {
			get
			{
				return m_enumType;
			}
			set 
			{
				if (!value.Equals( m_enumType ))
				{
					m_enumType = value;
					OnPropertyChanged();
				}
			}
		}

		private short m_compensatorState;
		/// <summary>
		/// Compensator state
		/// </summary>
		public short CompensatorState {
			get
			{
				return m_compensatorState;
			}
			set 
			{
				if (!value.Equals( m_compensatorState ))
				{
					m_compensatorState = value;
					OnPropertyChanged();
				}
			}
		}

		private int m_analyzerColumnBitMask;
		/// <summary>
		/// Enumeration for definition of analyzer column bitmask
		/// </summary>
		public int AnalyzerColumnBitMask {
			get
			{
				return m_analyzerColumnBitMask;
			}
			set 
			{
				if (!value.Equals( m_analyzerColumnBitMask ))
				{
					m_analyzerColumnBitMask = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Returns the enumeration of the Analyzer-column.
		/// Current version of the Analyzer has 9 columns. 
		/// The return value of the GetAnalyzerBitmask method can be assigned to an GmTpsMeasurement to mark 
		/// if the observation belongs to the different Analyzer-column.
		/// </summary>
		/// <param name="observationType">The enumeration of obervation type.</param>
		/// <returns>Integer</returns>
		public static int GetAnalyzerBitmask( GmObservationType.enumObservationType observationType )
		{
			// Maps one observation type to one analyzer column bit. Callers can OR the results
			// together to mark several columns.
			switch ( observationType )
			{
				case GmObservationType.enumObservationType.typeObservationAtmosPpm:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_AtmosPPMCorr;
				case GmObservationType.enumObservationType.typeObservationRefPpm:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_RefPPMCorr;
				case GmObservationType.enumObservationType.typeObservationSlopeDistanceRaw:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_SlopeDistance;
				case GmObservationType.enumObservationType.typeObservationSlopeDistanceRefPpmCorrected:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_RefPPMCorrectedSlopeDistance;
				case GmObservationType.enumObservationType.typeObservationSlopeDistanceAtmosPpmCorrected:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_AtmosPPMCorrectedSlopeDistance;
				case GmObservationType.enumObservationType.typeObservationHzAngle:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_HzAngle;
				case GmObservationType.enumObservationType.typeObservationCorrectedHzAngle:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_CorrectedHzAngle;
				case GmObservationType.enumObservationType.typeObservationVAngle:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_VAngle;
				case GmObservationType.enumObservationType.typeObservationCorrectedVAngle:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_CorrectedVAngle;
				case GmObservationType.enumObservationType.typeObservationNivel20InclinationX:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_NivelX;
				case GmObservationType.enumObservationType.typeObservationNivel20InclinationY:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_NivelY;
				case GmObservationType.enumObservationType.typeObservationTemperature:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_Temperature;
				case GmObservationType.enumObservationType.typeObservationPressure:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_Pressure;
				case GmObservationType.enumObservationType.typeObservationDistance:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_Distance;
				case GmObservationType.enumObservationType.typeObservationRelativeHeight:
					return (int) enumTPSMeasurementBitMaskFlags.eBitMask_LevelHeight;
			}

			// Types with no analyzer column, such as orientation, give 0, so OR-ing the result
			// changes nothing.
			return (int) enumTPSMeasurementBitMaskFlags.eBitMask_Empty;		//nothing set. 
		}

        private short m_edmMode;
        /// <summary>
        /// EDM-measurement mode - TPS 1200. (According to GSI documentation) Can be 0,1,2 or 10
        /// 0 = default
        /// 1 = use fast distance measurement
        /// 2 =  use long range distance measurement. Accuracy not assured.
        /// 10 = use slow distance measurement for interferometer only
        /// </summary>
        public short EdmMode
        {
            get
            {
                return m_edmMode;
            }
            set
            {
                if (!value.Equals(m_edmMode))
                {
                    m_edmMode = value;
                    OnPropertyChanged();
                }
            }
        }

        private GmObservation.EnumMeasurementState m_enumState;
        /// <summary>
        /// State of measurement
        /// </summary>
        public GmObservation.EnumMeasurementState State
        {
            get
            {
                return m_enumState;
            }
            set
            {
                if (!value.Equals(m_enumState))
                {
                    m_enumState = value;
                    OnPropertyChanged();
                }
            }
        }

        private int _tpsSetupId;
		/// <summary>
		/// TPSSetupId of measurement (from TPSSetup table)
		/// </summary>
		public int TpsSetupId
		{
			get
			{
				return _tpsSetupId;
			}
			set
			{
				if ( value == _tpsSetupId )
				{
					return; // no property change. 
				}

				_tpsSetupId = value;
				OnPropertyChanged();
			}
		}

		private GmTpsSetup _tpsSetup;
		/// <summary>
		/// TPSSetup object of measurement (Includes InstrumentHeight and Orientation)
		/// </summary>
		public GmTpsSetup TpsSetup
		{
			get
			{
				return _tpsSetup;
			}
			set
			{
				if ( value == _tpsSetup )
				{
					return; // no property change. 
				}

				_tpsSetup = value;
				OnPropertyChanged();
			}
		}

		private int _pointId;
		/// <summary>
		/// The point ID of the tps measurement
		/// </summary>
		public int PointId
		{
			get
			{
				return _pointId;
			}
			set
			{
				if ( value == _pointId )
				{
					return; // no property change. 
				}

				_pointId = value;
				OnPropertyChanged();
			}
		}

		GmPoint _point;
		/// <summary>
		/// The Point the tps measurement belongs to.
		/// </summary>
		public GmPoint Point
		{
			get
			{
				return _point;
			}
			set
			{
				if ( value == _point )
				{
					return; // no property change. 
				}

				_point = value;
				OnPropertyChanged();
			}
		}

		private int _pointGroupId;
		/// <summary>
		/// The Id of the point group the point belongs to
		/// </summary>
		public int PointGroupId
		{
			get
			{
				return _pointGroupId;
			}
			set
			{
				if ( value == _pointGroupId )
				{
					return; // no property change. 
				}

				_pointGroupId = value;
				OnPropertyChanged();
			}
		}

		private GmPointGroup _pointGroup;
		/// <summary>
		/// The point group the point belongs to
		/// </summary>
		public GmPointGroup PointGroup
		{
			get
			{
				return _pointGroup;
			}
			set
			{
				if ( value == _pointGroup )
				{
					return; // no property change. 
				}

                _pointGroup = value;
				OnPropertyChanged();
			}
		}

		#endregion

		#region ToString

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
            const string Format = "Id={0}," +
				"Hz={1:0.000}," +
				"V={2:0.000}," +
				"Slope={3:0.000}";

            return string.Format(
					Format,
					_id,
					m_hzAngle,
					m_vAngle,
					m_slopeDistance );

		}

		#endregion

		#region helper func

		/// <summary>
		/// Is observation type valid for TPSMeasurement object
		/// </summary>
		[Pure]
		public bool IsValidObservationType( GmObservationType.enumObservationType eType )
		{
			// Only angle and slope-distance types count as valid, even though GetMeasValue also
			// answers for ppm, orientation and instrument height.
			return eType == GmObservationType.enumObservationType.typeObservationHzAngle ||
			       eType == GmObservationType.enumObservationType.typeObservationVAngle ||
			       eType == GmObservationType.enumObservationType.typeObservationSlopeDistanceRaw ||
			       eType == GmObservationType.enumObservationType.typeObservationSlopeDistanceAtmosPpmCorrected ||
			       eType == GmObservationType.enumObservationType.typeObservationSlopeDistanceRefPpmCorrected ||
			       eType == GmObservationType.enumObservationType.typeObservationCorrectedHzAngle ||
			       eType == GmObservationType.enumObservationType.typeObservationCorrectedVAngle;
		}


		/// <summary>
		/// GetMeasValue of this measurement based on the observation type
		/// </summary>
		/// <param name="eType">Type of measurement
		/// abstract observation types that are calculated of tpsmeasurement values (eg corrected angle) 
		/// are implemented but cannot be added as a definition since they will not be transferred to the motor.
		/// </param>
		/// <returns>Measurement value in SI units. Angles are in radian.</returns>
		[Pure]
		public double GetMeasValue( GmObservationType.enumObservationType eType )
		{
			// Any type not listed here returns 0.0, so 0.0 cannot tell an unsupported type apart
			// from a real zero.
			switch ( eType )
			{
				case GmObservationType.enumObservationType.typeObservationHzAngle:
					return HzAngle;
				case GmObservationType.enumObservationType.typeObservationVAngle:
					return VAngle;
				case GmObservationType.enumObservationType.typeObservationSlopeDistanceRaw:
					return SlopeDistance;
				case GmObservationType.enumObservationType.typeObservationSlopeDistanceAtmosPpmCorrected:
					// The ppm is scaled to a factor. Example: 100 m with AtmosPpm 20 gives 100 *
					// 1.00002 = 100.002 m.
					return SlopeDistance * ( 1 + ( AtmosPpm / 1000000 ) );
				case GmObservationType.enumObservationType.typeObservationSlopeDistanceRefPpmCorrected:
					return SlopeDistance * ( 1 + ( RefPpm / 1000000 ) );
				case GmObservationType.enumObservationType.typeObservationCorrectedHzAngle:
					// Without a linked setup there is no correction, as in the orientation case
					// below.
					return HzAngle + (TpsSetup == null ? 0.0 : TpsSetup.Orientation);
				case GmObservationType.enumObservationType.typeObservationCorrectedVAngle:
					return VAngle + (TpsSetup == null ? 0.0 : TpsSetup.VCircleIndexCorr);
				case GmObservationType.enumObservationType.typeObservationOrientation:
					// Returns 0.0 when no setup is linked.
					return TpsSetup == null ? 0.0 : TpsSetup.Orientation;

				case GmObservationType.enumObservationType.typeObservationInstrumentHeight:
					return TpsSetup == null ? 0.0 : TpsSetup.InstrumentHeight;

				case GmObservationType.enumObservationType.typeObservationAtmosPpm:
					return AtmosPpm;
				case GmObservationType.enumObservationType.typeObservationRefPpm:
					return RefPpm;
			}
			return 0.0;
		}

		/// <summary>
		/// Gets all measurement values
		/// </summary>
		public Dictionary<GmObservationType.enumObservationType, double> GetAllMeasurementValues( )
		{
			// Both corrected angle types are included; without a linked TpsSetup they hold the raw
			// angles.
			var observationTypes = new List<GmObservationType.enumObservationType>
			                       {
				                       GmObservationType.enumObservationType.typeObservationHzAngle,
				                       GmObservationType.enumObservationType.typeObservationVAngle,
				                       GmObservationType.enumObservationType.typeObservationSlopeDistanceRaw,
				                       GmObservationType.enumObservationType.typeObservationSlopeDistanceAtmosPpmCorrected,
				                       GmObservationType.enumObservationType.typeObservationSlopeDistanceRefPpmCorrected,
				                       GmObservationType.enumObservationType.typeObservationCorrectedHzAngle,
				                       GmObservationType.enumObservationType.typeObservationCorrectedVAngle,
				                       GmObservationType.enumObservationType.typeObservationOrientation,
				                       GmObservationType.enumObservationType.typeObservationInstrumentHeight
			                       };

			// The list holds no duplicate keys, so ToDictionary cannot throw on a repeated type.
			return observationTypes.ToDictionary( type => type, GetMeasValue );
		}

		#endregion


		#region BaseClass implementation
		/// <summary>
		/// Gets the sensor identifier.
		/// </summary>
		/// <value>The sensor identifier.</value>
		public int SensorId
		{
			// This needs a linked TpsSetup; it has no fallback value.
			get { return TpsSetup.TpsSensorId; }
		}

		/// <summary>
		/// Gets the type of the face.
		/// </summary>
		/// <value>The type of the face.</value>
		public enumFaceType FaceType {
			get
			{
				return m_enumFace;
			}
		}
		#endregion
	}
}
