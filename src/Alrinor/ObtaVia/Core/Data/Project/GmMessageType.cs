/*
 * Holds one message type record: a text, a description, a numeric type, a dispatch flag and a list
 * of actions. Assign copies another instance into this one, and the copy constructor relies on it.
 * Equals, GetHashCode and the operators give value equality. Each property setter raises
 * OnPropertyChanged only when the value changes. GmMessage keeps one of these as its MessageType,
 * and GetMessageText prints its Text after "M:". GetMessageType turns the record's ID back into a
 * GmMessage.enumMessage value.
 */
using System;
using System.Collections.Generic;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    [Serializable]

    public class GmMessageType : GmBaseIdEx, IAssignable<GmMessageType>, IEquatable<GmMessageType>
    {
        private string _text;
        private string _description;
        private int _type;
        private bool _dispatch;
        /// <summary>
        /// May be null. Equals compares this list through ListHelper.IsEqual, but the Actions
        /// setter only swaps the reference.
        /// </summary>
        private List<GmAction> _actions;

        public GmMessageType()
        {

        }

        public GmMessageType(GmMessageType gmMessageType)
        {
            // A null argument makes Assign return false, so the new instance keeps its default
            // field values.
            Assign(gmMessageType);
        }

        public bool Assign(GmMessageType other)
        {
            if (other == null)
            {
                return false;
            }
            _text = other._text;
            _description = other._description;
            _type = other._type;
            _dispatch = other._dispatch;
            // The field is passed by ref, so the helper may replace the list reference itself.
            ListHelper.Assign(ref _actions, other._actions);
            return base.Assign(other);
        }

        /// <summary>
        /// Passing this instance returns true without copying anything. The runtime types must
        /// match exactly, so an instance of a derived type is rejected with false.
        /// </summary>
        public override bool Assign(object other)
        {
            if (ReferenceEquals(null, other))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (other.GetType() != GetType())
                return false;
            return Assign((GmMessageType)other);
        }

        public bool Equals(GmMessageType other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return base.Equals(other) &&
                string.Equals(_text, other._text) &&
                string.Equals(_description, other._description) &&
                _type == other._type &&
                _dispatch == other._dispatch &&
                ListHelper.IsEqual(_actions, other._actions);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == GetType() && Equals((GmMessageType)obj);
        }

        /// <summary>
        /// _dispatch and _actions are left out of the hash. Equals still compares them, so equal
        /// instances hash the same. The unchecked block lets the multiplication by 397 wrap around
        /// on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (_text != null ? _text.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_description != null ? _description.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _type;
                return hashCode;
            }
        }

        public static bool operator ==(GmMessageType left, GmMessageType right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(GmMessageType left, GmMessageType right)
        {
            return !Equals(left, right);
        }

        public string Text
        {
            get { return _text; }
            set
            {
                if (value != _text)
                {
                    _text = value;
                    OnPropertyChanged("Text");
                }
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (value != _description)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        public int Type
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

        public bool Dispatch
        {
            get { return _dispatch; }
            set
            {
                if (value != _dispatch)
                {
                    _dispatch = value;
                    OnPropertyChanged("Dispatch");
                }
            }
        }

        public List<GmAction> Actions
        {
            get { return _actions; }
            set
            {
                // The check compares references, so assigning a new list with the same content
                // still raises the notification.
                if (!ReferenceEquals(value, _actions))
                {
                    _actions = value;
                    OnPropertyChanged("Actions");
                }
            }
        }

        public GmMessage.enumMessage GetMessageType
        {
            // The cast accepts any ID. An ID of 1 gives (enumMessage)1, which matches no named
            // member because the members jump from 0 to 2.
            get { return (GmMessage.enumMessage)ID; }
        }

        public override bool IsValid
        {
            // An ID of zero or below counts as invalid, and zero matches typeMessageTypesUndef.
            get { return ID > 0; }
        }
    }
}
