using System;
using System.Xml.Serialization;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Data class representing a stored binary file
    /// </summary>
    [Serializable]
    public class GmFile : GmBaseNamedIdEx, IAssignable<GmFile>, IEquatable<GmFile>
    {
        #region types
        /// <summary>
        /// Different types of logic files
        /// </summary>
        /// <remarks> Values should be the same as in CfVerificationFile</remarks>
        public enum enumFileType
        {
            /// <summary>
            /// Undefined dummy
            /// </summary>
            typeFileUndef,

            /// <summary>
            /// Raw scan data.
            /// </summary>
            typeFileRawScan,

            /// <summary>
            /// TPS measurements and scan data used in the analysis
            /// </summary>
            typeFileMeasScan,

            /// <summary>
            /// Dummy file -- empty crd (GeoTec scene, GedOffice)
            /// </summary>
            typeFileNullScan = 3,

            /// <summary>
            /// Deformation results
            /// </summary>
            typeFileDeformationResultScan = 101,

            /// <summary>
            /// Results of adjustment and AdjResult
            /// </summary>
            typeFileRealResultScan
        }
        #endregion types

        #region private members

        private int _type;
        private DateTime _epoch;
        private byte[] _blob;

        #endregion

        #region constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public GmFile()
        { }

        /// <summary>
        /// Copy constructor 
        /// </summary>
        /// <param name="gmFile">Instance that data should be copied from</param>
        public GmFile(GmFile gmFile)
        {
            Assign(gmFile);
        }
        #endregion

        #region methods
        /// <summary>
        /// Copy data from other instance to this instance.
        /// </summary>
        /// <param name="other">Instance to copy data from</param>
        public bool Assign(GmFile other)
        {
            if (other == null)
                return false;

            _type = other._type;
            _epoch = other._epoch;
            // The byte array is shared with the source, so changes to its contents show up in both
            // instances.
            _blob = other._blob; // shallow 
            return base.Assign(other);
        }

        #endregion methods

        #region overrides: IAssignable, IEquatable , IValid, Object

        /// <summary> Assign property values of other object. </summary>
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
                return true;
            }

            return Assign((GmFile) other);
        }

        /// <summary>
        /// Compares values of this instance and other object 
        /// </summary>
        /// <param name="other">Instance to test</param>
        /// <returns>Result of value comparison</returns>
        public bool Equals(GmFile other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equality of the blob is delegated to EqualsHelper.IsEqual.
            return base.Equals(other)
                && _type == other._type
                && _epoch.Equals(other._epoch)
                && EqualsHelper.IsEqual(_blob, other._blob);
        }

        /// <summary>
        /// Compares values of this instance and other object
        /// </summary>
        /// <param name="obj">instance to test</param>
        /// <returns>Result of value comparison</returns>
        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GmFile) obj);
        }

        /// <summary>Serves as a hash function for a particular type.</summary>
        /// <returns>A hash code for the current. See also <see cref="T:System.Object"/>.GetHashCode.</returns>
        public override int GetHashCode()
        {
            int result = base.GetHashCode();
            result = (result*397) ^ _type;
            result = (result*397) ^ _epoch.GetHashCode();
            // The blob contributes the hash of the array reference, not of its contents.
            result = (result*397) ^ (_blob != null ? _blob.GetHashCode() : 0);
            return result;
        }

        /// <summary>Equal operator replacement to Equals.</summary>
        /// <param name="left">Object instance to compare.</param>
        /// <param name="right">Object instance to compare.</param>
        /// <returns>Result of equality</returns>
        public static bool operator ==(GmFile left, GmFile right)
        {
            return Equals(left, right);
        }

        /// <summary>Not Equal operator replacement to Equals.</summary>
        /// <param name="left">Object instance to compare.</param>
        /// <param name="right">Object instance to compare.</param>
        /// <returns>Result of equality</returns>
        public static bool operator !=(GmFile left, GmFile right)
        {
            return !Equals(left, right);
        }

        /// <summary> test if all mandatory props of object instance have valid content</summary>
        /// <returns>flag if whole instance is valid for a save to project database </returns>
        public override bool IsValid
        {
            get
            {
                // Only a non-empty name is required for saving, and the type and blob are not
                // checked.
                return !string.IsNullOrEmpty(Name);
            }
        }

        #endregion overrides: IAssignable, IEquatable , IValid, Object

        #region properties

        /// <summary>
        /// type of binary object
        /// </summary>
        public int Type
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
        /// moment the data were measured
        /// </summary>
        public DateTime Epoch
        {
            get
            {
                return _epoch;
            }
            set
            {
                if (value != _epoch)
                {
                    _epoch = value;
                    OnPropertyChanged("Epoch");
                }
            }
        }

        /// <summary>
        /// binary data object
        /// </summary>
        public byte[] Blob
        {
            get
            {
                return _blob;
            }
            set
            {
                // Arrays are compared by reference here, so assigning a different array with the
                // same bytes still raises the event.
                if (value != _blob)
                {
                    _blob = value;
                    OnPropertyChanged("Blob");
                }
            }
        }

        #endregion properties
    }
}
