/*
 * Converts between objects and XML, and carries values and errors in service replies. FromObject
 * writes an object as an element named after its type, with one attribute per set property.
 * ToObjects reads such elements back from under a parent, turning each attribute into the
 * property's type through ToValue; GetAttrValue, GetElementValue and the parameter readers use
 * ToValue as well. Parameters writes a p element whose v children carry a value and its type name
 * in t, and ParametersWithElementNames reverses that. SetError stores the innermost exception in a
 * reply, CheckError rethrows it, and ToBytes gives the reply as ASCII bytes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Reflection;
using System;

namespace System.Xml.Linq
{
    public static class XElementExtensions
    {
        #region public XElement FromObject(object value)
        /// <summary>
        /// Empty strings and null properties are left out, so after reading back a string property
        /// comes out as "" and never null. Byte arrays are written as Base64, as ToValue reads them.
        /// </summary>
        public static XElement FromObject(this object value) 
        {
            // A null object gives null. XElement.Add ignores null content, so Write skips null
            // entries.
            if (value == null) return null;
            
            Type type = value.GetType();
            // Only the type's short Name is used, and that is the element name ToObjects looks
            // for.
            XElement x = new XElement(type.Name);
            
            // Every property GetRuntimeProperties reports is written, read-only ones included;
            // ToObjects skips those it cannot write.
            foreach (PropertyInfo pi in type.GetRuntimeProperties())
            {
                object o = pi.GetValue(value, null);
                if (o is string && (string)o == "")
                    o = null;
                // Value-type properties always reach here, so 0, false and other defaults are
                // written as attributes.
                if (o != null)
                    x.SetAttrValue(pi.Name, o);
            }
            return x;
        }

        public static IEnumerable<XElement> FromObjects(params object[] values)
        {
            foreach (object o in values)
                yield return FromObject(o);
        }
        #endregion

        #region IEnumerable<object> ToObjects(this XElement node, Type type)

        /// <summary>
        /// Reads from node's children, not from node itself. The node to pass is the parent that
        /// Write added elements to; an element straight from FromObject has no such child, so
        /// nothing is found.
        /// </summary>
        public static T ToObject<T>(this XElement node) {
            return (T)node.ToObject(typeof(T));
        }

        public static object ToObject(this XElement node, Type type)
        {
            System.Collections.Generic.IEnumerable<object> list = node.ToObjects(type);
            // ToObjects is lazy, so only the first matching element is turned into an object; if
            // there is none, the result is null.
            var obj = System.Linq.Enumerable.FirstOrDefault(list);
            return obj;
        }

        public static IEnumerable<object> ToObjects(this XElement node, Type type)
        {
            IEnumerable<PropertyInfo> properties = type.GetRuntimeProperties();

            // Only direct children whose name is exactly the type's Name are read, in document
            // order.
            foreach (XElement x in node.Elements(type.Name))
            {
                // Needs a public parameterless constructor, since Activator.CreateInstance(Type)
                // requires one.
                object o = Activator.CreateInstance(type);
                foreach (PropertyInfo pi in properties)
                {
                    XAttribute xa = x.Attribute(pi.Name);
                    // Properties with no attribute keep the value the constructor gave them.
                    if (xa != null && pi.CanWrite)
                    {
                        object value = xa.ToValue(pi.PropertyType);
                        pi.SetValue(o, value, null);
                    }
                }
                yield return o;
            }
        }

        public static IEnumerable<T> ToObjects<T>(this XElement node)
        {
            Type type = typeof(T);
            foreach (object o in node.ToObjects(type))
                yield return (T)o;
        }
        #endregion

        #region object ToValue(this XAttribute node, Type type)
        /// <summary>
        /// An absent attribute and an empty one are treated alike: "" for string, null for other
        /// classes, and Activator's default for value types. That default is null for Nullable
        /// types and 0 or false for plain ones.
        /// </summary>
        public static object ToValue(this XAttribute node, Type type)
        {
            if (node == null || node.Value == "")
            {
                if (type == typeof(string)) return "";
                if (type.IsByRef || type.GetTypeInfo().IsClass)
                    return null;
                else return Activator.CreateInstance(type);
            }
            // The XAttribute conversions use XmlConvert, so numbers are read without culture
            // ("1.5", not "1,5"), and text that does not fit the type throws FormatException.
            if (type == typeof(string)) return (string)node;

            if (type == typeof(DateTime?)) return (DateTime?)node;
            if (type == typeof(DateTime)) return (DateTime)node;

            if (type == typeof(decimal?)) return (decimal?)node;
            if (type == typeof(decimal)) return (decimal)node;

            if (type == typeof(double?)) return (double?)node;
            if (type == typeof(double)) return (double)node;

            if (type == typeof(float?)) return (float?)node;
            if (type == typeof(float)) return (float)node;

            if (type == typeof(ulong?)) return (ulong?)node;
            if (type == typeof(ulong)) return (ulong)node;

            if (type == typeof(long?)) return (long?)node;
            if (type == typeof(long)) return (long)node;

            if (type == typeof(uint?)) return (uint?)node;
            if (type == typeof(uint)) return (uint)node;

            if (type == typeof(int?)) return (int?)node;
            if (type == typeof(int)) return (int)node;

            // XAttribute has no short or byte conversion, so the text is read as int or uint and
            // cast down. In an unchecked context, "300" read as byte gives 44.
            if (type == typeof(short?)) return (short?)(int?)node;
            if (type == typeof(short)) return (short)(int)node;

            if (type == typeof(byte?)) return (byte?)(uint?)node;
            if (type == typeof(byte)) return (byte)(uint)node;

            if (type == typeof(bool?)) return (bool?)node;
            if (type == typeof(bool)) return (bool)node;

            if (type == typeof(Guid?)) return (Guid?)node;
            if (type == typeof(Guid)) return (Guid)node;

            if (type == typeof(TimeSpan?)) return (TimeSpan?)node;
            if (type == typeof(TimeSpan)) return (TimeSpan)node;

            if (type == typeof(DateTimeOffset?)) return (DateTimeOffset?)node;
            if (type == typeof(DateTimeOffset)) return (DateTimeOffset)node;

            // Byte arrays are Base64, matching what SetAttrValue and SetElemValue write.
            if (type == typeof(byte[]))
            {
                string value = (string)node;
                if (string.IsNullOrEmpty(value))
                    return null;
                return Convert.FromBase64String(value);
            }
            // Enum names match case-insensitively, and numeric text is accepted. A nullable enum
            // type is not itself an enum, so it goes on to the final null.
            if (type.GetTypeInfo().IsEnum)
            {
                if (string.IsNullOrEmpty(node.Value))
                    return Activator.CreateInstance(type);
                return Enum.Parse(type, node.Value, true);
            }
            // Any type not listed above, such as char or a class, gives null.
            return null;
        }

        /// <summary>
        /// Unlike the attribute version, only a missing element takes the default path. A present
        /// but empty element goes through the casts, so "" gives "" for string and throws
        /// FormatException for int.
        /// </summary>
        public static object ToValue(this XElement node, Type type)
        {
            if(node == null)
            {
                if (type == typeof(string)) return "";
                // A missing element gives null for other classes, as a missing attribute does.
                if (type.IsByRef || type.GetTypeInfo().IsClass)
                    return null;
                else
                    return Activator.CreateInstance(type);
            }
            // An element's Value is the joined text of all its descendants, not just its own text
            // node.
            if (type == typeof(string)) return (string)node;

            if (type == typeof(DateTime?)) return (DateTime?)node;
            if (type == typeof(DateTime)) return (DateTime)node;

            if (type == typeof(decimal?)) return (decimal?)node;
            if (type == typeof(decimal)) return (decimal)node;

            if (type == typeof(double?)) return (double?)node;
            if (type == typeof(double)) return (double)node;

            if (type == typeof(float?)) return (float?)node;
            if (type == typeof(float)) return (float)node;

            if (type == typeof(ulong?)) return (ulong?)node;
            if (type == typeof(ulong)) return (ulong)node;

            if (type == typeof(long?)) return (long?)node;
            if (type == typeof(long)) return (long)node;

            if (type == typeof(uint?)) return (uint?)node;
            if (type == typeof(uint)) return (uint)node;

            if (type == typeof(int?)) return (int?)node;
            if (type == typeof(int)) return (int)node;

            if (type == typeof(short?)) return (short?)(int?)node;
            if (type == typeof(short)) return (short)(int)node;

            if (type == typeof(byte?)) return (byte?)(uint?)node;
            if (type == typeof(byte)) return (byte)(uint)node;

            if (type == typeof(bool?)) return (bool?)node;
            if (type == typeof(bool)) return (bool)node;

            if (type == typeof(Guid?)) return (Guid?)node;
            if (type == typeof(Guid)) return (Guid)node;

            if (type == typeof(TimeSpan?)) return (TimeSpan?)node;
            if (type == typeof(TimeSpan)) return (TimeSpan)node;

            if (type == typeof(DateTimeOffset?)) return (DateTimeOffset?)node;
            if (type == typeof(DateTimeOffset)) return (DateTimeOffset)node;

            if (type == typeof(byte[]))
            {
                string value = (string)node;
                if (string.IsNullOrEmpty(value))
                    return null;
                return Convert.FromBase64String(value);
            }
            TypeInfo ti = type.GetTypeInfo();
            if (ti.IsEnum)
            {
                if(string.IsNullOrEmpty(node.Value))
                    return Activator.CreateInstance(type);
                return Enum.Parse(type, node.Value, true);
            }
            return null;
        }

        #endregion
        #region public T GetValue?(this XElement node, XName name)
        /// <summary>
        /// A missing attribute goes through ToValue's null branch, so strings come back as "" and
        /// other classes as null.
        /// </summary>
        public static T GetAttrValue<T>(this XElement node, XName name)
        {
            XAttribute xa = node.Attribute(name);
            return (T)xa.ToValue(typeof(T));
        }

        public static void SetAttrValue(this XElement node, XName name, object value)
        {
            // Null and DBNull leave any existing attribute untouched instead of removing it, which
            // XElement.SetAttributeValue would do for null.
            if (value == null)
                return;
            if (value == DBNull.Value)
                return;
            if (value.GetType() == typeof(byte[]))
            {
                string b64 = Convert.ToBase64String((byte[])value);
                node.SetAttributeValue(name, b64);
            }
            else
                node.SetAttributeValue(name, value);
        }

        /// <summary>
        /// Unlike SetAttrValue, DBNull is not filtered here; a null value still leaves an existing
        /// element untouched.
        /// </summary>
        public static void SetElemValue(this XElement node, XName name, object value)
        {
            if (value == null)
                return;
            if (value.GetType() == typeof(byte[]))
            {
                string b64 = Convert.ToBase64String((byte[])value);
                node.SetElementValue(name, b64);
            }
            else
                node.SetElementValue(name, value);
        }
        /// <summary>
        /// Enums are parsed case-sensitively here, unlike ToValue, which ignores case. A missing
        /// enum element gives the default value, as a missing attribute does.
        /// </summary>
        public static T GetElementValue<T>(this XElement node, XName name)
        {
            // Element takes the first child with this name; later duplicates are ignored.
            XElement x = node.Element(name);
            if (typeof(T).GetTypeInfo().IsEnum && x != null)
                return (T)Enum.Parse(typeof(T), (string)x);
            else
                return (T)x.ToValue(typeof(T));
        }
        #endregion

        #region public ObservableCollection<object> Read(this XElement node)
        public static ObservableCollection<T> Read<T>(this XElement node)
        {
            // The objects are copied into a new collection at once, so later changes to the XML
            // are not seen in it.
            ObservableCollection<T> data = new ObservableCollection<T>();
            foreach (T o in node.ToObjects<T>())
            {
                data.Add(o);
            }
            return data;
        }
        #endregion

        #region public void Write(this XElement xml, params object[] list)
        /// <summary>
        /// Each object is added as its own child element, which ToObjects and Read on this same
        /// node find again by type Name.
        /// </summary>
        public static void Write(this XElement node, params object[] list)
        {
            foreach (object o in list)
                node.Add(FromObject(o));
        }
        #endregion

// SERVICE REPLY EXTENSIONS ----------------------------------------------------------------
        #region public object[] Parameters(this XElement node)
        public static object[] Parameters(this XElement node)
        {
            // Default element names for the reply format: p for the list, v for each value and t
            // for the type attribute.
            return node.ParametersWithElementNames("p", "v", "t");
        }

        public static object[] ParametersWithElementNames(
            this XElement node
            , string rootName
            , string childName
            , string typeAttribName
            )
        {
            List<object> list = new List<object>();
            XElement p = node.Element(rootName);
            if (p == null)
            {
                // The fallback always looks for "params", whatever rootName was given. With
                // neither element present, the result is an empty array.
                p = node.Element("params");
                if (p == null)
                    return list.ToArray();
            }

            foreach (XElement x in p.Elements(childName))
            {
                // A value without a type is a null.
                XAttribute s = x.Attribute(typeAttribName);
                // Type.GetType with a name that has no assembly part looks only in the calling
                // assembly and the core library. That covers names such as System.Int32, which
                // Parameters writes for built-in types.
                object o = s == null ? null : x.ToValue(Type.GetType(s.Value));
                list.Add(o);
            }
            return list.ToArray();
        }

        public static void Parameters(this XElement node, object[] values)
        {
            // Any earlier p list is replaced, so a second call keeps only the new values.
            XElement p = node.Element("p");
            if (p != null)
                p.Remove();

            p = new XElement("p");
            node.Add(p);

            foreach (var value in values)
            {
                // The value becomes the element's text through LINQ to XML's own conversion, which
                // uses XmlConvert for built-in types.
                XElement v = new XElement("v", value);
                // A null goes as a value without a type.
                if (value == null)
                {
                    p.Add(v);
                    continue;
                }
                Type type = value.GetType();
                // An enum is sent with the string type tag and its name as text, so the receiver
                // gets a string back, not the enum.
                if (type.GetTypeInfo().IsEnum)
                    type = typeof(string);
                // DateTime kind of data is always converted to their date-time <br>
                // which means that the kind is irrelevent. this is to avoid Utc date-time conversion to size <br>
                // which is problematic for A_2_Q service!
                if (type == typeof(DateTime))
                {
                    // Only the ticks are kept, with an Unspecified kind, so XmlConvert writes the
                    // time with no Z or offset suffix.
                    DateTime dt = new DateTime(((DateTime)value).Ticks, DateTimeKind.Unspecified);
                    v = new XElement("v", dt);
                }
                // type.ToString gives the full name, for example System.Int32. A boxed int?
                // arrives here as int, so no Nullable names are written.
                v.SetAttributeValue("t", type.ToString());
                p.Add(v);
            }
        }
        #endregion
        #region public void SetError(this XElement node, Exception ex)

        /// <summary>
        /// Inner exceptions are followed to the end, so only the innermost message reaches the
        /// reply.
        /// </summary>
        public static void SetError(this XElement node, Exception ex)
        {
            while (ex.InnerException != null) ex = ex.InnerException;

            if (ex is AppException)
            {
                AppException ae = (AppException)ex;
                XElement exception = new XElement("AppException");
                exception.SetAttrValue("Message", ae.Message);
                // The AppException's Parameters are written as a p list under the AppException
                // element, which CheckError reads back with Parameters().
                exception.Parameters(ae.Parameters);
                node.Add(exception);
            }
            else
            {
                XElement exception = new XElement("Exception");
                // Other exceptions keep only their message; their type and stack trace are not
                // sent.
                exception.SetAttributeValue("Message", ex.Message);
                node.Add(exception);
            }
        }

        public static void CheckError(this XElement node)
        {
            // Exception is checked before AppException, so if both are present the plain one wins.
            // Its message is thrown as System.Exception, whatever the original type was.
            XElement x = node.Element("Exception");
            if (x != null)
            {
                string msg = x.GetAttrValue<string>("Message");
                throw new Exception(msg);
            }
            XElement ae = node.Element("AppException");
            // The AppException is rebuilt from the Message attribute and the p list; a missing
            // Message becomes "".
            if (ae != null)
            {
                string msg = ae.GetAttrValue<string>("Message");
                object[] p = ae.Parameters();

                throw new AppException(msg, p);
            }
        }

        /// <summary>
        /// Looks only at a plain Exception child and returns its message, or "" when there is none;
        /// AppException entries are ignored.
        /// </summary>
        public static string CheckLoginMobileError(this XElement node)
        {
            XElement x = node.Element("Exception");
            if (x != null)
            {
                string msg = x.GetAttrValue<string>("Message");
                return msg;
            }
            return "";
        }

        #endregion
        #region public byte[] ToBytes(this XElement xml)
        public static byte[] ToBytes(this XElement xml)
        {
            //INPORTANT Do not remove CheckCharacters = false, it's making the difference!!!
            //IMPORTANT Do not remove OmitXmlDeclaration = true, SWIFT ISO20022 is failing to see XMLHEADER if present

            XmlWriterSettings settings = new XmlWriterSettings();
            // With CheckCharacters false, the writer does not throw on characters outside the XML
            // character range.
            settings.CheckCharacters = false;
            settings.OmitXmlDeclaration = true;
            StringWriter sw = new StringWriter();
            string xhs;
            using (XmlWriter xw = XmlWriter.Create(sw, settings))
            {
                xml.Save(xw);
            }
            xhs = sw.ToString();
            // The text from StringWriter is UTF-16 in memory and is then cut down to ASCII, where
            // any character above 127 becomes '?'; for example, é is sent as 0x3F.
            return Encoding.ASCII.GetBytes(xhs);
        }
        #endregion
    }

}
