using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using log4net;
using Alrinor.Common;


namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// ObtaVia message:
    /// -> only 3 message types can be dispatched because the Actions table only contains dispatching infos
    /// </summary>
    [Serializable]
    public class GmMessage : GmBaseIdEx, IAssignable<GmMessage>, IEquatable<GmMessage>
    {

        #region Fields

        /// <summary>
        /// One logger per declaring type, resolved once through reflection when the class is first
        /// used.
        /// </summary>
        private static readonly ILog MsLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private int _monitoringSysId;
        private int _pointId;
        private int _tpsMeasurementId;
        private int _tpsSensorId;
        private int _genericSensorId;
        private int _pointGroupId;
        private enumMessage _type;
        private DateTime _epoch;
        private enumMessageState _messageState;
        private DateTime _acknowledgeEpoch;
        private string _customText;
        private int _limitChecksId;
        private GmMessageType _messageType;
        private GmTpsSensor _tpsSensor;
        private GmGenericSensor _genericSensor;
        private GmPoint _point;
        private GmPointGroup _pointGroup;

        #endregion Fields

        #region Types
        /// <summary>
        /// Types of messages types
        /// </summary>
        public enum enumMessageType
        {
            typeMessageTypeUndef,
            typeMessageError,
            typeMessageWarning,
            typeMessageInfo,
            typeMessageHidden,
            typeMessageLast
        }
        #region ObtaVia CoreEngine enumerations List
        //domain: message
        /// <summary>
        /// Message types supported by the ObtaVia Core System
        /// </summary>
        public enum enumMessage
        {
            /// <summary>
            /// The numbers are explicit and have gaps. MessageTypeId exposes them and GmMessageType
            /// casts its ID back to this enum, so existing values must not be renumbered or reused.
            /// </summary>
            typeMessageTypesUndef = 0,

            //ObtaVia messages
            /// <summary>
            /// Power failure; only logged on Microsoft Windows NT
            /// </summary>
            typeMessagePowerFailure = 2,

            /// <summary>
            /// Burglary; only logged on Microsoft Windows NT
            /// </summary>
            typeMessageBurglary = 3,

            /// <summary>
            /// Short time limit level 1 exceeded
            /// </summary>
            typeMessageShortTimeLimitLevel1Exceeded = 4,

            /// <summary>
            /// Long time limit level 1 exceeded
            /// </summary>
            typeMessageLongTimeLimitLevel1Exceeded = 5,

            /// <summary>
            /// Point not found; the given point was not detected by the measurement unit or
            /// the given point contain null measurements
            /// </summary>
            typeMessagePointNotFound = 6,

            /// <summary>
            /// Point tolerances exceeded
            /// </summary>
            typeMessagePointOutOfTolerance = 7,

            /// <summary>
            /// Point does not exists; point was found but can not be modified (created, updated, ...)
            /// </summary>
            typeMessagePointNotExists = 8,

            /// <summary>
            /// Point blunder; dynamic point exceeds three times the standard deviation -> not used for filtering in the adjustment
            /// </summary>
            typeMessagePointBlunder = 9,

            /// <summary>
            /// Measurement theodolite not defined; points are not created
            /// </summary>
            typeMessageTheoNotDefined = 10,

            /// <summary>
            /// Theodolite serial device is not connected or communication becomes unstable, points are not created
            /// </summary>
            typeMessageNoCommunicationToSensor = 11,

            /// <summary>
            /// Theodolite positioning failed; points are not created
            /// </summary>
            typeMessagePositFailed = 12,

            /// <summary>
            /// Slope distance measurement failed; points are not created
            /// </summary>
            typeMessageSlopeDistMeasFailed = 13,

            /// <summary>
            /// Communication lost; points are not created
            /// </summary>
            typeMessageCommLost = 14,

            /// <summary>
            /// Point is not coming from a valid measurement profile
            /// </summary>
            typeMessagePointNotInProfile = 15,

            /// <summary>
            /// Point group measurement finished
            /// </summary>
            typeMessagePointGroupMeasurementFinished = 17,

            /// <summary>
            /// GPS coordinates could not be converted to the local project grid
            /// </summary>
            typeMessageGpsCoordNotConverted = 23,

            /// <summary>
            /// Station coordinates could not computed (no coordinates and no directions available)
            /// </summary>
            typeMessageStationCoordsNotComputed = 24,

            /// <summary>
            /// Disk out of space; only logged on Microsoft Windows NT
            /// </summary>
            typeMessageDiskOutOfSpace = 27,

            /// <summary>
            /// Communication problem, please check sensor (e.g. service EngineTheodolite) log files
            /// </summary>
            typeMessageCommunicationProblem = 28,

            /// <summary>
            /// Compensator out of range warning
            /// </summary>
            typeMessageCompensatorOutOfRange = 30,

            /// <summary>
            /// Nivel211 inclination measurement out of range warning
            /// </summary>
            typeMessageNivelInclinationMeasurementOutOfRange = 31,

            /// <summary>
            /// Not all coordinates are available (derived coordinates)
            /// </summary>
            typeMessageNotAllCoordinatesAvailable = 32,

            /// <summary>
            /// Coordinate calculation failed (derived coordinates)
            /// </summary>
            typeMessageCoordinateCalculationFailed = 33,

            /// <summary>
            /// Regression limit level 1 exceeded
            /// </summary>
            typeMessageRegressionLimitLevel1Exceeded = 34,

            /// <summary>
            /// Absolute limit level 1 exceeded
            /// </summary>
            typeMessageAbsoluteLimitLevel1Exceeded = 35,

            /// <summary>
            /// Group out of reference point tolerance.
            /// </summary>
            typeMessageRefGroupOutOfTol = 36,

            /// <summary>
            /// Short time limit check failed
            /// </summary>
            typeMessageShortTimeLimitCheckFailed = 37,

            /// <summary>
            /// Long time limit check failed
            /// </summary>
            typeMessageLongTimeLimitCheckFailed = 38,

            /// <summary>
            /// Absolute limit check failed
            /// </summary>
            typeMessageAbsoluteLimitCheckFailed = 39,

            /// <summary>
            /// Regression limit check failed
            /// </summary>
            typeMessageRegressionLimitCheckFailed = 40,

            /// <summary>
            /// Oberservation processing stopped (e.g. due to an error on the processing computer)
            /// </summary>
            typeMessageMeasurementProcessStopped = 42,

            /// <summary>
            /// Null value not defined.
            /// </summary>
            typeMessageNullValueNotDefined = 44,

            /// <summary>
            /// Observation type is not supported for processing
            /// </summary>
            typeMessageObservationTypeNotSupported = 45,

            /// <summary>
            /// Not enough measurements for limit check
            /// </summary>
            typeMessageNotEnoughMeasurementsForLimitCheck = 46,

            /// <summary>
            /// GPS data bad quality (position and station update failed)
            /// </summary>
            typeMessageGpsDataBadQuality = 47,

            /// <summary>
            /// NULL coordinate for a GPS sensor differs from the the current null coordinates.
            /// </summary>
            typeMessageGpsNullCoordinateDiffersFromCurrent = 48,

            /// <summary>
            /// Target point id is identical to the station point id
            /// </summary>
            typeMessageTargetPointIdenticalToStationPoint = 49,

            /// <summary>
            /// Coordinate to polar transformation failed
            /// </summary>
            typeMessageCoordToPolarFailed = 50,

            /// <summary>
            /// Less than minimum number of points
            /// </summary>
            typeMessageLessThanMinimumNumberOfPoints = 51,

            /// <summary>
            /// Short time limit level 2 exceeded
            /// </summary>
            typeMessageShortTimeLimitLevel2Exceeded = 52,

            /// <summary>
            /// Short time limit level 3 exceeded
            /// </summary>
            typeMessageShortTimeLimitLevel3Exceeded = 53,

            /// <summary>
            /// Long time limit level 2 exceeded
            /// </summary>
            typeMessageLongTimeLimitLevel2Exceeded = 54,

            /// <summary>
            /// Long time limit level 3 exceeded
            /// </summary>
            typeMessageLongTimeLimitLevel3Exceeded = 55,

            /// <summary>
            /// Absolute limit level 2 exceeded
            /// </summary>
            typeMessageAbsoluteLimitLevel2Exceeded = 56,

            /// <summary>
            /// Absolute limit level 3 exceeded
            /// </summary>
            typeMessageAbsoluteLimitLevel3Exceeded = 57,

            /// <summary>
            /// Regression limit level 2 exceeded
            /// </summary>
            typeMessageRegressionLimitLevel2Exceeded = 58,

            /// <summary>
            /// Regression limit level 3 exceeded
            /// </summary>
            typeMessageRegressionLimitLevel3Exceeded = 59,

            /// <summary>
            /// FTP Upload was successful
            /// </summary>
            typeMessageFtpUploadSuccessful = 60,

            /// <summary>
            /// Webcam was configured, it sends pictures to an ftp server
            /// </summary>
            typeMessageFtpDownloadSuccessful = 61,

            /// <summary>
            /// FTP Upload of webcam image failed
            /// </summary>
            typeMessageFtpUploadFailed = 62,

            /// <summary>
            /// FTP Download of webcam image failed
            /// </summary>
            typeMessageFtpDownloadFailed = 63,

            /// <summary>
            /// All the measurements failed
            /// </summary>
            typeMessageMeasurementFailed = 64,

            /// <summary>
            /// GPS average filter: not enough measurements
            /// </summary>
            typeMessageGpsAverageNotEnoughMeasurements = 65,

            /// <summary>
            /// No GPS measurement could be used to update the station approximate coordinates of a tps sensor.
            /// </summary>
            typeMessageNoGpsMeasurementFoundToUpdateTpsStation = 66,

            /// <summary>
            /// A spider post processing request has been sent but not all spider results are available within the expected time range.
            /// </summary>
            typeMessageNoSpiderPostprocessingResultsWithinTheExpectedTimeRange = 68,

            /// <summary>
            /// Limit checks are not available within this license.
            /// </summary>
            typeMessageLimitChecksNotSupportedByThisLicense = 69,

            /// <summary>
            /// Reference group calculations are not available within this license.
            /// </summary>
            typeMessageReferenceGroupCalculationsNotSupportedByThisLicense = 70,

            /// <summary>
            /// Sensor license count is exceed.
            /// </summary>
            typeMessageSupportedSensorLicenseCountExceeded = 71,

            /// <summary>
            /// Message that software license will expire within x days.
            /// </summary>
            typeMessageObtaViaSoftwareLicenseWillExpireWithinDays = 72,

            /// <summary>
            /// Response parameter of the service is out of valid range
            /// </summary>
            typeMessageMeasurementOutOfRange = 73,

            /// <summary>
            /// Response parameter of the GetMeasurement service is NA for GENERIC_CHANNEL_STATUS or GENERIC_SENSOR_STATUS
            /// </summary>
            typeMessageNoMeasurementsAvailable = 74,


            /// <summary>
            /// Measurement process started
            /// </summary>
            typeMessageMeasurementProcessStarted = 75,

            /// <summary>
            /// Virtual sensor formula syntax error.
            /// </summary>
            typeMessageVirtualSensorFormulaSyntaxError = 76,

            /// <summary>
            /// Virtual sensor formula wrong token.
            /// </summary>
            typeMessageVirtualSensorFormulaWrongToken = 77,

            /// <summary>
            /// Virtual sensor formula measurements missing.
            /// </summary>
            typeMessageVirtualSensorFormulaMeasurementsMissing = 78,

            /// <summary>
            /// Computations are not available within this license.
            /// </summary>
            typeMessageComputationNotSupportedByThisLicense = 79,

            /// <summary>
            /// Virtual sensor formula division by zero.
            /// </summary>
            typeMessageVirtualSensorFormulaDivisionByZero = 80,

            /// <summary>
            /// Virtual sensor result out of range.
            /// </summary>
            typeMessageVirtualSensorResultOutOfRange = 81,

            /// <summary>
            /// EMail delivery failed.
            /// </summary>
            typeMessageEMailDeliveryFailed = 82,

            /// <summary>
            /// SingleChannel redable table name was changed on the Datalogger
            /// </summary>
            typeMessageTableNameChangedOnTheDataLogger = 86,

            /// <summary>
            /// SingleChannel table has been deleted on the Datalogger
            /// </summary>
            typeMessageTableNoLongerExistsOnTheDataLogger = 87,

            /// <summary>
            /// Table fields have been added to the Datalogger
            /// </summary>
            typeMessageFieldsHaveBeenAddedToTable = 88,

            /// <summary>
            /// Table fields have changed on the Datalogger
            /// </summary>
            typeMessageExistingTableFieldsChanged = 89,

            /// <summary>
            /// Webcam image download failed
            /// </summary>
            typeMessageWebcamImageDownloadFailed = 90,

            /// <summary>
            /// Too many webcam photos have been logged in postgres DB
            /// </summary>
            typeMessageTooManyPicturesInDb = 91,

            /// <summary>
            /// The web service client search invoked but does not reply.
            /// </summary>
            typeMessageNoConnectionToService = 92,

            /// <summary>
            /// The push program config initializes a push to all configured web services.
            /// </summary>
            typeMessageInititateConfigDataPush = 93,

            /// <summary>
            /// The push program sends data stored in the obtavia database to the PushToWeb web service client.
            /// </summary>
            typeMessageInitiateMeasurementDataPush = 94,

            /// <summary>
            /// Data push activity resetted successfully.
            /// </summary>
            typeMessageResetDataPushSucc = 95,

            /// <summary>
            /// The config od obtavia was pushed sucessfully via WS to the PushToWeb web service client.
            /// </summary>
            typeMessageConfigDataPushSucc = 96,

            /// <summary>
            /// The data of the last fetch time were pushed sucessfully via WS to the PushToWeb web service client.
            /// </summary>
            typeMessageMeasurementDataPushSucc = 97,

            /// <summary>
            /// The data push service has failed to login to the target web service.
            /// </summary>
            typeMessageLoginFailed = 98,

            /// <summary>
            /// The data push service failed while pushing config and/or measurement data to the target web service.
            /// </summary>
            typeMessageDataPushError = 101,

            /// <summary>
            /// The landXml export of the ObtaVia adjusted coordinates was successful. UsageCase: Inform user per mail that landxml file is available.
            /// </summary>
            typeMessageLandXmlExportSucceeded = 102,

            /// <summary>
            /// The landXml export of the ObtaVia adjusted coordinates failed.
            /// </summary>
            typeMessageLandXmlExportFailed = 103,

            /// <summary>
            /// Sensor is not leveled.
            /// </summary>
            typeMessageSensorNotLeveled = 104,

            /// <summary>
            /// Adjustment export service to aix or myObtavia is not supported by this license.
            /// </summary>
            typeMessageExportServiceToAdjustmentNotSupportedByThisLicense = 105,

            /// <summary>
            /// NULL corrections are not applied due to incomplete or invalid station orientations.
            /// </summary>
            typeMessageStationCorrectionsNotValidSkipGroup = 107,
            /// <summary>
            /// These level-change and not-exceeded values carry no description. They are recognised
            /// by IsLimitCheckRelatedMessage, and the not-exceeded ones also by
            /// IsLimitCheckNotExceededMessage and IsStoredInDb.
            /// </summary>
            typeMessageAbsoluteLimitLevelChanged = 108,
            typeMessageShortTimeLimitLevelChanged = 109,
            typeMessageLongTimeLimitLevelChanged = 110,
            typeMessageRegressionLimitLevelChanged = 111,
            typeMessageAbsoluteLimitLevelNotExceeded = 112,
            typeMessageShortTimeLimitLevelNotExceeded = 113,
            typeMessageLongTimeLimitLevelNotExceeded = 114,
            typeMessageRegressionLimitLevelNotExceeded = 115,

            /// <summary>
            /// License file not found.
            /// </summary>
            typeMessageLicenseNotFound = 116,

            /// <summary>
            /// Software license is within grace period.
            /// </summary>
            typeMessageLicenseInGracefulPeriod = 117,
            
            /// <summary>
            /// Virtual sensor alias not found or sensor is invalid.
            /// </summary>
            typeMessageVirtualSensorContainsAliasReferingToInvalidSensor = 118,
            
            /// <summary>
            /// Intergraph action success.
            /// </summary>
            typeMessageIntergraphActionSuccessful = 119,

            /// <summary>
            /// Intergraph action failed.
            /// </summary>
            typeMessageIntergraphActionFailed = 120,
            
            /// <summary>
            /// The software and database are using the demo license.
            /// </summary>
            typeMessageOnlyDemoVersion = 130,
            
            /// <summary>
            /// There is no valid license, the software and database are using the demo license.
            /// </summary>
            typeMessageNoValidSoftwareLicense = 131,
            /// <summary>
            /// Webcam image was successfully downloaded
            /// </summary>
            typeMessageWebcamImageSuccessfullyDownloaded = 132,

            /// <summary>
            /// Database limit almost reached
            /// </summary>         
            typeMessageDbSizeLimitAlmostReached = 133,

            /// <summary>
            /// Measurement process have not been started (no measurement unit service started).
            /// </summary>
            typeMessageMeasurementProcessStartFailed = 134,

            /// <summary>
            /// Scanning finished.
            /// </summary>
            typeMessageScanningFinished = 135,

            /// <summary>
            /// Target position extraction failed. The horizontal or vertical angle, or both, were (-100000000, -100000000) or theodolite axes were skew at the taking of the picture. (THEO_TARGET_POSITION_DETECTION_FAILED)
            /// </summary>
            typeMessageTargetPositionCalculationFailed = 136,

            /// <summary>
            /// Scanning failed.
            /// </summary>
            typeMessageScanFailed = 137,

            /// <summary>
            /// The supplied benchmark points are either not close enough to each other or have no overlap. The consequence is, that the whole measurement can not work correctly. If this occurs at the beginning of the measurement this probably means, that EDM offset constant or sphere offset does not fit. (In Detail: In case of station setups based on known points, the measurements can not be transferred into a common coordinate system.)
            /// </summary>
            typeMessageMeasurementModeNotSupported = 138,

            /// <summary>
            /// The scan process delivered a result. (SCAN_RESULT)
            /// </summary>
            typeMessageScanResult = 139,

            /// <summary>
            /// ObtaVia web service is successfully started.
            /// </summary>
            typeMessageApplicationSuccessfullyStarted = 140,

            /// <summary>
            /// EMail was successfully sent.
            /// </summary>
            typeMessageEMailSuccessfullySent = 141,

            /// <summary>
            /// Sms was successfully sent.
            /// </summary>
            typeMessageSmsSucessfullySent = 142,

            /// <summary>
            /// Query result was saved into file
            /// </summary>
            typeMessageQueryToFileSuccessful = 143,

            /// <summary>
            /// Set digital out is succesful.
            /// </summary>
            typeMessageSetDigitalOutSuccessful = 144,

            /// <summary>
            /// PushToWeb was successful..
            /// </summary>
            typeMessagePushToWebSuccessful = 145,

            /// <summary>
            /// Database was backuped successfully.
            /// </summary>
            typeMessageBackupDatabaseSuccessful = 146,

            /// <summary>
            /// Measurement successful.
            /// </summary>
            typeMessageMeasurementSuccessful = 147,

            /// <summary>
            /// ObtaVia web service could not be started.
            /// </summary>
            typeMessageApplicationStartFailed = 160,

            /// <summary>
            /// Sms was not sent succeeded and this is the  final try.
            /// </summary>
            typeMessageSmsDeliveryFailed = 161,

            /// <summary>
            /// Write query result to file failed
            /// </summary>
            typeMessageQueryToFileFailed = 162,

            /// <summary>
            /// Set digital out has failed
            /// </summary>
            typeMessageSetDigitalOutFailed = 163,

            /// <summary>
            /// Push to web failed
            /// </summary>
            typeMessagePushToWebFailed = 164,

            /// <summary>
            /// Backup database failed.
            /// </summary>
            typeMessageBackupDatabaseFailed = 165,


            /// <summary>
            /// NULL coordinate was updated or set with an external source.
            /// </summary>
            typeMessageNullCoordinateUpdated = 166,

            /// <summary>
            /// Unhandled exception in ObtaVia application
            /// </summary>
            typeMessageUnhandledExceptionInApplication = 180
        }
        /// <summary>
        /// Message State
        /// </summary>
        [Flags]
        public enum enumMessageState
        {
            /// <summary>
            /// The values are distinct bits so states can be combined, e.g.
            /// typeMessageNotAcknowledged | typeMessageManualAcknowledged = 0x03. Flags must be
            /// tested with masks, not with ==.
            /// </summary>
            typeMessageUndef = 0x00,            // for initializing only
            typeMessageNotAcknowledged = 0x01,  // set by the database on creation
            typeMessageManualAcknowledged = 0x02,   // change to that state if an operator acknowledged this message
            typeMessageAutoAcknowledged = 0x04, // change to that state if a process or sequence simply acknowledged the message

            /// <summary>
            /// If done instead of enabling/disabling limit checks the level change is kept in separate database tables
            /// so one can examine limit check behaviour without actually changing the limit checks. Also after turning
            /// on limit checks again the level change messages are still visible. Unfortunately the install message
            /// would still be successful, but it seems more consistant that way.
            /// </summary>
            typeMessageLimitLevelChangeReset = 0x100
        }

        #endregion

        #endregion

        #region CTORs

        /// <summary>
        /// Creates an empty message for monitoring system 1, marked not acknowledged. It has no
        /// type, so IsValid is false until Type is set.
        /// </summary>
        public GmMessage()
        {
            // The default monitoring system id is 1, not 0.
            _monitoringSysId = Constants.DefaultMonitoringSysId;
            _messageState = enumMessageState.typeMessageNotAcknowledged;
        }

        /// <summary>
        /// Creates a message with the given type, stamped with the current local time, for
        /// monitoring system 1.
        /// </summary>
        public GmMessage(enumMessage eType, string strCustomText)
        {
            _monitoringSysId = Constants.DefaultMonitoringSysId;
            _messageState = enumMessageState.typeMessageNotAcknowledged;

            // Assignment goes through the properties on purpose. Epoch is converted with ToDbTime,
            // and CustomText is cut to 127 characters.
            Type = eType;
            Epoch = DateTime.Now;
            CustomText = strCustomText;
        }

        /// <summary>
        /// Copy constructor. It does not run the default constructor, so if gmMessage is null every
        /// field keeps its CLR default, with MonitoringSysId 0 and MessageState typeMessageUndef.
        /// </summary>
        public GmMessage(GmMessage gmMessage)
        {
            Assign(gmMessage);
        }
        #endregion CTORs

        #region IMethods

        /// <summary>
        /// Copies all state from other into this instance. Fields are written directly, so no
        /// PropertyChanged events are raised. Returns false for null; otherwise returns whatever
        /// the base Assign returns.
        /// </summary>
        public bool Assign(GmMessage other)
        {
            if (other == null)
            {
                return false;
            }

            // The listed fields are copied, along with the base state below.
            _monitoringSysId = other._monitoringSysId;
            _pointId = other._pointId;
            _tpsMeasurementId = other._tpsMeasurementId;
            _tpsSensorId = other._tpsSensorId;
            _genericSensorId = other._genericSensorId;
            _pointGroupId = other._pointGroupId;
            _type = other._type;
            _epoch = other._epoch;
            _messageState = other._messageState;
            _acknowledgeEpoch = other._acknowledgeEpoch;
            _customText = other._customText;
            _limitChecksId = other._limitChecksId;
            _messageType = other._messageType;
            _point = other._point;
            _tpsSensor = other._tpsSensor;
            _genericSensor = other._genericSensor;
            _pointGroup = other._pointGroup;

            // Base state is copied last, and its result alone decides the return value.
            return base.Assign(other);
        }

        /// <summary>
        /// Untyped Assign. The runtime type must match exactly, so a derived or unrelated object
        /// returns false. Assigning an object to itself returns true without copying anything.
        /// </summary>
        public override bool Assign(object other)
        {
            if (ReferenceEquals(null, other))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (other.GetType() != GetType())
                return false;
            return Assign((GmMessage)other);
        }

        /// <summary>
        /// Value equality over base state, ids, type, text, state and related objects. Both epochs
        /// are compared with a one-millisecond tolerance, so times that differ only by rounding
        /// still match.
        /// </summary>
        public bool Equals(GmMessage other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return base.Equals(other) &&
                 _monitoringSysId == other._monitoringSysId &&
            _pointId == other._pointId &&
            _tpsMeasurementId == other._tpsMeasurementId &&
            _tpsSensorId == other._tpsSensorId &&
            _genericSensorId == other._genericSensorId &&
            _pointGroupId == other._pointGroupId &&
            _epoch.IsEqual(other._epoch, Constants.OneMilliSecond) &&
                 _type == other._type &&
            string.Equals(_customText, other._customText) &&
            _messageState == other._messageState &&
                 Equals(_messageType, other._messageType) &&
            _acknowledgeEpoch.IsEqual(other._acknowledgeEpoch, Constants.OneMilliSecond) &&
            Equals(_tpsSensor, other._tpsSensor) &&
            Equals(_genericSensor, other._genericSensor) &&
            Equals(_point, other._point) &&
                 Equals(_pointGroup, other._pointGroup);
        }

        /// <summary>
        /// Requires the exact same runtime type before the typed comparison runs.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GmMessage)obj);
        }

        /// <summary>
        /// Combines fields by multiplying by 397 and XOR-ing in the next field, with overflow
        /// wrapping in the unchecked block. Example: if base gives 0, then MonitoringSysId 1 gives
        /// 1, and PointId 0 then gives 397.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // The related objects, _messageType, _limitChecksId and the epochs, which Equals
                // compares within a tolerance, are not part of the hash. Equal messages still hash
                // the same, because every hashed field is compared exactly in Equals.
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ _monitoringSysId;
                hashCode = (hashCode * 397) ^ _pointId;
                hashCode = (hashCode * 397) ^ _tpsMeasurementId;
                hashCode = (hashCode * 397) ^ _tpsSensorId;
                hashCode = (hashCode * 397) ^ _genericSensorId;
                hashCode = (hashCode * 397) ^ _pointGroupId;
                hashCode = (hashCode * 397) ^ (int)_type;
                hashCode = (hashCode * 397) ^ (_customText != null ? _customText.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int)_messageState;
                return hashCode;
            }
        }

        /// <summary>
        /// Calls object.Equals, which handles null on either side before calling the override. Two
        /// null operands compare equal.
        /// </summary>
        public static bool operator ==(GmMessage left, GmMessage right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(GmMessage left, GmMessage right)
        {
            return !Equals(left, right);
        }

        #endregion IMethods

        #region IProperties

        /// <summary>
        /// Only typeMessageTypesUndef (0) is invalid. Any other value is accepted, including
        /// numbers with no named member.
        /// </summary>
        public override bool IsValid
        {
            get { return (Type != enumMessage.typeMessageTypesUndef); }
        }

        /// <summary>
        /// The numeric enum value, e.g. typeMessagePointNotFound gives 6.
        /// </summary>
        public int MessageTypeId
        {
            get { return (int)Type; }
        }

        public int MonitoringSysId
        {
            get { return _monitoringSysId; }
            // The setters below raise PropertyChanged only when the value actually changes.
            // Re-assigning the same value is silent.
            set
            {
                if (value != _monitoringSysId)
                {
                    _monitoringSysId = value;
                    OnPropertyChanged("MonitoringSysId");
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

        public int TpsMeasurementId
        {
            get { return _tpsMeasurementId; }
            set
            {
                if (value != _tpsMeasurementId)
                {
                    _tpsMeasurementId = value;
                    OnPropertyChanged("TpsMeasurementId");
                }
            }
        }

        public int TpsSensorId
        {
            get { return _tpsSensorId; }
            set
            {
                if (value != _tpsSensorId)
                {
                    _tpsSensorId = value;
                    OnPropertyChanged("TpsSensorId");
                }
            }
        }

        public int GenericSensorId
        {
            get { return _genericSensorId; }
            set
            {
                if (value != _genericSensorId)
                {
                    _genericSensorId = value;
                    OnPropertyChanged("GenericSensorId");
                }
            }
        }

        public int PointGroupId
        {
            get { return _pointGroupId; }
            set
            {
                if (value != _pointGroupId)
                {
                    _pointGroupId = value;
                    OnPropertyChanged("PointGroupId");
                }
            }
        }

        public enumMessage Type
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

        /// <summary>
        /// Stored in database time form and converted back on every read. The incoming value is
        /// converted before the comparison, so setting a time that maps to the same stored value
        /// raises no event.
        /// </summary>
        public DateTime Epoch
        {
            get { return _epoch.FromDbTime(); }
            set
            {
                var dbtime = value.ToDbTime();
                if (dbtime != _epoch)
                {
                    _epoch = dbtime;
                    OnPropertyChanged("Epoch");
                }
            }
        }

        public enumMessageState MessageState
        {
            get { return _messageState; }
            set
            {
                if (value != _messageState)
                {
                    _messageState = value;
                    OnPropertyChanged("MessageState");
                }
            }
        }

        /// <summary>
        /// Unlike Epoch, this value is stored and returned exactly as given, with no database time
        /// conversion.
        /// </summary>
        public DateTime AcknowledgeEpoch
        {
            get { return _acknowledgeEpoch; }
            set
            {
                if (value != _acknowledgeEpoch)
                {
                    _acknowledgeEpoch = value;
                    OnPropertyChanged("AcknowledgeEpoch");
                }
            }
        }

        /// <summary>
        /// Text is limited to 127 characters: a 200-character string keeps its first 127. Null and
        /// empty values are stored unchanged. This setter raises no PropertyChanged event.
        /// </summary>
        public string CustomText
        {
            get { return _customText; }
            set
            {
                _customText = value;
                if (!string.IsNullOrEmpty(_customText))
                {
                    if (_customText.Length > 127)
                    {
                        _customText = _customText.Substring(0, 127);
                    }
                }
            }
        }

        public int LimitChecksId
        {
            get { return _limitChecksId; }
            set
            {
                if (value != _limitChecksId)
                {
                    _limitChecksId = value;
                    OnPropertyChanged("LimitChecksId");
                }
            }
        }

        public GmMessageType MessageType
        {
            get { return _messageType; }
            set
            {
                if (value != _messageType)
                {
                    _messageType = value;
                    OnPropertyChanged("MessageType");
                }
            }
        }

        /// <summary>
        /// Compared by reference, so assigning a different instance always notifies, even if it
        /// holds equal data.
        /// </summary>
        public GmTpsSensor TpsSensor
        {
            get { return _tpsSensor; }
            set
            {
                if (!ReferenceEquals(value, _tpsSensor))
                {
                    _tpsSensor = value;
                    OnPropertyChanged("TpsSensor");
                }
            }
        }

        public GmGenericSensor GenericSensor
        {
            get { return _genericSensor; }
            set
            {
                if (value != _genericSensor)
                {
                    _genericSensor = value;
                    OnPropertyChanged("GenericSensor");
                }
            }
        }

        public GmPoint Point
        {
            get { return _point; }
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
        /// Compared by reference, like TpsSensor.
        /// </summary>
        public GmPointGroup PointGroup
        {
            get { return _pointGroup; }
            set
            {
                if (!ReferenceEquals(value, _pointGroup))
                {
                    _pointGroup = value;
                    OnPropertyChanged("PointGroup");
                }
            }
        }

        /// <summary>
        /// True if either the manual or the automatic acknowledge bit is set, whatever other bits
        /// are present. typeMessageLimitLevelChangeReset on its own (0x100) counts as not
        /// acknowledged.
        /// </summary>
        public bool IsAcknowledged
        {
            get { return ((MessageState & enumMessageState.typeMessageManualAcknowledged)!=0 || (MessageState & enumMessageState.typeMessageAutoAcknowledged)!=0); }
        }
        //Option to check if message is LimitCheckMessage
        public bool IsLimitCheckRelatedMessage
        {
            // Covers every limit-check type: exceeded at levels 1 to 3, check failed, not enough
            // measurements, license missing, level changed and not exceeded. A new limit-check
            // type must be added here and, where it applies, to the two lists below.
            get
            {
                // Sorted for enum typeMessage (getmes enumeration)   
                return (
                    //Limit Check Exceeded    
                       (_type == enumMessage.typeMessageShortTimeLimitLevel1Exceeded)
                    || (_type == enumMessage.typeMessageLongTimeLimitLevel1Exceeded)
                    || (_type == enumMessage.typeMessageRegressionLimitLevel1Exceeded)
                    || (_type == enumMessage.typeMessageAbsoluteLimitLevel1Exceeded)
                    //Limit CheckFailed    
                    || (_type == enumMessage.typeMessageShortTimeLimitCheckFailed)
                    || (_type == enumMessage.typeMessageLongTimeLimitCheckFailed)
                    || (_type == enumMessage.typeMessageAbsoluteLimitCheckFailed)
                    || (_type == enumMessage.typeMessageRegressionLimitCheckFailed)

                    || (_type == enumMessage.typeMessageNotEnoughMeasurementsForLimitCheck)

                    || (_type == enumMessage.typeMessageShortTimeLimitLevel2Exceeded)
                    || (_type == enumMessage.typeMessageShortTimeLimitLevel3Exceeded)
                    || (_type == enumMessage.typeMessageLongTimeLimitLevel2Exceeded)
                    || (_type == enumMessage.typeMessageLongTimeLimitLevel3Exceeded)
                    || (_type == enumMessage.typeMessageAbsoluteLimitLevel2Exceeded)
                    || (_type == enumMessage.typeMessageAbsoluteLimitLevel3Exceeded)
                    || (_type == enumMessage.typeMessageRegressionLimitLevel2Exceeded)
                    || (_type == enumMessage.typeMessageRegressionLimitLevel3Exceeded)

                    || (_type == enumMessage.typeMessageLimitChecksNotSupportedByThisLicense)

                    || (_type == enumMessage.typeMessageAbsoluteLimitLevelChanged)
                    || (_type == enumMessage.typeMessageShortTimeLimitLevelChanged)
                    || (_type == enumMessage.typeMessageLongTimeLimitLevelChanged)
                    || (_type == enumMessage.typeMessageRegressionLimitLevelChanged)
                    || (_type == enumMessage.typeMessageAbsoluteLimitLevelNotExceeded)
                    || (_type == enumMessage.typeMessageShortTimeLimitLevelNotExceeded)
                    || (_type == enumMessage.typeMessageLongTimeLimitLevelNotExceeded)
                    || (_type == enumMessage.typeMessageRegressionLimitLevelNotExceeded)

                    );
            }
        }

        /// <summary>
        /// True only for the twelve "level N exceeded" types (short time, long time, absolute,
        /// regression, at levels 1 to 3). Failures and level changes are not included.
        /// </summary>
        public bool IsLimitCheckExceededMessage
        {
            get
            {
                return (
                       (_type == enumMessage.typeMessageShortTimeLimitLevel1Exceeded)
                    || (_type == enumMessage.typeMessageLongTimeLimitLevel1Exceeded)
                    || (_type == enumMessage.typeMessageRegressionLimitLevel1Exceeded)
                    || (_type == enumMessage.typeMessageAbsoluteLimitLevel1Exceeded)

                    || (_type == enumMessage.typeMessageShortTimeLimitLevel2Exceeded)
                    || (_type == enumMessage.typeMessageShortTimeLimitLevel3Exceeded)
                    || (_type == enumMessage.typeMessageLongTimeLimitLevel2Exceeded)
                    || (_type == enumMessage.typeMessageLongTimeLimitLevel3Exceeded)
                    || (_type == enumMessage.typeMessageAbsoluteLimitLevel2Exceeded)
                    || (_type == enumMessage.typeMessageAbsoluteLimitLevel3Exceeded)
                    || (_type == enumMessage.typeMessageRegressionLimitLevel2Exceeded)
                    || (_type == enumMessage.typeMessageRegressionLimitLevel3Exceeded)

                    );
            }
        }
        /// <summary>
        /// True only for the four "limit level not exceeded" types.
        /// </summary>
        public bool IsLimitCheckNotExceededMessage
        {
            get
            {
                return (
                       (_type == enumMessage.typeMessageAbsoluteLimitLevelNotExceeded)
                    || (_type == enumMessage.typeMessageShortTimeLimitLevelNotExceeded)
                    || (_type == enumMessage.typeMessageLongTimeLimitLevelNotExceeded)
                    || (_type == enumMessage.typeMessageRegressionLimitLevelNotExceeded)

                    );
            }
        }
        /// <summary>
        /// Every message is stored except the four not-exceeded types.
        /// </summary>
        public bool IsStoredInDb
        {
            // Set Boolen True for enum typeMessage (getmes enumeration)   
            get { return (!IsLimitCheckNotExceededMessage); }
        }

        /// <summary>
        /// Returns the type of the message
        /// -> that encoding is produced by the xsd:enumeration (defined by MessageExInterfaceConvert.xsd)
        /// -> do not change it if not necessary
        /// </summary>
        public enumMessage GetMessageType => _type;


        /// <summary>
        /// Builds one line of readable text in the form "dd.MM.yyyy HH:mm:ss &lt;project&gt;
        /// S:&lt;sensor&gt; P:&lt;point&gt; G:&lt;group&gt; M:&lt;type text&gt; &lt;custom
        /// text&gt;". Each part is included only when it is present and non-empty. Every part
        /// except the custom text ends with a space.
        /// </summary>
        public string GetMessageText(string project)
        {
            string strOut;

            // Uses the converted Epoch, not the stored database form.
            strOut = Epoch.ToString("dd.MM.yyyy HH:mm:ss");
            strOut = strOut + " " + project + " ";

            if (TpsSensor != null && !string.IsNullOrEmpty(TpsSensor.Name))
            {
                // A TPS sensor and a generic sensor both use the "S:" prefix. If both are set, two
                // "S:" entries appear.
                strOut = strOut + "S:" + TpsSensor.Name + " ";
            }
            if (GenericSensor != null && !string.IsNullOrEmpty(GenericSensor.Name))
            {
                strOut = strOut + "S:" + GenericSensor.Name + " ";
            }
            if (Point != null && !string.IsNullOrEmpty(Point.Name))
            {
                strOut = strOut + "P:" + Point.Name + " ";
            }
            if (PointGroup != null && !string.IsNullOrEmpty(PointGroup.Name))
            {
                strOut = strOut + "G:" + PointGroup.Name + " ";
            }
            if (MessageType != null && !string.IsNullOrEmpty(MessageType.Text))
            {
                strOut = strOut + "M:" + MessageType.Text + " ";
            }
            if (!string.IsNullOrEmpty(CustomText))
            {
                // Text containing the "~!" marker is passed to the native unit conversion. Any
                // other text is appended verbatim.
                bool bIsNotNumeric = (CustomText.Contains("~!"));
                if (bIsNotNumeric)
                {
                    try
                    {
                        // The buffer starts with capacity 512 and that capacity is passed as the
                        // limit to the native call. The converted text may grow well beyond the
                        // stored 127 characters.
                        var sCustomText = new StringBuilder(512);
                        sCustomText.Append(CustomText);
                        GetCustomMessageTextInUserUnits(sCustomText, sCustomText.Capacity);
                        strOut += sCustomText.ToString();
                        sCustomText.Clear();
                    }
                    catch (Exception ex)
                    {
                        // If the conversion throws, nothing from the custom text is appended, and
                        // the header built so far is returned.
                        MsLog.Error("Custom message text could not be converted.", ex);
                    }
                }
                else
                {
                    strOut += CustomText;
                }
            }
            return strOut;

        }

        #endregion IProperties
        #region IMembers

        /// <summary>
        /// Native export using the cdecl calling convention. The buffer is marshalled as an ANSI
        /// string, read in and written back. nMaxCount tells the native side how many characters
        /// the buffer holds.
        /// </summary>
        [DllImport("ObtaVia_Basics.dll", ExactSpelling = false, CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetCustomMessageTextInUserUnits(
            [MarshalAs(UnmanagedType.LPStr)] StringBuilder sCustomText,
            int nMaxCount);
        #endregion
    }

    /// <summary>
    /// Monitoring-system record with description, epoch and active flag. It supports copying, value
    /// equality and change notification.
    /// </summary>
    [Serializable]
    public class GmMonitoringSystem : GmBaseNamedIdEx, IAssignable<GmMonitoringSystem>, IEquatable<GmMonitoringSystem>
    {

        private string _description;
        private DateTime _epoch;
        private short _active;

        public GmMonitoringSystem()
        {
        }

        /// <summary>
        /// Copy constructor. A null argument leaves every field at its default.
        /// </summary>
        public GmMonitoringSystem(GmMonitoringSystem gmMonitoringSystem)
        {
            Assign(gmMonitoringSystem);
        }

        /// <summary>
        /// Copies this type's fields without raising events, then returns the result of the base
        /// Assign. Returns false for null.
        /// </summary>
        public bool Assign(GmMonitoringSystem other)
        {

            if (other == null)
            {
                return false;
            }

            _description = other._description;
            _epoch = other._epoch;
            _active = other._active;

            return base.Assign(other);

        }

        /// <summary>
        /// The runtime type must match exactly. Assigning an object to itself returns true without
        /// copying.
        /// </summary>
        public override bool Assign(object other)
        {
            if (ReferenceEquals(null, other))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (other.GetType() != GetType())
                return false;
            return Assign((GmMonitoringSystem)other);
        }

        /// <summary>
        /// Unlike GmMessage, the epoch is compared exactly here, with no millisecond tolerance.
        /// </summary>
        public bool Equals(GmMonitoringSystem other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return base.Equals(other) &&
                string.Equals(_description, other._description) &&
                _epoch.Equals(other._epoch) &&
                _active == other._active;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((GmMonitoringSystem)obj);
        }

        /// <summary>
        /// Uses the same multiply-by-397 and XOR scheme over the fields Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ (_description != null ? _description.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _epoch.GetHashCode();
                hashCode = (hashCode * 397) ^ _active.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(GmMonitoringSystem left, GmMonitoringSystem right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(GmMonitoringSystem left, GmMonitoringSystem right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// A record is valid only when it has a non-empty name.
        /// </summary>
        public override bool IsValid
        {
            get { return (!string.IsNullOrEmpty(_name)); }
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

        /// <summary>
        /// Stored in database time form and converted back on read. The comparison is made after
        /// conversion.
        /// </summary>
        public DateTime Epoch
        {
            get { return _epoch.FromDbTime(); }
            set
            {
                var dbtime = value.ToDbTime();
                if (dbtime != _epoch)
                {
                    _epoch = dbtime;
                    OnPropertyChanged("Epoch");
                }
            }
        }

        /// <summary>
        /// Stored as a short rather than a bool; only a change of value raises a notification.
        /// </summary>
        public short Active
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

    }
}
