/*
 * Stores SMTP settings for outgoing mail: server, port, credentials, an SSL switch, sender
 * address, display name and message body. Assign copies all eight fields before the base copy, and
 * Equals and GetHashCode cover all eight plus the base. CompareTo orders only by base, server,
 * port, user, password and SSL, so sender, display name and body take no part in the ordering.
 * IsValid requires both a server and a user name.
 */
using System;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
  [Serializable]
  public class GmMailSetting : GmBaseEx, IAssignable<GmMailSetting>, IEquatable<GmMailSetting>
  {
    #region private fields

    private string _smtpServer;
    private int _smtpPort;
    private string _smtpUser;
    private string _smtpPassword;
    private bool _enableSsl;
    private string _addressOfSender;
    private string _displayName;
    private string _mailBody;

    #endregion

    #region construction

    public GmMailSetting()
    {
    }

    public GmMailSetting(GmMailSetting gmMailSetting)
    {
      // When the argument is null, Assign returns false and all fields keep their defaults: null
      // strings, port 0 and SSL off.
      Assign(gmMailSetting);
    }
    #endregion

    #region interface IAssignable<GmMailSetting>

    public bool Assign(GmMailSetting other)
    {
      if (other == null)
      {
        return false;
      }

      _smtpServer = other._smtpServer;
      _smtpPort = other._smtpPort;
      _smtpUser = other._smtpUser;
      _smtpPassword = other._smtpPassword;
      _enableSsl = other._enableSsl;
      _addressOfSender = other._addressOfSender;
      _displayName = other._displayName;
      _mailBody = other._mailBody;

      return base.Assign(other);
    }

    #endregion

    #region interface IAssignable

    public override bool Assign(object other)
    {
      if (ReferenceEquals(null, other)){return false;}
      if (other.GetType() != GetType()){return false;}
      if (ReferenceEquals(this, other)){return true;}
      return Assign((GmMailSetting)other);
    }

    #endregion

    #region interface IComparable<GmMailSetting>
    public int CompareTo(GmMailSetting other)
    {
      if (null == other)
      {
        throw new NullReferenceException();
      }

      int result = base.CompareTo(other);
      if (result != 0) { return result; }

      // The server, user and password strings on this side must be non-null, because CompareTo is
      // called on them; the strings are compared in culture order.
      result = _smtpServer.CompareTo(other._smtpServer);
      if (result != 0)
      {
        return result;
      }
      // The port is compared numerically, so 25 against 587 gives a negative result.
      result = _smtpPort.CompareTo(other._smtpPort);
      if (result != 0)
      {
        return result;
      }
      result = _smtpUser.CompareTo(other._smtpUser);
      if (result != 0)
      {
        return result;
      }

      result = _smtpPassword.CompareTo(other._smtpPassword);
      if (result != 0)
      {
        return result;
      }
      // This is the last key; false sorts before true.
      return  _enableSsl.CompareTo(other._enableSsl);
    }
    #endregion

    #region interface IComparable
    public override int CompareTo(object other)  // must be provided for IComparable
    {
      if ( other == null )  // nothing to be compared?
      {
        throw new NullReferenceException();
      }

      // Derived types pass the is test. A null or foreign argument ends in a
      // NullReferenceException.
      if (other is GmMailSetting) // useful if used as somewhat general compare function
      {
        return CompareTo((GmMailSetting)other);
      }

      // we cannot compare
      throw new NullReferenceException();

    }

    #endregion

    #region interface IEquatable<GmMailSetting>

    public bool Equals(GmMailSetting other)
    {
      if (ReferenceEquals(null, other)){return false;}
      if (ReferenceEquals(this, other)){return true;}

      // The static string.Equals compares each string ordinally and accepts nulls on either side,
      // so no field has to be set for equality to work.
      return (base.Equals(other)&& string.Equals(_smtpServer, other._smtpServer) && (_smtpPort == other._smtpPort) &&
              string.Equals(_smtpUser, other._smtpUser) &&
              string.Equals(_smtpPassword, other._smtpPassword) && _enableSsl.Equals(other._enableSsl) &&
              string.Equals(_addressOfSender, other._addressOfSender) && string.Equals(_displayName, other._displayName) &&
              string.Equals(_mailBody, other._mailBody));
    }

    #endregion

    #region override object

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)){return false;}
      if (ReferenceEquals(this, obj)){return true;}
      if (obj.GetType() != GetType()){return false;}

      return Equals((GmMailSetting)obj);
    }


    public override int GetHashCode()
    {
      unchecked
      {
        int hashCode = base.GetHashCode();
        hashCode = (hashCode * 397) ^ (_smtpServer != null ? _smtpServer.GetHashCode() : 0);
        // The port is an int and is mixed into the hash as it is, without calling GetHashCode.
        hashCode = (hashCode * 397) ^ _smtpPort;
        hashCode = (hashCode * 397) ^ (_smtpUser != null ? _smtpUser.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (_smtpPassword != null ? _smtpPassword.GetHashCode() : 0);
        hashCode = (hashCode*397) ^ _enableSsl.GetHashCode();
        hashCode = (hashCode * 397) ^ (_addressOfSender != null ? _addressOfSender.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (_displayName != null ? _displayName.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (_mailBody != null ? _mailBody.GetHashCode() : 0);
        return hashCode;
      }
    }


    #endregion

    #region operators

    public static bool operator ==(GmMailSetting left, GmMailSetting right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(GmMailSetting left, GmMailSetting right)
    {
      return !Equals(left, right);
    }
    #endregion


    #region Properties
    public override bool IsValid
    {
      get
      {
        // The port, the password and the sender fields play no part in validity; an instance with
        // port 0 is still valid.
        return (!string.IsNullOrEmpty(SmtpServer) && !string.IsNullOrEmpty(SmtpUser));
      }
    }

    #region SmtpServer
    public string SmtpServer
    {
      get { return _smtpServer; }
      set
      {
        if (value != _smtpServer)
        {
          _smtpServer = value;
          OnPropertyChanged("SmtpServer");
        }
      }
    }

    #endregion

    #region SmtpPort
    public int SmtpPort
    {
      get { return _smtpPort; }
      set
      {
        // A notification is raised only when the port really changes.
        if (value != _smtpPort)
        {
          _smtpPort = value;
          OnPropertyChanged("SmtpPort");
        }
      }
    }

    #endregion

    #region SmtpUser
    public string SmtpUser
    {
      get { return _smtpUser; }
      set
      {
        if (value != _smtpUser)
        {
          _smtpUser = value;
          OnPropertyChanged("SmtpUser");
        }
      }
    }

    #endregion

    #region SmtpPassword
    public string SmtpPassword
    {
      get { return _smtpPassword; }
      set
      {
        if (value != _smtpPassword)
        {
          _smtpPassword = value;
          OnPropertyChanged("SmtpPassword");
        }
      }
    }

    #endregion

    #region EnableSsl

    public bool EnableSsl
    {
      get { return _enableSsl; }
      set
      {
        if (value != _enableSsl)
        {
          _enableSsl = value;
          OnPropertyChanged("EnableSsl");
        }
      }
    }
    #endregion


    #region AddressOfSender

    public string AddressOfSender
    {
      get { return _addressOfSender; }
      set
      {
        if (value != _addressOfSender)
        {
          _addressOfSender = value;
          OnPropertyChanged("AddressOfSender");
        }
      }
    }
    #endregion

    #region DisplayName

    public string DisplayName
    {
      get { return _displayName; }
      set
      {
        if (value != _displayName)
        {
          _displayName = value;
          OnPropertyChanged("DisplayName");
        }
      }
    }
    #endregion

    #region MailBody

    public string MailBody
    {
      get { return _mailBody; }
      set
      {
        if (value != _mailBody)
        {
          _mailBody= value;
          OnPropertyChanged("MailBody");
        }
      }
    }
    #endregion


    #endregion

  }
}
