/*
 * Defines serializable project records for event-driven actors: actions with a type, command and
 * five parameter strings; actor group items that each hold one actor plus a sequence number; and
 * named groups that collect such items. Each class copies state through typed and object Assign
 * overloads and compares by value through Equals and the == operators. Property setters raise
 * OnPropertyChanged only when the stored value actually changes. Item setters wipe the other
 * actors so an item holds one actor, except that a TPS sensor and its point group are kept
 * together as a pair. GmActorGroupHelper builds an actor group for an event that lacks one, and
 * flattens a group into keyed integers for the GUI.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
	#region class GmAction

	/// <summary>
	/// An action record: Type selects the kind of action, Command and Params1 to Params5 carry its
	/// settings, and ConditionsId with Condition link it to a condition. IsValid needs a non-empty
	/// Command and a Type above eActionUndefined.
	/// </summary>
	[Serializable]
	public class GmAction : GmBaseIdEx, IAssignable<GmAction>, IEquatable<GmAction>
	{
		/// <summary>
		/// This enum holds indices, that address database records of table "Action" in ObtaViaData.mdb
		/// </summary>
		public enum enumActions
		{
			/// <summary>
			/// Every member has an explicit number and 5 is not used, so renumbering or inserting
			/// members would change which stored index maps to which action.
			/// </summary>
			eActionUndefined = 0,
			eActionSendEMail = 1,
			eActionStartApplication = 2,
			eActionSetDigitalOut = 3,
			eActionSmsViaGsmModem = 4,
			eActionQueryToFile = 6,
			eActionPushToWeb = 7,
			eActionSmsViaAspSms = 8,
			eActionWebCamImage = 9,
			eActionPushConfigDataToFtp = 10,
			eActionPushMeasurementDataToWeb = 11,
			eActionTestDataPush = 12,
			eActionExportLandXml = 13,
			eActionSmsViaComBox = 14,
			eActionIntergraphAlarmMessage = 15,
			eActionIntergraphStatusMessage = 16,
			eActionBackupDatabase = 17,

			eActionLastHandledBySequenceManager = 999, // no actions after this should be handled by ActionSequenceManager
			eActionAutoExport = 1000 // will write created measurement data to a file
		}

		private string _description;
		private string _command;
		private enumActions _type;
		private int _conditionsId;
		/// <summary>
		/// Stored next to _conditionsId; Assign shares this reference with the source instead of
		/// cloning it, and GetHashCode leaves it out.
		/// </summary>
		private GmCondition _condition;
		private string _params1;
		private string _params2;
		private string _params3;
		private string _params4;
		private string _params5;

		private int _monitoringSysId;


		public GmAction()
		{
			// Only this constructor sets the default monitoring system id; the copy constructor
			// relies on Assign, so a null source leaves the id at 0.
			_monitoringSysId = Constants.DefaultMonitoringSysId;
		}

		public GmAction(GmAction gmAction)
		{
			// Assign returns false for null and copies nothing, so the result is then an action
			// with all fields at their defaults.
			Assign(gmAction);
		}

		#region from IAssignable<GmAction>

		/// <summary>
		/// Copies every backing field and then the base state, returning the base result.
		/// CustomText and InverseAction are auto-properties and are not copied. Fields are written
		/// directly, so no change notifications are raised.
		/// </summary>
		public bool Assign(GmAction other)
		{
			if (other == null)
			{
				return false;
			}

			_description = other._description;
			_command = other._command;
			_type = other._type;
			_params1 = other._params1;
			_conditionsId = other._conditionsId;
			_params2 = other._params2;
			_params3 = other._params3;
			_params4 = other._params4;
			_params5 = other._params5;
			_monitoringSysId = other._monitoringSysId;
			_condition = other._condition;

			return base.Assign(other);
		}

		#endregion

		#region IAssignable Members

		public override bool Assign(object other)
		{
			// A subclass instance has a different runtime type and is rejected here, which keeps
			// the typed copy below from dropping subclass state silently.
			if (ReferenceEquals(null, other) || other.GetType() != GetType())
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				// Assigning an object to itself succeeds without copying anything.
				return true;
			}

			return Assign((GmAction)other);
		}

		#endregion

		#region from IEquatable<GmAction>

		public bool Equals(GmAction other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Base state and all backing fields must match; CustomText and InverseAction take no
			// part in equality.
			return (base.Equals(other))
				&& (String.Equals(_description, other._description))
				&& (String.Equals(_command, other._command))
				&& (_type == other._type)
				&& (_conditionsId == other._conditionsId)
				&& (String.Equals(_params1, other._params1))
				&& (String.Equals(_params2, other._params2))
				&& (String.Equals(_params3, other._params3))
				&& (String.Equals(_params4, other._params4))
				&& (String.Equals(_params5, other._params5))
				&& (_monitoringSysId == other._monitoringSysId)
				&& (_condition == other._condition);
		}

		#endregion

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

			return Equals((GmAction)obj);
		}

		public override int GetHashCode()
		{
			int result = base.GetHashCode();
			// Multiply-by-397-then-XOR mixing; every field hashed here is also compared in Equals,
			// so equal actions produce equal hashes.
			result = (result * 397) ^ (_description != null ? _description.GetHashCode() : 0);
			result = (result * 397) ^ (_command != null ? _command.GetHashCode() : 0);
			result = (result * 397) ^ (int)_type;
			result = (result * 397) ^ _conditionsId;
			result = (result * 397) ^ (_params1 != null ? _params1.GetHashCode() : 0);
			result = (result * 397) ^ (_params2 != null ? _params2.GetHashCode() : 0);
			result = (result * 397) ^ (_params3 != null ? _params3.GetHashCode() : 0);
			result = (result * 397) ^ (_params4 != null ? _params4.GetHashCode() : 0);
			result = (result * 397) ^ (_params5 != null ? _params5.GetHashCode() : 0);
			result = (result * 397) ^ _monitoringSysId;
			return result;
		}

		public static bool operator ==(GmAction left, GmAction right)
		{
			// This resolves to the static object.Equals, which is true for the same reference or
			// two nulls, false when only one side is null, and otherwise calls the virtual
			// Equals(object) above.
			return Equals(left, right);
		}

		public static bool operator !=(GmAction left, GmAction right)
		{
			return !Equals(left, right);
		}

		public override bool IsValid
		{
			get
			{
				// Example: eActionSendEMail with an empty Command is invalid; eActionUndefined is
				// invalid whatever the Command holds.
				return (!string.IsNullOrEmpty(Command)) &&
					   (Type > enumActions.eActionUndefined);
			}
		}

		public bool IsEMailAction
		{
			get { return (Type == enumActions.eActionSendEMail); }
		}

		public string Description
		{
			get { return _description; }
			set
			{
				// String inequality compares content, so assigning an equal string raises no
				// notification.
				if (value != _description)
				{
					_description = value;
					OnPropertyChanged("Description");
				}
			}
		}

		public string Command
		{
			get { return _command; }
			set
			{
				if (value != _command)
				{
					_command = value;
					OnPropertyChanged("Command");
				}
			}
		}

		public enumActions Type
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

		public int ConditionsId
		{
			get { return _conditionsId; }
			set
			{
				if (value != _conditionsId)
				{
					_conditionsId = value;
					OnPropertyChanged("ConditionsId");
				}
			}
		}

		public GmCondition Condition
		{
			get { return _condition; }
			set
			{
				if (value != _condition)
				{
					_condition = value;
					OnPropertyChanged("Condition");
				}
			}
		}

		public string Params1
		{
			get { return _params1; }
			set
			{
				if (value != _params1)
				{
					_params1 = value;
					OnPropertyChanged("Params1");
				}
			}
		}

		public string Params2
		{
			get { return _params2; }
			set
			{
				if (value != _params2)
				{
					_params2 = value;
					OnPropertyChanged("Params2");
				}
			}
		}

		public string Params3
		{
			get { return _params3; }
			set
			{
				if (value != _params3)
				{
					_params3 = value;
					OnPropertyChanged("Params3");
				}
			}
		}

		public string Params4
		{
			get { return _params4; }
			set
			{
				if (value != _params4)
				{
					_params4 = value;
					OnPropertyChanged("Params4");
				}
			}
		}

		public string Params5
		{
			get { return _params5; }
			set
			{
				if (value != _params5)
				{
					_params5 = value;
					OnPropertyChanged("Params5");
				}
			}
		}

		public int MonitoringSysId
		{
			get { return _monitoringSysId; }
			set
			{
				if (value != _monitoringSysId)
				{
					_monitoringSysId = value;
					OnPropertyChanged("MonitoringSysId");
				}
			}
		}

		/// <summary>        
		/// to give a senseful description
		/// </summary>
		public string CustomText { get; set; }

		public string TypeAsString
		{
			get
			{
				// Types without a case (eActionUndefined, eActionBackupDatabase,
				// eActionLastHandledBySequenceManager, eActionAutoExport) leave this empty string
				// as the result.
				string result = "";
				switch (Type)
				{
					case enumActions.eActionStartApplication:
						result = Alrinor.ObtaVia.Core.Properties.Resource.StartApplication;
						break;
					case enumActions.eActionSendEMail:
						result = Alrinor.ObtaVia.Core.Properties.Resource.SendEMail;
						break;
					case enumActions.eActionSmsViaAspSms:
						result = Alrinor.ObtaVia.Core.Properties.Resource.SmsViaAspSms;
						break;
					case enumActions.eActionSmsViaGsmModem:
						result = Alrinor.ObtaVia.Core.Properties.Resource.SmsViaGfu;
						break;
					case enumActions.eActionSmsViaComBox:
						result = Alrinor.ObtaVia.Core.Properties.Resource.SmsViaCombox;
						break;
					case enumActions.eActionQueryToFile:
						result = Alrinor.ObtaVia.Core.Properties.Resource.QueryToFile;
						break;
					case enumActions.eActionExportLandXml:
						result = Alrinor.ObtaVia.Core.Properties.Resource.ExportToLandXML;
						break;
					case enumActions.eActionSetDigitalOut:
						result = Alrinor.ObtaVia.Core.Properties.Resource.SetDigitalOut;
						break;
					case enumActions.eActionWebCamImage:
						result = Alrinor.ObtaVia.Core.Properties.Resource.WebcamPicture;
						break;
					case enumActions.eActionPushToWeb:
						result = Alrinor.ObtaVia.Core.Properties.Resource.PushToWeb;
						break;
					case enumActions.eActionPushConfigDataToFtp:
						result = Alrinor.ObtaVia.Core.Properties.Resource.PushConfigToWeb;
						break;
					case enumActions.eActionPushMeasurementDataToWeb:
						result = Alrinor.ObtaVia.Core.Properties.Resource.PushMeasurementDataToWeb;
						break;
					case enumActions.eActionTestDataPush:
						result = Alrinor.ObtaVia.Core.Properties.Resource.TestPushToWeb;
						break;
					case enumActions.eActionIntergraphAlarmMessage:
						result = Alrinor.ObtaVia.Core.Properties.Resource.IntergraphAlarmMessage;
						break;
					case enumActions.eActionIntergraphStatusMessage:
						result = Alrinor.ObtaVia.Core.Properties.Resource.IntergraphStatusMessage;
						break;
				}
				return result;
			}
		}

		public override string ToString()
		{
			if (string.IsNullOrEmpty(Command))
			{
				return "";
			}
			// Caps the text at 128 characters; a 300-character command yields its first 128, and a
			// null or empty command yields an empty string.
			return Command.Substring(0, Math.Min(Command.Length, 128));
		}

		public GmMessage.enumMessage ActionSucceededMessageType
		{
			get
			{
				GmMessage.enumMessage result;
				switch (Type)
				{
					case enumActions.eActionStartApplication:
						result = GmMessage.enumMessage.typeMessageApplicationSuccessfullyStarted;
						break;
					case enumActions.eActionSendEMail:
						result = GmMessage.enumMessage.typeMessageEMailSuccessfullySent;
						break;
					// The three SMS transports share one success message; LandXML export reuses
					// the query-to-file message, and the four push types share one message further
					// down.
					case enumActions.eActionSmsViaGsmModem:
					case enumActions.eActionSmsViaAspSms:
					case enumActions.eActionSmsViaComBox:
						result = GmMessage.enumMessage.typeMessageSmsSucessfullySent;
						break;
					case enumActions.eActionQueryToFile:
						result = GmMessage.enumMessage.typeMessageQueryToFileSuccessful;
						break;
					case enumActions.eActionExportLandXml:
						result = GmMessage.enumMessage.typeMessageQueryToFileSuccessful;
						break;
					case enumActions.eActionSetDigitalOut:
						result = GmMessage.enumMessage.typeMessageSetDigitalOutSuccessful;
						break;
					case enumActions.eActionWebCamImage:
						result = GmMessage.enumMessage.typeMessageWebcamImageSuccessfullyDownloaded;
						break;
					case enumActions.eActionPushToWeb:
					case enumActions.eActionPushConfigDataToFtp:
					case enumActions.eActionPushMeasurementDataToWeb:
					case enumActions.eActionTestDataPush:
						result = GmMessage.enumMessage.typeMessagePushToWebSuccessful;
						break;
					case enumActions.eActionIntergraphAlarmMessage:
					case enumActions.eActionIntergraphStatusMessage:
						result = GmMessage.enumMessage.typeMessageIntergraphActionSuccessful;
						break;
					default:
						// Undefined, database backup, auto export and the sequence-manager marker
						// have no message of their own.
						result = GmMessage.enumMessage.typeMessageTypesUndef;
						break;
				}
				return result;
			}
		}

		public GmMessage.enumMessage ActionFailedMessageType
		{
			get
			{
				GmMessage.enumMessage result;
				// Mirrors ActionSucceededMessageType case for case, with the failure counterpart
				// of each message.
				switch (Type)
				{
					case enumActions.eActionStartApplication:
						result = GmMessage.enumMessage.typeMessageApplicationStartFailed;
						break;
					case enumActions.eActionSendEMail:
						result = GmMessage.enumMessage.typeMessageEMailDeliveryFailed;
						break;
					case enumActions.eActionSmsViaGsmModem:
					case enumActions.eActionSmsViaAspSms:
					case enumActions.eActionSmsViaComBox:
						result = GmMessage.enumMessage.typeMessageSmsDeliveryFailed;
						break;
					case enumActions.eActionQueryToFile:
						result = GmMessage.enumMessage.typeMessageQueryToFileFailed;
						break;
					case enumActions.eActionExportLandXml:
						result = GmMessage.enumMessage.typeMessageQueryToFileFailed;
						break;
					case enumActions.eActionSetDigitalOut:
						result = GmMessage.enumMessage.typeMessageSetDigitalOutFailed;
						break;
					case enumActions.eActionWebCamImage:
						result = GmMessage.enumMessage.typeMessageWebcamImageDownloadFailed;
						break;
					case enumActions.eActionPushToWeb:
					case enumActions.eActionPushConfigDataToFtp:
					case enumActions.eActionPushMeasurementDataToWeb:
					case enumActions.eActionTestDataPush:
						result = GmMessage.enumMessage.typeMessagePushToWebFailed;
						break;
					case enumActions.eActionIntergraphAlarmMessage:
					case enumActions.eActionIntergraphStatusMessage:
						result = GmMessage.enumMessage.typeMessageIntergraphActionFailed;
						break;
					default:
						result = GmMessage.enumMessage.typeMessageTypesUndef;
						break;
				}
				return result;
			}
		}

		/// <summary>
		/// Auto-property outside Assign, Equals and GetHashCode, so copies and comparisons ignore
		/// it.
		/// </summary>
		public bool InverseAction { get; set; }
	}

	#endregion

	#region class GmActorGroupItem

	/// <summary>
	///  Each item represents one actor and a corresponding sequence number to decide in which order the actors involved
	///  should be executed in.
	/// </summary>
	[Serializable]
	public class GmActorGroupItem : GmBaseIdEx, IAssignable<GmActorGroupItem>, IEquatable<GmActorGroupItem>
	{
		/// <summary>
		/// Each actor is kept both as an id and as an object; the object setters derive the id from
		/// the object, while the id setters leave the object null.
		/// </summary>
		private int _seqeunceNumber;
		private int _genericSensorId;
		private GmGenericSensor _genericSensor;
		private int _tpsSensorId;
		private GmTpsSensor _tpsSensor;
		private int _tpsPointGroupId;
		private GmPointGroup _tpsPointGroup;
		private int _actionId;
		private GmAction _action;

		public GmActorGroupItem()
		{
		}

		public GmActorGroupItem(GmActorGroupItem other)
		{
			Assign(other);
		}

		#region from IAssignable<GmActorGroupItem>

		/// <summary>
		/// Shares the actor objects and InitData by reference and writes fields directly, so the
		/// one-actor rule in the setters is neither applied nor checked here.
		/// </summary>
		public bool Assign(GmActorGroupItem other)
		{
			if (other == null)
			{
				return false;
			}

			_seqeunceNumber = other._seqeunceNumber;
			_genericSensorId = other._genericSensorId;
			_genericSensor = other._genericSensor;
			_tpsSensorId = other._tpsSensorId;
			_tpsSensor = other._tpsSensor;
			_tpsPointGroupId = other._tpsPointGroupId;
			_tpsPointGroup = other._tpsPointGroup;
			_actionId = other._actionId;
			_action = other._action;
			InitData = other.InitData;

			return base.Assign(other);
		}

		#endregion

		#region IAssignable Members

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

			// Runs the typed copy only after the runtime-type check above, so a subclass instance
			// is never copied as a plain item.
			return Assign((GmActorGroupItem)other);
		}

		#endregion

		#region from IEquatable<GmActorGroupItem>

		public bool Equals(GmActorGroupItem other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Does not call base.Equals, so only the fields listed here and InitData decide
			// equality; actor objects and InitData are compared through the static object.Equals.
			return _seqeunceNumber == other._seqeunceNumber
							&& _genericSensorId == other._genericSensorId
							&& Equals(_genericSensor, other._genericSensor)
							&& _tpsSensorId == other._tpsSensorId
							&& Equals(_tpsSensor, other._tpsSensor)
							&& _tpsPointGroupId == other._tpsPointGroupId
							&& Equals(_tpsPointGroup, other._tpsPointGroup)
							&& _actionId == other._actionId
							&& Equals(_action, other._action)
							&& Equals(InitData, other.InitData);
		}

		#endregion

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

			return Equals((GmActorGroupItem)obj);
		}

		public override int GetHashCode()
		{
			// Only the sequence number and the four ids are hashed; all of them are compared in
			// Equals, so equal items hash equally.
			int result = 0;
			result = (result * 397) ^ _seqeunceNumber;
			result = (result * 397) ^ _genericSensorId;
			result = (result * 397) ^ _tpsSensorId;
			result = (result * 397) ^ _tpsPointGroupId;
			result = (result * 397) ^ _actionId;
			return result;
		}

		public static bool operator ==(GmActorGroupItem left, GmActorGroupItem right)
		{
			return Equals(left, right);
		}

		public static bool operator !=(GmActorGroupItem left, GmActorGroupItem right)
		{
			return !Equals(left, right);
		}

		public override bool IsValid
		{
			get
			{
				// An item counts as valid with an action id, with both a TPS sensor id and a point
				// group id, or with a generic sensor id. Example: TPS sensor 4 with point group 0
				// and nothing else is invalid.
				if (ActionId != 0)
				{
					return true;
				}
				if (TpsSensorId != 0 && TpsPointGroupId != 0)
				{
					return true;
				}
				if (GenericSensorId != 0)
				{
					return true;
				}
				return false;
			}
		}

		public void ClearActors()
		{
			// Resets all actor ids and objects but keeps SequenceNumber and InitData, and raises
			// no property change.
			_actionId = 0;
			_action = null;
			_genericSensorId = 0;
			_genericSensor = null;
			_tpsSensorId = 0;
			_tpsSensor = null;
			_tpsPointGroupId = 0;
			_tpsPointGroup = null;
		}

		/// <summary>
		/// Opaque payload that Assign shares by reference and Equals compares with object.Equals.
		/// </summary>
		public object InitData { get; set; }

		public int SequenceNumber
		{
			get { return _seqeunceNumber; }
			set
			{
				if (value != _seqeunceNumber)
				{
					_seqeunceNumber = value;
					OnPropertyChanged("SequenceNumber");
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
					// Clearing first means an item that held an action or TPS pair ends up holding
					// only this id, with its actor object null.
					ClearActors(); // no two actors allowed
					_genericSensorId = value;
					OnPropertyChanged("GenericSensorId");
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
					// After clearing, the id is read from the new value, so the assigned sensor
					// must not be null.
					ClearActors(); // no two actors allowed
					_genericSensor = value;
					_genericSensorId = _genericSensor.ID;
					OnPropertyChanged("GenericSensor");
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
					// The TPS sensor and point group form one actor, so the point group id
					// survives while every other actor, including both TPS objects, is cleared.
					// Example: point group 7 and action 3, then TpsSensorId = 2, gives sensor 2,
					// point group 7, action 0.
					int tpsPointGroupId = _tpsPointGroupId; // preserve point group id
					ClearActors(); // no two actors allowed
					_tpsPointGroupId = tpsPointGroupId;
					_tpsSensorId = value;
					OnPropertyChanged("TpsSensorId");
				}
			}
		}

		public GmTpsSensor TpsSensor
		{
			get { return _tpsSensor; }
			set
			{
				// Uses reference comparison and clears only the action and generic sensor, so an
				// existing point group id and object stay; the value must not be null because its
				// ID is read.
				if (!ReferenceEquals(value, _tpsSensor))
				{
					_actionId = 0;
					_action = null;
					_genericSensorId = 0;
					_genericSensor = null;
					_tpsSensor = value;
					_tpsSensorId = _tpsSensor.ID;
					OnPropertyChanged("TpsSensor");
				}
			}
		}

		public int TpsPointGroupId
		{
			get { return _tpsPointGroupId; }
			set
			{
				if (value != _tpsPointGroupId)
				{
					// Same pairing rule as TpsSensorId, with the sensor id preserved this time.
					int tpsSensorId = _tpsSensorId; // preserve sensor id
					ClearActors(); // no two actors allowed
					_tpsSensorId = tpsSensorId;
					_tpsPointGroupId = value;
					OnPropertyChanged("TpsPointGroupId");
				}
			}
		}

		public GmPointGroup TpsPointGroup
		{
			get { return _tpsPointGroup; }
			set
			{
				// Like TpsSensor, this leaves the sensor half of the pair untouched; a null value
				// cannot be assigned because its ID is read.
				if (!ReferenceEquals(value, _tpsPointGroup))
				{
					_actionId = 0;
					_action = null;
					_genericSensorId = 0;
					_genericSensor = null;
					_tpsPointGroup = value;
					_tpsPointGroupId = _tpsPointGroup.ID;
					OnPropertyChanged("TpsPointGroup");
				}
			}
		}

		public int ActionId
		{
			get { return _actionId; }
			set
			{
				if (value != _actionId)
				{
					// Like GenericSensorId, setting an action id removes any sensor or point group
					// the item held.
					ClearActors(); // no two actors allowed
					_actionId = value;
					OnPropertyChanged("ActionId");
				}
			}
		}

		public GmAction Action
		{
			get { return _action; }
			set
			{
				if (value != _action)
				{
					// The action's ID is read after clearing, so the value must not be null.
					ClearActors(); // no two actors allowed
					_action = value;
					_actionId = _action.ID;
					OnPropertyChanged("Action");
				}
			}
		}
	}

	#endregion

	#region abstract class GmGroup

	/// <summary>
	/// Abstract base for named groups with description, priority, type, search range and monitoring
	/// system id. _type is protected so subclasses can fix it in their constructor, and the
	/// protected Assign and Equals are meant to be called by the subclass overloads.
	/// </summary>
	[Serializable]
	public abstract class GmGroup : GmBaseNamedIdEx
	{
		public enum enumPointGroups
		{
			typeGroupUndef = 0,
			typeGroupNormal = 1,
			typeGroupSpecial = 2,
			typeGroupRemeasure = 3,
			typeGroupRemeasureLimitExceeded = 4,
			typeGroupFreeStation = 5,
			typeGroupDistanceIntersection = 6,
			typeGroupVzCorrection = 7,
			typeGroupPPM = 8,
			typeGroupOrientationOnly = 9,
			typeGroupScan = 10,
			/// <summary>
			/// GmActorGroup sets this type in its parameterless constructor.
			/// </summary>
			typeGroupActor = 100,
			typeGroupSinex = 101,
			typeGroupLast = 102
		} ;

		private string _description;
		private double _priority;
		protected enumPointGroups _type;
		private double _searchRange;
		private int _monitoringSysId;

		protected GmGroup()
		{
			_monitoringSysId = Constants.DefaultMonitoringSysId;
		}

		protected bool Assign(GmGroup other)
		{
			if (other == null)
			{
				return false;
			}

			_description = other._description;
			_priority = other._priority;
			_type = other._type;
			_searchRange = other._searchRange;
			_monitoringSysId = other._monitoringSysId;

			// The base state is copied only after this class's fields, and its result becomes the
			// overall result.
			return base.Assign(other);
		}

		#region from IEquatable<GmGroup>

		protected bool Equals(GmGroup other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Doubles are compared with Equals, so two NaN priorities count as equal.
			return (base.Equals(other))
				&& (string.Equals(_description, other._description))
				&& (_priority.Equals(other._priority))
				&& (_type == other._type)
				&& (_searchRange.Equals(other._searchRange))
				&& (_monitoringSysId == other._monitoringSysId);
		}

		#endregion

		public override int GetHashCode()
		{
			int result = base.GetHashCode();
			result = (result * 397) ^ (_description != null ? _description.GetHashCode() : 0);
			result = (result * 397) ^ _priority.GetHashCode();
			result = (result * 397) ^ (int)_type;
			result = (result * 397) ^ _searchRange.GetHashCode();
			result = (result * 397) ^ _monitoringSysId;
			return result;
		}

		public override bool IsValid
		{
			// Validity depends only on a non-empty name held by the base class.
			get { return (!String.IsNullOrEmpty(_name)); }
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

		public double Priority
		{
			get { return _priority; }
			set
			{
				// double.Equals treats NaN as equal to NaN, so assigning NaN over NaN raises no
				// notification, whereas != would always report a change.
				if (!_priority.Equals(value))
				{
					_priority = value;
					OnPropertyChanged("Priority");
				}
			}
		}

		public enumPointGroups Type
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

		public double SearchRange
		{
			get { return _searchRange; }
			set
			{
				if (!_searchRange.Equals(value))
				{
					_searchRange = value;
					OnPropertyChanged("SearchRange");
				}
			}
		}

		public int MonitoringSysId
		{
			get { return _monitoringSysId; }
			set
			{
				if (value != _monitoringSysId)
				{
					_monitoringSysId = value;
					OnPropertyChanged("MonitoringSysId");
				}
			}
		}
	}

	#endregion

	#region class GmActorGroup

	/// <summary>
	/// GmActorGroup is a list of items, each representing one ObtaVia actor and a corresponding order number.
	/// We support all possible combinations like (GS,I,E),( TPS,I,E),( GS,TPS),(GS,TPS,I,E), etc,..
	/// </summary>
	[Serializable]
	public class GmActorGroup : GmGroup, IAssignable<GmActorGroup>, IEquatable<GmActorGroup>
	{
		/// <summary>
		/// Stays null until Assign, the Items setter, SetGenericSensor or EnsureActorGroup supplies
		/// a list.
		/// </summary>
		private List<GmActorGroupItem> _items;

		public GmActorGroup()
		{
			// The copy constructor skips this line, but the Assign it calls copies _type from the
			// source through the base Assign.
			_type = enumPointGroups.typeGroupActor;
		}

		public GmActorGroup(GmActorGroup other)
		{
			Assign(other);
		}

		#region from IAssignable<GmActorGroup>

		public bool Assign(GmActorGroup other)
		{
			if (other == null)
			{
				return false;
			}

			// _items is passed by ref, so ListHelper.Assign may replace the field; when it reports
			// failure, the short-circuit && skips the base copy entirely.
			var result = ListHelper.Assign(ref _items, other._items);

			return result && base.Assign(other);
		}

		#endregion

		#region IAssignable Members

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

			return Assign((GmActorGroup)other);
		}

		#endregion

		#region from IEquatable<GmActorGroup>

		public bool Equals(GmActorGroup other)
		{
			if (ReferenceEquals(null, other))
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Group fields must match first; the item lists are then compared by
			// ListHelper.IsEqual with SequenceNumber given as the key selector.
			if (base.Equals(other))
			{
				return ListHelper.IsEqual(_items, other._items, p => p.SequenceNumber);
			}

			return false;
		}

		#endregion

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

			return Equals((GmActorGroup)obj);
		}

		public override int GetHashCode()
		{
			// Items are not hashed, so groups that differ only in their items share a hash, which
			// Equals tolerates because it also requires the base fields to match.
			return base.GetHashCode();
		}

		public List<GmActorGroupItem> Items
		{
			get { return _items; }
			set
			{
				// Reference comparison: adding to or removing from the same list in place raises
				// no notification.
				if (!ReferenceEquals(value, _items))
				{
					_items = value;
					OnPropertyChanged("Items");
				}
			}
		}

		public void SetGenericSensor(int iSequenceNumber, int iSensorId)
		{
			// Creates the list lazily, so the method also works on a group that has no items yet.
			if (_items == null)
			{
				_items = new List<GmActorGroupItem>();
			}
			// Finds the first item with this sequence number; its state is not checked, so an item
			// marked deleted is matched as well.
			GmActorGroupItem foundItem = _items.Find(p => (p.SequenceNumber == iSequenceNumber));

			if (foundItem != null) // sq number already exists --> replace it
			{
				// The GenericSensorId setter clears whatever actor the item held. Example: slot 0
				// holding an action, then SetGenericSensor(0, 12), leaves slot 0 with generic
				// sensor 12 and no action.
				foundItem.GenericSensorId = iSensorId;
				return; // done!
			}

			// The initializer sets SequenceNumber before GenericSensorId, and the sensor setter
			// does not touch the sequence number.
			foundItem = new GmActorGroupItem { SequenceNumber = iSequenceNumber, GenericSensorId = iSensorId };

			_items.Add(foundItem);
		}

		/// <summary>
		/// To let the user step up or down in priorities, we simply mark the actor with the underlying sq nummber as deleted.
		/// This approach is also used in program ProjectManagement.
		/// </summary>
		/// <param name="iSequenceNumer"></param>
		public void RemoveActor(int iSequenceNumer, bool bRemoveAllAfter)
		{
			// A null list means there is nothing to remove.
			if (_items == null)
			{
				return;
			}
			foreach (GmActorGroupItem item in _items)
			{
				// Items stay in the list, marked Deleted with their actors cleared. Example:
				// sequence numbers 0 to 3 with RemoveActor(1, true) mark 1, 2 and 3, while
				// RemoveActor(1, false) marks only 1.
				if (item.SequenceNumber == iSequenceNumer
					|| (bRemoveAllAfter && item.SequenceNumber > iSequenceNumer))
				{
					item.StateOfObject = GmState.Deleted;
					item.ClearActors();
				}
			}
		}
	}

	#endregion

	#region class GmActorGroupHelper

	public class GmActorGroupHelper
	{
		/// <summary>
		/// older definitions of Event do not have an ActorGroup. Therefore we make one here
		/// </summary>
		/// <param name="gmEvent"></param>
		public static void EnsureActorGroup(ref GmEvent gmEvent)
		{
			// Only properties of gmEvent are changed. An existing group keeps its items and just
			// gets an empty list when Items is null.
			if (gmEvent.ActorGroup != null)
			{
				if (gmEvent.ActorGroup.Items == null)
				{
					gmEvent.ActorGroup.Items = new List<GmActorGroupItem>();
				}
			}
			else
			{
				// Ids count down -1, -2, -3 as items are created, so each unsaved item gets a
				// distinct negative id.
				int id = -1; // the new group is not yet stored, that's why we assign a negative id
				var actorGroup = new GmActorGroup();
				var items = new List<GmActorGroupItem>();
				// A generic sensor takes priority over a TPS sensor, so at most one sensor item is
				// made. Its object must be set whenever its id is positive, because the object's
				// Name is read.
				if (gmEvent.GenericSensorId > 0)
				{
					var actorGroupItem = new GmActorGroupItem { ID = id-- };
					// Sequence numbers follow the list count: the sensor gets 0 and the action 1,
					// or the action gets 0 when there is no sensor.
					actorGroupItem.SequenceNumber = items.Count;
					actorGroupItem.GenericSensor = gmEvent.GenericSensor;
					actorGroup.Name = gmEvent.GenericSensor.Name;
					items.Add(actorGroupItem);
				}
				else if (gmEvent.TpsSensorId > 0)
				{
					var actorGroupItem = new GmActorGroupItem { ID = id-- };
					actorGroupItem.SequenceNumber = items.Count;
					actorGroupItem.TpsSensor = gmEvent.TpsSensor;
					// Assigning TpsSensor and then TpsPointGroup keeps both, since neither object
					// setter clears the other half of the pair.
					actorGroupItem.TpsPointGroup = gmEvent.TpsPointGroup;
					actorGroup.Name = gmEvent.TpsSensor.Name + " : " + gmEvent.TpsPointGroup.Name;
					items.Add(actorGroupItem);
				}
				if (gmEvent.ActionId > 0)
				{
					var actorGroupItem = new GmActorGroupItem { ID = id-- };
					actorGroupItem.SequenceNumber = items.Count;
					actorGroupItem.Action = gmEvent.Action;
					// The action names the group only when no sensor did. Example: generic sensor
					// "GS1" plus an action gives name "GS1" and items -1 at sequence 0 and -2 at
					// sequence 1.
					if (string.IsNullOrEmpty(actorGroup.Name))
					{
						actorGroup.Name = gmEvent.Action.ToString();
					}
					items.Add(actorGroupItem);
				}
				actorGroup.Items = items;
				gmEvent.ActorGroup = actorGroup;
			}
		}
		
		public static GmSimpleData GetGuiData(GmActorGroup gmActorGroup)
		{
			var simpleData = new GmSimpleData();
			// Items must not be null, since the loop reads it directly; EnsureActorGroup
			// guarantees a list. An empty list yields only the group id.
			simpleData.SetInt((int)ActorGroupKey.ActorGroupId, gmActorGroup.ID);
			foreach (GmActorGroupItem item in gmActorGroup.Items)
			{
				// Each slot holds the value of the item that carries it, and 0 when none does.
				if (item.TpsSensorId != 0 || !simpleData.HasValue((int)ActorGroupKey.TpsSensorId))
				{
					// The first item always writes a value, even 0, and a later non-zero id
					// overwrites it, so the last non-zero id wins. Items cleared by RemoveActor
					// hold zeros and never overwrite. Example: TPS 3 with point group 8, then
					// action 5, gives 3, 8, 0 and 5.
					simpleData.SetInt((int)ActorGroupKey.TpsSensorId, item.TpsSensorId);
				}
				if (item.TpsPointGroupId != 0 || !simpleData.HasValue((int)ActorGroupKey.TpsPointGroupId))
				{
					simpleData.SetInt((int)ActorGroupKey.TpsPointGroupId, item.TpsPointGroupId);
				}
				if (item.GenericSensorId != 0 || !simpleData.HasValue((int)ActorGroupKey.GenericSensorId))
				{
					simpleData.SetInt((int)ActorGroupKey.GenericSensorId, item.GenericSensorId);
				}
				if (item.ActionId != 0 || !simpleData.HasValue((int)ActorGroupKey.ActionId))
				{
					simpleData.SetInt((int)ActorGroupKey.ActionId, item.ActionId);
				}
			}
			return simpleData;
		}
	}

	#endregion
}
