/*
 * Holds a radar sensor record: the generic sensor data from GmGenericSensor plus one integer unit
 * id. Copy, value equality and hashing are each extended to cover that id. The typed Assign copies
 * the id and then defers to the base copy, while the object overload accepts only an instance of
 * exactly the same runtime type. Equals and GetHashCode both fold the id into the base result, so
 * a new field must be added to both to keep them matched.
 */
using System;
using System.Runtime.Serialization;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
  #region class GmIdsRadarSensor

  [Serializable]
  public class GmIdsRadarSensor : GmGenericSensor, IAssignable<GmIdsRadarSensor>, IEquatable<GmIdsRadarSensor>
  {
    #region private fields

    [DataMember(Name = "IbisUnitId")]
    private int _ibisUnitId;

    #endregion

    #region constructors

    public GmIdsRadarSensor()
    {
      // Every new instance reports itself as this radar kind through the inherited Type, before
      // any other field is set.
      Type = enumGenericSensors.typeGenericSensorIdsRadar;
    }

    #endregion

    #region interface IAssignable<GmIdsRadarSensor>

    public bool Assign(GmIdsRadarSensor other)
    {
      if (other == null){return false;}
      // Self-assignment returns true at once and skips both the field copy and the base copy.
      if (ReferenceEquals(other, this)){return true;}

      _ibisUnitId = other._ibisUnitId;

      return base.Assign(other);
    }

    #endregion

    #region interface IAssignable

    public override bool Assign(object other)
    {
      if (ReferenceEquals(null, other)){return false;}
      // The runtime types must match exactly, so an instance of a derived class is rejected
      // instead of being copied in part.
      if (other.GetType() != GetType()){return false;}
      if (ReferenceEquals(this, other)){return true;}
      return Assign((GmIdsRadarSensor)other);
    }

    #endregion

    #region interface IEquatable<GmIdsRadarSensor>

    public bool Equals(GmIdsRadarSensor other)
    {
      if (ReferenceEquals(null, other)){return false;}
      if (ReferenceEquals(this, other)){return true;}

      return (base.Equals(other)&& (_ibisUnitId == other._ibisUnitId));
    }

    #endregion

    #region override object

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)){return false;}
      if (ReferenceEquals(this, obj)){return true;}
      if (obj.GetType() != GetType()){return false;}
      
      return Equals((GmIdsRadarSensor)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        int hashCode = base.GetHashCode();
        // Multiplying by 397 before the XOR spreads the base hash over more bits before the id is
        // mixed in; the unchecked block lets the product wrap instead of throwing on overflow.
        hashCode = (hashCode*397) ^ _ibisUnitId.GetHashCode();
        return hashCode;
      }
    }

    #endregion

    #region operators

    public static bool operator ==(GmIdsRadarSensor left, GmIdsRadarSensor right)
    {
      // This calls the static object.Equals, which returns true for two nulls, false for one null,
      // and otherwise calls the virtual Equals(object) above.
      return Equals(left, right);
    }

    public static bool operator !=(GmIdsRadarSensor left, GmIdsRadarSensor right)
    {
      return !Equals(left, right);
    }

    #endregion


    #region Properties


    #region IbisUnitId

    public int IbisUnitId
    {
      get { return _ibisUnitId; }
      set
      {
        // A change notification is raised only when the value really differs, so setting the same
        // id again is silent.
        if (value != _ibisUnitId)
        {
          _ibisUnitId = value;
          OnPropertyChanged("IbisUnitId");
        }
      }
    }

    #endregion
    #endregion
  }

  #endregion
}
