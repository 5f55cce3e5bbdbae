/*
 * Holds a project's license settings: a license kind and three feature switches for computation,
 * limit checking and adjustment. Instances are copied with Assign, compared field by field with
 * Equals and hashed from the same fields. CompareTo first defers to the base ordering and then
 * compares the kind and the switches in a fixed order. Property setters raise change notifications
 * only on real changes. SetDefault sets a full license with computation and limit checking on and
 * adjustment off, and IsValid accepts any kind except noLicense.
 */
using System;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{

  [Serializable]
  public class GmLicensing : GmBaseEx, IAssignable<GmLicensing>, IEquatable<GmLicensing>
  {
    /// <summary>
    /// The declaration order sets the underlying values, from noLicense as 0 to demoLicense as 4.
    /// CompareTo and the hash use these values, and a new instance starts at noLicense and so is
    /// not valid.
    /// </summary>
    public enum LicenseType { noLicense, fullLicense, trainingLicense, evaluationLicense, demoLicense };
    #region private fields

    private LicenseType _licenseType;
    private bool _computation;
    private bool _limitCheck;
    private bool _adjustment;

    #endregion


    #region constructor

    public GmLicensing()
    {
    }

    /// <summary>
    /// When the argument is null, Assign returns false and the new instance keeps its defaults,
    /// which means noLicense with all switches off.
    /// </summary>
    public GmLicensing(GmLicensing gmLicensing)
    {
      Assign(gmLicensing);
    }
    #endregion


    #region interface IAssignable<GmLicensing>

    public bool Assign(GmLicensing other)
    {
      if (other == null)
      {
        return false;
      }

      // This overload has no self-reference check, but copying an instance onto itself only
      // rewrites the same values.
      _licenseType = other._licenseType;
      _computation = other._computation;
      _adjustment = other._adjustment;
      _limitCheck = other._limitCheck;

      return base.Assign(other);
    }

    #endregion

    #region interface IAssignable

    public override bool Assign(object other)
    {
      if (ReferenceEquals(null, other)){return false;}
      if (other.GetType() != GetType()){return false;}
      if (ReferenceEquals(this, other)){return true;}
      return Assign((GmLicensing)other);
    }

    #endregion

    #region interface IComparable<GmLicensing>
    /// <summary>
    /// Ordering is base first, then kind, computation, adjustment and limit check, and false sorts
    /// before true. Example: with equal bases and both fullLicense, computation true against false
    /// gives a positive result here.
    /// </summary>
    public int CompareTo(GmLicensing other)
    {
      if (null == other)
      {
        throw new NullReferenceException();
      }

      int result = base.CompareTo(other);
      if (result != 0) { return result; }
      
      result = _licenseType.CompareTo(other._licenseType);
      if (result != 0) { return result; }

      result = _computation.CompareTo(other._computation);
      if (result != 0) { return result; }
      result = _adjustment.CompareTo(other._adjustment);
      if (result != 0) { return result; }
      return _limitCheck.CompareTo(other._limitCheck);
    }
    #endregion

    #region interface IComparable
    public override int CompareTo(object other)  // must be provided for IComparable
    {
      if ( other == null )  // nothing to be compared?
      {
        throw new NullReferenceException();
      }

      // The is test also accepts derived types. A null argument, or any argument that is not a
      // GmLicensing, ends in a NullReferenceException.
      if (other is GmLicensing) // useful if used as somewhat general compare function
      {
        return CompareTo((GmLicensing)other);
      }

      // we cannot compare
      throw new NullReferenceException();

    }

    #endregion



    #region interface IEquatable<GmLicensing>

    public bool Equals(GmLicensing other)
    {
      if (ReferenceEquals(null, other)){return false;}
      if (ReferenceEquals(this, other)){return true;}

      return (base.Equals(other)&& (_licenseType == other._licenseType) && (_computation == other._computation) &&
              _limitCheck.Equals(other._limitCheck) && _adjustment.Equals(other._adjustment));
    }

    #endregion



    #region override object

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)){return false;}
      if (ReferenceEquals(this, obj)){return true;}
      if (obj.GetType() != GetType()){return false;}

      return Equals((GmLicensing)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int hashCode = base.GetHashCode();
        // The enum is cast to its underlying int so that it can take part in the XOR chain
        // directly.
        hashCode = (hashCode*397) ^ (int)_licenseType;
        hashCode = (hashCode*397) ^ _computation.GetHashCode();
        hashCode = (hashCode*397) ^ _limitCheck.GetHashCode();
        hashCode = (hashCode*397) ^ _adjustment.GetHashCode();

        return hashCode;
      }
    }

    #endregion

    #region operators

    public static bool operator ==(GmLicensing left, GmLicensing right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(GmLicensing left, GmLicensing right)
    {
      return !Equals(left, right);
    }
    #endregion

    #region member functions

    /// <summary>
    /// Writes the fields directly, not through the properties, so no change notifications are
    /// raised for these defaults.
    /// </summary>
    public void SetDefault(string strProjectName)
    {
      _licenseType = LicenseType.fullLicense;
      _computation = true;
      _limitCheck  = true;
      _adjustment = false;
    }

    #endregion

    #region Properties

    public override bool IsValid
    {
      get
      {
        // Only noLicense counts as invalid, so the training, evaluation and demo kinds are all
        // valid.
        return ( Type != LicenseType.noLicense );
      }
    }

    #region LicenseType

    public LicenseType Type
    {
      get { return _licenseType; }
      set
      {
        if (value != _licenseType)
        {
          _licenseType = value;
          OnPropertyChanged("LicenseType");
        }
      }
    }
    #endregion

    #region Computation

    public bool Computation
    {
      get { return _computation; }
      set
      {
        if (value != _computation)
        {
          _computation = value;
          OnPropertyChanged("Computation");
        }
      }
    }
    #endregion

    #region LimitCheck

    public bool LimitCheck
    {
      get { return _limitCheck; }
      set
      {
        if (value != _limitCheck)
        {
          _limitCheck = value;
          OnPropertyChanged("LimitCheck");
        }
      }
    }
    #endregion


    #region Adjustment

    public bool Adjustment
    {
      get { return _adjustment; }
      set
      {
        if (value != _adjustment)
        {
          _adjustment = value;
          OnPropertyChanged("Adjustment");
        }
      }
    }
    #endregion

    #endregion

  }
}
