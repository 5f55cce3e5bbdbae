using System;
using System.Xml.Serialization;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Data class representing a digital io card
    /// </summary>
    [Serializable]
    public class GmDigitalIo : GmBaseNamedIdEx, IAssignable<GmDigitalIo>, IEquatable<GmDigitalIo>
    {
        #region private member variables

        /// <summary>
        /// Fields are copied one by one in Assign, compared in Equals and mixed into GetHashCode,
        /// so a new field has to be added in all three places.
        /// </summary>
        private string _cardName;
        private string _address;
        private Int32 _port;
        private Int32 _connection;
        private string _password;
        private Int32 _timeoutInSeconds;
        private Int32 _timeoutOffsetInSeconds;

        #endregion

        #region constructors 
        /// <summary>
        /// Default constructor
        /// </summary>
        public GmDigitalIo()
        { }

        /// <summary>
        /// Copy constructor 
        /// </summary>
        /// <param name="other">Instance that data should be copied from</param>
        public GmDigitalIo(GmDigitalIo other)
        {
            // Assign(null) returns false and leaves every field at its default.
            Assign(other);
        }
        #endregion

        #region methods
        /// <summary>
        /// Copy data from other instance to this instance.
        /// </summary>
        /// <param name="other">Instance to copy data from</param>
        public bool Assign(GmDigitalIo other)
        {
            // A null source is reported as failure and nothing is copied.
            if (other == null)
            {
                return false;
            }
            // These copy the values held by the other instance's properties, and the string fields
            // share their references, which is harmless because strings are immutable.
            _cardName = other.CardName;
            _address = other.Address;
            _port = other.Port;
            _connection = other.Connection;
            _password = other.Password;
            _timeoutInSeconds = other.TimeoutInSeconds;
            _timeoutOffsetInSeconds = other.TimeoutOffsetInSeconds;
            // The base part is copied last, and its result becomes the result of the whole copy.
            return base.Assign(other);
        }

        #endregion methods 
        #region overrides: IAssignable, IEquatable , IValid, Object

        /// <summary> Assign property values of another class instance. </summary>
        /// <param name="other">instance for property reference. </param>
        /// <returns>return true if success</returns>
        public override bool Assign(Object other)
        {
            // perform the different types check
            if (ReferenceEquals(null, other) || other.GetType() != GetType())
            {
                return false;
            }

            // check if same object
            if (ReferenceEquals(this, other))
            {
                // Copying onto itself would change nothing, so it reports success straight away.
                return true;
            }

            return Assign((GmDigitalIo)other);
        }

        /// <summary>
        /// Checks if other object src same type and data
        /// </summary>
        /// <param name="other">Other obj to test equality</param>
        /// <returns>returns true if equal</returns>
        public bool Equals(GmDigitalIo other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // All stored fields, the password included, take part in value equality.
            return base.Equals(other)
                && string.Equals(_cardName, other._cardName)
                && string.Equals(_address, other._address)
                && _port == other._port
                && _connection == other._connection
                && string.Equals(_password, other._password)
                && _timeoutInSeconds == other._timeoutInSeconds
                && _timeoutOffsetInSeconds == other._timeoutOffsetInSeconds;
        }

        /// <summary>
        /// Test if this instance and other object are identical regarding to class values.
        /// </summary>
        /// <param name="obj">Other object for value comparison.</param>
        /// <returns>Result of value comparison.</returns>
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

            // different object type
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((GmDigitalIo)obj);
        }

        /// <summary>Serves as a hash function for a particular type.</summary>
        /// <returns>A hash code for the current. See also <see cref="T:System.Object"/>.GetHashCode.</returns>
        public override int GetHashCode()
        {
            // Each step multiplies by the prime 397 before XOR-ing in the next field, so the order
            // of the fields changes the hash; null strings add 0.
            Int32 result = base.GetHashCode();
            result = (result * 397) ^ (_cardName != null ? _cardName.GetHashCode() : 0);
            result = (result * 397) ^ (_address != null ? _address.GetHashCode() : 0);
            result = (result * 397) ^ _port;
            result = (result * 397) ^ _connection;
            result = (result * 397) ^ (_password != null ? _password.GetHashCode() : 0);
            result = (result * 397) ^ _timeoutInSeconds;
            result = (result * 397) ^ _timeoutOffsetInSeconds;
            return result;
        }

        /// <summary>Equal operator replacement to Equals.</summary>
        /// <param name="left">Object instance to compare.</param>
        /// <param name="right">Object instance to compare.</param>
        /// <returns>Result of equality</returns>
        public static bool operator ==(GmDigitalIo left, GmDigitalIo right)
        {
            // This calls the static object.Equals, which returns true for two nulls and otherwise
            // calls the virtual Equals, so the operator never dereferences a null.
            return Equals(left, right);
        }

        /// <summary>Not Equal operator replacement to Equals.</summary>
        /// <param name="left">Object instance to compare.</param>
        /// <param name="right">Object instance to compare.</param>
        /// <returns>Result of equality</returns>
        public static bool operator !=(GmDigitalIo left, GmDigitalIo right)
        {
            return !Equals(left, right);
        }

        /// <summary> test if all mandatory props of object instance have valid content</summary>
        /// <returns>flag if whole instance is valid for a save to project database </returns>
        public override bool IsValid
        {
            get
            {
                // Only a stored identifier is required; name, address and port are not checked
                // here.
                return ID > 0;
            }
        }

        #endregion overrides: IAssignable, IEquatable , IValid, Object

        #region properties

        /// <summary>
        /// Digital io card name 
        /// </summary>
        public string CardName
        {
            get
            {
                return _cardName;
            }

            set
            {
                // Change notification fires only when the value actually differs, and assigning
                // the same value is silent.
                if (value != _cardName)
                {
                    _cardName = value;
                    OnPropertyChanged("CardName");
                }
            }
        }

        /// <summary>
        /// Url address. To ip address source information  
        /// </summary>
        public string Address
        {
            get
            {
                return _address;
            }

            set
            {
                // String inequality here is by value, so assigning an equal string with a
                // different reference does not raise an event.
                if (value != _address)
                {
                    _address = value;
                    OnPropertyChanged("Address");
                }
            }
        }

        /// <summary>
        /// Digital Io port number  
        /// </summary>
        public Int32 Port
        {
            get
            {
                return _port;
            }

            set
            {
                // No range check is applied to the port, and any Int32 is accepted.
                if (value != _port)
                {
                    _port = value;
                    OnPropertyChanged("Port");
                }
            }
        }

        /// <summary>
        /// Connection setting of the digital io
        /// </summary>
        public Int32 Connection
        {
            get
            {
                return _connection;
            }

            set
            {
                if (value != _connection)
                {
                    _connection = value;
                    OnPropertyChanged("Connection");
                }
            }
        }

        /// <summary>
        /// Password for digital io
        /// </summary>
        public string Password
        {
            get
            {
                return _password;
            }

            set
            {
                if (value != _password)
                {
                    _password = value;
                    OnPropertyChanged("Password");
                }
            }
        }

        /// <summary>
        /// Timeout for the receiving of acknowledge to execute command 
        /// </summary>
        public Int32 TimeoutInSeconds
        {
            get
            {
                return _timeoutInSeconds;
            }

            set
            {
                // The timeout is stored as given, and zero or negative values are not rejected.
                if (value != _timeoutInSeconds)
                {
                    _timeoutInSeconds = value;
                    OnPropertyChanged("TimeoutInSeconds");
                }
            }
        }

        /// <summary>
        /// Time offset
        /// </summary>
        public Int32 TimeoutOffsetInSeconds
        {
            get
            {
                return _timeoutOffsetInSeconds;
            }

            set
            {
                if (value != _timeoutOffsetInSeconds)
                {
                    _timeoutOffsetInSeconds = value;
                    OnPropertyChanged("TimeoutOffsetInSeconds");
                }
            }
        }


        #endregion properties
    }
}
