/*
 * A string value addressed by category, section and key, on top of the base id. Assign copies all
 * four strings and then the base. Equals and GetHashCode both cover the base and all four strings.
 * Each setter raises PropertyChanged only on a real change. The setting is valid only when all
 * four strings are non-empty.
 */
using System;

using Alrinor.Common;

namespace Alrinor.ObtaVia.Core.Data.Project
{
  [Serializable]
  public class GmSetting : GmBaseIdEx, IAssignable<GmSetting>, IEquatable<GmSetting>
  {
    #region fields

    private string _category;
    private string _section;
    private string _key;

    private string _stringValue;

    #endregion fields

    #region constructors and destructors

    public GmSetting()
    {
    }

    public GmSetting(GmSetting gmSeting)
    {
      Assign(gmSeting);
    }

    #endregion constructors and destructors

    #region Interface IAssignable

    /// <summary>
    /// Strings are written to the fields, bypassing the setters, so Assign raises no events. The
    /// base assignment runs last, and its result is returned.
    /// </summary>
    public bool Assign(GmSetting other)
    {
      if (other == null)
      {
        return (false);
      }

      _category = other._category;
      _section = other._section;
      _key = other._key;

      _stringValue = other._stringValue;

      return (base.Assign(other));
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

      return Assign((GmSetting)other);
    }

    #endregion Interface IAssignable

    #region Interface IEquatable<GmSetting>

    public bool Equals(GmSetting other)
    {
      if (ReferenceEquals(null, other))
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      // == on strings is an ordinal, case-sensitive value comparison; "Key" and "key" differ.
      return (base.Equals(other) &&
          _category == other._category &&
          _section == other._section &&
          _key == other._key &&
          _stringValue == other._stringValue);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
      {
        return false;
      }

      if (ReferenceEquals(this, obj))
      {
        return
            true;
      }
      if (obj.GetType() != GetType())
      {
        return false;
      }

      return Equals((GmSetting)obj);
    }

    /// <summary>
    /// Hashes the same four strings that Equals compares, with null mapped to 0, so equal settings
    /// share a hash.
    /// </summary>
    public override int GetHashCode()
    {
      unchecked
      {
        var result = base.GetHashCode();
        result = (result * 397) ^ (_category != null ? _category.GetHashCode() : 0);
        result = (result * 397) ^ (_section != null ? _section.GetHashCode() : 0);
        result = (result * 397) ^ (_key != null ? _key.GetHashCode() : 0);
        result = (result * 397) ^ (_stringValue != null ? _stringValue.GetHashCode() : 0);
        return result;
      }
    }

    public static bool operator ==(GmSetting left, GmSetting right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(GmSetting left, GmSetting right)
    {
      return !Equals(left, right);
    }

    #endregion Interface IEquatable<GmSetting>

    #region Interface GmBaseEx

    /// <summary>
    /// An empty StringValue makes the setting invalid, so a key whose value is deliberately blank
    /// never passes this check.
    /// </summary>
    public override bool IsValid
    {
      get
      {
        return ((string.IsNullOrEmpty(Category) == false) &&
            (string.IsNullOrEmpty(Section) == false) &&
            (string.IsNullOrEmpty(Key) == false) &&
            (string.IsNullOrEmpty(StringValue) == false));
      }
    }

    #endregion Interface GmBaseEx

    #region public properties

    /// <summary>
    /// All four setters follow the same pattern: a null or changed string is stored and announced,
    /// and an identical one is ignored.
    /// </summary>
    public string Category
    {
      get { return (_category); }
      set
      {
        if (value != _category)
        {
          _category = value;
          OnPropertyChanged("Category");
        }
      }
    }

    public string Section
    {
      get { return (_section); }
      set
      {
        if (value != _section)
        {
          _section = value;
          OnPropertyChanged("Section");
        }
      }
    }

    public string Key
    {
      get { return (_key); }
      set
      {
        if (value != _key)
        {
          _key = value;
          OnPropertyChanged("Key");
        }
      }
    }

    public string StringValue
    {
      get { return (_stringValue); }
      set
      {
        if (value != _stringValue)
        {
          _stringValue = value;
          OnPropertyChanged("StringValue");
        }
      }
    }

    #endregion public properties
  }
}
