using System.Linq;

namespace System
{
    /// <summary>
    /// Shallow copies between objects through their same-named public properties.
    /// </summary>
    public static class Copy
    {
        /// <summary>
        /// A new T (through its parameterless constructor) holding the values of the source's
        /// properties of the same name; T may be another type than the source's.
        /// </summary>
        public static T Clone<T>(this object source)
        {
            var copy = (T)Activator.CreateInstance(typeof(T));
            CopyMembers(source, copy);
            return copy;
        }

        /// <summary>
        /// As Clone&lt;T&gt;, for a type known only at run time.
        /// </summary>
        public static object Clone(this object source, Type type)
        {
            var copy = Activator.CreateInstance(type);
            CopyMembers(source, copy);
            return copy;
        }

        /// <summary>
        /// Copies every readable public property of src onto the writable one of the same name and
        /// an assignable type on dst, but for the names listed in exceptCsv.
        /// </summary>
        public static void CopyMembers(this object src, object dst, string exceptCsv = "")
        {
            var except = (exceptCsv ?? "").Split(',').Select(name => name.Trim()).ToList();
            var dstType = dst.GetType();
            foreach (var prop in src.GetType().GetProperties())
            {
                if (!prop.CanRead || prop.GetIndexParameters().Length > 0 || except.Contains(prop.Name))
                    continue;
                var target = dstType.GetProperty(prop.Name);
                if (target == null || !target.CanWrite || target.GetIndexParameters().Length > 0 || !target.PropertyType.IsAssignableFrom(prop.PropertyType))
                    continue;
                target.SetValue(dst, prop.GetValue(src));
            }
        }
    }
}
