using System;
using System.Xml.Serialization;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Data class representing an event
    /// Positioning events are: Generic Setup, Generic Epoch, Free Station, Polar Setup,
    /// Polar Epoch, Daily Polar Cycle, Daily Measurement + Polar Epoch
    /// </summary>
    [Serializable]
    public class GmEvent : GmBaseIdEx, IAssignable<GmEvent>, IEquatable<GmEvent>
    {
        #region private member variables

        /// <summary>
        /// Description starts as an empty string rather than null, so a freshly created event
        /// compares and hashes with "".
        /// </summary>
        private string _description = "";
        private int _monitoringSysId;
        private int _groupId;
        private int _tpsSensorId;
        private int _genericSensorId;
        private int _actionId;
        private DateTime? _startTime;
        private DateTime? _endTime;
        private int _interval;
        private bool _endTimeValid;
        private bool _continuous;
        private short _faceType;
        private GmAction _action;
        private GmGenericSensor _genericSensor;
        private GmTpsSensor _tpsSensor;
        private GmPointGroup _tpsPointGroup;
        private GmActorGroup _actorGroup;

        #endregion

        #region constructors
        /// <summary>
        /// Constructor.
        /// Default constructor with default values.
        /// </summary>
        public GmEvent()
        {
            // New events default to monitoring system 1, and the copy constructor overwrites this
            // through Assign.
            _monitoringSysId = Constants.DefaultMonitoringSysId;
        }

        /// <summary>
        /// Constructor.
        /// Copy constructor to create object from other object of same type.
        /// </summary> 
        /// <param name="gmEvent">instance to copy data from. </param>
        public GmEvent(GmEvent gmEvent)
        {
            // A null source leaves every field at its default, including monitoring system 0
            // instead of 1.
            Assign(gmEvent);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Assign properties from source data classt to thisinstance
        /// </summary>
        /// <param name="other">Source data class.</param>
        /// <returns>return true when success.</returns>
        public bool Assign(GmEvent other)
        {
            if (other == null) 
            {
                return false;
            }

            _description = other._description;
            _monitoringSysId = other._monitoringSysId;
            _groupId = other._groupId;
            _tpsSensorId = other._tpsSensorId;
            _genericSensorId = other._genericSensorId;
            _actionId = other._actionId;
            _startTime = other._startTime;
            _endTime = other._endTime;
            _interval = other._interval;
            _endTimeValid = other._endTimeValid;
            _continuous = other._continuous;
            _faceType = other._faceType;
            // Referenced objects such as the action, sensors and groups are shared with the
            // source, not duplicated.
            _action = other._action;
            _genericSensor = other._genericSensor;
            _tpsSensor = other._tpsSensor;
            _tpsPointGroup = other._tpsPointGroup;
            _actorGroup = other._actorGroup;

            // The base part is copied last, and its result becomes the result of the whole copy.
            return base.Assign(other); 
        } 

        #endregion public methods

        #region overrides

        /// <summary>
        /// Assign object properties to class properties with different type check.
        /// </summary>
        /// <param name="other">instance to copy data from.</param>
        /// <returns>return true when success.</returns>
        public override bool Assign(Object other)
        {
            // check for different types
            if (ReferenceEquals(null, other) || other.GetType() != GetType())
            {
                return false;
            }
            // check if same object instead of copy
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Assign((GmEvent) other);
        }

        /// <summary>
        /// Checks equal values of this instance and source data class instance.
        /// </summary>
        /// <param name="other">Instance of data source class.</param>
        /// <returns>Result of value comparison.</returns>
        public bool Equals(GmEvent other)
        {
            if (ReferenceEquals(null, other)) 
            {
                return false;
            }

            if (ReferenceEquals(this, other)) 
            {
                return true;
            }

            // Referenced objects are compared by value through their own Equals, so two events
            // pointing at equal but distinct sensors count as equal.
            return base.Equals(other) 
                && Equals(_action, other._action)
                && Equals(_genericSensor, other._genericSensor)
                && Equals(_tpsSensor, other._tpsSensor)
                && Equals(_tpsPointGroup, other._tpsPointGroup)
                && Equals(_actorGroup, other._actorGroup)
                && Equals(_description, other._description)
                && _monitoringSysId == other._monitoringSysId
                && _groupId == other._groupId 
                && _tpsSensorId == other._tpsSensorId
                && _genericSensorId == other._genericSensorId
                && _actionId == other._actionId
                && Equals(_startTime, other._startTime)
                && Equals(_endTime, other._endTime)
                && _interval == other._interval
                && _endTimeValid.Equals(other._endTimeValid)
                && _continuous.Equals(other._continuous)
                && _faceType == other._faceType;
        }

        /// <summary>
        /// Checks equal values of this instance and any object ( function will ensure equal object types)
        /// </summary>
        /// <param name="obj">object instance </param>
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

            return Equals((GmEvent)obj);
        }

        /// <summary>Serves as a hash function for a particular type.</summary>
        /// <returns>A hash code for the current. <see cref="T:System.Object"/>.GetHashCode.</returns>
        public override int GetHashCode()
        {
            int result = base.GetHashCode();

            result = ( result * 397 ) ^ (_description != null ? _description.GetHashCode() : 0);
            result = ( result * 397 ) ^ _monitoringSysId;
            result = ( result * 397 ) ^ _groupId;
            result = ( result * 397 ) ^ _tpsSensorId;
            result = ( result * 397 ) ^ _genericSensorId; 
            result = ( result * 397 ) ^ _actionId; 
            // The nullable times hash to 0 when they have no value.
            result = ( result * 397 ) ^ _startTime.GetHashCode();
            result = ( result * 397 ) ^ _endTime.GetHashCode();
            result = ( result * 397 ) ^ _interval.GetHashCode();
            result = ( result * 397 ) ^ _endTimeValid.GetHashCode();
            result = ( result * 397 ) ^ _continuous.GetHashCode();
            result = ( result * 397 ) ^ _faceType.GetHashCode();

            return result;
        }

        /// <summary>Equal operator replacement to Equals.</summary>
        /// <param name="left">Object instance to compare.</param>
        /// <param name="right">Object instance to compare.</param>
        /// <returns>Result of equality</returns>
        public static bool operator ==(GmEvent left, GmEvent right)
        {
            // The static object.Equals handles null on either side before calling the virtual
            // Equals.
            return Equals(left, right);
        }

        /// <summary>Not Equal operator replacement to Equals.</summary>
        /// <param name="left">Object instance to compare.</param>
        /// <param name="right">Object instance to compare.</param>
        /// <returns>Result of equality</returns>
        public static bool operator !=(GmEvent left, GmEvent right)
        {
            return !Equals(left, right);
        }

        /// <summary> test if all mandatory props of object instance have valid content</summary>
        /// <returns>flag if whole instance is valid for a save to project database </returns>
        public override bool IsValid
        {
            get
            {
                // Only a stored identifier is required for saving.
                return ID > 0;
            }
        }

        #endregion overrides

        #region computed properties


        /// <summary>
        /// true if event is "active" (= has "valid somewhere in the future" times)
        /// </summary>
        public bool IsActive
        {
            get
            {
                // A continuous event counts as active even when its interval is 0.
                return Interval > 0 || Continuous;
            }
        }

        #endregion



        #region public methods

        /// <summary>
        /// Convert a (nullable) date time into milliseconds of day (or 0 if no valid time)
        /// </summary>
        /// <param name="time">Date time for retrieval</param>
        /// <returns>Time of day in msec</returns>
        private static int GetMsecOfDay(System.DateTime? time)
        {
            // A missing time counts as midnight, which is 0 ms.
            if (time == null)
                return 0;  
            // Only the time of day is used, so the date part of StartTime and EndTime is ignored.
            // The cast fits because a day has at most 86,400,000 ms.
            return (int)(time.Value.TimeOfDay.TotalMilliseconds);
        }

        /// <summary>
        ///  find date time when alarm should trigger next
        /// </summary>
        public DateTime CalculateNextTrigger(DateTime dtCurrent)
        {
            // A zero interval returns DateTime.MaxValue, meaning "never", unless the event is
            // continuous.
            if (Interval == 0 && !Continuous)
                return DateTime.MaxValue;

            // The day is built with Local kind, so the trigger times are local times.
            DateTime dtDay = new DateTime(dtCurrent.Year, dtCurrent.Month, dtCurrent.Day, 0, 0, 0, DateTimeKind.Local);

            // start time of event on this day
            DateTime dtEventStart = dtDay;
            if (null != StartTime)
                dtEventStart = dtDay.AddMilliseconds(GetMsecOfDay(StartTime));

            // end time of event on this day (next day if event end is earlier
            // than event start)
            DateTime dtEventEnd = dtDay.AddDays(1);
            if (null != EndTime)
            {
                int msec = GetMsecOfDay(EndTime);
                // if event end is zero, or one second before midnight
                // then the end is midnight on the next day
                if (msec == 0 || msec == ((int)(TimeSpan.TicksPerDay / TimeSpan.TicksPerMillisecond) - 1000) )
                    msec = ((int)(TimeSpan.TicksPerDay / TimeSpan.TicksPerMillisecond));
                dtEventEnd = dtDay.AddMilliseconds(msec);
            }

            // For an overnight window such as 22:00–06:00 the end comes before the start, so the
            // start moves to 22:00 of the previous day.
            if (dtEventEnd < dtEventStart)
                dtEventStart = dtEventStart.AddDays(-1.0);

            // move the event window forward day by day until the current time
            // is not after the event end
            for (; dtCurrent > dtEventEnd; dtEventStart = dtEventStart.AddDays(1.0), dtEventEnd = dtEventEnd.AddDays(1.0)) ;

            // check if current time before start
            if (dtCurrent < dtEventStart)
                return dtEventStart;

            DateTime trigger;           
            // For fixed intervals, triggers land on whole multiples of Interval counted from the
            // window start, not from the current time.
            if (!Continuous)
            {
                // first calculation of the next trigger
                int nextMsecTrigger = 0;
                // "normal calculation"
                TimeSpan diff = dtCurrent - dtEventStart;
                // Integer division gives the number of intervals already completed. For example,
                // 1,500,000 / 600,000 = 2, so the next trigger falls at start + 3 × 600,000 ms.
                nextMsecTrigger = (int)(diff.TotalMilliseconds) / Interval;

                trigger = dtEventStart.AddMilliseconds((nextMsecTrigger + 1) * Interval);
            }
            else
            {
                // Continuous events fire ContinuousIntervalMsec (1000 ms) after the current time,
                // regardless of Interval.
                trigger = dtCurrent.AddMilliseconds(ContinuousIntervalMsec);             
            }


            // if still in event, we found the next trigger, otherwise
            // start again on the next day
            if (trigger >= dtEventEnd)
            {
                trigger = dtEventStart.AddDays(1);
            }


            return trigger;
        }

        #endregion public methods





        #region properties

        /// <summary>
        /// interval in msec used for continuous events
        /// </summary>
        public static int ContinuousIntervalMsec
        {
            get
            {
                // This is a fixed value of 1000 ms.
                return 1000;
            }
        }

        /// <summary>
        /// reference to action
        /// </summary>
        public GmAction Action
        {
            get
            {
                return _action;
            }
            set
            {
                // The static Equals compares by value, so assigning an equal but distinct object
                // keeps the old reference and stays silent.
                if (!Equals(value, _action))
                {
                    _action = value;
                    OnPropertyChanged("Action");
                }
            }
        }

        /// <summary>
        /// reference to generic sensor
        /// </summary>
        public GmGenericSensor GenericSensor
        {
            get
            {
                return _genericSensor;
            }
            set
            {
                if (!Equals(value, _genericSensor))
                {
                    _genericSensor = value;
                    OnPropertyChanged("GenericSensor");
                }
            }
        }

        /// <summary>
        /// reference to TPS sensor
        /// </summary>
        public GmTpsSensor TpsSensor
        {
            get
            {
                return _tpsSensor;
            }
            set
            {
                if (!Equals(value, _tpsSensor))
                {
                    _tpsSensor = value;
                    OnPropertyChanged("TpsSensor");
                }
            }
        }

        /// <summary>
        /// TPS point group
        /// referenced by event, if in event measurement of polar points including refpoints or not only refpoints
        /// </summary>
        public GmPointGroup TpsPointGroup
        {
            get
            {
                return _tpsPointGroup;
            }
            set
            {
                if (!Equals(value, _tpsPointGroup))
                {
                    _tpsPointGroup = value;
                    OnPropertyChanged("TpsPointGroup");
                }
            }
        }

        /// <summary>
        /// reference to point group that contains sensors which have a motorized tripod as actors.
        /// </summary>
        public GmActorGroup ActorGroup
        {
            get
            {
                return _actorGroup;
            }
            set
            {
                if (!Equals(value, _actorGroup))
                {
                    _actorGroup = value;
                    OnPropertyChanged("ActorGroup");
                }
            }
        }
        /// <summary>
        /// textual description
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
        /// monitoring system the point is defined in
        /// </summary>
        /// <remarks>Mantis #4983: identical names of events (but all on different monitoring system)</remarks>
        public int MonitoringSysId
        {
            get
            {
                return _monitoringSysId;
            }

            set
            {
                if (value != _monitoringSysId)
                {
                    _monitoringSysId = value;
                    OnPropertyChanged("MonitoringSysId");
                }
            }
        }

        /// <summary>
        /// reference to point group if measured sensor is a TPS
        /// </summary>
        public int GroupId
        {
            get
            {
                return _groupId;
            }
            set
            {
                if (value != _groupId)
                {
                    _groupId = value;
                    OnPropertyChanged("GroupId");
                }
            }
        }

        /// <summary>
        /// reference to TPS sensor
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
        /// reference to generic sensor if any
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
        /// reference to action
        /// </summary>
        public int ActionId
        {
            get
            {
                return _actionId;
            }
            set
            {
                if (value != _actionId)
                {
                    _actionId = value;
                    OnPropertyChanged("ActionId");
                }
            }
        }

        /// <summary>
        /// time of day (1st day is 1.1.1900) for start of event activity
        /// </summary>
        public DateTime? StartTime
        {
            get
            {
                return _startTime;
            }
            set 
            {
                if (value != _startTime)
                {
                    _startTime = value;
                    OnPropertyChanged("StartTime");
                }
            }
        }

        /// <summary>
        /// time of day (1st day is 1.1.1900) for end of event activity
        /// </summary>
        public DateTime? EndTime
        {
            get
            {
                return _endTime;
            }
            set
            {
                if (value != _endTime)
                {
                    _endTime = value;
                    OnPropertyChanged("EndTime");
                }
            }
        }

        /// <summary>
        /// interval for event execution in msec (clear: not used, if continous is true)
        /// </summary>
        public int Interval
        {
            get
            {
                return _interval;
            }
            set
            {
                if (value != _interval)
                {
                    _interval = value;
                    OnPropertyChanged("Interval");
                }
            }
        }
        /// <summary>
        /// specification if the end time is valid (StartTime never valid; special behaviour)
        /// </summary>
        public bool EndTimeValid
        {
            get
            {
                return _endTimeValid;
            }
            set
            {
                if (value != _endTimeValid)
                {
                    _endTimeValid = value;
                    OnPropertyChanged("EndTimeValid");
                }
            }
        }

        
        /// <summary>
        /// specification if this event should run continously
        /// </summary>
        public bool Continuous
        {
            get
            {
                return _continuous;
            }
            set
            {
                if (value != _continuous)
                {
                    _continuous = value;
                    OnPropertyChanged("Continuous");
                }
            }
        }
        
        /// <summary>
        /// face type or the first epoch, all other epochs alternate and cannot be changed by the user
        /// (only valid for Polar Epoch)
        /// </summary>
        public short FaceType
        {
            get
            {
                return _faceType;
            }
            set
            {
                if (value != _faceType)
                {
                    _faceType = value;
                    OnPropertyChanged("FaceType");
                }
            }
        }
        #endregion properties
    }
}
