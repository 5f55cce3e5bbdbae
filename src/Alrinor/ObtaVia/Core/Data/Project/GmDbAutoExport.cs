using System;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// Settings for automatic database export, identified by value and not by ID.
    /// </summary>
    [Serializable]
    public class GmDbAutoExport : GmBaseEx, IAssignable<GmDbAutoExport>, IEquatable<GmDbAutoExport>
    {
        private bool _active; // true : auto export is active
        private bool _zipFile; // true : files should be zipped
        private bool _deleteExportedData; // true : delete exported data after successfull export
        //// exported path for all files plus the project name, will be the same folder for exported data and folder for sql script
        private string _pathToFiles;
        // Export only observations older tan x days, -1 : export all data
        private int _intervalInDays;

        //////////////////////////////////////////////////////////////////////////
        /// c-tor
        public GmDbAutoExport()
        {
        }

        public GmDbAutoExport(GmDbAutoExport gmDbAutoExport)
        {
            Assign(gmDbAutoExport);
        }

        #region IAssignable<GmDbAutoExport> Members

        /// <summary>
        /// Assign the members of the GmDbAutoExportxPath from the other to this.
        /// </summary>
        public bool Assign(GmDbAutoExport other)
        {
            if (other == null)
            {
                return false;
            }

            _active = other._active;
            _zipFile = other._zipFile;
            _deleteExportedData = other._deleteExportedData;
            _pathToFiles = other._pathToFiles;
            _intervalInDays = other._intervalInDays;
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
            return Assign((GmDbAutoExport)other);
        }

        #endregion

        #region IComparable

        /// <summary>
        /// Ordering is base, active, zip, path, interval; DeleteExportedData is not used, so
        /// objects that differ only in it compare as 0 but are not equal.
        /// </summary>
        public int CompareTo(GmDbAutoExport other)
        {
            if (other == null)
            {
                throw new NullReferenceException();
            }
            int comparison = base.CompareTo(other);
            if (comparison != 0)
            {
                return comparison;
            }
            comparison = _active.CompareTo(other._active);
            if (comparison != 0)
            {
                return comparison;
            }
            comparison = _zipFile.CompareTo(other._zipFile);
            if (comparison != 0)
            {
                return comparison;
            }

            // Culture-sensitive compare; a null path sorts before any string.
            comparison = string.Compare(_pathToFiles, other._pathToFiles);
            if (comparison != 0)
            {
                return comparison;
            }

            return (_intervalInDays.CompareTo(other._intervalInDays));
        }

        /// <summary>
        /// A null or an argument of another type throws.
        /// </summary>
        public override int CompareTo(object other)
        {
            if (other == null)
            {
                throw new NullReferenceException();
            }

            if (other is GmDbAutoExport)
            {
                return CompareTo((GmDbAutoExport)other);
            }
            throw new NullReferenceException();
        }

        #endregion

        #region GmObjectValidity Members

        /// <summary>
        /// Valid with a path for the files and an interval of -1 (export all) or more days.
        /// </summary>
        public override bool IsValid
        {
            get { return !string.IsNullOrEmpty(_pathToFiles) && _intervalInDays >= -1; }
        }

        #endregion

        #region IEquatable<GmDbAutoExport> Members

        /// <summary>
        /// Determines whether the specified GmDbAutoExportxPath is equal to the current GmDbAutoExport.
        /// </summary>
        public bool Equals(GmDbAutoExport other)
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
                   && _active.Equals(other._active)
                   && _zipFile.Equals(other._zipFile)
                   && _deleteExportedData.Equals(other._deleteExportedData)
                   && _intervalInDays == other._intervalInDays
                   && string.Equals(_pathToFiles, other._pathToFiles);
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
            return Equals((GmDbAutoExport)obj);
        }

        #endregion

        #region GetHashCode

        /// <summary>
        /// Hash function
        /// </summary>
        /// <returns>A hash code for the current GmDbAutoExportxPath.</returns>
        public override int GetHashCode()
        {
            // Unchecked so the multiply may wrap around even in a checked build.
            unchecked
            {
                int result = base.GetHashCode();
                result = (result * 397) ^ _active.GetHashCode();
                result = (result * 397) ^ _zipFile.GetHashCode();
                result = (result * 397) ^ _deleteExportedData.GetHashCode();
                result = (result * 397) ^ _intervalInDays;
                // A null path adds 0, so null and "" can give different hashes but the same result
                // is stable.
                result = (result * 397) ^ (_pathToFiles != null ? _pathToFiles.GetHashCode() : 0);
                return result;
            }
        }

        #endregion

        #region Equality Operator

        /// <summary>
        /// Determines whether two GmDbAutoExportxPath instances are equal.
        /// </summary>
        public static bool operator ==(GmDbAutoExport left, GmDbAutoExport right)
        {
            return Equals(left, right);
        }

        #endregion

        #region Inequality Operator

        /// <summary>
        /// Determines whether two GmDbAutoExportxPath instances are not equal.
        /// </summary>
        public static bool operator !=(GmDbAutoExport left, GmDbAutoExport right)
        {
            return !Equals(left, right);
        }

        #endregion

        /// <summary>
        /// Resets every field to the defaults and raises no property notifications.
        /// </summary>
        public void SetDefault(string strProjectName)
        {
            _active = false; // default false, change from outside
            _zipFile = false; // default false, change from outside
            _deleteExportedData = false; // default false, change from outside
            // Keeps observations from the last 30 days; -1 means export all data.
            _intervalInDays = 30; // default 30 days
            _pathToFiles = GlobalFilesAndPaths.GetAutoExportPathByProject(strProjectName);
        }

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

        public bool ZipFile
        {
            get { return _zipFile; }
            set
            {
                if (value != _zipFile)
                {
                    _zipFile = value;
                    OnPropertyChanged("ZipFile");
                }
            }
        }

        public bool DeleteExportedData
        {
            get { return _deleteExportedData; }
            set
            {
                if (value != _deleteExportedData)
                {
                    _deleteExportedData = value;
                    OnPropertyChanged("DeleteExportedData");
                }
            }
        }

        public string PathToFiles
        {
            get { return _pathToFiles; }
            set
            {
                if (value != _pathToFiles)
                {
                    _pathToFiles = value;
                    OnPropertyChanged("PathToFiles");
                }
            }
        }

        public int IntervalInDays
        {
            get { return _intervalInDays; }
            set
            {
                if (value != _intervalInDays)
                {
                    _intervalInDays = value;
                    OnPropertyChanged("IntervalInDays");
                }
            }
        }
    }
}
