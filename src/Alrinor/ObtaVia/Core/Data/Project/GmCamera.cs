/*
 * Holds one camera record with a type, an address, a state, an epoch, a comment, a point and a
 * list of pictures, and adds copying, equality and change notification on top of GmBaseNamedIdEx.
 * The copy constructor and both Assign overloads lead into Assign(GmCamera), which copies this
 * class's fields and then lets the base class copy its own. Equals(Object) and the == and !=
 * operators lead into Equals(GmCamera). The operators go through the static Object.Equals, so null
 * operands are settled before any override runs. Property setters raise OnPropertyChanged only
 * when the stored value changes, and the epoch is kept internally in database time form.
 */
using System;
using System.Collections.Generic;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    [Serializable]
    public class GmCamera : GmBaseNamedIdEx, IAssignable<GmCamera>, IEquatable<GmCamera>
    {
        /// <summary>
        /// These are the values StorePictureInDb writes to _state. State can hold any other number,
        /// and StorePictureInDb reads any such number as false.
        /// </summary>
        public enum EnumPictureStorage
        {
            enumDoNotStorePicture = 0,
            enumStoreDownloadedPictureInDb = 3, // Bit 1 : 2^0 && Bit 2 : 2^1 => Bit0 + Bit1 => 1 + 2 = 2 + 1 = 3
        }

        private Int32 _type;
        private String _address;
        /// <summary>
        /// State and StorePictureInDb both read and write this one field.
        /// </summary>
        private Int32 _state;
        /// <summary>
        /// Holds the value produced by ToDbTime; Epoch converts it on every get and set.
        /// </summary>
        private DateTime _epoch;
        private String _comment;
        private Int32 _pointId;
        private GmPoint _point;
        /// <summary>
        /// May be null. Equals compares it, while GetHashCode leaves it out, so equal cameras still
        /// hash alike.
        /// </summary>
        private List<GmPicture> _pictures;

        #region C-Tor

        public GmCamera()
        {
        }

        /// <summary>
        /// Copies through Assign(GmCamera). When gmCamera is null nothing is copied and every field
        /// keeps its default.
        /// </summary>
        public GmCamera(GmCamera gmCamera)
        {
            Assign(gmCamera);
        }

        #endregion C-Tor

        #region IAssignable<GmCamera> Members

        /// <summary>
        /// Returns false when other is null and leaves every field untouched. Otherwise it copies
        /// this class's fields first and returns whatever the base Assign reports.
        /// </summary>
        public Boolean Assign(GmCamera other)
        {
            if (other == null)
            {
                return (false);
            }

            _type = other._type;
            _address = other._address;
            _state = other._state;
            _epoch = other._epoch;
            _comment = other._comment;
            _pointId = other._pointId;
            _point = other._point;
            // The field is passed by ref, so ListHelper.Assign can set _pictures itself and not
            // just a local copy of the reference.
            ListHelper.Assign(ref _pictures, other._pictures);
            return (base.Assign(other));
        }

        /// <summary>
        /// Accepts only an object of exactly the same runtime type, so a subclass instance gives
        /// false. Assigning an object to itself returns true without copying.
        /// </summary>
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
            return (Assign((GmCamera)other));
        }

        #endregion IAssignable<GmCamera> Members

        #region IEquatable<GmCamera> Members

        /// <summary>
        /// Determines whether the specified GmCamera is equal to the current GmCamera.
        /// </summary>
        public Boolean Equals(GmCamera other)
        {
            if (ReferenceEquals(null, other))
            {
                return (false);
            }

            if (ReferenceEquals(this, other))
            {
                return (true);
            }
            // Pictures are checked before the field comparisons, through ListHelper.IsEqual, with
            // each picture's Epoch as the key.
            if (!ListHelper.IsEqual(_pictures, other._pictures, p => p.Epoch))
            {
                return (false);
            }

            // check for equal members
            return ((base.Equals(other)) &&
                    (_type == other._type) &&
                    (String.Equals(_address, other._address)) &&
                    (_state == other._state) &&
                    (_epoch.Equals(other._epoch)) &&
                    (String.Equals(_comment, other._comment)) &&
                    (Object.Equals(_point, other._point)) &&
                    (_pointId == other._pointId)
                   );
        }

        #endregion IEquatable<GmCamera> Members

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
            // Requiring the exact runtime type means a subclass instance never equals a GmCamera
            // in either direction.
            if (obj.GetType() != GetType())
            {
                return (false); // not the same type
            }
            return (Equals((GmCamera)obj));
        }

        #endregion Equals

        #region GetHashCode

        /// <summary>
        /// Hash function
        /// </summary>
        /// <returns>A hash code for the current GmCamera.</returns>
        public override Int32 GetHashCode()
        {
            // unchecked lets the multiply-by-397 steps wrap on overflow instead of throwing, even
            // in a checked build.
            unchecked
            {
                // Starts from the base hash and then folds in each field that Equals also
                // compares. A null string or a null point contributes 0.
                Int32 result = base.GetHashCode();
                result = (result * 397) ^ _type;
                result = (result * 397) ^ (_address != null ? _address.GetHashCode() : 0);
                result = (result * 397) ^ _state;
                result = (result * 397) ^ _epoch.GetHashCode();
                result = (result * 397) ^ (_comment != null ? _comment.GetHashCode() : 0);
                result = (result * 397) ^ (_point != null ? _point.GetHashCode() : 0);
                result = (result * 397) ^ _pointId;
                return (result);
            }
        }

        #endregion GetHashCode

        #region Equality Operator

        /// <summary>
        /// Determines whether two GmCamera instances are equal.
        /// </summary>
        public static Boolean operator ==(GmCamera left, GmCamera right)
        {
            // The static Object.Equals gives true when both operands are null and false when only
            // one is; otherwise it calls the Equals(Object) override.
            return (Equals(left, right));
        }

        #endregion Equality Operator

        #region Inequality Operator

        /// <summary>
        /// Determines whether two GmCamera instances are not equal.
        /// </summary>
        public static Boolean operator !=(GmCamera left, GmCamera right)
        {
            return (!Equals(left, right));
        }

        #endregion Inequality Operator

        #region IPersistence<GmCamera> Members

        public override Boolean IsValid
        {
            get
            {
                // Needs both a non-empty Name and a non-empty Address; null and the empty string
                // are treated the same.
                return ((!String.IsNullOrEmpty(Name)) && (!string.IsNullOrEmpty(Address)));
            }
        }

        #endregion IPersistence<GmCamera> Members

        #region Properties

        /// <summary>
        /// gets or sets storing in DB.
        /// </summary>
        /// <value><b>true</b> if picture is stored in Db.</value>
        public Boolean StorePictureInDb
        {
            get
            {
                // True only when _state is exactly 3. For example, after State = 1 this reads
                // false.
                return (_state == (Int32)EnumPictureStorage.enumStoreDownloadedPictureInDb);
            }
            set
            {
                // Writes _state directly instead of going through State, so this setter raises no
                // "State" notification.
                _state = (Int32)(value
                                     ? EnumPictureStorage.enumStoreDownloadedPictureInDb
                                     : EnumPictureStorage.enumDoNotStorePicture);
            }
        }

        public Int32 Type
        {
            get
            {
                return (_type);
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

        public String Address
        {
            get
            {
                return (_address);
            }
            set
            {
                if (value != _address)
                {
                    _address = value;
                    OnPropertyChanged("Address");
                }
            }
        }

        public Int32 State
        {
            get
            {
                return (_state);
            }
            set
            {
                if (value != _state)
                {
                    _state = value;
                    OnPropertyChanged("State");
                }
            }
        }

        public DateTime Epoch
        {
            get
            {
                // Converts the stored database-form value back with FromDbTime on every read.
                return (_epoch.FromDbTime());
            }
            set
            {
                // The incoming value is converted before the comparison. Two inputs that map to
                // the same database time therefore raise no change event.
                DateTime dt = value.ToDbTime();
                if (dt != _epoch)
                {
                    _epoch = dt;
                    OnPropertyChanged("Epoch");
                }
            }
        }

        /// <summary>
        ///     Part or whole the string is set to GmComBox.HostName on before save in DB.
        ///     gets or sets comment.
        /// </summary>
        /// <value>comment.</value>
        public String Comment
        {
            get
            {
                return (_comment);
            }
            set
            {
                if (value != _comment)
                {
                    _comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }

        /// <summary>
        /// gets or sets the point id.
        /// </summary>
        /// <value>The point id.</value>
        public Int32 PointId
        {
            get
            {
                return (_pointId);
            }
            set
            {
                if (value != _pointId)
                {
                    _pointId = value;
                    OnPropertyChanged("PointId");
                }
            }
        }

        /// <summary>
        /// gets or sets the GmPoint where we safe this GmCamera
        /// </summary>
        /// <value>The point.</value>
        public GmPoint Point
        {
            get
            {
                return (_point);
            }
            set
            {
                if (value != _point)
                {
                    _point = value;
                    OnPropertyChanged("Point");
                }
            }
        }

        /// <summary>
        /// gets or sets the pictures
        /// </summary>
        /// <value>pictures</value>
        public List<GmPicture> Pictures
        {
            get
            {
                // Returns the live list, so changes a caller makes to it change this camera
                // directly.
                return (_pictures);
            }
            set
            {
                // Compares by reference. Setting the same list instance again, even after its
                // contents changed, raises no "Pictures" notification.
                if (!ReferenceEquals(value, _pictures))
                {
                    _pictures = value;
                    OnPropertyChanged("Pictures");
                }
            }
        }

        #endregion Properties
    }
}
