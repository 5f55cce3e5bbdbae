/*
 * Holds a user name and password pair with the copy, equality, hashing and ordering members used
 * by these project data classes. CompareTo orders by the base first, then by user, then by
 * password. Equality and the hash cover both strings and the base. IsValid needs only a non-empty
 * user, so an empty or null password still counts as valid.
 */
using System;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
  [Serializable]
  public class GmLogin : GmBaseEx, IAssignable<GmLogin>, IEquatable<GmLogin>
  {
    #region private fields

    private string _user;
    private string _password;

    #endregion

    #region constructors
    public GmLogin()
    {
    }

    public GmLogin(GmLogin gmLogin)
    {
      // When the argument is null, Assign returns false and both strings stay null.
      Assign(gmLogin);
    }
    #endregion



    #region interface IAssignable<GmLogin>

    public bool Assign(GmLogin other)
    {
      if (other == null)
      {
        return false;
      }

      _user = other._user;
      _password = other._password;

      return base.Assign(other);
    }

    #endregion

    #region interface IAssignable

    public override bool Assign(object other)
    {
      if (ReferenceEquals(null, other)){return false;}
      if (other.GetType() != GetType()){return false;}
      if (ReferenceEquals(this, other)){return true;}
      return Assign((GmLogin)other);
    }

    #endregion


    #region interface IComparable<GmLogin>
    public int CompareTo(GmLogin other)
    {
      if (null == other)
      {
        throw new NullReferenceException();
      }

      int result = base.CompareTo(other);
      if (result != 0) { return result; }
      
      // CompareTo is called on this instance's user string, so it must be non-null here; the
      // string comparison follows the current culture.
      result = _user.CompareTo(other._user);
      if (result != 0) { return result; }

      return _password.CompareTo(other._password);
    }
    #endregion

    #region interface IComparable
    public override int CompareTo(object other)  // must be provided for IComparable
    {
      if ( other == null )  // nothing to be compared?
      {
        throw new NullReferenceException();
      }

      // Derived types pass the is test. Null and any other type end in a NullReferenceException.
      if (other is GmLogin) // useful if used as somewhat general compare function
      {
        return CompareTo((GmLogin)other);
      }

      // we cannot compare
      throw new NullReferenceException();

    }

    #endregion



    #region interface IEquatable<GmLogin>

    public bool Equals(GmLogin other)
    {
      if (ReferenceEquals(null, other)){return false;}
      if (ReferenceEquals(this, other)){return true;}

      // The static string.Equals treats two nulls as equal and compares the characters ordinally,
      // so it cannot throw on a null field.
      return (base.Equals(other)&& string.Equals(_user, other._user) && string.Equals(_password, other._password));
    }

    #endregion

    #region override object


    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)){return false;}
      if (ReferenceEquals(this, obj)){return true;}
      if (obj.GetType() != GetType()){return false;}

      return Equals((GmLogin)obj);
    }


    public override int GetHashCode()
    {
      unchecked
      {
        int hashCode = base.GetHashCode();
        // A null string contributes 0, so null and an empty string are told apart only by Equals,
        // not by the hash.
        hashCode = (hashCode * 397) ^ (_user != null ? _user.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (_password != null ? _password.GetHashCode() : 0);

        return hashCode;
      }
    }
    #endregion

    #region operators

    public static bool operator ==(GmLogin left, GmLogin right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(GmLogin left, GmLogin right)
    {
      return !Equals(left, right);
    }
    #endregion


    #region Properties
    public override bool IsValid
    {
      get
      {
        return !string.IsNullOrEmpty(User);
      }
    }

    #region User
    public string User
    {
      get { return _user; }
      set
      {
        // String != compares contents, so assigning an equal string held in a different instance
        // does not notify.
        if (value != _user)
        {
          _user = value;
          OnPropertyChanged("User");
        }
      }
    }
    #endregion


    #region Password
    public string Password
    {
      get { return _password; }
      set
      {
        if (value != _password)
        {
          _password= value;
          OnPropertyChanged("Password");
        }
      }
    }
    #endregion


    #endregion
  }
}
