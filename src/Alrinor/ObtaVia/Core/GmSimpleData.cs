using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace

namespace Alrinor.ObtaVia.Core
{

    [Serializable]
    public class GmSimpleData
    {
        Dictionary<int, object> m_dictData = new Dictionary<int, object>();

        // ----- member functions -----

        public void SetInt(int iKey, int iValue)
        {
            m_dictData[iKey] = iValue;
        }

        public void SetDouble(int iKey, double dValue)
        {
            m_dictData[iKey] = dValue;
        }


        public void SetString(int iKey, string strValue)
        {
            m_dictData[iKey] = strValue;
        }

        public void SetDateTime(int iKey, DateTime dtValue)
        {
            m_dictData[iKey] = dtValue;
        }

        public void SetObject(int iKey, object obj)
        {
            m_dictData[iKey] = obj;
        }

        public int GetInt(int iKey)
        {
            object objValue;
            if (!m_dictData.TryGetValue(iKey, out objValue) || !(objValue is int))
            {
                throw new Exception("Value not found or wrong type");
            }

            return (int)objValue;
        }

        public double GetDouble(int iKey)
        {
            object objValue;
            if (!m_dictData.TryGetValue(iKey, out objValue) || !(objValue is double))
            {
                throw new Exception("Value not found or wrong type");
            }

            return (double)objValue;
        }

        public string GetString(int iKey)
        {
            object objValue;
            if (!m_dictData.TryGetValue(iKey, out objValue) || !(objValue is string))
            {
                throw new Exception("Value not found or wrong type");
            }

            return (string)objValue;
        }

        public DateTime GetDateTime(int iKey)
        {
            object objValue;
            if (!m_dictData.TryGetValue(iKey, out objValue) || !(objValue is DateTime))
            {
                throw new Exception("Value not found or wrong type");
            }

            return (DateTime)objValue;
        }


        public T GetObject<T>(int iKey)
        {
            object objValue;
            if (!m_dictData.TryGetValue(iKey, out objValue) || !(objValue is T))
            {
                throw new Exception("Value not found or wrong type");
            }

            return (T)objValue;
        }


        public bool HasValue(int iKey)
        {
            return m_dictData.ContainsKey(iKey);
        }

    }

}
