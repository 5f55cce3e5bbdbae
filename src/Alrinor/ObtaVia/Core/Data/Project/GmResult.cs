/*
 * A point result: coordinates, differences to a reference coordinate, and displacements along and
 * across a profile, plus result type, state and point link. Most setters raise PropertyChanged
 * only when the value really changes beyond a tolerance. UpdateDisplacements derives the
 * differences and displacements from a reference coordinate and a profile azimuth. The
 * IGmMeasurement members then expose those values by observation type. The epoch is stored in
 * db-time form and serialized as a round-trip UTC string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;

using Alrinor.Common;
using Alrinor.ObtaVia.Core.Data.Service;

namespace Alrinor.ObtaVia.Core.Data.Project
{
  [Serializable]
  [DataContract(Name = "Result", Namespace = GmServiceNamespace.Namespace)]
  public class GmResult : GmBaseIdEx, IAssignable<GmResult>, IEquatable<GmResult>, IGmMeasurement
  {
    #region public types

    /// <summary>
    /// Composite masks are sums of the single bits: 2DVector is 0x0003 and 3DVector is 0x0007. The
    /// adjusted flags start at 0x0100, above every displacement bit.
    /// </summary>
    [Flags]
    public enum enumResultBitMaskFlags
    {
      eBitMask_Easting = 0x0001,
      eBitMask_Northing = 0x0002,
      eBitMask_Height = 0x0004,
      eBitMask_LongitudinalDisplacement = 0x0008,
      eBitMask_TransverseDisplacement = 0x0010,
      eBitMask_HeightDisplacement = 0x0020,
      eBitMask_2DVector = eBitMask_Easting + eBitMask_Northing,
      eBitMask_3DVector = eBitMask_Easting + eBitMask_Northing + eBitMask_Height,
      eBitMask_AdjustedEasting = 0x0100,
      eBitMask_AdjustedNorthing = 0x0200,
      eBitMask_AdjustedHeight = 0x0400,
    }

    /// <summary>
    /// Values are not contiguous (1, 5, 6, 9 and 10 are unused), so code must not iterate the range
    /// numerically. typeResultLast follows 101 and therefore equals 102.
    /// </summary>
    public enum enumResults
    {
      typeResultTPS_single = 0,

      typeResultGPS_single = 2,
      typeResultTPS_average = 3,
      typeResultGPS_average = 4,
      typeResultManualCoordinates = 7,
      typeResultTPSStation_average = 8,
      typeResultTPSStation_single = 11,
      typeResultDailyAverage = 12,
      typeResultTpsAdjusted = 100,
      typeResultGpsAdjusted = 101,
      typeResultLast // not valid

    } ;

    #endregion public types

    #region fields

    /// <summary>
    /// Not a data member itself; data-contract serialization carries the epoch through
    /// EpochUtcString instead. The value held here is the ToDbTime form, and the Epoch getter
    /// converts it back.
    /// </summary>
    private DateTime _epoch;

    [DataMember(Name = "Easting", Order = 1)] private double _easting;
    [DataMember(Name = "Northing", Order = 2)] private double _northing;
    [DataMember(Name = "Height", Order = 3)] private double _height;

    [DataMember(Name = "EastingDiff", Order = 4)] private double _eastingDiff;
    [DataMember(Name = "NorthingDiff", Order = 5)] private double _northingDiff;
    [DataMember(Name = "HeightDiff", Order = 6)] private double _heightDiff;

    /// <summary>
    /// These three carry no DataMember, so data-contract serialization drops them; they must be
    /// recomputed, for example by UpdateDisplacements.
    /// </summary>
    private double _longitudinalDisplacement;
    private double _transverseDisplacement;
    private double _heightDisplacement;

    private enumResults _resultType;

    private GmObservation.EnumMeasurementState _state;

    private int _pointId;

    /// <summary>
    /// EmitDefaultValue false leaves the element out of the serialized output when no point is set.
    /// </summary>
    [DataMember(Name = "Point", EmitDefaultValue = false, Order = 7)]
    private GmPoint _point;

    #endregion fields

    #region constructors and destructors

    /// <summary>
    /// Only this constructor sets the state to valid; the copy constructor takes the state from its
    /// source.
    /// </summary>
    public GmResult()
    {
      _state = GmObservation.EnumMeasurementState.typeStateValid;
    }

    /// <summary>
    /// If gmResult is null, Assign returns false and this instance keeps default field values,
    /// including a state that was never set to valid.
    /// </summary>
    public GmResult(GmResult gmResult)
    {
      Assign(gmResult);
    }

    #endregion constructors and destructors

    #region Interface IAssignable

    /// <summary>
    /// Fields are written directly, bypassing the setters, so no PropertyChanged events fire. The
    /// base part is assigned last, and its result is returned. coordinateSystem is not part of the
    /// copy.
    /// </summary>
    public bool Assign(GmResult other)
    {
      if (other == null)
      {
        return (false);
      }

      _epoch = other._epoch;

      _easting = other._easting;
      _northing = other._northing;
      _height = other._height;

      _eastingDiff = other._eastingDiff;
      _northingDiff = other._northingDiff;
      _heightDiff = other._heightDiff;

      _longitudinalDisplacement = other._longitudinalDisplacement;
      _transverseDisplacement = other._transverseDisplacement;
      _heightDisplacement = other._heightDisplacement;

      _resultType = other._resultType;

      _state = other._state;

      _pointId = other._pointId;

      _point = other._point;

      return (base.Assign(other));
    }

    /// <summary>
    /// Only an object of exactly the same runtime type is accepted. Assigning an instance to itself
    /// returns true without copying.
    /// </summary>
    public override bool Assign(object other)
    {
      if (ReferenceEquals(null, other) || other.GetType() != GetType())
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      return Assign((GmResult)other);
    }

    #endregion Interface IAssignable

    #region Interface IEquatable<GmResult>

    /// <summary>
    /// Coordinates are compared with IsSameCoordinate, and differences and displacements within
    /// Constants.Epsilon. Result type, state and coordinateSystem do not take part.
    /// </summary>
    public bool Equals(GmResult other)
    {
      if (ReferenceEquals(null, other))
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      return (base.Equals(other) &&
          _epoch.Equals(other._epoch) &&
          _easting.IsSameCoordinate(other._easting) &&
          _northing.IsSameCoordinate(other._northing) &&
          _height.IsSameCoordinate(other._height) &&
          _eastingDiff.IsEqual(other._eastingDiff, Constants.Epsilon) &&
          _northingDiff.IsEqual(other._northingDiff, Constants.Epsilon) &&
          _heightDiff.IsEqual(other._heightDiff, Constants.Epsilon) &&
          _longitudinalDisplacement.IsEqual(other._longitudinalDisplacement, Constants.Epsilon) &&
          _transverseDisplacement.IsEqual(other._transverseDisplacement, Constants.Epsilon) &&
          _heightDisplacement.IsEqual(other._heightDisplacement, Constants.Epsilon) &&
          _pointId.Equals(other._pointId) &&
          EqualsHelper.IsEqual(_point, other._point));
    }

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

      if (obj.GetType() != GetType())
      {
        return false;
      }

      return Equals((GmResult)obj);
    }

    /// <summary>
    /// The doubles, which Equals compares within tolerances, are left out, and so are type, state
    /// and point.
    /// </summary>
    public override int GetHashCode()
    {
      // unchecked lets the multiply-and-xor chain wrap on overflow instead of throwing.
      unchecked
      {
        var result = base.GetHashCode();
        result = (result * 397) ^ _pointId;
        result = (result * 397) ^ _epoch.GetHashCode();
        return result;
      }
    }

    /// <summary>
    /// The static object.Equals yields true for two nulls and false for one null; otherwise it
    /// dispatches to the virtual Equals(object).
    /// </summary>
    public static bool operator ==(GmResult left, GmResult right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(GmResult left, GmResult right)
    {
      return !Equals(left, right);
    }

    #endregion Interface IEquatable<GmResult>

    #region GmBaseEx

    /// <summary>
    /// A result counts as valid once its Epoch is later than DateTime.MinValue.
    /// </summary>
    public override bool IsValid
    {
      get { return ((Epoch > DateTime.MinValue) && (Epoch <= DateTime.MaxValue)); }
    }

    #endregion GmBaseEx

    #region public static methods

    /// <summary>
    /// Maps an observation type to its result flag; for example, 3DVector gives 7. Types without a
    /// flag give 0.
    /// </summary>
    public static int GetAnalyzerBitmask(GmObservationType.enumObservationType observationType)
    {
      switch (observationType)
      {
        case GmObservationType.enumObservationType.typeObservationEasting:
          return (int)enumResultBitMaskFlags.eBitMask_Easting;

        case GmObservationType.enumObservationType.typeObservationNorthing:
          return (int)enumResultBitMaskFlags.eBitMask_Northing;

        case GmObservationType.enumObservationType.typeObservationHeight:
          return (int)enumResultBitMaskFlags.eBitMask_Height;

        case GmObservationType.enumObservationType.typeObservationLongitudinalDisplacement:
          return (int)enumResultBitMaskFlags.eBitMask_LongitudinalDisplacement;

        case GmObservationType.enumObservationType.typeObservationTransverseDisplacement:
          return (int)enumResultBitMaskFlags.eBitMask_TransverseDisplacement;

        case GmObservationType.enumObservationType.typeObservationHeightDisplacement:
          return (int)enumResultBitMaskFlags.eBitMask_HeightDisplacement;

        case GmObservationType.enumObservationType.typeObservation2DVector:
          return (int)enumResultBitMaskFlags.eBitMask_2DVector;

        case GmObservationType.enumObservationType.typeObservation3DVector:
          return (int)enumResultBitMaskFlags.eBitMask_3DVector;

        default:
          return 0;
      }
    }

    #endregion public static methods

    #region public properties

    /// <summary>
    /// The incoming value is converted to db time before the comparison, so two values that map to
    /// the same db time raise no event.
    /// </summary>
    public DateTime Epoch
    {
      get { return _epoch.FromDbTime(); }
      set
      {
        DateTime dateTime = value.ToDbTime();
        if (dateTime != _epoch)
        {
          _epoch = dateTime;
          OnPropertyChanged("Epoch");
        }
      }
    }

    /// <summary>
    /// Written in the "o" round-trip format in UTC. On read, a string without an offset is taken as
    /// UTC, then converted to local time and passed through the Epoch setter. Malformed text makes
    /// ParseExact throw a FormatException.
    /// </summary>
    [DataMember(Name = "Epoch", Order = 0)]
    public string EpochUtcString
    {
      get { return Epoch.ToUniversalTime().ToString("o"); }
      set
      {
        var parseEpoch = DateTime.ParseExact(value, "o", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);

        Epoch = parseEpoch.ToLocalTime();
      }
    }

    /// <summary>
    /// The same pattern holds for all six coordinate and difference setters. A change within the
    /// IsSameDistance tolerance is dropped entirely, so the stored value stays the old one.
    /// </summary>
    public double Easting
    {
      get { return (_easting); }
      set
      {
        if (value.IsSameDistance(_easting) == false)
        {
          _easting = value;
          OnPropertyChanged("Easting");
        }
      }
    }

    public double Northing
    {
      get { return (_northing); }
      set
      {
        if (value.IsSameDistance(_northing) == false)
        {
          _northing = value;
          OnPropertyChanged("Northing");
        }
      }
    }

    public double Height
    {
      get { return (_height); }
      set
      {
        if (value.IsSameDistance(_height) == false)
        {
          _height = value;
          OnPropertyChanged("Height");
        }
      }
    }

    public double EastingDiff
    {
      get { return (_eastingDiff); }
      set
      {
        if (value.IsSameDistance(_eastingDiff) == false)
        {
          _eastingDiff = value;
          OnPropertyChanged("EastingDiff");
        }
      }
    }

    public double NorthingDiff
    {
      get { return (_northingDiff); }
      set
      {
        if (value.IsSameDistance(_northingDiff) == false)
        {
          _northingDiff = value;
          OnPropertyChanged("NorthingDiff");
        }
      }
    }

    public double HeightDiff
    {
      get { return (_heightDiff); }
      set
      {
        if (value.IsSameDistance(_heightDiff) == false)
        {
          _heightDiff = value;
          OnPropertyChanged("HeightDiff");
        }
      }
    }

    /// <summary>
    /// The displacement setters use IsDifferent with Constants.Epsilon instead of the distance
    /// tolerance used by the coordinate setters.
    /// </summary>
    public double LongitudinalDisplacement
    {
      get { return (_longitudinalDisplacement); }
      set
      {
        if (value.IsDifferent(_longitudinalDisplacement, Constants.Epsilon) == true)
        {
          _longitudinalDisplacement = value;
          OnPropertyChanged("LongitudinalDisplacement");
        }
      }
    }

    public double TransverseDisplacement
    {
      get { return (_transverseDisplacement); }
      set
      {
        if (value.IsDifferent(_transverseDisplacement, Constants.Epsilon) == true)
        {
          _transverseDisplacement = value;
          OnPropertyChanged("TransverseDisplacement");
        }
      }
    }

    public double HeightDisplacement
    {
      get { return (_heightDisplacement); }
      set
      {
        if (value.IsDifferent(_heightDisplacement, Constants.Epsilon) == true)
        {
          _heightDisplacement = value;
          OnPropertyChanged("HeightDisplacement");
        }
      }
    }

    public enumResults ResultType
    {
      get { return (_resultType); }
      set
      {
        if (value != _resultType)
        {
          _resultType = value;
          OnPropertyChanged("ResultType");
        }
      }
    }

    public GmObservation.EnumMeasurementState State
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

    public int PointId
    {
      get { return (_pointId); }
      set
      {
        if (value != _pointId)
        {
          _pointId = value;
          OnPropertyChanged("PointId");
        }
      }
    }

    public GmPoint Point
    {
      get { return (_point); }
      set
      {
        if (value != _point)
        {
          _point = value;
          OnPropertyChanged("Point");
        }
      }
    }

    /// <summary>
    /// Has no change notification and is set only as a side effect of the alias setters below. It
    /// is not part of Assign, Equals or GetHashCode.
    /// </summary>
    public GmCoordinate.CoordinateSystem coordinateSystem { get; set; }

    /// <summary>
    /// Latitude, Longitude and EllipsoidalHeight share storage with Easting, Northing and Height.
    /// Setting any of them tags the result as WGS84 geodetic.
    /// </summary>
    public double Latitude
    {
      get
      {
        return Easting;
      }
      set
      {
        Easting = value;
        coordinateSystem = GmCoordinate.CoordinateSystem.typeWGS84Geodetic;
      }
    }

    public double Longitude
    {
      get
      {
        return Northing;
      }
      set
      {
        Northing = value;
        coordinateSystem = GmCoordinate.CoordinateSystem.typeWGS84Geodetic;
      }
    }

    public double EllipsoidalHeight
    {
      get
      {
        return Height;
      }
      set
      {
        Height = value;
        coordinateSystem = GmCoordinate.CoordinateSystem.typeWGS84Geodetic;
      }
    }

    /// <summary>
    /// X, Y and Z use the same three fields but tag the result as WGS84 cartesian. Whichever alias
    /// was set last decides the tag.
    /// </summary>
    public double X
    {
      get
      {
        return Easting;
      }
      set
      {
        Easting = value;
        coordinateSystem = GmCoordinate.CoordinateSystem.typeWGS84Cartesian;
      }
    }

    public double Y
    {
      get
      {
        return Northing;
      }
      set
      {
        Northing = value;
        coordinateSystem = GmCoordinate.CoordinateSystem.typeWGS84Cartesian;
      }
    }

    public double Z
    {
      get
      {
        return Height;
      }
      set
      {
        Height = value;
        coordinateSystem = GmCoordinate.CoordinateSystem.typeWGS84Cartesian;
      }
    }
    #endregion public properties

    #region public methods

    /// <summary>
    /// Horizontal length of the difference vector: EastingDiff 3 and NorthingDiff 4 give 5.
    /// </summary>
    public double Get2DVector
    {
      get
      {
        return Math.Sqrt((EastingDiff * EastingDiff) +
            (NorthingDiff * NorthingDiff));
      }
    }

    /// <summary>
    /// Adds HeightDiff: differences 3, 4 and 12 give sqrt(9+16+144) = 13.
    /// </summary>
    public double Get3DVector
    {
      get
      {
        return Math.Sqrt((EastingDiff * EastingDiff) +
            (NorthingDiff * NorthingDiff) +
            (HeightDiff * HeightDiff));
      }
    }

    /// <summary>
    /// Prints the raw fields to three decimals; _id comes from the base class.
    /// </summary>
    public override string ToString()
    {
      return string.Format("Id={0},E={1:0.000},N={2:0.000},H={3:0.000}", _id, _easting, _northing, _height);
    }
    #endregion

    #region Interface IGmMeasurement

    /// <summary>
    /// An unsupported type returns 0.0, which cannot be told apart from a real zero. Call
    /// IsValidObservationType first when the difference matters.
    /// </summary>
    public double GetByObservationType(GmObservationType.enumObservationType observationType)
    {
      switch (observationType)
      {
        case GmObservationType.enumObservationType.typeObservationEasting:
          return (_easting);

        case GmObservationType.enumObservationType.typeObservationNorthing:
          return (_northing);

        case GmObservationType.enumObservationType.typeObservationHeight:
          return (_height);

        case GmObservationType.enumObservationType.typeObservationLongitudinalDisplacement:
          return (_longitudinalDisplacement);

        case GmObservationType.enumObservationType.typeObservationTransverseDisplacement:
          return (_transverseDisplacement);

        case GmObservationType.enumObservationType.typeObservationHeightDisplacement:
          return (_heightDisplacement);

        case GmObservationType.enumObservationType.typeObservation2DVector:
          return (Get2DVector);

        case GmObservationType.enumObservationType.typeObservation3DVector:
          return (Get3DVector);

        default:
          return 0.0;
      }
    }

    /// <summary>
    /// Manual coordinates count as a single result. The adjusted types and daily average are
    /// neither single nor average.
    /// </summary>
    public static bool IsSingleResult(enumResults resultType)
    {
      return (resultType == enumResults.typeResultTPS_single) ||
          (resultType == enumResults.typeResultGPS_single) ||
          (resultType == enumResults.typeResultTPSStation_single) ||
          (resultType == enumResults.typeResultManualCoordinates);
    }

    public static bool IsAverageResult(enumResults resultType)
    {
      return (resultType == enumResults.typeResultTPS_average) ||
          (resultType == enumResults.typeResultGPS_average) ||
          (resultType == enumResults.typeResultTPSStation_average);
    }

    public static bool IsDailyAverageResult(enumResults resultType)
    {
      return (resultType == enumResults.typeResultDailyAverage);
    }

    /// <summary>
    /// Differences are set first because HeightDisplacement copies HeightDiff. Azimuth and distance
    /// are taken from the reference coordinate to this point. The distance is then projected onto
    /// the profile direction with cos and sin of the azimuth difference, which Math.Cos and
    /// Math.Sin require in radians. For example, a difference of 0 and a distance of 2 give
    /// longitudinal 2 and transverse 0. A null gmNullCoordinate throws NullReferenceException.
    /// </summary>
    public void UpdateDisplacements(GmCoordinate gmNullCoordinate, double profileAzimuth)
    {
      EastingDiff = Easting - gmNullCoordinate.Easting;
      NorthingDiff = Northing - gmNullCoordinate.Northing;
      HeightDiff = Height - gmNullCoordinate.Height;

      var pointAzimuth = gmNullCoordinate.GetAzimuth(Easting, Northing);
      var distance = gmNullCoordinate.GetDistance(Easting, Northing);

      var azimuthDiff = pointAzimuth - profileAzimuth;

      LongitudinalDisplacement = Math.Cos(azimuthDiff) * distance;
      TransverseDisplacement = Math.Sin(azimuthDiff) * distance;

      HeightDisplacement = HeightDiff;
    }

    /// <summary>
    /// Accepts exactly the eight types that GetByObservationType, GetMeasValue and
    /// GetAllMeasurementValues handle.
    /// </summary>
    public bool IsValidObservationType(GmObservationType.enumObservationType eType)
    {
      return (eType == GmObservationType.enumObservationType.typeObservationEasting) ||
          (eType == GmObservationType.enumObservationType.typeObservationNorthing) ||
          (eType == GmObservationType.enumObservationType.typeObservationHeight) ||
          (eType == GmObservationType.enumObservationType.typeObservationLongitudinalDisplacement) ||
          (eType == GmObservationType.enumObservationType.typeObservationTransverseDisplacement) ||
          (eType == GmObservationType.enumObservationType.typeObservationHeightDisplacement) ||
          (eType == GmObservationType.enumObservationType.typeObservation2DVector) ||
          (eType == GmObservationType.enumObservationType.typeObservation3DVector);
    }

    public double GetMeasValue(GmObservationType.enumObservationType eType)
    {
      switch (eType)
      {
        case GmObservationType.enumObservationType.typeObservationEasting:
          return Easting;

        case GmObservationType.enumObservationType.typeObservationNorthing:
          return Northing;

        case GmObservationType.enumObservationType.typeObservationHeight:
          return Height;

        case GmObservationType.enumObservationType.typeObservationLongitudinalDisplacement:
          return LongitudinalDisplacement;

        case GmObservationType.enumObservationType.typeObservationTransverseDisplacement:
          return TransverseDisplacement;

        case GmObservationType.enumObservationType.typeObservationHeightDisplacement:
          return HeightDisplacement;

        case GmObservationType.enumObservationType.typeObservation2DVector:
          return Get2DVector;

        case GmObservationType.enumObservationType.typeObservation3DVector:
          return Get3DVector;
        default:
          return 0.0;
      }
    }

    /// <summary>
    /// Builds a new dictionary on each call with all eight entries; the two vector lengths are
    /// computed at that moment.
    /// </summary>
    public Dictionary<GmObservationType.enumObservationType, double> GetAllMeasurementValues()
    {
      var allMeasVals = new Dictionary<GmObservationType.enumObservationType, double>();
      allMeasVals[GmObservationType.enumObservationType.typeObservationEasting] = Easting;
      allMeasVals[GmObservationType.enumObservationType.typeObservationNorthing] = Northing;
      allMeasVals[GmObservationType.enumObservationType.typeObservationHeight] = Height;
      allMeasVals[GmObservationType.enumObservationType.typeObservationLongitudinalDisplacement] = LongitudinalDisplacement;
      allMeasVals[GmObservationType.enumObservationType.typeObservationTransverseDisplacement] = TransverseDisplacement;
      allMeasVals[GmObservationType.enumObservationType.typeObservationHeightDisplacement] = HeightDisplacement;
      allMeasVals[GmObservationType.enumObservationType.typeObservation2DVector] = Get2DVector;
      allMeasVals[GmObservationType.enumObservationType.typeObservation3DVector] = Get3DVector;

      return allMeasVals;
    }

    /// <summary>
    /// Results are not tied to a sensor or telescope face, so these return fixed placeholders.
    /// </summary>
    public int SensorId
    {
      get { return -1; }
    }

    public GmTpsMeasurement.enumFaceType FaceType
    {
      get { return GmTpsMeasurement.enumFaceType.typeFaceTypeUndef; }
    }

    #endregion Interface IGmMeasurement
  }
}
