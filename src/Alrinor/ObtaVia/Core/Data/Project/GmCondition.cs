/*
 * Holds a set of numeric, time and flag settings plus a weekday bit mask, built on GmBaseIdEx with
 * the same copying, equality and change-notification pattern as the other data classes. The copy
 * constructor and Assign(object) lead into Assign(GmCondition). Equals(object) and the operators
 * lead into Equals(GmCondition), which checks this class's fields and then the base.
 * ElapsedTimeAsTimeSpan splits a fractional count of minutes into hours, minutes and seconds.
 * GetNextValidDay moves a date forward to the first weekday whose bit is set in the mask. The
 * action start and end times are stored in database time form and converted on each property
 * access.
 */
using System;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    [Serializable]
    public class GmCondition : GmBaseIdEx, IAssignable<GmCondition>, IEquatable<GmCondition>
    {
        #region ConditionOption

        /// <summary>
        /// Each day bit is 1 &lt;&lt; (int)DayOfWeek, where Sunday is 0, which is how
        /// GetNextValidDay tests it. DayAllWeek, 127, is all seven bits together.
        /// </summary>
        public enum enumConditionOptions
        {
            Day0Sunday = 1,
            Day1Monday = 2,
            Day2Tuesday = 4,
            Day3Wednesday = 8,
            Day4Thursday = 16,
            Day5Friday = 32,
            Day6Saturday = 64,
            DayAllWeek = 127,
        }

        #endregion

        private int _numberOfMessages;
        private double _timeout;
        private int _pointGroupId;
        private double _actionInterval;
        private int _triggerIfToleranceLevelChanged;
        private DateTime _actionStartTime;
        private DateTime _actionEndTime;
        /// <summary>
        /// Fractional minutes. The part after the decimal point becomes seconds in
        /// ElapsedTimeAsTimeSpan.
        /// </summary>
        private double _elapsedTimeInMinutes;
        private bool _messageTypeRelated;
        private bool _pointRelated;
        /// <summary>
        /// Day bits from enumConditionOptions; GetNextValidDay reads only bits 0 to 6.
        /// </summary>
        private int _options;

        //// C-TOR

        public GmCondition()
        {
            // A new condition starts with every weekday enabled. The copy constructor skips this
            // line and takes the other condition's value instead.
            _options = (int)(enumConditionOptions.DayAllWeek); // day all week
        }

        /// <summary>
        /// Initializes a new instance of the GmCondition class.
        /// </summary>
        public GmCondition(GmCondition other)
        {
            // If other is null, Assign returns false and every field stays at its default,
            // including _options, which stays 0.
            Assign(other);
        }

        #region IAssignable<GmCondition> Members

        /// <summary>
        /// Copies every field of this class and then the base class members. With null it returns
        /// false and changes nothing.
        /// </summary>
        public bool Assign(GmCondition other)
        {
            if (other == null)
            {
                return false;
            }

            _numberOfMessages = other._numberOfMessages;
            _timeout = other._timeout;
            _pointGroupId = other._pointGroupId;
            _actionInterval = other._actionInterval;
            _triggerIfToleranceLevelChanged = other._triggerIfToleranceLevelChanged;
            _actionStartTime = other._actionStartTime;
            _actionEndTime = other._actionEndTime;
            _elapsedTimeInMinutes = other._elapsedTimeInMinutes;
            _messageTypeRelated = other._messageTypeRelated;
            _pointRelated = other._pointRelated;
            _options = other._options;
            return base.Assign(other);
        }

        public override bool Assign(object other)
        {
            // Only the exact same runtime type is accepted, so a subclass instance gives false.
            // Self-assignment returns true without copying.
            if (ReferenceEquals(null, other) || other.GetType() != GetType())
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return Assign((GmCondition)other);
        }

        #endregion

        #region IEquatable<GmCondition> Members

        /// <summary>
        /// Determines whether the specified GmCondition is equal to the current GmCondition.
        /// </summary>
        public bool Equals(GmCondition other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // check for equal members
            return base.Equals(other) &&
                   _numberOfMessages == other._numberOfMessages &&
                   _timeout.Equals(other._timeout) &&
                   _pointGroupId == other._pointGroupId &&
                   _actionInterval.Equals(other._actionInterval) &&
                   _triggerIfToleranceLevelChanged == other._triggerIfToleranceLevelChanged &&
                   _actionStartTime.Equals(other._actionStartTime) &&
                   _actionEndTime.Equals(other._actionEndTime) &&
                   _elapsedTimeInMinutes.Equals(other._elapsedTimeInMinutes) &&
                   _messageTypeRelated.Equals(other._messageTypeRelated) &&
                   _pointRelated.Equals(other._pointRelated) &&
                   _options.Equals(other._options);
        }

        #endregion

        #region Equals

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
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
            // Requiring the exact runtime type means a subclass instance never compares equal to a
            // GmCondition.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((GmCondition)obj);
        }

        #endregion

        #region GetHashCode

        /// <summary>
        /// Hash function
        /// </summary>
        /// <returns>A hash code for the current GmCondition.</returns>
        public override int GetHashCode()
        {
            // Seeds with the base hash, then mixes in every field that Equals compares by
            // multiplying by 397 and XOR-ing in the next value.
            int result = base.GetHashCode();
            result = (result * 397) ^ _numberOfMessages;
            result = (result * 397) ^ _timeout.GetHashCode();
            result = (result * 397) ^ _pointGroupId;
            result = (result * 397) ^ _actionInterval.GetHashCode();
            result = (result * 397) ^ _triggerIfToleranceLevelChanged;
            result = (result * 397) ^ _actionStartTime.GetHashCode();
            result = (result * 397) ^ _actionEndTime.GetHashCode();
            result = (result * 397) ^ _elapsedTimeInMinutes.GetHashCode();
            result = (result * 397) ^ _messageTypeRelated.GetHashCode();
            result = (result * 397) ^ _pointRelated.GetHashCode();
            result = (result * 397) ^ _options.GetHashCode();

            return result;
        }

        #endregion

        #region Equality Operator

        /// <summary>
        /// Determines whether two GmCondition instances are equal.
        /// </summary>
        public static bool operator ==(GmCondition left, GmCondition right)
        {
            // Object.Equals settles null operands first and otherwise calls the Equals(object)
            // override.
            return Equals(left, right);
        }

        #endregion

        #region Inequality Operator

        /// <summary>
        /// Determines whether two GmCondition instances are not equal.
        /// </summary>
        public static bool operator !=(GmCondition left, GmCondition right)
        {
            return !Equals(left, right);
        }

        #endregion

        public TimeSpan ElapsedTimeAsTimeSpan
        {
            get
            {
                // With ElapsedTimeInMinutes = 90.5, hours = (int)1.508 = 1 and minutes =
                // (int)(90.5 % 60) = (int)30.5 = 30.
                int hours = (int)(ElapsedTimeInMinutes / 60.0);
                int minutes = (int)(ElapsedTimeInMinutes % 60);
                // The fraction of a minute is multiplied by 60 and truncated, so 90.5 gives 30
                // seconds and the result is 1:30:30.
                int seconds = (int)((ElapsedTimeInMinutes - System.Math.Truncate(ElapsedTimeInMinutes)) * 60.0);
                return new TimeSpan(hours, minutes, seconds);
            }
        }

        public DateTime GetNextValidDay(DateTime dt)
        {
            // With no weekday bit set, for example _options = 0 after copying from null, the date
            // comes back unchanged, as if every day were allowed.
            if ((_options & (int)GmCondition.enumConditionOptions.DayAllWeek) == 0)
            {
                return dt; // no options activated - use it every day
            }
            // Check if today is valid
            int dow = (int)dt.DayOfWeek;
            // Walks at most seven days forward. Because at least one of the seven bits is set
            // here, one of these days always matches before the bound is reached.
            for (int i = 0; i < 7; ++i) // do not run infinite loop
            {
                // For example, with Monday | Friday = 34 and dt a Wednesday (dow 3), bit 8 fails,
                // then Thursday's bit 16 fails, then Friday's bit 32 matches, so dt plus two days
                // is returned.
                if ((_options & (1 << dow)) != 0)
                {
                    break;
                }
                // AddDays keeps the time of day, so only the date moves forward.
                dt = dt.AddDays(1.0);
                dow = (dow + 1) % 7;
            }
            return dt;
        }

        #region IPersistence<GmCondition> Members

        public override bool IsValid
        {
            get
            {
                // Only a positive ID makes the condition valid; no other setting is checked.
                return (ID > 0);
            }
        }

        #endregion

        public int NumberOfMessages
        {
            get { return _numberOfMessages; }
            set
            {
                if (value != _numberOfMessages)
                {
                    _numberOfMessages = value;
                    OnPropertyChanged("NumberOfMessages");
                }
            }
        }

        public double Timeout
        {
            get { return _timeout; }
            set
            {
                // Uses IsDifferent with Constants.Epsilon, unlike the exact double.Equals checks
                // in ActionInterval and ElapsedTimeInMinutes. Equals and GetHashCode still use the
                // stored value exactly.
                if (value.IsDifferent(_timeout, Constants.Epsilon))
                {
                    _timeout = value;
                    OnPropertyChanged("Timeout");
                }
            }
        }

        public int PointGroupId
        {
            get { return _pointGroupId; }
            set
            {
                if (value != _pointGroupId)
                {
                    _pointGroupId = value;
                    OnPropertyChanged("PointGroupId");
                }
            }
        }

        public double ActionInterval
        {
            get { return _actionInterval; }
            set
            {
                // double.Equals treats NaN as equal to NaN, so assigning NaN twice raises only one
                // notification.
                if (!value.Equals(_actionInterval))
                {
                    _actionInterval = value;
                    OnPropertyChanged("ActionInterval");
                }
            }
        }

        public int TriggerIfToleranceLevelChanged
        {
            get { return _triggerIfToleranceLevelChanged; }
            set
            {
                if (value != _triggerIfToleranceLevelChanged)
                {
                    _triggerIfToleranceLevelChanged = value;
                    OnPropertyChanged("TriggerIfToleranceLevelChanged");
                }
            }
        }

        public DateTime ActionStartTime
        {
            get { return _actionStartTime.FromDbTime(); }
            set
            {
                // Converted with ToDbTime before the comparison, so both the stored value and the
                // change check are in database form; the getter converts back.
                var dt = value.ToDbTime();
                if (dt != _actionStartTime)
                {
                    _actionStartTime = dt;
                    OnPropertyChanged("ActionStartTime");
                }
            }
        }

        public DateTime ActionEndTime
        {
            get { return _actionEndTime.FromDbTime(); }
            set
            {
                // Handled the same way as ActionStartTime: converted before comparing and stored
                // in database form.
                var dt = value.ToDbTime();
                if (dt != _actionEndTime)
                {
                    _actionEndTime = dt;
                    OnPropertyChanged("ActionEndTime");
                }
            }
        }

        public double ElapsedTimeInMinutes
        {
            get { return _elapsedTimeInMinutes; }
            set
            {
                if (!value.Equals(_elapsedTimeInMinutes))
                {
                    _elapsedTimeInMinutes = value;
                    OnPropertyChanged("ElapsedTimeInMinutes");
                }
            }
        }

        public bool MessageTypeRelated
        {
            get { return _messageTypeRelated; }
            set
            {
                if (value != _messageTypeRelated)
                {
                    _messageTypeRelated = value;
                    OnPropertyChanged("MessageTypeRelated");
                }
            }
        }

        public bool PointRelated
        {
            get { return _pointRelated; }
            set
            {
                if (value != _pointRelated)
                {
                    _pointRelated = value;
                    OnPropertyChanged("PointRelated");
                }
            }
        }

        public int Options
        {
            get { return _options; }
            set
            {
                // Any int is stored. Bits above the seven days affect equality and the hash, but
                // GetNextValidDay ignores them.
                if (value != _options)
                {
                    _options = value;
                    OnPropertyChanged("Options");
                }
            }
        }
    }
}
