using System;
using System.Runtime.Serialization;
using Alrinor.Common;
using Alrinor.ObtaVia.Core.Data.Service;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// A 3D point with an epoch; only epoch, easting, northing, height and type are sent as data
    /// contract members.
    /// </summary>
    [Serializable]
    [DataContract(Name = "Coordinate", Namespace = GmServiceNamespace.Namespace)]
    public class GmCoordinate : GmBaseIdEx, IAssignable<GmCoordinate>, IEquatable<GmCoordinate>
    {
        #region Coordinate Types

        public enum enumCoordinateType
        {
            typeCoordUndef = 0,
            typeNullCoord,
            typeReferenceCoord,
            typeCurrentCoord,
            typeScanedCoord,
            typeSetupCoord,
            typeLastCoord,
        }

        #endregion

        /// <summary>
        /// The specific coordinate systems that can be used.
        /// 
        /// Note:
        /// Local Grid coordinates can be converted to and from WGS Lat/Long
        /// The WGS Carthesian system cannot be converted through knowledge of the grid. It must be converted via matrix transformations.
        /// </summary>
        public enum CoordinateSystem
        {
            /// <summary>
            /// PLEX projection grids + heights that are defined by the instruments calibration set.
            /// If a calibration is not defined then this projection cannot be used
            /// </summary>
            typeLocalGrid,

            /// <summary>
            /// The well known WGS84 Latitude/Longitude ellipsoidal coordinate system with ellipsoidal heights.
            /// </summary>
            typeWGS84Geodetic,

            /// <summary>
            /// The well known WGS84 XYZ Carthesian coordinate system.
            /// </summary>
            typeWGS84Cartesian,
        }

        private DateTime _epoch;

        /// <summary>
        /// The stored value is read as easting, latitude or X, depending on coordinateSystem.
        /// </summary>
        [DataMember(Name = "Easting", Order = 1)]
        private double _easting; // can also be named Geo-X, Latitude, X

        [DataMember(Name = "Northing", Order = 2)]
        private double _northing; // can also be named Geo-Y, Longtitude, Y

        [DataMember(Name = "Height", Order = 3)]
        private double _height; // can also be named Geo-Z, EllipsoidalHeight, Z
        // note: This is not the same as GmObservationValue.CoordType!
        [DataMember(Name = "Type", Order = 4)]
        private enumCoordinateType _type;
        private int _pointId;
        private int _genericSetupId;
        private int _tpsSetupId;

        #region C-Tors

        /// <summary>
        /// Initializes a new instance of the GmCoordinate class. Use for updating an existing CoordinateValue.
        /// </summary>
        public GmCoordinate()
        {
            _type = enumCoordinateType.typeCurrentCoord;
            // coordinateSystem is not copied by Assign and not part of equality or the hash.
            coordinateSystem = CoordinateSystem.typeLocalGrid;
            _epoch = DateTime.Now;
        }

        /// <summary>
        /// Initializes a new instance of the GmCoordinate class. Older constructor, needed for backward compatibility
        /// </summary>
        public GmCoordinate(double easting, double northing, double height)
        {
            _easting = easting;
            _northing = northing;
            _height = height;
        }

        /// <summary>
        /// Initializes a new instance of the GmCoordinate class. Copy constructor.
        /// </summary>
        public GmCoordinate(GmCoordinate other)
        {
            Assign(other);
        }

        #endregion

        #region IAssignable<GmCoordinate> Members

        /// <summary>
        /// Copies epoch, position, type and point id; the setup ids and coordinateSystem are not
        /// copied.
        /// </summary>
        public bool Assign(GmCoordinate other)
        {
            if (other == null)
            {
                return false;
            }

            _epoch = other._epoch;
            _easting = other._easting;
            _northing = other._northing;
            _height = other._height;
            _type = other._type;
            _pointId = other._pointId;
            return base.Assign(other);
        }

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
            return Assign((GmCoordinate)other);
        }

        #endregion

        #region IPersistence<GmCoordinate> Members

        public override bool IsValid
        {
            get
                // check for valid values first
            {
                // The upper bound always holds, so this only rejects an epoch that was never set.
                return ((Epoch > DateTime.MinValue && Epoch <= DateTime.MaxValue));
            }
        }

        #endregion

        /// <summary>
        /// Exact compare of the three values alone; epoch, type, ids and the tolerances used by
        /// Equals all play no part.
        /// </summary>
        public bool EqualCoordinates(GmCoordinate other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return (_easting.Equals(other._easting)
                && _northing.Equals(other._northing)
                && _height.Equals(other._height));
        }

        #region IEquatable<GmCoordinate> Members

        /// <summary>
        /// Determines whether the specified GmCoordinate is equal to the current GmCoordinate.
        /// </summary>
        public bool Equals(GmCoordinate other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // check for equal members
            return base.Equals(other)
                   && _epoch.IsEqual(other._epoch, TimeSpan.FromMilliseconds(5.0))
                   && _easting.IsSameCoordinate(other._easting)
                   && _northing.IsSameCoordinate(other._northing)
                   && _height.IsSameCoordinate(other._height)
                   && _type == other._type
                   && _pointId == other._pointId;
        }

        #endregion

        #region Equals

        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false; // left side is null, right side is not
            }
            if (ReferenceEquals(this, obj))
            {
                return true; // two non null references are the same object
            }
            if (obj.GetType() != GetType())
            {
                return false; // not the same type
            }
            return Equals((GmCoordinate)obj);
        }

        #endregion

        #region GetHashCode

        /// <summary>
        /// Hash function
        /// </summary>
        /// <returns>A hash code for the current GmCoordinate.</returns>
        public override int GetHashCode()
        {
            // The coordinates and the epoch, which Equals compares within tolerances, are left
            // out, so two coordinates that are equal hash alike.
            int result = base.GetHashCode();
            result = (result * 397) ^ (int)_type;
            result = (result * 397) ^ _pointId;

            return result;
        }

        #endregion

        #region Equality Operator

        /// <summary>
        /// Determines whether two GmCoordinate instances are equal.
        /// </summary>
        public static bool operator ==(GmCoordinate left, GmCoordinate right)
        {
            return Equals(left, right);
        }

        #endregion

        #region Inequality Operator

        /// <summary>
        /// Determines whether two GmCoordinate instances are not equal.
        /// </summary>
        public static bool operator !=(GmCoordinate left, GmCoordinate right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region members

        public DateTime Epoch
        {
            get { return _epoch.FromDbTime(); }
            set
            {
                DateTime dt = value.ToDbTime();
                if (dt != _epoch)
                {
                    _epoch = dt;
                    OnPropertyChanged("Epoch");
                }
            }
        }

        /// <summary>
        /// Serialized first, as a round-trip ("o") UTC string.
        /// </summary>
        [DataMember(Name = "Epoch", Order = 0)]
        // Download/Upload only in UTC. DB is a plain string and depends on DB settings!
        public string EpochUtcString
        {
            get
            {
                DateTime local = this.Epoch;
                return local.ToUniversalTime().ToString("o");
            }
            set
            {
                // A string with no zone is taken as UTC; the parsed time is then turned into local
                // time for the Epoch property.
                var utc = DateTime.ParseExact(s: value, format: "o", provider: System.Globalization.CultureInfo.InvariantCulture, style: System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal);
                this.Epoch = utc.ToLocalTime();
            }
        }

        public double Easting
        {
            get { return _easting; }
            set
            {
                // Changes up to 1e-6 are dropped, so the stored value stays the same and no
                // notification is raised.
                if (Math.Abs(value - _easting) > Constants.CoordinateEpsilon)
                {
                    _easting = value;
                    OnPropertyChanged("Easting");
                }
            }
        }

        public double Northing
        {
            get { return _northing; }
            set
            {
                if (Math.Abs(value - _northing) > Constants.CoordinateEpsilon)
                {
                    _northing = value;
                    OnPropertyChanged("Northing");
                }
            }
        }

        public double Height
        {
            get { return _height; }
            set
            {
                if (Math.Abs(value - _height) > Constants.CoordinateEpsilon)
                {
                    _height = value;
                    OnPropertyChanged("Height");
                }
            }
        }

        public enumCoordinateType Type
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

        public int PointId
        {
            get { return _pointId; }
            set
            {
                if (value != _pointId)
                {
                    _pointId = value;
                    OnPropertyChanged("PointId");
                }
            }
        }

        public int GenericSetupId
        {
            get { return _genericSetupId; }
            set
            {
                if (value != _genericSetupId)
                {
                    _genericSetupId = value;
                    OnPropertyChanged("GenericSetupId");
                }
            }
        }

        public int TpsSetupId
        {
            get { return _tpsSetupId; }
            set
            {
                if (value != _tpsSetupId)
                {
                    _tpsSetupId = value;
                    OnPropertyChanged("TpsSetupId");
                }
            }
        }

        #endregion

        public override string ToString()
        {
            return Easting.ToString("F3") + @"/" + Northing.ToString("F3") + @"/" + Height.ToString("F3");
        }

        /// <summary>
        /// The Coordinate system in use. 
        /// Note: The use of coordinateSystem indicates what the easting/northing/height dimensions represent
        /// and as such, do not refer explicitly to coordinate transformations.
        /// </summary>
        public CoordinateSystem coordinateSystem
        {
            get; set;
        }

        /// <summary>
        /// Latitude. Valid only for WGS84Geodetic coordinate system!
        /// </summary>
        public double Latitude
        {
            get
            {
                return Easting;
            }
            set
            {
                // Setting any geodetic part switches the whole coordinate to WGS84 geodetic
                // without converting the other two values.
                Easting = value;
                coordinateSystem = CoordinateSystem.typeWGS84Geodetic;
            }
        }

        /// <summary>
        /// Longitude. Valid only for WGS84Geodetic coordinate system!
        /// </summary>
        public double Longitude
        {
            get
            {
                return Northing;
            }
            set
            {
                Northing = value;
                coordinateSystem = CoordinateSystem.typeWGS84Geodetic;
            }
        }

        /// <summary>
        /// Ellipsoidal height. Valid only for WGS84Geodetic coordinate system!
        /// </summary>
        public double EllipsoidalHeight
        {
            get
            {
                return Height;
            }
            set
            {
                Height = value;
                coordinateSystem = CoordinateSystem.typeWGS84Geodetic;
            }
        }

        /// <summary>
        /// X of the XYZ coordinate. Valid only for WGS84Cartesian coordinate system!
        /// </summary>
        public double X
        {
            get
            {
                return Easting;
            }
            set
            {
                // Setting any Cartesian part switches the whole coordinate to WGS84 Cartesian
                // without converting the other values.
                Easting = value;
                coordinateSystem = CoordinateSystem.typeWGS84Cartesian;
            }
        }

        /// <summary>
        /// Y of the XYZ coordinate. Valid only for WGS84Cartesian coordinate system!
        /// </summary>
        public double Y
        {
            get
            {
                return Northing;
            }
            set
            {
                Northing = value;
                coordinateSystem = CoordinateSystem.typeWGS84Cartesian;
            }
        }

        /// <summary>
        /// Z of the XYZ coordinate. Valid only for WGS84Cartesian coordinate system!
        /// </summary>
        public double Z
        {
            get
            {
                return Height;
            }
            set
            {
                Height = value;
                coordinateSystem = CoordinateSystem.typeWGS84Cartesian;
            }
        }

        /// <summary>
        /// Any observation type other than the three handled here gives 0.0, which looks the same
        /// as a real zero.
        /// </summary>
        public double GetValueByObservationType(GmObservationType.enumObservationType observationType)
        {
            switch (observationType)
            {
                case GmObservationType.enumObservationType.typeObservationEasting:
                    return _easting;

                case GmObservationType.enumObservationType.typeObservationNorthing:
                    return _northing;

                case GmObservationType.enumObservationType.typeObservationHeight:
                    return _height;

                default:
                    return 0.0;
            }
        }

        /// <summary>
        /// 3D straight-line distance, e.g. deltas of 3, 4 and 12 give 13.
        /// </summary>
        public double GetDistance(double eastingTarget, double northingTarget, double heightTarget)
        {
            double deltaEasting = eastingTarget - _easting;
            double deltaNorthing = northingTarget - _northing;
            double deltaHeight = heightTarget - _height;

            return System.Math.Sqrt((deltaEasting * deltaEasting) + (deltaNorthing * deltaNorthing) + (deltaHeight * deltaHeight));
        }

        /// <summary>
        /// Horizontal distance only; height is ignored.
        /// </summary>
        public double GetDistance(double eastingTarget, double northingTarget)
        {
            double deltaEasting = eastingTarget - _easting;
            double deltaNorthing = northingTarget - _northing;

            return System.Math.Sqrt((deltaEasting * deltaEasting) + (deltaNorthing * deltaNorthing));
        }

        /// <summary>
        /// Grid azimuth in radians, measured clockwise from north toward east, in the range 0 to
        /// 2π.
        /// </summary>
        public double GetAzimuth(double eastingTarget, double northingTarget)
        {
            double deltaEasting = eastingTarget - _easting;
            double deltaNorthing = northingTarget - _northing;

            // Points closer than 1e-8 give 0 instead of a direction taken from rounding noise.
            if (System.Math.Sqrt((deltaEasting * deltaEasting) + (deltaNorthing * deltaNorthing)) < 1e-8)
            {
                return 0; // out of accuracy
            }

            // The east delta goes first so north is 0 and east is π/2.
            double azimuth = System.Math.Atan2(deltaEasting, deltaNorthing);
            // Atan2 returns a value in -π..π, so only negative results are moved up, e.g. -π/2
            // becomes 3π/2 (west).
            if (azimuth < 0.0)
            {
                azimuth = azimuth + (2 * Math.PI);
            }
            else if (azimuth > (2 * Math.PI))
            {
                azimuth = azimuth - (2 * Math.PI);
            }
            return azimuth;
        }
    }
}
