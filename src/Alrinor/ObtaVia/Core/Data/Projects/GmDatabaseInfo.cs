/*
 * Wraps an integer version as a job element, with copying, ordering and value equality built on
 * the state kept in GmBaseEx. Ordering and equality look at the inherited StateOfObject first and
 * the version second. Assign and the copy constructor copy both values without going through the
 * setter.
 */
using System;
using System.Windows.Forms;

using Alrinor.ObtaVia.Core.Data.Project;
using Alrinor.Common;

// All classes in this file are VALUE types, so do not forget to correct the 2 compare methods when adding members!

namespace Alrinor.ObtaVia.Core.Data.Projects
{
    [Serializable]
    public class GmDatabaseInfo : GmBaseEx, IAssignable<GmDatabaseInfo>, IEquatable<GmDatabaseInfo>
    {
        private int _version;

        #region CTORs

        public GmDatabaseInfo() { }

        public GmDatabaseInfo(GmDatabaseInfo gmDatabaseInfo)
        {
            Assign(gmDatabaseInfo);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version.</value>
        public int Version
        {
            get { return _version; }
            // Unlike the setters of the other job elements, this one neither checks for an equal
            // value nor calls OnPropertyChanged, so changing Version leaves StateOfObject as it
            // was and raises no PropertyChanged event.
            set { _version = value; }
        }

        #endregion

        #region Validation, Assignment, Comparison

        public bool Assign(GmDatabaseInfo other)
        {
            if (other == null)
                return false;

            _version = other._version;

            return base.Assign(other);
        }

        public override bool Assign(object other)
        {
            // Null or an object of another runtime type, even a subclass, gives false; assigning
            // an instance to itself gives true and copies nothing.
            if (ReferenceEquals(null, other) || other.GetType() != GetType()) return false;
            if (ReferenceEquals(this, other)) return true;
            return Assign((GmDatabaseInfo)other);
        }

        public int CompareTo(GmDatabaseInfo other)
        {
            if (other == null)
                throw new NullReferenceException();

            // State decides first and the version only breaks ties: two Unchanged instances with
            // versions 2 and 5 give a negative result.
            var result = base.CompareTo(other);
            if (result != 0)
                return result;

            return _version.CompareTo(other._version);
        }

        public override int CompareTo(object other)
        {
            if (other == null)
                throw new NullReferenceException();
            if (other is GmDatabaseInfo)
                return CompareTo((GmDatabaseInfo) other);

            throw new NullReferenceException();
        }

        public bool Equals(GmDatabaseInfo other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            return base.Equals(other)
                && _version == other._version;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == GetType() && Equals((GmDatabaseInfo)obj);
        }

        public override int GetHashCode()
        {
            // base.GetHashCode() is 0, so the hash equals the version: version 3 gives 0 * 397 ^ 3
            // = 3.
            return (base.GetHashCode() * 397) ^ _version;
        }

        public static bool operator ==(GmDatabaseInfo left, GmDatabaseInfo right)
        {
            // Static object.Equals is true for two nulls and false if only one is null; otherwise
            // it calls the Equals(object) override above.
            return Equals(left, right);
        }

        public static bool operator !=(GmDatabaseInfo left, GmDatabaseInfo right)
        {
            return !Equals(left, right);
        }

        public override bool IsValid
        {
            get
            {
                return (Version > 0);
            }
        }

        #endregion

    }
}
