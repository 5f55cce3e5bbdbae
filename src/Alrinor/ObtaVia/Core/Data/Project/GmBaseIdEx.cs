using System;
using System.Runtime.Serialization;
using Alrinor.ObtaVia.Core.Data.Service;

namespace Alrinor.ObtaVia.Core.Data.Project
{
	/// <summary>
	/// Base class for all types that have a unique identifier within a job and define a general behaviour for this
    /// kind of objects.
	/// </summary>
    [DataContract(Namespace = GmServiceNamespace.Namespace)]
    [Serializable]
	public abstract class GmBaseIdEx : GmBaseEx, IGmObjectId, IComparable<GmBaseIdEx>
	{
		/// <summary>
        /// unique ID (unique within the Project)
        /// </summary>
        [DataMember(Name = "ID", Order = 0)]
        protected int _id;
		
		/// <summary>
		/// Gets or sets the ID
		/// </summary>
		public int ID
		{
            get { return _id; }
            set
            {
                // Writing the current ID again neither marks the object modified nor raises the
                // event.
                if (value != _id)
                {
                    _id = value;
                    OnPropertyChanged("ID");
                }
            }
		}

		/// <summary>
		/// Sorting interface for sorted lists
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public int CompareTo(GmBaseIdEx other)
		{
			if (other == null)
			{
				throw new NullReferenceException();
			}
			// The ID decides, so editing a stored element does not move it; the state only breaks
			// ties.
			var result = _id.CompareTo(other._id);
			if (result != 0)
			{
				return result;
			}
			// With the same ID, the state decides.
			return base.CompareTo(other);
		}

        #region IComparable Members

        /// <summary>
        /// Compares current and given object
        /// </summary>
        /// <param name="other">other object</param>
        /// <returns>-1 if less than, 0 if equal, 1 if greater than</returns>
        public override int CompareTo(object other)
        {
            if (other == null)
                throw new NullReferenceException();

            // GmBaseNamedIdEx does not override this, so sorting through this overload never looks
            // at the name. Any other type throws.
            if (other is GmBaseIdEx)
                return CompareTo((GmBaseIdEx)other);

            throw new NullReferenceException();
        }

        #endregion

        #region Equals

        protected bool Equals(GmBaseIdEx other)
        {
            // base.Equals returns false for null, so other._id is only read for a non-null other.
            return base.Equals(other) && _id == other._id;
        }

		/// <summary>
		/// Hash combines the base hash and the ID
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
            // ReSharper disable NonReadonlyFieldInGetHashCode
            return (base.GetHashCode() * 397) ^ _id;
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }

		#endregion

		#region IAssignable Members

		protected bool Assign(GmBaseIdEx other)
		{
            if (other == null)
                return false;

            // Written to the field and not the property, so no event is raised. base.Assign then
            // copies the state.
            _id = other._id;
			
			return base.Assign(other);
		}

		#endregion

    }
}
