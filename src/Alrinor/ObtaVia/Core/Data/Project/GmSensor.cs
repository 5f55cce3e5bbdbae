using System;
using System.Xml.Serialization;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Data class representing a sensor object. 
    /// </summary>
    [Serializable]
    public abstract class GmSensor : GmBaseNamedIdEx
	{
		#region types
		/// <summary>
		/// Values identify the specific sensor type.
		/// </summary>
        public enum enumGenericSensors
        {
            /// <summary>Non existing generic sensor type value.</summary>
            typeGenericSensorInvalid = -1,

            /// <summary>Generic sensor type sensor for TPS1000 instruments.</summary>
            typeGenericSensorTPS1000 = 0,

            /// <summary>Generic sensor type sensor for TPS1100 instruments.</summary>
            typeGenericSensorTPS1100 = 1,

            /// <summary>Generic sensor type sensor for TPS1200 instruments.</summary>
            typeGenericSensorTPS1200 = 2,

            /// <summary>Generic sensor type sensor for GPS instruments.</summary>
            typeGenericSensorGPSNMEA = 3,

            /// <summary>Generic sensor type sensor for Temperature sensors.</summary>
            typeGenericSensorTemperature_STS = 4,

            /// <summary>Generic sensor type sensor for Pressure sensors.</summary>
            typeGenericSensorPressure_STS = 5,

            /// <summary>Generic sensor type sensor for combined (Temperature and Pressure) sensors.</summary>
            typeGenericSensorCombinedTemperaturePressure_STS = 6,

            /// <summary>Generic sensor type sensor for Alrinor Nivel20 sensors.</summary>
            typeGenericSensorNivel20 = 7,

            /// <summary>Generic sensor type sensor for rain gauges.</summary>
            typeGenericSensorRainGauge = 8,

            /// <summary>Generic sensor type sensor for Humidity sensors.</summary>
            typeGenericSensorHumidity_Reinhardt = 9,

            /// <summary>Generic sensor type sensor for combined sensors (Temperature, Pressure and Humidity).</summary>
            typeGenericSensorTempPressHumidity_Reinhardt = 10,

            /// <summary>Obsolete: Generic sensor type sensor for extensiometers.</summary>
            obsoleteTypeGenericSensorExtensoMeter = 11,

            /// <summary>Generic sensor type sensor for DynaOpt piezo electric waterlevel sensors.</summary>
            typeGenericSensorWaterlevelPiezoDynaOpt = 12,

            /// <summary>Generic sensor type sensor for Disto Sensors.</summary>
            typeGenericSensorAlrinorDisto = 13,

            /// <summary>Obsolete: Generic sensor type sensor for GPS instruments with TCPIP.</summary>
            obsoleteTypeGenericSensorGPSNMEA_TCPIP = 14,

            /// <summary>Generic sensor type sensor for Spider GPS data.</summary>
            typeGenericSensorGPSSpider_RealTimeProducts = 15,

            /// <summary>Generic sensor type sensor for Spider GPS postprocessing data.</summary>
            typeGenericSensorGPSSpider_PostprocessingProducts = 16,

            /// <summary>Generic sensor type sensor for Alrinor Level sensors.</summary>
            typeGenericSensorAlrinorLevel = 17,

            /// <summary>Generic sensor type sensor for Campbell data loggers.</summary>
            typeGenericSensorCampbellDatalogger = 18,

            /// <summary>Generic sensor type sensor for web based temperature, pressure and humidity sensors.</summary>
            typeGenericSensorWuTWebTempPressHumidity = 19,

            /// <summary>Generic sensor type sensor for Geodimeter instruments.</summary>
            typeGenericSensorGeodimeter = 20,

            /// <summary>Generic sensor type sensor for TM30/TS30 instruments.</summary>
            typeGenericSensorTM30TS30 = 21,

            /// <summary>Generic sensor type sensor for NS15P single axis inclinometers.</summary>
            typeGenericSensorSingleAxisInclinometerNS15P = 22,

            /// <summary>Generic sensor type sensor for TS15 instruments.</summary>
            typeGenericSensorTS15 = 23,

            /// <summary>Generic sensor type sensor for Vaisala WXT520 weather sensors.</summary>
            typeGenericSensorVaisalaWXT520 = 24,

            /// <summary>Generic sensor type sensor for TM50/TS50 instruments.</summary>
            typeGenericSensorTM50TS50 = 25,

            /// <summary>Generic type sensor for IDS radar</summary>
            typeGenericSensorIdsRadar = 26,

            /// <summary>Last Sensor Type in enum</summary>
            typeGenericSensorLast,
            
            /// <summary>Generic sensor for adjustment sensor</summary>
            typeGenericSensorAdjustment = 96,

            /// <summary>Generic sensor type sensor for sinex imports.</summary>
            typeGenericSensorSinex = 97,

            /// <summary>Generic type sensor for camera sensor.</summary>
            typeGenericCameraSensor = 98,

            /// <summary>Generic sensor type sensor for virtual Instruments.</summary>
            typeGenericVirtualSensor = 99,

            /// <summary>Generic type for multiple sensors setups.</summary>
            typeGenericMultipleSensors = 100,

            /// <summary>Generic sensor type value for point target sensors.</summary>
            typeGenericSensorTargetPoint = -1
        }
		#endregion types


        #region private members

        /// <summary>
        /// These fields take part in Assign, Equals and GetHashCode, so a new field needs all
        /// three.
        /// </summary>
        private int _monitoringSysId;
        private enumGenericSensors _type;
        private CommunicationParam _commParam;
        private bool _active; 
        private DateTime _creationTime;
        private string _description;
        #endregion private members



        #region constructors

        /// <summary>
        /// Constructor.
        /// Default constructor with default values.
        /// </summary>
        protected GmSensor() 
        {
            // The property is set directly here, and its setter raises no change notification.
            MonitoringSysId = Constants.DefaultMonitoringSysId;
        }

        /// <summary>
        /// Constructor.
        /// Copy constructor to create object from other object of same type.
        /// </summary> 
        /// <param name="gmSensor">instance to copy data from. </param>
        protected GmSensor(GmSensor gmSensor) 
        {
            Assign(gmSensor);
        }
        #endregion constructors


 
        #region public methods 

        /// <summary>
        /// Assign properties from source data classt to thisinstance
        /// </summary>
        /// <param name="other">Source data class.</param>
        /// <returns>return true when success.</returns>
        protected bool Assign(GmSensor other)
        {
            // A null source is reported as failure and nothing is copied.
            if (other == null)
            {
                return false;
            }
            _monitoringSysId = other._monitoringSysId;
            _type = other._type;
            _active = other._active;
            _creationTime = other._creationTime;
            _description = other._description;

            // The communication parameters are rebuilt from their raw text rather than shared, and
            // a null source value stays null.
            if (other._commParam != null)
            {
                _commParam = CommunicationParam.CreateFromRawParam(other._commParam.GetRawParam());
            }
            else
            {
                _commParam = null;
            }

            // The base part is copied last, and its result becomes the result of the whole copy.
            return base.Assign(other);
        }
  

        #endregion public methods  
        #region computed properties

        /// <summary>
        /// true if this is a GPS sensor
        /// </summary>
        public bool IsGpsSensor
        {
            get
            {
                return IsGpsSensorType(Type);
            }
        }


        /// <summary>
        /// true if this is a TPS sensor
        /// </summary>
        public bool IsTpsSensor
        {
            get
            {
                return IsTpsSensorType(Type);
            }
        }
        #endregion 



        /// <summary>
        /// test if sensor type is a gps sensor 
        /// </summary>
        public static bool IsGpsSensorType(enumGenericSensors type)
        {
            // Both GPS NMEA types, including the obsolete TCP/IP one, count as GPS, as do both
            // Spider product types.
            if ( type == enumGenericSensors.typeGenericSensorGPSNMEA ) 
                return true;

            if ( type == enumGenericSensors.obsoleteTypeGenericSensorGPSNMEA_TCPIP )
                return true;

            if ( type == enumGenericSensors.typeGenericSensorGPSSpider_RealTimeProducts ) 
                return true;

            if ( type == enumGenericSensors.typeGenericSensorGPSSpider_PostprocessingProducts ) 
                return true;

            return false;
        }
        
        /// <summary>
        /// test if sensor type is a tps sensor 
        /// </summary>
        public static bool IsTpsSensorType(enumGenericSensors type)
        {
            // Only these six instrument types count as TPS, and a new total station type must be
            // added here to be treated as one.
            if ( type == enumGenericSensors.typeGenericSensorTPS1000 ) 
                return true;

            if ( type == enumGenericSensors.typeGenericSensorTPS1100 ) 
                return true;

            if ( type == enumGenericSensors.typeGenericSensorTPS1200 ) 
                return true;

            if ( type == enumGenericSensors.typeGenericSensorTS15 ) 
                return true;

            if ( type == enumGenericSensors.typeGenericSensorTM30TS30 ) 
                return true;

            if ( type == enumGenericSensors.typeGenericSensorTM50TS50 ) 
                return true;

            return false;
        }
 


        #region overrides

        /// <summary>
        /// Checks equal values of this instance and source data class instance.
        /// </summary>
        /// <param name="other">Instance of data source class.</param>
        /// <returns>Result of value comparison.</returns>
        protected bool Equals(GmSensor other)
        {
            if (ReferenceEquals(null, other)) 
            {
                return false;
            }

            if (ReferenceEquals(this, other)) 
            {
                return true;
            }

            // When this side has no communication parameters, they only match if the other side
            // has none either.
            var commParamMatch = _commParam != null ? _commParam.Equals(other._commParam) : other._commParam == null;

            return commParamMatch
                 && base.Equals(other)
                 && _monitoringSysId == other._monitoringSysId
                 && _type == other._type
                 && _active.Equals(other._active)
                 && _creationTime.Equals(other._creationTime)
                && Equals(_description, other._description);
        }

        /// <summary>Serves as a hash function for a particular type.</summary>
        /// <returns>A hash code for the current. <see cref="T:System.Object"/>.GetHashCode.</returns>
        public override int GetHashCode()
        {
            int result = base.GetHashCode();

            result = ( result * 397 ) ^ _monitoringSysId;
            result = ( result * 397 ) ^ (int)_type;
            result = ( result * 397 ) ^ _active.GetHashCode();
            result = ( result * 397 ) ^ _creationTime.GetHashCode();
            result = ( result * 397 ) ^ (_description != null ? _description.GetHashCode() : 0);
            result = ( result * 397 ) ^ (_commParam != null ? _commParam.GetHashCode() : 0);

            return result;
        }


 

        #endregion overrides

        /// <summary>
        /// Determine if content of instance is valid for save
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return !string.IsNullOrEmpty(_name); 
            }
        }

        /// <summary>
        /// Implementation of ToString method
        /// </summary>
        /// <returns> Descriptive stings</returns>
        public override string ToString()
        {
            return Name;
        }

        #region properties

        /// <summary>
        /// monitoring system (monitoring system id) - for distributed projects (special systems, e.g. "test")
        /// </summary>
        public int MonitoringSysId
        {
            get
            {
                return _monitoringSysId;
            }
            set
            {
                // Unlike the other properties, this setter raises no change notification.
                _monitoringSysId = value;
            }
        }

        /// <summary>
        /// type of sensor - values from enumGenericSensors
        /// </summary>
        public enumGenericSensors Type
        {
            get
            {
                return _type;
            }

            set
            {
                if (value != _type)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// communication configuration parameters of the sensor
        /// </summary>
        [XmlElement("SerialCommParam", typeof(SerialCommParam))]
        [XmlElement("SocketCommParam", typeof(SocketCommParam))]
        [XmlElement("NoCommParam", typeof(NoCommParam))]
        public CommunicationParam CommParam
        {
            get { return _commParam; }
            set
            {
                // The static Equals compares by value, and null on either side is handled there.
                if (!Equals(_commParam, value))
                {
                    _commParam = value;
                    OnPropertyChanged("CommParam");
                }
            }
        }

        /// <summary>
        /// Flag if the sensor is active
        /// </summary>
        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                if (value != _active)
                {
                    _active = value;
                    OnPropertyChanged("Active");
                }
            }
        }

        /// <summary>
        /// Creation time
        /// </summary>
        public DateTime CreationTime
        {
            // The value is stored in database form and converted back on read, so reading may not
            // return exactly what was written.
            get
            {
                return _creationTime.FromDbTime();
            }
            set
            {
                // Change detection compares the converted values, so inputs that convert to the
                // same database time raise no event.
                DateTime date = value.ToDbTime();
                if (date != _creationTime)
                {
                    _creationTime = date;
                    OnPropertyChanged("CreationTime");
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

        #endregion properties
    }
}
