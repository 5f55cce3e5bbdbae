using System;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// A communication box identified by name and host name, with its configuration kept as an XML
    /// string.
    /// </summary>
    [Serializable]
    public class GmComBox : GmBaseNamedIdEx, IAssignable<GmComBox>, IEquatable<GmComBox>
    {
        private DateTime _creationTime;
        private String _hostName;
        private String _xmlConfig;

        #region C-Tor

        public GmComBox()
        {
        }

        public GmComBox(GmComBox gmComBox)
        {
            Assign(gmComBox);
        }

        #endregion C-Tor

        #region IAssignable<GmComBox> Members

        public Boolean Assign(GmComBox other)
        {
            if (other == null)
            {
                return (false);
            }

            // Plain field copy; the strings are shared references, which is fine because strings
            // cannot change.
            _creationTime = other._creationTime;
            _hostName = other._hostName;
            _xmlConfig = other._xmlConfig;
            return (base.Assign(other));
        }

        public override Boolean Assign(Object other)
        {
            if (ReferenceEquals(null, other) || other.GetType() != GetType())
            {
                return (false);
            }
            if (ReferenceEquals(this, other))
            {
                return (true);
            }
            return (Assign((GmComBox)other));
        }

        #endregion IAssignable<GmComBox> Members

        #region IEquatable<GmComBox> Members

        /// <summary>
        /// Determines whether the specified GmComBox is equal to the current GmComBox.
        /// </summary>
        public Boolean Equals(GmComBox other)
        {
            if (ReferenceEquals(null, other))
            {
                return (false);
            }

            if (ReferenceEquals(this, other))
            {
                return (true);
            }

            // check for equal members
            return ((base.Equals(other)) &&
                    (_creationTime.Equals(other._creationTime)) &&
                    (String.Equals(_hostName, other._hostName)) &&
                    (String.Equals(_xmlConfig, other._xmlConfig))
                   );
        }

        #endregion IEquatable<GmComBox> Members

        #region Equals

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return (false); // left side is null, right side is not
            }
            if (ReferenceEquals(this, obj))
            {
                return (true); // two non null references are the same object
            }
            if (obj.GetType() != GetType())
            {
                return (false); // not the same type
            }
            return (Equals((GmComBox)obj));
        }

        #endregion Equals

        #region GetHashCode

        /// <summary>
        /// Hash function
        /// </summary>
        /// <returns>A hash code for the current GmComBox.</returns>
        public override Int32 GetHashCode()
        {
            unchecked
            {
                Int32 result = base.GetHashCode();
                result = (result * 397) ^ _creationTime.GetHashCode();
                result = (result * 397) ^ (_hostName != null ? _hostName.GetHashCode() : 0);
                result = (result * 397) ^ (_xmlConfig != null ? _xmlConfig.GetHashCode() : 0);
                return (result);
            }
        }

        #endregion GetHashCode

        #region Equality Operator

        /// <summary>
        /// Determines whether two GmComBox instances are equal.
        /// </summary>
        public static Boolean operator ==(GmComBox left, GmComBox right)
        {
            return (Equals(left, right));
        }

        #endregion Equality Operator

        #region Inequality Operator

        /// <summary>
        /// Determines whether two GmComBox instances are not equal.
        /// </summary>
        public static Boolean operator !=(GmComBox left, GmComBox right)
        {
            return (!Equals(left, right));
        }

        #endregion Inequality Operator

        #region IPersistence<GmComBox> Members

        public override Boolean IsValid
        {
            get
            {
                // A box needs both a name and a host name to be saved.
                return ((!String.IsNullOrEmpty(Name)) && (!string.IsNullOrEmpty(HostName)));
            }
        }

        #endregion IPersistence<GmComBox> Members

        #region Properties

        /// <summary>
        /// gets or sets Time to determine changed Comboxes.
        /// </summary>
        /// <value>Time to determine changed Comboxes.</value>
        public DateTime CreationTime
        {
            get
            {
                return (_creationTime.FromDbTime());
            }
            set
            {
                // The time is stored in database form, so it compares exactly with values read
                // back from the database.
                DateTime dt = value.ToDbTime();
                if (dt != _creationTime)
                {
                    _creationTime = dt;
                    OnPropertyChanged("CreationTime");
                }
            }
        }

        /// <summary>
        /// gets or sets HostName.
        /// </summary>
        /// <value>HostName.</value>
        public String HostName
        {
            get
            {
                return (_hostName);
            }
            set
            {
                if (value != _hostName)
                {
                    _hostName = value;
                    OnPropertyChanged("HostName");
                }
            }
        }

        /// <summary>
        /// A content overriding file will overwrite existing ComBoxes !
        /// gets or sets XmlConfig.
        /// </summary>
        /// <value>XmlConfig.</value>
        public String XmlConfig
        {
            get
            {
                return (_xmlConfig);
            }
            set
            {
                if (value != _xmlConfig)
                {
                    _xmlConfig = value;
                    OnPropertyChanged("XmlConfig");
                }
            }
        }

        #endregion Properties
    }
}
