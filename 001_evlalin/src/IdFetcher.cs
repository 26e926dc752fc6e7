/*
 * Gives the objects in a list new int ids and rewrites every reference to the old ids. Construct
 * it with the id property and the reference properties of T, chain Connect for other lists whose
 * int properties point at the same ids, then call Reassign. Reassign builds one old-to-new map
 * from the id property and applies that map to the reference properties and to each connected
 * group. Ids for which ignorePredicate returns true are never changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    public class IdFetcher<T>
    {
        /// <summary>
        /// All properties are resolved by reflection once, here, and must be public int properties,
        /// so the casts to int in Reassign cannot fail.
        /// </summary>
        public IdFetcher(string idProperty, params string[] referenceProperties)
        {
            if (idProperty == null) throw new ArgumentNullException(nameof(idProperty));

            IdProperty = typeof(T).GetProperty(idProperty);
            if (IdProperty == null) throw new ArgumentException($"the type `{typeof(T).Name}' does not have an accessible property `{idProperty}'", nameof(idProperty));
            if (IdProperty.PropertyType != typeof(int)) throw new ArgumentException($"property `{idProperty}' on type `{typeof(T).Name}' is not of type `int'", nameof(idProperty));

            OtherProperties = new List<System.Reflection.PropertyInfo>();
            foreach (var name in referenceProperties)
            {
                // An empty name is rejected here because GetProperty would otherwise be asked for
                // an empty name.
                if (string.IsNullOrEmpty(name)) throw new ArgumentException("`referenceProperties' cannot contain null or empty string", nameof(referenceProperties));

                var prop = typeof(T).GetProperty(name);
                if (prop == null) throw new ArgumentException($"the type `{typeof(T).Name}' does not have an accessible property `{name}'");
                if (prop.PropertyType != typeof(int)) throw new ArgumentException($"property `{name}' on type `{typeof(T).Name}' is not of type `int'");

                OtherProperties.Add(prop);
            }

            ConnectedGroups = new List<IConnectedGroup>();
        }

        /// <summary>
        /// Returns the same fetcher so that calls can be chained. A null list is silently skipped,
        /// but a null idProperties reaches ConnectedGroup as null and throws ArgumentNullException.
        /// </summary>
        public IdFetcher<T> Connect<U>(IEnumerable<U> list, params string[] idProperties)
        {
            if (list != null) ConnectedGroups.Add(new ConnectedGroup<U>(list, idProperties?.ToList()));
            return this;
        }

        public async Task Reassign(IEnumerable<T> list, Func<int, Task<int>> orderedIdProducer, Func<int, bool> ignorePredicate, bool throwOnFailure = false)
        {
            // Turns a starting id into a consecutive block, e.g. a producer that returns 100 for a
            // count of 3 gives 100, 101 and 102.
            await Reassign(list, async (count) => Enumerable.Range(await orderedIdProducer(count), count), ignorePredicate, throwOnFailure);
        }

        /// <summary>
        /// The list is enumerated once per pass, which is two passes plus one per reference
        /// property, so it must yield the same objects every time.
        /// </summary>
        public async Task Reassign(IEnumerable<T> list, Func<int, Task<IEnumerable<int>>> idProducer, Func<int, bool> ignorePredicate, bool throwOnFailure = false)
        {
            if (list == null) throw new ArgumentNullException(nameof(list));
            if (idProducer == null) throw new ArgumentNullException(nameof(idProducer));

            // O(n) first pass through the list to count how many unique universal ids we need
            int count = 0;
            int temp;
            var have = new HashSet<int>();
            // Counts distinct ids that are not ignored, e.g. ids 5, 5, 7 and an ignored 0 give a
            // count of 2.
            foreach (var item in list)
            {
                var id = ((int)IdProperty.GetValue(item));
                if (!ignorePredicate(id) && have.Contains(temp = id) == false) // favor short circuiting
                {
                    count++;
                    have.Add(temp);
                }
            }

            Dictionary<int, int> map = new Dictionary<int, int>();

            //  Preallocate all new universal ids
            if (count > 0)
            {
                // If the producer yields fewer ids than count, Dequeue throws
                // InvalidOperationException partway through, after some ids have already been
                // rewritten.
                var pool = new Queue<int>(await idProducer(count));

                // Second O(n) pass through the list get new id's for un-mapped elements
                foreach (var item in list)
                {
                    int id = (int)IdProperty.GetValue(item);
                    if (!ignorePredicate(id))
                    {
                        // Items that share an old id receive the same new id, so the 5, 5, 7
                        // example consumes only two ids.
                        if (!map.TryGetValue(id, out temp))
                        {
                            map[id] = temp = pool.Dequeue();
                        }
                        IdProperty.SetValue(item, temp);
                    }
                }
            }

            // Third O(n1+n2+...+nk) pass through the other properties
            foreach (var prop in OtherProperties)
            {
                // References are looked up by old id in the map, so a reference to an id that no
                // item in the list carries stays unchanged unless throwOnFailure is set.
                foreach (var item in list)
                {
                    int id = (int)prop.GetValue(item);
                    if (!ignorePredicate(id))
                    {
                        if (!map.TryGetValue(id, out temp))
                        {
                            // With count 0 the map is empty, so any reference that is not ignored
                            // throws when throwOnFailure is true.
                            if (throwOnFailure)
                                throw new ArgumentException($"bad mapping: {id} could not be mapped");
                        }
                        else
                        {
                            prop.SetValue(item, temp);
                        }
                    }
                }
            }

            // Fourth O(m1+m2+...+mj) pass through values to map other classes 
            foreach (var connection in ConnectedGroups)
            {
                // Each reference is looked up once against the original value, so a new id that
                // equals another old id is not rewritten again.
                connection.Map(map);
            }
        }

        /// <summary>
        /// These fields are set once in the constructor and are only read by Reassign.
        /// </summary>
        private System.Reflection.PropertyInfo IdProperty;
        private List<System.Reflection.PropertyInfo> OtherProperties;

        /// <summary>
        /// Groups are added by Connect and stay registered, so every later Reassign call maps them
        /// again.
        /// </summary>
        private List<IConnectedGroup> ConnectedGroups;

        /// <summary>
        /// Lets groups of different element types be held in one list and mapped with the same
        /// dictionary.
        /// </summary>
        private interface IConnectedGroup
        {
            void Map(IDictionary<int, int> map);
        }
        /// <summary>
        /// The list reference is stored rather than copied, so its items are enumerated when Map
        /// runs, not when Connect is called.
        /// </summary>
        private class ConnectedGroup<U> : IConnectedGroup
        {
            public readonly IEnumerable<U> Values;
            public readonly List<System.Reflection.PropertyInfo> IdProperties;

            public ConnectedGroup(IEnumerable<U> values, List<string> idProperties)
            {
                if (idProperties == null) throw new ArgumentNullException(nameof(idProperties));
                Values = values ?? throw new ArgumentNullException(nameof(values));
                IdProperties = idProperties.Select(propertyName =>
                {
                    var prop = typeof(U).GetProperty(propertyName);
                    if (prop == null) throw new ArgumentException($"the type `{typeof(U).Name}' does not have an accessible property `{propertyName}'");
                    if (prop.PropertyType != typeof(int)) throw new ArgumentException($"property `{propertyName}' on type `{typeof(U).Name}' is not of type `int'");
                    return prop;
                }).ToList();
            }
            /// <summary>
            /// Scans every item and property once and looks each id up in the map.
            /// </summary>
            public void Map(IDictionary<int, int> map)
            {
                foreach (var item in Values)
                {
                    foreach (var prop in IdProperties)
                    {
                        // Ids missing from the map, including ignored ones, are left as they are.
                        // No failure is raised here, whatever throwOnFailure says.
                        if (map.TryGetValue((int)prop.GetValue(item), out int newValue)) prop.SetValue(item, newValue);
                    }
                }
            }
        }
    }
}
