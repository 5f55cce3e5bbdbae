/*
 * Holds a key/value string pair as a job element, with the ID and state kept by GmBaseIdEx.
 * Equality compares state, ID, key and value, but sorting uses only the inherited ID-then-state
 * comparison. The Key and Value setters mark the object Modified only when the text actually
 * changes. Assign and the copy constructor copy the fields directly and raise no events.
 */
using System;
using Alrinor.Common;
using Alrinor.ObtaVia.Core.Data.Project;

namespace Alrinor.ObtaVia.Core.Data.Projects
{
    [Serializable]
    public class GmGlobalSetting : GmBaseIdEx, IAssignable<GmGlobalSetting>, IEquatable<GmGlobalSetting>
    {
        private string _key;
        private string _value;

        #region CTOR

        public GmGlobalSetting() { }

        public GmGlobalSetting(GmGlobalSetting gmGlobalSetting)
        {
            Assign(gmGlobalSetting);
        }
        #endregion

        #region Assignment, Comparison

        public bool Assign(GmGlobalSetting other)
        {
            if (other == null)
                return false;
            _key = other._key;
            _value = other._value;
            // GmBaseIdEx.Assign copies the ID and then the state, so after copying the object
            // carries the source's state rather than Modified.
            return base.Assign(other);
        }

        public override bool Assign(object other)
        {
            if (ReferenceEquals(null, other) || other.GetType() != GetType()) return false;
            if (ReferenceEquals(this, other)) return true;
            return Assign((GmGlobalSetting)other);
        }

        public bool Equals(GmGlobalSetting other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // The string comparisons here are ordinal and case-sensitive; the inherited part
            // checks state and ID.
            return base.Equals(other) 
                && string.Equals(_key, other._key)
                && string.Equals(_value, other._value);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GmGlobalSetting)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The inherited hash is the ID (0 * 397 ^ ID), and unchecked lets the
                // multiplications wrap. For example, ID 5 with a null key and value gives 5 * 397
                // = 1985, then 1985 * 397 = 788045.
                int hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (_key != null ? _key.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_value != null ? _value.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(GmGlobalSetting left, GmGlobalSetting right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(GmGlobalSetting left, GmGlobalSetting right)
        {
            return !Equals(left, right);
        }

        public override bool IsValid
        {
            // Both key and value must be non-empty, so a setting with either one null or empty is
            // invalid.
            get { return !string.IsNullOrEmpty(Key) && !string.IsNullOrEmpty(Value); }
        }

        #endregion

        #region Properties

        public string Key
        {
            get { return _key; }
            set
            {
                if (value != _key)
                {
                    _key = value;
                    OnPropertyChanged("Key");
                }
            }
        }

        public string Value
        {
            get { return _value; }
            set
            {
                if (value != _value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        #endregion

    }
}
