/*
 * Describes one limit check: a method, an active switch, the observation type it applies to, a
 * time interval and three tolerance bands. GetLimitCheckResult maps a measured amount onto those
 * bands. Equals compares the tolerances through IsEqual, and the hash leaves them out. The time
 * interval goes through XML as a tick count in TimeIntervalTicks. The observation type is kept
 * both as a numeric id and as a GmObservationType object, and the two are set separately.
 */
using System;
using System.Xml.Serialization;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
  [Serializable]
  public class GmLimitCheck : GmBaseNamedIdEx, IAssignable<GmLimitCheck>, IEquatable<GmLimitCheck>
  {
    #region AbsoluteType

    /// <summary>
    /// The values are given explicitly; each of the four Is… properties below tests for exactly one
    /// of the first four.
    /// </summary>
    public enum EnumLimitCheckMethod
    {
      ABSOLUTE_LIMITCHECK = 0,
      RELATIVE_SHORT_LIMITCHECK = 1,
      RELATIVE_LONG_LIMITCHECK = 2,
      REGRESSION_LIMITCHECK = 3,
      MAX_BASIC_LIMITCHECK = 4,
      UNDEFINED_LIMITCHECK = 5
    } ;

    #endregion

    #region EnumLimitCheckResult

    /// <summary>
    /// Only the first four values are tolerance outcomes, and these are the only ones
    /// GetLimitCheckResult returns; the others name conditions in which no band result is given.
    /// </summary>
    public enum EnumLimitCheckResult
    {
      IN_TOLERANCE = 0,
      OUT_OF_TOLERANCE1,
      OUT_OF_TOLERANCE2,
      OUT_OF_TOLERANCE3,
      OBSERVATION_TYPE_WRONG,
      NOT_ENOUGH_MEASUREMENTS,
      NULL_VALUE_MISSING,
      LIMIT_CHECK_FAILED,
      LIMIT_CHECK_NOT_ACTIVE
    } ;

    #endregion

    #region Private

    private EnumLimitCheckMethod _method;

    private bool _active;
    private int _observationTypeId;
    /// <summary>
    /// TimeSpan is excluded here and serialized instead through TimeIntervalTicks as a long.
    /// </summary>
    [XmlIgnore]
    private TimeSpan _timeInterval;
    private double _tolerance1;
    private double _tolerance2;
    private double _tolerance3;
    private GmObservationType _observationType;
    #endregion

    #region Construction

    public GmLimitCheck()
    {}

    public GmLimitCheck(GmLimitCheck gmLimitCheck)
    {
      // When the argument is null, Assign returns false and every field keeps its default.
      Assign(gmLimitCheck);
    }

    #endregion

    #region interface IAssignable<GmLimitCheck>

    public bool Assign(GmLimitCheck other)
    {
      if (other == null)
      {
        return false;
      }
      if (ReferenceEquals(other, this))
      {
        return true;
      }

      _method = other._method;
      _active = other._active;
      _observationTypeId = other._observationTypeId;
      _timeInterval = other._timeInterval;
      _tolerance1 = other._tolerance1;
      _tolerance2 = other._tolerance2;
      _tolerance3 = other._tolerance3;
      _observationType = other._observationType;

      return base.Assign(other);
    }

    #endregion

    #region interface IAssignable

    public override bool Assign(object other)
    {
      if (ReferenceEquals(null, other))
      {
        return false;
      }
      if (other.GetType() != GetType())
      {
        return false;
      }
      // The self-reference test short-circuits, so assigning an instance to itself returns true
      // without copying.
      return ReferenceEquals(this, other) || Assign((GmLimitCheck) other);
    }

    #endregion

    #region interface IEquatable<GmLimitCheck>

    public bool Equals(GmLimitCheck other)
    {
      if (ReferenceEquals(null, other))
      {
        return false;
      }
      if (ReferenceEquals(this, other))
      {
        return true;
      }
      // The tolerances go through the IsEqual extension instead of ==, while the observation type
      // uses whatever == its type defines.
      return (_method == other._method) && (_active == other._active) &&
             (_observationTypeId == other._observationTypeId) && (_timeInterval == other._timeInterval) &&
             _tolerance1.IsEqual(other._tolerance1) && _tolerance2.IsEqual(other._tolerance2) &&
             _tolerance3.IsEqual(other._tolerance3) && (_observationType == other._observationType);
    }

    #endregion

    #region Object overrides

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
      {
        return false;
      }
      if (ReferenceEquals(this, obj))
      {
        return true;
      }
      return obj.GetType() == GetType() && Equals((GmLimitCheck) obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // The base fields, which Equals does not compare, and the tolerances, which it compares
        // within a tolerance, are left out of the hash.
        int hashCode = 0;
        hashCode = (hashCode*397) ^ _method.GetHashCode();
        hashCode = (hashCode*397) ^ _active.GetHashCode();
        hashCode = (hashCode*397) ^ _observationTypeId.GetHashCode();
        hashCode = (hashCode*397) ^ _timeInterval.GetHashCode();
        return hashCode;
      }
    }

    #endregion

    #region operators

    public static bool operator ==(GmLimitCheck left, GmLimitCheck right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(GmLimitCheck left, GmLimitCheck right)
    {
      return !Equals(left, right);
    }

    #endregion

    #region Properties

    public override bool IsValid
    {
      get { return !String.IsNullOrEmpty(_name); }
    }

    #region Method

    public EnumLimitCheckMethod Method
    {
      get { return _method; }
      set
      {
        if (value != _method)
        {
          _method = value;
          OnPropertyChanged("Method");
        }
      }
    }

    #endregion

    #region Active

    public bool Active
    {
      get { return _active; }
      set
      {
        if (value != _active)
        {
          _active = value;
          OnPropertyChanged("Active");
        }
      }
    }

    #endregion

    #region ObservationTypeId


    // use with care
    public int ObservationTypeId
    {
      get { return _observationTypeId; }
      set
      {
        if (value != _observationTypeId)
        {
          _observationTypeId = value;
          OnPropertyChanged("ObservationTypeId");
        }
      }
    }

    public GmObservationType.enumObservationType GetObservationType
    {
      // The id is cast straight to the enum without a range test, so an id with no named member
      // gives an unnamed enum value.
      get { return (GmObservationType.enumObservationType) _observationTypeId; }
    }
    #endregion

    #region TimeInterval

    public TimeSpan TimeInterval
    {
      get { return _timeInterval; }
      set
      {
        if (value != _timeInterval)
        {
          _timeInterval = value;
          OnPropertyChanged("TimeInterval");
        }
      }
    }

    /// <summary>
    /// The setter writes the field directly, so deserializing the ticks raises no TimeInterval
    /// change notification.
    /// </summary>
    [XmlElement("TimeIntervalTicks")]
    public long TimeIntervalTicks
    {
      get { return _timeInterval.Ticks; }
      set { _timeInterval = new TimeSpan(value); }
    }

    #endregion

    #region Tolerance1

    public double Tolerance1
    {
      get { return _tolerance1; }
      set
      {
        // The change test uses IsDifferent instead of !=, matching the IsEqual used in Equals.
        if (value.IsDifferent(_tolerance1))
        {
          _tolerance1 = value;
          OnPropertyChanged("Tolerance1");
        }
      }
    }

    #endregion

    #region Tolerance2

    public double Tolerance2
    {
      get { return _tolerance2; }
      set
      {
        if (value.IsDifferent(_tolerance2))
        {
          _tolerance2 = value;
          OnPropertyChanged("Tolerance2");
        }
      }
    }

    #endregion

    #region Tolerance3

    public double Tolerance3
    {
      get { return _tolerance3; }
      set
      {
        if (value.IsDifferent(_tolerance3))
        {
          _tolerance3 = value;
          OnPropertyChanged("Tolerance3");
        }
      }
    }

    #endregion

    #region ObservationType


    // preferred use over setting  _observationTypeId directly
    public GmObservationType ObservationType
    {
      get { return _observationType; }
      set
      {
        if (value != _observationType)
        {
          _observationType = value;
          OnPropertyChanged("ObservationType");
        }
      }
    }

    #endregion

    #region computed props

    public bool IsAbsoluteLimitCheck
    {
      get { return _method == EnumLimitCheckMethod.ABSOLUTE_LIMITCHECK; }
    }

    public bool IsShortTermLimitCheck
    {
      get { return _method == EnumLimitCheckMethod.RELATIVE_SHORT_LIMITCHECK; }
    }

    public bool IsLongTermLimitCheck
    {
      get { return _method == EnumLimitCheckMethod.RELATIVE_LONG_LIMITCHECK; }
    }

    public bool IsRegressionLimitCheck
    {
      get { return _method == EnumLimitCheckMethod.REGRESSION_LIMITCHECK; }
    }

    #endregion

    #endregion

    #region Comparison

    /// <summary>
    /// Returns true for exactly the four band results: IN_TOLERANCE and the three OUT_OF_TOLERANCE
    /// values.
    /// </summary>
    public static bool IsToleranceResult(EnumLimitCheckResult eResult)
    {
      return (eResult == EnumLimitCheckResult.IN_TOLERANCE ||
              eResult == EnumLimitCheckResult.OUT_OF_TOLERANCE1 ||
              eResult == EnumLimitCheckResult.OUT_OF_TOLERANCE2 ||
              eResult == EnumLimitCheckResult.OUT_OF_TOLERANCE3);
    }

    /// <summary>
    /// Tests the widest band first and ignores the sign, Active and Method. Example with tolerances
    /// 1, 2 and 3: an amount of -2.5 has an absolute value of 2.5, which is not above 3 but is
    /// above 2, giving OUT_OF_TOLERANCE2. An amount of exactly 2 gives OUT_OF_TOLERANCE1, because
    /// the bounds themselves count as inside. If the tolerances are not ascending, the first test
    /// that passes, from Tolerance3 down, wins.
    /// </summary>
    public EnumLimitCheckResult GetLimitCheckResult(double amount)
    {
      if (Math.Abs(amount) > Tolerance3)
      {
        return EnumLimitCheckResult.OUT_OF_TOLERANCE3;
      }
      if (Math.Abs(amount) > Tolerance2)
      {
        return EnumLimitCheckResult.OUT_OF_TOLERANCE2;
      }
      if (Math.Abs(amount) > Tolerance1)
      {
        return EnumLimitCheckResult.OUT_OF_TOLERANCE1;
      }
      return EnumLimitCheckResult.IN_TOLERANCE;
    }

    #endregion
  }
}
