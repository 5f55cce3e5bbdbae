using System;
using System.Runtime.Serialization;
using Alrinor.ObtaVia.Core.Data.Service;

namespace Alrinor.ObtaVia.Core.Data.Project
{
	/// <summary>
	/// Base class for all types that are persistable
	/// </summary>
    [Serializable]
    [DataContract(Namespace = GmServiceNamespace.Namespace)]
	public abstract class GmBaseNamedIdEx : GmBaseIdEx, IGmObjectNamedId
	{
		/// <summary>
        /// holds an human interpretable name
        /// this is a descriptive no unique parameter, which normally comes from the user
		/// </summary>
        [DataMember(Name = "Name", Order = 0)]
        protected string _name;
		
		/// <summary>
		/// The name is not unique. Writing the same name again raises nothing.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set
			{
                if (value != _name)
				{
					_name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		/// <summary>
		/// Sorting interface for sorted lists
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public int CompareTo(GmBaseNamedIdEx other)
		{
            if (other == null)
            {
                throw new NullReferenceException();
            }
            // ID and state decide first. The name only breaks ties.
            int result = base.CompareTo(other);
            if (result != 0)
            {
                return result;
            }
            if (_name == null)
            {
                // A null name sorts first, as String.Compare below sorts it when only the other
                // name is null.
                if (other._name != null)
                {
                    return -1;
                }
                return 0;
            }
            // An ordinal compare is case-sensitive, e.g. "B" sorts before "a".
            return String.Compare(_name, other._name, StringComparison.Ordinal);
		}

        #region Equals

        protected bool Equals(GmBaseNamedIdEx other)
        {
            // The static string.Equals treats two null names as equal.
            return base.Equals(other) && string.Equals(_name, other._name);
        }

		/// <summary>
		/// A null name adds 0, so with ID 5 and no name the hash is 5 * 397 = 1985.
		/// </summary>
		public override int GetHashCode()
		{
            // ReSharper disable NonReadonlyFieldInGetHashCode
            return (base.GetHashCode() * 397) ^ (_name != null ? _name.GetHashCode() : 0);
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }
		#endregion

		#region IAssignable Members

		protected bool Assign(GmBaseNamedIdEx other)
		{
            if (other == null)
                return false;

            // Written to the field, so no event is raised. base.Assign then copies ID and state.
            _name = other._name;			

			return base.Assign(other);
		}

		#endregion

    }
}
