/*
 * Serial port settings parsed from and rendered to a raw string of the form COM_<number>_<baud>.
 * The port is stored as "COM" plus the number, and the baud rate as an int. Valid only with a
 * non-empty port name and a positive baud rate.
 */
using System;
using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
  [Serializable]
  public class SerialCommParam : CommunicationParam, IAssignable<SerialCommParam>, IEquatable<SerialCommParam>
  {
    #region constructors and destructors

    public SerialCommParam()
    {
    }

    public SerialCommParam(string strRawParam)
    {
      ParseParams(strRawParam);
    }

    public SerialCommParam(SerialCommParam other)
    {
      Assign(other);
    }

    #endregion constructors and destructors

    #region Interface IAssignable<SerialCommParam>

    /// <summary>
    /// Copies through the auto-properties; no change events exist here.
    /// </summary>
    public bool Assign(SerialCommParam other)
    {
      if (other == null)
      {
        return (false);
      }
      PortName = other.PortName;
      BaudRate = other.BaudRate;

      return true;
    }

    #endregion Interface IAssignable<SerialCommParam>

    #region Interface IEquatable<SerialCommParam>

    public bool Equals(SerialCommParam other)
    {
      if (ReferenceEquals(null, other))
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      return (string.Equals(PortName, other.PortName) &&
          BaudRate.Equals(other.BaudRate));
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // Combines the same two properties that Equals compares, with a null port name hashing as
        // 0.
        var result = PortName != null ? PortName.GetHashCode() : 0;
        result = (result * 397) ^ BaudRate;
        return result;
      }
    }

    #endregion Interface IEquatable<SerialCommParam>

    #region CommunicationParam

    public override bool IsValid()
    {
      return (string.IsNullOrEmpty(PortName) == false) && (BaudRate > 0);
    }

    /// <summary>
    /// An invalid instance renders a default. A valid one drops the first three characters of
    /// PortName, so "COM4" at 115200 renders "COM_4_115200". A port name shorter than three
    /// characters makes Substring throw ArgumentOutOfRangeException.
    /// </summary>
    public override string GetRawParam()
    {
      string strRawParam;

      if (IsValid() == false)
      {
        strRawParam = "COM_1_9600";
      }
      else
      {
        string strPortName = PortName.Substring(3);
        strRawParam = string.Format("COM_{0}_{1}", strPortName, BaudRate);
      } // end if

      return (strRawParam);
    }

    public override CommunicationType CommType
    {
      get { return (CommunicationType.ctSerial); }
    }

    #endregion CommunicationParam

    #region public properties

    public string PortName { get; set; }
    public int BaudRate { get; set; }

    #endregion public properties

    #region private methods

    /// <summary>
    /// "COM_4_115200" splits into three parts, giving PortName "COM4" and BaudRate 115200. With
    /// fewer than three parts, nothing is set. If the baud rate fails to parse, PortName is already
    /// set and BaudRate stays 0, so IsValid is false. Parts beyond the third are ignored.
    /// </summary>
    private void ParseParams(string strRawParam)
    {
      if (string.IsNullOrEmpty(strRawParam))
      {
        return;
      }

      string[] aParts = strRawParam.Split(new char[] { '_' });
      if (aParts.Length < 3)
      {
        return;
      }

      PortName = "COM" + aParts[1];
      int tempPort;
      if (!int.TryParse(aParts[2], out tempPort))
      {
        return;
      }
      BaudRate = tempPort;
    }

    #endregion private methods
  }
}
