/*
 * Groups a list of limit checks under a monitoring system id with a free-text description, and has
 * a name from its base. Assign copies the scalar fields and passes the check list to
 * ListHelper.Assign. Equals compares the base, description, id and then the list through
 * ListHelper.IsEqual. The hash covers the base, description and id but not the list, so classes
 * that differ only in their checks hash alike. IsValid requires a non-empty name.
 */
using System;
using System.Collections.Generic;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    [Serializable]
    public class GmLimitClass : GmBaseNamedIdEx, IAssignable<GmLimitClass>, IEquatable<GmLimitClass>
    {
        #region private fields

        private int _monitoringSysId;
        private string _description;
        private List<GmLimitCheck> _limitChecks;
        #endregion

        #region construction

        public GmLimitClass()
        {
            // Only this constructor creates the list, so LimitChecks is non-null on a new default
            // instance.
            _limitChecks = new List<GmLimitCheck>();
        }

        public GmLimitClass(GmLimitClass gmLimitClass)
        {
            // A null argument makes Assign return false before the list is touched, so
            // _limitChecks stays null and LimitChecks returns null.
            Assign(gmLimitClass);
        }
        #endregion

        #region interface IAssignable<GmLimitClass>

        public bool Assign(GmLimitClass other)
        {
            if (other == null)
            {
                return false;
            }

            _description = other._description;
            _monitoringSysId = other._monitoringSysId;
            // The field is passed by ref so that ListHelper.Assign can replace the list this
            // instance holds.
            ListHelper.Assign(ref _limitChecks, other._limitChecks);

            return base.Assign(other);
        }

        #endregion

        #region interface IAssignable

        public override bool Assign(object other)
        {
            if (ReferenceEquals(null, other)){return false;}
            if (other.GetType() != GetType()) { return false; }
            if (ReferenceEquals(this, other)){return true;}
            return Assign((GmLimitClass)other);
        }

        #endregion

        #region interface IEquatable<GmLimitClass>

        public bool Equals(GmLimitClass other)
        {
            if (ReferenceEquals(null, other)) { return false; }
            if (ReferenceEquals(this, other)) { return true; }

            // The scalar comparisons come first, so the list comparison runs only when everything
            // else already matches.
            return base.Equals(other)
                && string.Equals( _description, other._description)
                && (_monitoringSysId == other._monitoringSysId)
                && ListHelper.IsEqual(_limitChecks, other._limitChecks);                
        }

        #endregion

        #region override object


        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            if (obj.GetType() != GetType()) { return false; }

            return Equals((GmLimitClass)obj);
        }


        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = base.GetHashCode();
                hashCode = (hashCode*397) ^ (_description != null ? _description.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ _monitoringSysId.GetHashCode();
                return hashCode;
            }
        }
        #endregion

        #region operators

        public static bool operator ==(GmLimitClass left, GmLimitClass right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(GmLimitClass left, GmLimitClass right)
        {
            return !Equals(left, right);
        }
        #endregion

        #region Properties

        public override bool IsValid
        {
            get { return !string.IsNullOrEmpty(_name); }
        }

        #region MonitoringSysId

        public int MonitoringSysId
        {
            get { return _monitoringSysId; }
            set
            {
                if (value != _monitoringSysId)
                {
                    _monitoringSysId = value;
                    OnPropertyChanged("MonitoringSysId");
                }
            }
        }
        #endregion

        #region Description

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
        #endregion

        #region LimitChecks

        public List<GmLimitCheck> LimitChecks
        {
            get { return _limitChecks; }
            set
            {
                // The test compares references, so a new list with the same contents still raises
                // a notification, and changing the returned list in place raises none.
                if (!ReferenceEquals(value,_limitChecks))
                {
                    _limitChecks = value;
                    OnPropertyChanged("LimitChecks");
                }
            }
        }
        #endregion
        #endregion
    }
}
