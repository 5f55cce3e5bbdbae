/*
 * Abstract base for device communication settings that round-trip through a raw string. Each
 * subclass reports its channel type, its validity and its raw form. Equals compares by type and
 * raw string. CreateFromRawParam picks the subclass from the prefix of the raw string.
 */
using System;

using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
  [Serializable]
  public abstract class CommunicationParam
  {
    public abstract CommunicationType CommType { get; }

    public abstract bool IsValid();

    public abstract string GetRawParam();

    #region public types

    public enum CommunicationType
    {
      ctNone,
      ctSocket,
      ctSerial
    }

    #endregion public types

    #region public methods

    public bool Equals(CommunicationParam other)
    {
      if (ReferenceEquals(null, other))
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      // Comparison goes through the raw form, so two invalid SerialCommParam objects both render
      // "COM_1_9600" and compare equal.
      return (CommType.Equals(other.CommType) &&
          GetRawParam().Equals(other.GetRawParam()));
    }

    #endregion public methods

    #region public static methodes

    public static CommunicationParam CreateFromRawParam(string strRawParam)
    {
      if (string.IsNullOrEmpty(strRawParam))
      {
        return null;
      }

      // A prefix matches only at position 0; "COM_4_9600" yields a SerialCommParam. A string with
      // none of the three prefixes falls through to null.
      if (strRawParam.IndexOf("TCPIP") == 0)
      {
        return new SocketCommParam(strRawParam);
      }
      if (strRawParam.IndexOf("COM") == 0)
      {
        return new SerialCommParam(strRawParam);
      }
      if (strRawParam.IndexOf("NONE") == 0)
      {
        return new NoCommParam(strRawParam);
      }

      return null;
    }

    #endregion public static methodes
  }
}
