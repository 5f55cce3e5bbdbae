using System;

namespace Alrinor.ObtaVia.Core.Data.Project
{
    /// <summary>
    /// enum defines all possible commands for all ObtaVia clients
    /// </summary>
	public enum DataDispatcherCommandType 
	{
		/// <summary>
        /// undefined dd action
		/// </summary>
		actionUndefined,
		/// <summary>
        /// create object in database
		/// </summary>
		actionCreateRecord,
        /// <summary>
        /// update object in database
        /// </summary>
        actionUpdateRecord,
        /// <summary>
        /// delete object in database
        /// </summary>
        actionDeleteRecord,
        /// <summary>
        /// update the measurement status given in the measurement event
        /// </summary>
        actionUpdateMeasStatus,
        /// <summary>
        /// command start measurement process
        /// </summary>
        actionCommandStartMeasProcess,
        /// <summary>
        /// command stop measurement process
        /// </summary>
        actionCommandStopMeasProcess,
        /// <summary>
        /// command interrupt started sequencer process
        /// </summary>
        actionCommandInterruptMeasProcess,
        /// <summary>
        /// command continue interrupted sequencer process
        /// </summary>
        actionCommandContinueMeasProcess,
        /// <summary>
        /// command toggle between start and stop of the measurement process
        /// </summary>
        actionCommandToggleMeasProcess,
        /// <summary>
        /// command start measure point set
        /// </summary>
        actionCommandStartMeasurePointSet,
        /// <summary>
        /// Command values are implicit and follow position, so inserting or reordering any member
        /// changes the number of every later command.
        /// </summary>
        actionCommandStopDelayAndRestartMeasProcess,
        /// <summary>
        /// status measurement process started
        /// </summary>
        actionStatusMeasProcessStarted,
        /// <summary>
        /// status measurement process stopped
        /// </summary>
        actionStatusMeasProcessStopped,
        /// <summary>
        /// status measurement process interrupted
        /// </summary>
        actionStatusMeasProcessInterrupted,
        /// <summary>
        /// status measurement process start failed
        /// </summary>
        actionStatusStartMeasProcessFailed,
        /// <summary>
        /// state for measurement point changed
        /// </summary>
        actionMeasurementStateChanged,
        /// <summary>
        /// send heartbeat
        /// </summary>
        actionHeartBeat,
        /// <summary>
        /// send communication lost
        /// </summary>
        actionCommunicationLost,
        /// <summary>
        /// update next event data
        /// </summary>
        actionUpdateNextEvent,
        /// <summary>
        /// disk is full
        /// </summary>
        actionDiskFull,
        /// <summary>
        /// acknowledge all messages of this type
        /// </summary>
        actionAcknowledgeAllMessagesOfThisType,
        /// <summary>
        /// actor group changed
        /// </summary>
        actionSensorsChanged,
        /// <summary>
        /// messages are automatically acknowledged
        /// </summary>
        actionMessagesAutoAcknowledged,
        /// <summary>
        /// refresh view every x seconds
        /// </summary>
        actionRefreshViews,

        actionMeasurementEventsChanged,

        actionCompleteDatabaseObject,

        actionGetCompleteConfiguration,

