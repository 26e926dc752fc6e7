/*
 * Finds a pair of properties on a type whose names share a stem and end in "Name" and "Desc", such
 * as TitleName and TitleDesc.
 */
using System.Reflection;

namespace System.Reflection
{
    public static class PropertyInfoExtensions
    {
        public static void GetNameDescriptionPropertyInfo(Type targetType, out PropertyInfo nameInfo, out PropertyInfo descInfo)
        {
            nameInfo = null;
            descInfo = null;
            foreach (var pi in targetType.GetRuntimeProperties())
            {
                // The first "Desc" property in enumeration order whose stem also has a "Name"
                // property wins; if none does, both outputs end up null.
                if (pi.Name.EndsWith("Desc"))
                {
                    string ownerPropertyName = pi.Name.Substring(0, pi.Name.Length - 4);
                    nameInfo = targetType.GetRuntimeProperty(ownerPropertyName + "Name");

                    if (nameInfo != null)
                    {
                        descInfo = pi;
                        break;
                    }
                }
            }
        }

        public static void GetNameDescriptionPropertyInfo(object value, out PropertyInfo nameInfo, out PropertyInfo descInfo)
        {
            nameInfo = null;
            descInfo = null;
            // A null value leaves both outputs null.
            if (value == null) return;

            GetNameDescriptionPropertyInfo(value.GetType(), out nameInfo, out descInfo);
        }
    }
}
