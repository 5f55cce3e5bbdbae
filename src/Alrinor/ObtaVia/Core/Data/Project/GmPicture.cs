/*
 * Holds one picture record: a byte-array image with its type, an integer state, an epoch, a
 * comment, and the camera, target point and cycle history ids. Each setter stores and announces a
 * value only when it differs, with the epoch compared in ToDbTime form and the image by array
 * reference. Assign copies the fields declared here and then the base. Equals and GetHashCode
 * cover both the base and these fields, and they treat two images as equal only when both refer to
 * the same array.
 */
using System;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Summary description for GmPicture. Ported from C#-GmPicture.
    /// </summary>
    [Serializable]
    public class GmPicture: GmBaseIdEx, IAssignable<GmPicture>, IEquatable<GmPicture>
    {
        #region enum enumPictureType

        /// <summary>
        /// Definition of all picture types
        /// </summary>
        public enum enumPictureType
        {
            /// <summary>
            /// Undef is -1, not 0, so a freshly constructed picture has type typePictureWebCam (0)
            /// and already passes IsValid.
            /// </summary>
            typePictureUndef         = -1,  // unknown picture type
            typePictureWebCam        =  0,
            typePictureScanArea      =  100,
            typePictureScanDeformatArea  = 120,
            typePictureScanDeformatAreaFront  = 130,
            typePictureScanDeformatAreaSide   = 131,
            typePictureScanDeformatAreaTop    = 132,
            typePictureScanMeasArea  = 140
        }

        #endregion

        #region -  Data members

        private int         _state;
        private enumPictureType _type;
        private DateTime    _epoch;
        private string      _comment;
        private int         _cameraId;
        private int         _targetPointId;
        private int         _cycleHistoryId;
        /// <summary>
        /// This array is shared by reference between copies made through Assign.
        /// </summary>
        private Byte[]      _image;

        #endregion

        #region -	Constructor

        public GmPicture()
        {
            // base class without members
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="gmPicture"> Object to be copied</param>
        public GmPicture(GmPicture gmPicture)
        {
            // A null source leaves every field at its default, since Assign returns false and the
            // result is ignored.
            Assign(gmPicture);
        }
        #endregion

        #region -	IAssignable Implementation

        /// <summary>
        /// Deep copy from other model.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Assign(GmPicture other)
        {
            // Returns false for null. There is no self-assignment check, so assigning a picture to
            // itself rewrites each field with its own value before the base copy runs.
            if (other == null)
            {
                return false;
            }

            _state =        other._state;
            _type =         other._type;
            _epoch =        other._epoch;
            _comment =      other._comment;
            _cameraId =     other._cameraId;
            _targetPointId = other._targetPointId;
            _cycleHistoryId = other._cycleHistoryId;
            // Only the array reference is copied, not its bytes, so both pictures share one buffer
            // and a change to its contents shows in both.
            _image =        other._image;

            return base.Assign(other);
        }

        /// <summary>
        /// Copy from an object reference
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override bool Assign(object other)
        {
            if (ReferenceEquals(null, other) || other.GetType() != GetType())
            {
                return false;
            }

            // The exact runtime type must match; self-assignment returns true before the typed
            // copy runs.
            return ReferenceEquals(this, other) || Assign((GmPicture)other);
        }

        public bool Equals(GmPicture other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // The epoch is compared exactly, with no tolerance. The image is compared through
            // object.Equals, which for arrays is reference equality, so two pictures holding
            // identical bytes in separate arrays are unequal.
            return base.Equals(other) &&
                   _state == other._state &&
                   _type == other._type &&
                   _epoch.Equals(other._epoch) &&
                   string.Equals(_comment, other._comment) &&
                   _cameraId == other._cameraId &&
                   _targetPointId == other._targetPointId &&
                   _cycleHistoryId == other._cycleHistoryId &&
                   Equals(_image, other._image);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GmPicture) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The hash starts from the base hash and then adds each field in the order Equals
                // checks them. The image contributes the array's identity hash, which matches the
                // reference comparison in Equals.
                var hashCode = base.GetHashCode();
                hashCode = (hashCode*397) ^ _state;
                hashCode = (hashCode*397) ^ (int) _type;
                hashCode = (hashCode*397) ^ _epoch.GetHashCode();
                hashCode = (hashCode*397) ^ (_comment != null ? _comment.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ _cameraId;
                hashCode = (hashCode*397) ^ _targetPointId;
                hashCode = (hashCode*397) ^ _cycleHistoryId;
                hashCode = (hashCode*397) ^ (_image != null ? _image.GetHashCode() : 0);
                return hashCode;
            }
        }

        public static bool operator ==(GmPicture left, GmPicture right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(GmPicture left, GmPicture right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region -	Methods

        public override bool IsValid
        {
			// Any type other than -1 passes, including casts of numbers that have no named member.
			get{	return (Type != enumPictureType.typePictureUndef);	}
        }
        #endregion
		
	
		#region -	Properties

        /// <summary>
        /// State is a plain int with no enum behind it here, so any value is accepted.
        /// </summary>
        public int State
        {
            get { return _state; }
            set
            {
                if (value != _state)
                {
                    _state = value;
                    OnPropertyChanged("State");
                }
            }
        }

        public enumPictureType Type 
		{
            get { return _type; }
            set
            {
                if (value != _type)
                {
                    _type = value;
                    OnPropertyChanged("Type");
                }
            }
        }

        public DateTime Epoch
        {
			// The field keeps the ToDbTime form and the setter compares in that form, so a new
			// time that converts to the stored value raises nothing. The getter converts back with
			// FromDbTime.
			get { return _epoch.FromDbTime(); }
			set 
			{
				DateTime newValue = value.ToDbTime();
				if (newValue != _epoch)
				{
					_epoch = newValue;
					OnPropertyChanged("Epoch");
				}
			}
		}

        public string Comment
        {
            get { return _comment; }
            set
            {
                if (value != _comment)
                {
                    _comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }

        public int CameraId 
		{
            get { return _cameraId; }
            set
            {
                if (value != _cameraId)
                {
                    _cameraId = value;
                    OnPropertyChanged("CameraId");
                }
            }
        }

        public int TargetPointId 
		{
            get { return _targetPointId; }
            set
            {
                if (value != _targetPointId)
                {
                    _targetPointId = value;
                    OnPropertyChanged("TargetPointId");
                }
            }
        }

        public int CycleHistoryId 
		{
            get { return _cycleHistoryId; }
            set
            {
                if (value != _cycleHistoryId)
                {
                    _cycleHistoryId = value;
                    OnPropertyChanged("CycleHistoryId");
                }
            }
        }

        public byte[] Image 
		{
            get { return _image; }
            set
            {
                // The image is compared by reference: a new array with the same bytes is stored
                // and announced, while changing bytes inside the current array raises no
                // notification.
                if (value != _image)
                {
                    _image = value;
                    OnPropertyChanged("Image");
                }
            }
        }
        #endregion

    }
}
