using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Alrinor.Common;
using Alrinor.ObtaVia.Core.Data.Service;

namespace Alrinor.ObtaVia.Core.Data.Project
{
	/// <summary>
	/// Base class for all types that are elements in a job
	/// </summary>
    [DataContract(Namespace = GmServiceNamespace.Namespace)]
	[Serializable]
	public abstract class GmBaseEx : IGmObjectStatus, IAssignable, IComparable
	{
        /// <summary>
        /// Raised by OnPropertyChanged after the state has been set to Modified.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

		#region IGmObjectStatus Members

		/// <summary>
		/// represents the status of an element in a job
		/// </summary>
		public GmState StateOfObject { get; set; }
		
		/// <summary>
		/// Returns true if the content is modified
		/// </summary>
		public bool IsModified
		{
			// Any state other than Unchanged counts, not just Modified.
			get { return StateOfObject != GmState.Unchanged; }
		}

		#endregion

        /// <summary>
        /// The state is set before handlers run, so a handler already sees IsModified true.
        /// propertyName defaults to the calling member's name.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // changes of member -> object has been modified
            StateOfObject = GmState.Modified;

            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

		/// <summary>
		/// Implements the comparison for value types.
		/// </summary>
		/// <param name="other"></param>
		/// <returns>true if equal, false if not equal</returns>
		protected bool Equals(GmBaseEx other)
		{
			if (other == null)
			{
				return false;
			}
			// At this level equality is the state alone. Derived classes add their fields.
			return StateOfObject == other.StateOfObject;
		}
		
		/// <summary>
		/// Returns the hash code of an object. The state is left out: every property change sets
		/// it, and the hash code of a stored object must not change with it.
		/// </summary>
		/// <returns>hash code of an object</returns>
		public override int GetHashCode()
		{
			// With a constant here, derived hashes depend only on the fields they add.
			return 0;
		}

		/// <summary>
		/// Assigns other object to this instance
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		protected bool Assign(GmBaseEx other)
		{
			if (other == null)
			{
				return false;
			}

			// The copy takes over the source's state, so a copy of an unchanged object is
			// unchanged too.
			StateOfObject = other.StateOfObject;
			
			return true;
		}

		#region IComparable<GmBaseEx> Members

		/// <summary>
		/// A null argument throws instead of sorting first. Order follows the GmState values.
		/// </summary>
		public int CompareTo(GmBaseEx other)
		{
			if (other == null)
			{
				throw new NullReferenceException();
			}

			return StateOfObject.CompareTo(other.StateOfObject);
		}

		#endregion

        #region IComparable Members

        public abstract int CompareTo(object other);

        #endregion

        #region GmObjectValidity Members

        public abstract bool IsValid { get; }

        #endregion

        #region IAssignable Members

        public abstract bool Assign(object other);

        #endregion
    }
}
