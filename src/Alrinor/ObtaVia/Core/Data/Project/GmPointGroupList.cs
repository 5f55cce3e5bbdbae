using System;
using System.Collections.Generic;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Class to model an abstract point group.
    /// </summary>
    [Serializable]
    public class GmPointGroup : GmGroup, IAssignable<GmPointGroup>, IEquatable<GmPointGroup>
    {
        #region Private Data Members

        /// <summary>
        /// This stays null after the default constructor until Items is set or an Assign copies a
        /// list in.
        /// </summary>
        private List<GmPointGroupItem> _items;

        #endregion
        #region Ctors

        /// <summary>
        /// Ctor.
        /// </summary>
        public GmPointGroup()
        {
            // _type is a base-class field. Each subclass constructor overwrites it with its own
            // group kind.
            _type = enumPointGroups.typeGroupUndef;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other"><see cref="GmPointGroup"/>The object to be copied.</param>
        public GmPointGroup(GmPointGroup other)
        {
            // _items is null at this point and is passed by ref, so ListHelper.Assign can create
            // or replace it.
            Assign(other);
        }

        #endregion

        #region Public Functions

        #region IAssignable Functions

        /// <summary>
        /// <see cref="Assign(GmPointGroup other)"/>
        /// </summary>
        /// <param name="other">
        /// An object to be assigned.
        /// </param>
        /// <remarks>
        /// Note that the name of the input parameter has been slightly changed for the ease in
        /// understanding the context.
        /// </remarks>
        /// <returns>
        /// <c>true</c>, if the data has been assigned, otherwise <c>false</c>.
        /// </returns>
        public override bool Assign(object other)
        {
            if (ReferenceEquals(null, other) || other.GetType() != GetType()) return false;
            if (ReferenceEquals(this, other)) return true;
            return Assign((GmPointGroup)other);
        }

        /// <summary>
        /// Assigns the data in this instance of the class by data in the
        /// passed instance of the same class.
        /// </summary>
        /// <param name="other"> <see cref="GmPointGroup"/> </param>
        /// <remarks>
        /// This function is required implementing the interface <see cref="IAssignable{T}"/>
        /// </remarks>
        /// <returns>True, if the data has been assigned, otherwise false.</returns>
        public bool Assign(GmPointGroup other)
        {
            if (other == null) return false;

            // This short-circuits. If the item copy returns false, the base data is not assigned
            // and false is returned.
            return ListHelper.Assign(ref _items, other._items) && base.Assign(other);
        }

        #endregion


        #region IEquatable Functions

        /// <summary>
        /// Returns true, if the passed object is the same as this instance of the class.
        /// </summary>
        /// <param name="other"> <see cref="GmPointGroup"/> </param>
        /// <returns>True, if both instances are equal, false otherwise.</returns>
        /// <remarks>
        /// This function is required to implement <see cref="IEquatable{T}"/>
        /// </remarks>
        public bool Equals(GmPointGroup other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            if (!base.Equals(other)) return false;
            // Items are compared by ListHelper with SequenceNumber as the key.
            if (!ListHelper.IsEqual(_items, other._items, p => p.SequenceNumber)) return false;

            return true;
        }

        /// <summary>
        /// <see cref="Equals(GmPointGroup other)"/>
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GmPointGroup)obj);
        }

        /// <summary>
        /// <see cref="Object.GetHashCode"/>
        /// </summary>
        public override int GetHashCode()
        {
            // Items are left out of the hash, so two groups that are equal under Equals still
            // share the base hash.
            return base.GetHashCode();
        }

        #endregion

        #endregion
        #region Public Properties

        /// <summary>
        /// List of GmPointGroupItem objects.
        /// </summary>
        public List<GmPointGroupItem> Items
        {
            get { return _items; }
            set
            {
                // List does not override ==, so only replacing the list notifies. Changes to its
                // contents do not.
                if (value == _items) return;

                _items = value;
                OnPropertyChanged();
            }
        }

        #endregion
    }


    /// <summary>
    /// Class to model a specialised point group list derived from point group list.
    /// </summary>
    [Serializable]
    public class GmPointGroupNormal : GmPointGroup, IAssignable<GmPointGroupNormal>, IEquatable<GmPointGroupNormal>

    {
        #region Ctors

        /// <summary>
        /// Ctor.
        /// </summary>
        public GmPointGroupNormal()
        {
            // This marks the group as normal. The base constructor has already set it to undefined
            // first.
            _type = enumPointGroups.typeGroupNormal;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other"><see cref="GmPointGroupNormal"/>The object to be copied.</param>
        public GmPointGroupNormal(GmPointGroupNormal other)
        {
            Assign(other);
        }

        #endregion

        #region Public Functions

        #region IAssignable Functions

        /// <summary>
        /// Assigns the data in this instance of the class by data in the
        /// passed instance of the same class.
        /// </summary>
        /// <param name="other"> <see cref="GmPointGroup"/> </param>
        /// <remarks>
        /// This function is required implementing the interface <see cref="IAssignable{T}"/>
        /// </remarks>
        /// <returns>True, if the data has been assigned, otherwise false.</returns>
        public bool Assign(GmPointGroupNormal other)
        {
            if (other == null) return false;

            // No fields of its own are added, so assignment is the base group assignment after the
            // null check.
            return base.Assign(other);
        }

        /// <summary>
        /// <see cref="Assign(GmPointGroupNormal other)"/>
        /// </summary>
        /// <param name="other">
        /// An object to be assigned.
        /// </param>
        /// <remarks>
        /// Note that the name of the input parameter has been slightly changed for the ease in
        /// understanding the context.
        /// </remarks>
        /// <returns>
        /// <c>true</c>, if the data has been assigned, otherwise <c>false</c>.
        /// </returns>
        public override bool Assign(object other)
        {
            if (ReferenceEquals(null, other) || other.GetType() != GetType()) return false;
            if (ReferenceEquals(this, other)) return true;
            return Assign((GmPointGroupNormal)other);
        }

        #endregion

        #region IEquatable Functions

        /// <summary>
        /// Returns true, if the passed object is the same as this instance of the class.
        /// </summary>
        /// <param name="other"> <see cref="GmPointGroup"/> </param>
        /// <returns>True, if both instances are equal, false otherwise.</returns>
        /// <remarks>
        /// This function is required to implement <see cref="IEquatable{T}"/>
        /// </remarks>
        public bool Equals(GmPointGroupNormal other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Equality is the base group equality. The exact runtime type is checked only in the
            // object overload.
            return base.Equals(other);
        }

        /// <summary>
        /// <see cref="Equals(GmPointGroupNormal other)"/>
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GmPointGroupNormal)obj);
        }

        /// <summary>
        /// <see cref="Object.GetHashCode"/>
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        #endregion
        #endregion
    }
}