        actionProjectDbSizeLimitReached,
        /// <summary>
        /// Signal amplitude data upadate
        /// </summary>
        actionSignalScanStatusUpdate,
        actionObtaViaWebPushConfiguration,
        actionObtaViaWebPushMeasurement,
        actionWatchdogPingRequest,
        actionTriggerAction,
        actionMessageCreated,
        actionMessageAcknowledged,
        actionObservationCreated,
        actionResultCreated,
        /// <summary>
        /// Add new commands after this one so that existing command values stay the same.
        /// </summary>
        actionTpsMeasurementCreated

    }
    /// <summary>
    /// Error code values or error code identifiers for the return type HRESULT have the following format (MSB is bit 31):
    ///Table 1.14: Error code format
    ///bit no. usage
    ///31 0 = OK
    ///1 = Error reported
    ///30 Reserved (supposed to be 0)
    ///28-16 is the OSF/DCE Facility Code flag mask
    ///16-0 gives the Error code
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// E_NOTIMPL
        ///The method or operation is not implemented.
        /// </summary>
        GE_NOTIMPL = -2147467263,
        /// <summary>
        /// E_ABORT       
        ///The operation is aborted.
        /// </summary>
        GE_ABORT = -2147467260,
        /// <summary>
        /// E_FAIL        
        ///A general failure.
        /// </summary>
        GE_FAIL = -2147467259,
        /// <summary>
        /// E_INVALIDARG  
        ///Invalid parameter(s).
        /// </summary>
        GE_INVALIDARG = -2147024809,
        /// <summary>
        /// S_OK          
        ///The operation against the Data Dispatcher was successful.
        /// </summary>
        GS_OK = 0,
        /// <summary>
        /// S_FALSE  
        ///There wes no value saved at the queried position.
        /// </summary>
        GS_FALSE = 1,
        /// <summary>
        /// These codes are positive although they report errors, so a sign test alone misses them.
        /// The codes above follow the HRESULT layout: GE_INVALIDARG, -2147024809, is 0x80070057,
        /// with bit 31 set, facility 7 and code 0x57.
        /// </summary>
        GE_DAL_OBJ_NOT_FOUND = 100,
        GE_DAL_CONVERSION = 101,
        GE_DAL_DB_SAVE = 102,
        GE_DAL_DB_NOT_EXISTS = 103,
        GE_DAL_DB_RENAME_FAILED = 104,
        GE_DAL_DB_DELETE_FAILED = 105,
        GE_DAL_DB_NO_ELEMENTS_FOUND = 106,
        /// <summary>
        /// This is one past the last DAL code, 106, so a range check can use it as an exclusive
        /// upper bound.
        /// </summary>
        GE_LAST_UNUSED = 107
    }
    /// <summary>
    /// Each group has a mask equal to its base bit: 0x800, 0x1000, 0x2000, 0x4000 or 0x8000. Its
    /// members are base plus 1, 2 and so on, so value &amp; mask gives the group. For example,
    /// 0x2003 &amp; 0x2000 = 0x2000. eventUndefined has no group bit.
    /// </summary>
    public enum EventType
    {
        eventUndefined        = 0,
        /// <summary>
        /// This shares 0x800 with eventSequencerMask. Converting that value to a name may give
        /// either member.
        /// </summary>
        eventFirst            = 0x800,
        eventSequencerMask    = 0x800,
        eventSeqGeneral       = 0x801,
        eventSeqMeasProcess   = 0x802,
        eventGuiMask          = 0x1000,
        eventGuiError         = 0x1001,
        eventGuiGeneral       = 0x1002,
        eventGuiStatusMeas    = 0x1003,
        eventGuiSignalScanUpdate = 0x1004,
        eventCtrlMask         = 0x2000,
        eventCtrlSeqAdmin     = 0x2001,
        eventCtrlStartObtaViaWebPush = 0x2002,
        eventCtrlWatchdogPingReply = 0x2003,
        eventCtrlTriggerAction = 0x2004,
        eventCtrlTriggerGenericSensor = 0x2005,
        eventCtrlStatusMeas = 0x2006,
        eventCtrlMeasurement = 0x2007,
        eventCtrlMgMask = 0x4000,
        eventCtrlGetProjects  = 0x4001,
        eventCtrlCreateProject = 0x4002,
        eventCtrlUpdateProject = 0x4003,
        eventCtrlDeleteProject = 0x4004,
        eventCtrlManualObtaViaWebPush  = 0x4005,
        eventCtrlTestObtaViaWebPush     = 0x4006,
        eventGuiMgMask = 0x8000,
        eventGuiOnGetProjects = 0x8001,
        eventGuiOnManualObtaViaWebPush = 0x8002,
        eventGuiOnTestObtaViaWebPush = 0x8003,
        eventGuiSimpleData = 0x8004,
        /// <summary>
        /// This is one past the last real event, 0x8004, and serves as an end marker.
        /// </summary>
        eventLast             = 0x8005
    };
    /// <summary>
    /// Values run 0 to 3 by position. Unchanged is 0, so it is the default state of an unset field.
    /// </summary>
    public enum GmState
    {
        Unchanged,
        Added,
        Modified,
        Deleted
    }
    public interface IGmMeasurement
    {
        /// <summary>
        /// IsValidObservationType()
        /// </summary>
        bool IsValidObservationType(GmObservationType.enumObservationType eType);
        /// <summary>
        /// GetMeasValue()
        /// </summary>
        double GetMeasValue(GmObservationType.enumObservationType eType);
        /// <summary>
        /// GetAllMeasurementValues()
        /// </summary>
        System.Collections.Generic.Dictionary<GmObservationType.enumObservationType,double> GetAllMeasurementValues();
        /// <summary>
        /// Epoch()
        /// </summary>
        DateTime Epoch { get; }
        /// <summary>
        /// PointId()
        /// </summary>
        int PointId { get; }
        /// <summary>
        /// SensorId()
        /// </summary>
        int SensorId { get; }
        /// <summary>
        /// FaceType()
        /// </summary>
        GmTpsMeasurement.enumFaceType FaceType { get;  }
    }
    /// <summary>
    /// Validity is only read, while the change state can be set by users of the object.
    /// </summary>
    public interface IGmObjectStatus
    {
        /// <summary>
        /// Returns true if an object is valid,otherwise false.
        /// </summary>
        bool IsValid
        {
            get;
        }
        /// <summary>
        /// Returns or sets information about the status of this object.
        /// </summary>
        GmState StateOfObject
        {
            get;
            set;
        }
    }
    public interface IGmObjectId : IGmObjectStatus
    {
        int ID
        {
            get;
            set;
        }
    }
    /// <summary>
    /// IGmObjectStatus is already inherited through IGmObjectId, so its members are implemented
    /// once.
    /// </summary>
    public interface IGmObjectNamedId : IGmObjectId, IGmObjectStatus
	{
		string Name 
		{
			get; 
			set;
		}
	}
}
