using System;
using System.Collections.Generic;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
	/// <summary>
	/// Class that represents a total station sensor item
	/// </summary>
	[Serializable]
	public class GmTpsSensor : GmSensor, IAssignable<GmTpsSensor>, IEquatable<GmTpsSensor>
	{
        /// <summary>
		/// Constructor
		/// </summary>
		public GmTpsSensor( )
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GmTpsSensor"/> class.
        /// </summary>
        /// <param name="gmTpsSensor">of the GmTpsSensor.</param>
        public GmTpsSensor(GmTpsSensor gmTpsSensor)
        {
            // A null source leaves every field at its default.
            this.Assign(gmTpsSensor);
        }

		#region fields
		/// <summary>
		/// CarrierWaveLength of EDM
		/// </summary>
		private double _carrierWaveLength;

		/// <summary>
		/// Refractivity of TPS
		/// </summary>
		private double _refractivity;

		/// <summary>
		/// MainModulationFrequency of TPS
		/// </summary>
		private double _mainModulationFrequency;

		/// <summary>
		/// TPS unit length in meters (0,01 Gon, 0.1 mGM)
		/// </summary>
		private double _unitLength;

		/// <summary>
		/// Accuracy of EDM in ppm
		/// </summary>
		private double _accuracyPpm;


		/// <summary>
		/// Accuracy of HzAngle in radians
		/// </summary>
		private double _accuracyHzAngle;


		/// <summary>
		/// Accuracy of VAngle in radians
		/// </summary>
		private double _accuracyVAngle;


		/// <summary>
		/// Model of the TPS
		/// </summary>
		private string _model;

        /// <summary>
        /// List of Setups
        /// </summary>
        private List<GmTpsSetup> _setups;
		#endregion

		#region assignment

		/// <summary>
		/// Assigns the specified object to this instance for the ObtaVia Class.
		/// </summary>
		/// <param name="other">The object to copy.</param>
		/// <returns><c>true</c> if the other object assigned or <c>false</c> if other object is null.</returns>
		public bool Assign( GmTpsSensor other )
		{
			// There is no self-assignment check here; only the object overload has one.
			if ( other == null ) return false; 

			_carrierWaveLength = other._carrierWaveLength;
			_refractivity = other._refractivity;
			_mainModulationFrequency = other._mainModulationFrequency;
			_unitLength = other._unitLength;
			_accuracyPpm = other._accuracyPpm;
			_accuracyVAngle = other._accuracyVAngle;
			_accuracyHzAngle = other._accuracyHzAngle;
			_model = other._model;
            // The setup list is copied, so adding to or removing from it changes one sensor only.
            ListHelper.Assign(ref _setups, other._setups);

			return base.Assign( other );
		}

		/// <summary>
		/// Assigns the specified object to this instance for the ObtaVia Class.
		/// </summary>
		/// <param name="other">The object to copy.</param>
		/// <returns><c>true</c> if the other object assigned or <c>false</c> if other object is null.</returns>
		public override bool Assign( object other )
		{
			if ( ReferenceEquals( null, other ) || ( other.GetType() != GetType() ) )
			{
				return false;
			}

			if ( ReferenceEquals( this, other ) )
			{
				return true;
			}

			return Assign( (GmTpsSensor) other);
		}
		#endregion

		#region equality
		/// <summary>
		/// Determines whether the specified <see cref="GmTpsSensor"/> is equal to this instance.
		/// </summary>
		/// <param name="other">The other.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="GmTpsSensor"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public bool Equals( GmTpsSensor other )
		{
			if ( ReferenceEquals( null, other ) )
			{
				return false;
			}
			if ( ReferenceEquals( this, other ) )
			{
				return true;
			}
			// Unlike the measurement, doubles are compared exactly here. ListHelper compares the
			// setup lists.
			return base.Equals( other ) && _carrierWaveLength.Equals( other._carrierWaveLength ) &&
			       _refractivity.Equals( other._refractivity ) && _mainModulationFrequency.Equals( other._mainModulationFrequency ) &&
			       _unitLength.Equals( other._unitLength ) && _accuracyPpm.Equals( other._accuracyPpm ) &&
			       _accuracyHzAngle.Equals(other._accuracyHzAngle) && _accuracyVAngle.Equals(other._accuracyVAngle) &&
			       String.Equals( _model, other._model ) && ListHelper.IsEqual( _setups, other._setups );
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to this instance.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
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
			if ( obj.GetType() != GetType() )
			{
				return false;
			}
			return Equals( (GmTpsSensor) obj );
		}

		/// <summary>
		/// Returns true / false depending on whether or not the two <see cref="GmTpsSensor" /> pointed to by <c>left</c>
		/// and <c>right</c> are equivelent.
		/// </summary>
		/// <returns>If left and right are equivelent.</returns>
		/// <param name="left">The add <see cref="GmTpsSensor" />.</param>
		/// <param name="right">The augend <see cref="GmTpsSensor" />.</param>
		/// <filterpriority>3</filterpriority>
		/// <remarks>Added in v1.0.</remarks>
		public static bool operator ==( GmTpsSensor left, GmTpsSensor right )
		{
			return Equals( left, right );
		}

		/// <summary>
		/// Returns true / false depending on whether or not the two <see cref="GmTpsSensor" /> pointed to by <c>left</c>
		/// and <c>right</c> are not equivelent.
		/// </summary>
		/// <returns>If <c>left</c>and <c>right</c> are not equivelent.</returns>
		/// <param name="left">The left <see cref="GmTpsSensor" />.</param>
		/// <param name="right">The right <see cref="GmTpsSensor" />.</param>
		/// <filterpriority>3</filterpriority>
		/// <remarks>Added in v1.0.</remarks>
		public static bool operator !=( GmTpsSensor left, GmTpsSensor right )
		{
			return !Equals( left, right );
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode( )
		{
			// Only base fields are hashed. This stays consistent with Equals, because equal
			// sensors also have equal base fields.
			return base.GetHashCode();
		}
		#endregion

		#region data members
		/// <summary>
		/// CarrierWaveLength of EDM
		/// </summary>
		public double CarrierWaveLength
		{
			get
			{
				return _carrierWaveLength;
			}
			set
			{
                // The exact double comparison means even tiny changes raise notifications.
                if (!value.Equals(_carrierWaveLength))
				{
					_carrierWaveLength = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Refractivity of TPS
		/// </summary>
		public double Refractivity
		{
			get
			{
				return _refractivity;
			}
			set
			{
                if (!value.Equals(_refractivity))
				{
					_refractivity = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// MainModulationFrequency of TPS
		/// </summary>
		public double MainModulationFrequency
		{
			get
			{
				return _mainModulationFrequency;
			}
			set
			{
                if (!value.Equals(_mainModulationFrequency))
				{
					_mainModulationFrequency = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// TPS unit length in meters (0,01 Gon, 0.1 mGM)
		/// </summary>
		public double UnitLength
		{
			get
			{
				return _unitLength;
			}
			set
			{
                if (!value.Equals(_unitLength))
				{
					_unitLength = value;
					OnPropertyChanged();
				}
			}
		}


		/// <summary>
		/// Accuracy of EDM in ppm
		/// </summary>
		public double AccuracyPpm
		{
			get
			{
				return _accuracyPpm;
			}
			set
			{
                if (!value.Equals(_accuracyPpm))
				{
					_accuracyPpm = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Accuracy of HzAngle
		/// </summary>
		public double AccuracyHzAngle
		{
			get
			{
				return _accuracyHzAngle;
			}
			set
			{
                if (!value.Equals(_accuracyHzAngle))
				{
					_accuracyHzAngle = value;
					OnPropertyChanged();
				}
			}
		}


		/// <summary>
		/// Accuracy of VAngle in radians
		/// </summary>
		public double AccuracyVAngle
		{
			get
			{
				return _accuracyVAngle;
			}
			set
			{
                if (!value.Equals(_accuracyVAngle))
				{
					_accuracyVAngle = value;
					OnPropertyChanged();
				}
			}
		}

		/// <summary>
		/// Model of the TPS
		/// </summary>
		public string Model
		{
			get
			{
				return _model;
			}
			set
			{
				if ( value != _model )
				{
					_model = value;
					OnPropertyChanged();
				}
			}
		}

        /// <summary>
        /// Gets or sets the setups.
        /// </summary>
        /// <value>The setups.</value>
        public List<GmTpsSetup> Setups
        {
            get
            {
                return _setups;
            }
            set
            {
                // Replacing the list reference notifies; changing items inside the same list does
                // not.
                if (value != _setups)
                {
                    _setups = value;
                    OnPropertyChanged();
                }
            }
        }
		#endregion
	}
}
