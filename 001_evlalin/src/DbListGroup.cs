/*
 * Keeps a keyed set of DbList<T> objects of different element types and converts them to and from
 * XML, either as change elements or as CSV text packed inside list elements. The element type is
 * known only at runtime, so the code builds DbList<T> types from type-name strings and calls
 * FromXml, FromCsv, ChangesToXml, ChangesToCsv, MergeWith and AcceptChanges by name through
 * reflection. The Lists dictionary is the one shared state, and the constructor creates it before
 * any method touches it. Groups can be split and joined by key prefix, merged list by list, and
 * handed to Access.SaveGroup by Upload.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace evlalin
{
    public class DbListGroup
    {
        /// <summary>
        /// Values are DbList&lt;T&gt; instances held as object, so typed access needs the caller to
        /// name the right T.
        /// </summary>
        private Dictionary<string, object> Lists;

        public static DbListGroup ParseFromXml(Access access, XElement root)
        {
            var result = new DbListGroup(access);

            foreach (var listRoot in root.Elements("list"))
            {
                var key = listRoot.GetAttrValue<string>("key");
                // Holds a type name as written by ChangesToXml (FullName); Type.GetType returns
                // null for a name it can't resolve, and MakeGenericType then throws.
                var listType = listRoot.GetAttrValue<string>("type");
                var outputListType = typeof(DbList<>).MakeGenericType(new[] { System.Type.GetType(listType) });
                // A repeated key overwrites the list parsed earlier under it.
                result.Lists[key] = ReflectionTools.InvokeStaticGeneric<object>(outputListType, "FromXml", listRoot);
            }

            return result;
        }

        public static DbListGroup ParseFromCsvPackedXml(Access access, XElement root)
        {
            var result = new DbListGroup(access);

            foreach (var listRoot in root.Elements("list"))
            {
                var key      = listRoot.GetAttrValue<string>("key");
                var listType = listRoot.GetAttrValue<string>("type");

                var outputListType = typeof(DbList<>).MakeGenericType(new[] { System.Type.GetType(listType) });
                
                // The element text is the CSV written by the packed writers; it is turned back
                // into UTF-8 bytes so the parser can read it as a stream.
                using (var csvStream = new MemoryStream(Encoding.UTF8.GetBytes(listRoot.Value)))
                {
                    var parser = new System.Text.CsvParser().Bind(csvStream);
                    result.Lists[key] = ReflectionTools.InvokeStaticGeneric<object>(outputListType, "FromCsv", parser);
                }
            }

            return result;
        }

        public Access Access { get; private set; }

        public bool UseCsvOptimizations { get; set; }

        /// <summary>
        /// Returns a new array, so changing the group later doesn't alter a result already taken.
        /// </summary>
        public string[] Keys
        {
            get
            {
                var result = new List<string>();

                foreach (var key in Lists.Keys)
                {
                    result.Add(key);
                }

                return result.ToArray();
            }
        }

        public DbListGroup(Access access)
        {
            Access = access;

            Lists = new Dictionary<string, object>();
        }

        public DbListGroup Add<T>(DbList<T> list)
        {
            // The key is the simple type name, so DbList<Order> is stored as "Order", which is the
            // key Get<T>() looks for.
            return Add(typeof(T).Name, list);
        }

        public DbListGroup Add(string key, object list)
        {
            // A null list is silently skipped; a non-null one replaces any list already under that
            // key.
            if (list != null)
                Lists[key] = list;

            return this;
        }

        public DbList<T> Get<T>(string name)
        {
            object value;

            // Returns null for an unknown key, but the cast throws InvalidCastException if the key
            // holds a list of another element type.
            if (Lists.TryGetValue(name, out value))
                return (DbList<T>)value;

            return null;
        }

        public DbList<T> Get<T>()
        {
            return Get<T>(typeof(T).Name);
        }

        public object GetAsObject(string name)
        {
            object value;

            if (Lists.TryGetValue(name, out value))
                return value;

            return null;
        }

        public DbListGroup GetSubGroupByPrefix(string prefix)
        {
            if (prefix == null) throw new System.ArgumentNullException("prefix");

            var subGroup = new DbListGroup(this.Access);

            foreach (var key in this.Lists.Keys)
            {
                // Example: prefix "A." over keys "A.Order" and "B.Order" yields a subgroup holding
                // only "Order"; an empty prefix keeps every key.
                if (key.StartsWith(prefix, System.StringComparison.Ordinal))
                {
                    subGroup.Add(key.Substring(prefix.Length), this.Lists[key]);
                }
            }

            return subGroup;
        }

        public void AddSubGroupWithPrefix(DbListGroup subGroup, string prefix)
        {
            if (subGroup == null) throw new System.ArgumentNullException("subGroup");
            if (prefix == null) throw new System.ArgumentNullException("prefix");

            foreach (var key in subGroup.Lists.Keys)
            {
                // The reverse of GetSubGroupByPrefix: "Order" with prefix "A." is stored as
                // "A.Order", overwriting an existing list with that key.
                Lists[prefix + key] = subGroup.Lists[key];
            }
        }

        public void MergeWith(DbListGroup listGroup)
        {
            if (listGroup == null) throw new System.ArgumentNullException("listGroup");

            foreach (var key in listGroup.Lists.Keys)
            {
                var list = listGroup.Lists[key];

                object outputList;
                if (! Lists.TryGetValue(key, out outputList))
                {
                    // An empty Type array selects the public parameterless constructor; if there
                    // is none, GetConstructor returns null and Invoke throws.
                    var constructor = list.GetType().GetConstructor(new System.Type[] { });
                    Lists[key] = outputList = constructor.Invoke(new object[] { });
                }

                // A list created just above always matches, so only a list already in this group
                // can fail this check.
                if (outputList.GetType() != list.GetType())
                {
                    throw new System.ArgumentException("The given list group contains identical keys with different list types.");
                }

                // The merge itself is done by the list's own MergeWith, invoked by name.
                outputList.GetType().GetMethod("MergeWith").Invoke(outputList, new object[] { list });
            }
        }

        public XElement ChangesToXml(XElement root = null)
        {
            if (root == null)
            {
                root = new XElement("DbListGroup");
            }

            foreach (var key in Lists.Keys)
            {
                var listRoot = new XElement("list");
                listRoot.SetAttrValue("key", key);
                // GetGenericArguments()[0] is the T of DbList<T>; "type" holds its full name for
                // parsing back and "table" its short name.
                listRoot.SetAttrValue("type", Lists[key].GetType().GetGenericArguments()[0].FullName);
                listRoot.SetAttrValue("table", Lists[key].GetType().GetGenericArguments()[0].Name);

                foreach (var list in ReflectionTools.Invoke<object, System.Collections.Generic.IEnumerable<XElement>>(Lists[key], "ChangesToXml"))
                {
                    listRoot.Add(list);
                }

                root.Add(listRoot);
            }

            return root;
        }

        public XElement ChangesToCsvPackedXml(XElement root = null)
        {
            // The optimized form writes one element per element type and no key attribute, while
            // the other form writes one element per key with its key.
            if (UseCsvOptimizations ) return ChangesToCsvPackedXmlWithOptimization(root);
            return ChangesToCsvPackedXmlWithoutOptimization(root);
        }

        public XElement ChangesToCsvPackedXmlWithoutOptimization(XElement root = null)
        {
            if (root == null)
            {
                root = new XElement("DbListGroup_CSV");
            }

            foreach (var key in Lists.Keys)
            {
                var listRoot = new XElement("list");
                listRoot.SetAttrValue("key", key);
                listRoot.SetAttrValue("type", Lists[key].GetType().GetGenericArguments()[0].FullName);
                listRoot.SetAttrValue("table", Lists[key].GetType().GetGenericArguments()[0].Name);

                using (var csvStream = new MemoryStream())
                {
                    // The flag is true here because each key gets its own stream, matching the
                    // first-list case in the optimized writer.
                    ReflectionTools.Invoke<object, object>(Lists[key], "ChangesToCsv", csvStream, true);
                    // The stream must be rewound before reading, or ReadToEnd would start at the
                    // end and return an empty string.
                    csvStream.Position = 0;

                    using (var reader = new StreamReader(csvStream, Encoding.UTF8))
                    {
                        listRoot.Value = reader.ReadToEnd();
                    }
                }

                root.Add(listRoot);
            }

            return root;
        }

        public XElement ChangesToCsvPackedXmlWithOptimization(XElement root = null)
        {
            if (root == null)
            {
                root = new XElement("DbListGroup_CSV");
            }

            // Example: keys "A.Order", "B.Order" and "Customer" produce two groups, Order with two
            // lists and Customer with one.
            var dictTypeToElements = new Dictionary<string, List<object>>();

            foreach (var key in Lists.Keys)
            {
                var typeName = Lists[key].GetType().GetGenericArguments()[0].FullName;
                List<object> elements;
                if (! dictTypeToElements.TryGetValue(typeName, out elements))
                {
                    dictTypeToElements[typeName] = elements = new List<object>();
                }

                elements.Add(Lists[key]);
            }

            foreach (var typeName in dictTypeToElements.Keys)
            {
                // Each group gets at least one list when it is created, so elements[0] always
                // exists.
                var elements = dictTypeToElements[typeName];

                var listRoot = new XElement("list");
                listRoot.SetAttrValue("type", elements[0].GetType().GetGenericArguments()[0].FullName);
                listRoot.SetAttrValue("table", elements[0].GetType().GetGenericArguments()[0].Name);

                using (var csvStream = new MemoryStream())
                {
                    // The first list is written with true and every later list of the same type
                    // with false, all into one shared stream.
                    ReflectionTools.Invoke<object, object>(elements[0], "ChangesToCsv", csvStream, true);
                    foreach (var element in elements.Skip(1))
                    {
                        ReflectionTools.Invoke<object, object>(element, "ChangesToCsv", csvStream, false);
                    }
                    csvStream.Position = 0;

                    using (var reader = new StreamReader(csvStream, Encoding.UTF8))
                    {
                        listRoot.Value = reader.ReadToEnd();
                    }
                }

                root.Add(listRoot);
            }

            return root;
        }

        public void AcceptChanges()
        {
            foreach (var key in Lists.Keys)
            {
                // Each list's AcceptChanges is invoked by name and its int result is discarded.
                ReflectionTools.Invoke<object, int>(Lists[key], "AcceptChanges");
            }
        }

        public async Task Upload()
        {
            // Saving is delegated to Access, which receives the whole group.
            await Access.SaveGroup(this);
        }
    }
}
