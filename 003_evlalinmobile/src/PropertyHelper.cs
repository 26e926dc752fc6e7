/*
 * Turns a named property of an object of type T into display text. It uses a name-to-property map
 * that each helper builds once by reflection. Missing properties and null values give an empty
 * string, while dates, time spans and decimals get fixed formats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using evlalin.mobile;

namespace evlalin.mobile
{
    public class PropertyHelper<T>
    {
        Dictionary<string, PropertyInfo> m_propertyInfos;
        public PropertyHelper()
        {
            var type = typeof(T);
            m_propertyInfos = type.GetRuntimeProperties().ToDictionary(p => p.Name);
        }

        public string GetString(object o, string name)
        {
            var pInfo = m_propertyInfos.ContainsKey(name) ? m_propertyInfos[name] : null;
            if (pInfo == null)
            {
                return "";
            }

            var val = pInfo.GetValue(o);
            if (val == null)
            {
                return "";
            }

            // A boxed nullable DateTime holds a plain DateTime, so either branch handles non-null
            // dates.
            if (val is DateTime?)
            {
                return ((DateTime?)val).ToDisplayWithTime();
            }
            if (val is DateTime)
            {
                return ((DateTime)val).ToDisplayWithTime();
            }

            // Time spans are shown as total hours to two places; 1 h 30 min gives "1.50".
            if (val is TimeSpan)
            {
                return ((TimeSpan)val).TotalHours.ToString("F2");
            }

            if (val is decimal)
            {
                return ((decimal)val).ToString("F2");
            }

            return val.ToString();
        }
    }
}
