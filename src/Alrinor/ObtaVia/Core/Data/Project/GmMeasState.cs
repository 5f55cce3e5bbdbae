/*
 * Represents the run state of a measurement project: stopped, started, interrupted or unknown. It
 * is exposed to data contract serialization under the name MeasurementState, with State as this
 * class's data member. Besides copy, equality, hashing and ordering on that state, it converts
 * states to and from fixed upper-case strings. The conversions lose information: unknown and any
 * unmatched text both come out as stopped. IsValid rejects only the unknown state.
 */
using System;
using System.Runtime.Serialization;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
  [Serializable]
  [DataContract(Name = "MeasurementState", Namespace = "http://alrinor.example/ObtaVia.Services.RestApi/v1")]
  public class GmMeasState : GmBaseEx, IAssignable<GmMeasState>, IEquatable<GmMeasState>
  {
    #region state
    /// <summary>
    /// projectStopped has the value 0, so a new default instance reads as stopped and valid;
    /// CompareTo orders states in this declaration order.
    /// </summary>
    public enum StateType { projectStopped, projectStarted, projectInterrupted, projectStateUnknown }

    /// <summary>
    /// These are the only texts the two converters produce and recognise; projectStateUnknown has
    /// none of its own.
    /// </summary>
    private const string sSTOPPED = "STOPPED";
    private const string sSTARTED = "STARTED";
    private const string sINTERRUPTED = "INTERRUPTED";

    #endregion
    #region private fields

    private StateType _state;

    #endregion

    #region constructors
    public GmMeasState()
    {
    }

    public GmMeasState(GmMeasState gmMeasState)
    {
      // When the argument is null, Assign returns false and the state stays projectStopped.
      Assign(gmMeasState);
    }
    public GmMeasState(StateType stateType)
    {
      _state = stateType;
    }

    #endregion


    #region interface IAssignable<GmMeasState>

    public bool Assign(GmMeasState other)
    {
      if (other == null)
      {
        return false;
      }

      _state = other._state;

      return base.Assign(other);
    }

    #endregion

    #region interface IAssignable

    public override bool Assign(object other)
    {
      if (ReferenceEquals(null, other)){return false;}
      if (other.GetType() != GetType()){return false;}
      if (ReferenceEquals(this, other)){return true;}
      return Assign((GmMeasState)other);
    }

    #endregion

    #region interface IComparable<GmMeasState>
    public int CompareTo(GmMeasState other)
    {
      if (null == other)
      {
        throw new NullReferenceException();
      }

      int result = base.CompareTo(other);
      if (result != 0) { return result; }
      // Once the bases tie, the enum values decide: stopped 0 comes before started 1, interrupted
      // 2 and unknown 3.
      return _state.CompareTo(other._state);
    }
    #endregion

    #region interface IComparable
    public override int CompareTo(object other)  // must be provided for IComparable
    {
      if (other == null)  // nothing to be compared?
      {
        throw new NullReferenceException();
      }

      if (other is GmMeasState) // useful if used as somewhat general compare function
      {
        // Derived types pass the is test. A null or foreign argument ends in a
        // NullReferenceException.
        return CompareTo((GmMeasState)other);
      }

      // we cannot compare
      throw new NullReferenceException();

    }

    #endregion



    #region interface IEquatable<GmMeasState>

    public bool Equals(GmMeasState other)
    {
      if (ReferenceEquals(null, other)){return false;}
      if (ReferenceEquals(this, other)){return true;}

      return (base.Equals(other)&& (_state == other._state));
    }

    #endregion

    #region override object

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)){return false;}
      if (ReferenceEquals(this, obj)){return true;}
      if (obj.GetType() != GetType()){return false;}

      return Equals((GmMeasState)obj);
    }


    public override int GetHashCode()
    {
      unchecked
      {
        // Multiplication binds tighter than XOR, so this is (base hash * 397) ^ state, the same
        // shape as the other classes' hashes.
        return base.GetHashCode()*397 ^ (int)_state;
      }
    }

    #endregion

    #region operators

    public static bool operator ==(GmMeasState left, GmMeasState right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(GmMeasState left, GmMeasState right)
    {
      return !Equals(left, right);
    }
    #endregion

    #region static member functions

    /// <summary>
    /// Any state other than started or interrupted, including projectStateUnknown, becomes
    /// "STOPPED".
    /// </summary>
    public static string GetStateAsString( StateType eState )
    { 
      if( eState == StateType.projectStarted )
        return sSTARTED;
      else if( eState == StateType.projectInterrupted )
        return sINTERRUPTED;
      else
        return sSTOPPED;
    }

    public static StateType GetStateFromString( string strState )
    {
      // The match is exact and case-sensitive, so "started" or "UNKNOWN" both give projectStopped.
      // Because Equals is called on the argument, a null string throws a NullReferenceException.
      if (strState.Equals(sSTARTED))
        return StateType.projectStarted;
      else if (strState.Equals(sINTERRUPTED))
        return StateType.projectInterrupted;
      else 
        return StateType.projectStopped;
    }

    #endregion

    #region Properties
    public bool IsStopped
    {
      get
      {
        return IsStateStopped(_state);
      }
    }
    public bool IsStarted
    {
      get
      {
        return IsStateStarted(_state);
      }
    }
    public bool IsInterrupted
    {
      get
      {
        return IsStateInterrupted(_state);
      }
    }

    public static bool IsStateStopped(StateType stateType)
    {
      return (stateType == StateType.projectStopped);
    }
    public bool IsStateStarted(StateType stateType)
    {
      return (stateType == StateType.projectStarted);
    }
    public bool IsStateInterrupted(StateType stateType)
    {
      return (stateType == StateType.projectInterrupted);
    }


    [DataMember(Name = "State")]
    public StateType State
    {
      get { return _state; }
      // Unlike the other classes' setters, this one raises no change notification.
      set { _state = value; }
    }

    public override bool IsValid
    {
      get
      {
        // Only projectStateUnknown is invalid; the stopped, started and interrupted states are all
        // valid.
        return (State != StateType.projectStateUnknown);
      }
    }
    #endregion
  }
}
