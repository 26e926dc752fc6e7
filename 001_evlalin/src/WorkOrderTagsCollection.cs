using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace evlalin
{
    /// <summary>
    /// A collection of named tags (name/value pairs) that belong to a WorkOrder record
    /// </summary>
    /// <remarks>
    /// This is pretty much a standard dictionary, but it abstracts you from the raw/base data
    /// so if that changes, you don't need to recompile.
    /// </remarks>
    public class WorkOrderTagsCollection :
        IEnumerable<evlalin.WorkOrderTag>
    {
        /// <summary>
        /// Handle (primary key) for a WorkOrderTag
        /// </summary>
        private struct Handle
        {
            public WorkOrderTagNamespace Namespace;
            public String Key;

            public Handle(WorkOrderTagNamespace @namespace, String key)
            {
                Namespace = @namespace;
                // Keys are stored upper-cased with the invariant culture, so "abc" and "ABC" name
                // the same tag; a null key throws here, which is why every lookup rejects null
                // keys.
                Key = key?.ToUpperInvariant() ?? throw new System.ArgumentNullException(nameof(key));
            }
            public override bool Equals(object obj)
            {
                if (obj is Handle h)
                {
                    return
                        h.Namespace == Namespace &&
                        h.Key == Key;
                }
                else return false;
            }
            /// <summary>
            /// Must stay consistent with Equals, which compares the same two fields; the sum can
            /// overflow and wraps in the default unchecked context.
            /// </summary>
            public override int GetHashCode() => (int)Namespace + Key.GetHashCode();
        }

        /// <summary>
        /// Tags indexed by their handle
        /// </summary>
        private Dictionary<Handle, eWorkOrderTag> LookupTable;

        /// <summary>
        /// Construct an in-memory collection from a DbList that has been read from the database
        /// </summary>
        public static evlalin.WorkOrderTagsCollection LoadFromDbList(Int32 workOrderId, DbList<eWorkOrderTag> tagsList)
        {
            if (tagsList == null) throw new ArgumentNullException(nameof(tagsList));

            var retval = new WorkOrderTagsCollection(workOrderId);
            retval.DbList = tagsList;

            foreach (var tag in tagsList)
            {
                // Rows whose namespace text does not parse as a WorkOrderTagNamespace stay in
                // DbList but never enter the lookup table, so they cannot be read, set or removed.
                if (System.Enum.TryParse<WorkOrderTagNamespace>(tag.Namespace, out var ns))
                {
                    // If two rows differ only in key casing, the later row wins in the lookup
                    // table, while both stay in DbList.
                    retval.LookupTable[new Handle(ns, tag.Key)] = tag;
                }
            }

            return retval;
        }

        //  Properties -------------------------------------------

        /// <summary>
        /// Returns the ID of the WorkOrder that we depend on; this is immutable
        /// </summary>
        public int WorkOrderId { get; private set; }

        /// <summary>
        /// The underlying DbList representation
        /// </summary>
        public DbList<eWorkOrderTag> DbList { get; private set; } = null;

        //  Events -----------------------------------------------

        /// <summary>
        /// Raised when a tag is added, changed or removed.
        /// </summary>
        public event EventHandler<WorkOrderTagChangedEventArgs> Changed;

        //  Constructors -----------------------------------------

        /// <summary>
        /// Make and initialize a WOT collection that lives in memory only
        /// </summary>
        /// <returns>An empty set of tags</returns>
        public WorkOrderTagsCollection(Int32 workOrderId)
        {
            this.WorkOrderId = workOrderId;
            LookupTable = new Dictionary<Handle, eWorkOrderTag>();
            // An empty DbList, so a collection built here has no database rows until tags are set.
            this.DbList = new DbList<eWorkOrderTag>();
        }

        //  Methods ----------------------------------------------

        public void AcceptChanges() => DbList.AcceptChanges();

        /// <summary>
        /// Returns true if anything has changed since the collection was constructed or refreshed
        /// </summary>
        public bool ChangeMade => DbList.HasChanges();

        /// <summary>
        /// Add a tag to the lookup table, or modify its value if it already exists
        /// </summary>
        public void Set(evlalin.WorkOrderTagNamespace @namespace, String key, String value)
        {
            if (value == null) throw new System.ArgumentNullException(nameof(value));
            if (key == null) throw new System.ArgumentNullException(nameof(key));

            var h = new Handle(@namespace, key);

            // Values compare by exact, case-sensitive equality, so a value differing only in case
            // still counts as a change.
            if (LookupTable.TryGetValue(h, out var tag) && tag.Value == value)
            {
                //  unneeded change
                return;  //  no-op
            }

            // TryGetValue leaves tag null when the handle is missing, so this branch is the add
            // case.
            if (tag == null)
            {
                //  Make a new one
                tag = new eWorkOrderTag
                {
                    WorkOrderID = WorkOrderId,
                    Namespace = @namespace.ToString(),
                    Key = key,
                    Value = value,
                };

                //  store it in our dictionary
                LookupTable[h] = tag;

                //  Store it in the collection
                DbList.Add(tag);
                Changed?.Invoke(this, evlalin.WorkOrderTagChangedEventArgs.CreateAdded(new WorkOrderTag(tag)));
            }
            else
            {
                //  Update the old one
                var old = new WorkOrderTag(tag);
                // The key keeps the casing it was first stored with, even when this call used a
                // different casing.
                tag.Value = value;
                Changed?.Invoke(this, evlalin.WorkOrderTagChangedEventArgs.CreateChanged(new WorkOrderTag(tag), old));
            }
        }

        /// <summary>
        /// Returns true if a tag with the given namespace/key exists
        /// </summary>
        public bool Contains(WorkOrderTagNamespace @namespace, String key)
        {
            return LookupTable.ContainsKey(new Handle(@namespace, key));
        }

        /// <summary>
        /// Add a tag to the lookup table, or modify its value if it already exists
        /// </summary>
        public void Set<T>(evlalin.WorkOrderTagNamespace @namespace, String key, T value)
        {
            Set(@namespace, key, StringTools.Render<T>(value));
        }

        /// <summary>
        /// Remove a tag from the lookup table
        /// </summary>
        /// <returns>true iff the tag existed and was removed</returns>
        public bool Unset(evlalin.WorkOrderTagNamespace @namespace, String key)
        {
            if (key == null) throw new System.ArgumentNullException(nameof(key));

            var h = new Handle(@namespace, key);

            if (LookupTable.TryGetValue(h, out var t) == false)
            {
                //  unneeded change
                return false;  //  no-op
            }

            // The row is removed from DbList as well as from the lookup table, so the deletion is
            // tracked as a change.
            DbList.Remove(t);
            LookupTable.Remove(new Handle(@namespace, key));
            Changed?.Invoke(this, evlalin.WorkOrderTagChangedEventArgs.CreateRemoved(new WorkOrderTag(t)));

            return true;
        }

        /// <summary>
        /// Get the value of a tag
        /// </summary>
        /// <returns>The tag (never null)</returns>
        /// <exception cref="ArgumentException">Throw if no such tag exists</exception>
        public String Get(evlalin.WorkOrderTagNamespace @namespace, String key)
        {
            if (key == null) throw new System.ArgumentNullException(nameof(key));

            if (LookupTable.TryGetValue(new Handle(@namespace, key), out var t))
            {
                return t.Value;
            }
            else
            {
                throw new System.ArgumentException($"no such tag with handle <`{@namespace}',`{key}'>");
            }
        }

        /// <summary>
        /// Get a parsed value of a tag
        /// </summary>
        /// <returns>The parsed tag value</returns>
        /// <exception cref="ArgumentException">Throw if no such tag exists</exception>
        public T Get<T>(evlalin.WorkOrderTagNamespace @namespace, String key)
        {
            return StringTools.Parse<T>(Get(@namespace, key));
        }

        /// <summary>
        /// Get the value of a tag, or return null if no such tag exists
        /// </summary>
        /// <returns>The tag value (possibly null)</returns>
        public String GetOrDefault(evlalin.WorkOrderTagNamespace @namespace, String key)
        {
            if (key == null)
                throw new System.ArgumentNullException(nameof(key));

            if (LookupTable.TryGetValue(new Handle(@namespace, key), out var t))
            {
                return t.Value;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Get the parsed value of a tag, or return null iff no such tag exists or the value failed to parse
        /// </summary>
        /// <returns>The tag value (possibly null)</returns>
        public T GetOrDefault<T>(evlalin.WorkOrderTagNamespace @namespace, String key)
        {
            var s = this.GetOrDefault(@namespace, key);
            // An empty string is treated like a missing tag; for value types the result is
            // default(T), e.g. 0 for int, not null.
            if (string.IsNullOrEmpty(s) || !StringTools.TryParse<T>(s, out var retval))
            {
                return default(T);
            }

            return retval;
        }

        public IEnumerator<WorkOrderTag> AllFromNamespace(WorkOrderTagNamespace @namespace)
        {
            foreach (var t in this)
            {
                // Keeps the sort order of the main enumerator.
                if (t.Namespace == @namespace)
                    yield return t;
            }
        }

        public IEnumerator<evlalin.WorkOrderTag> GetEnumerator()
        {
            // Sorted by the text "<namespace name> <upper-cased key>", e.g. a namespace named A
            // with key "foo" sorts as "A FOO"; the default comparer makes this culture-sensitive.
            foreach (var k in this.LookupTable.Keys.OrderBy(handle => $"{handle.Namespace} {handle.Key}"))
            {
                // Each tag is handed out as a new WorkOrderTag built from the stored row.
                yield return new WorkOrderTag(this.LookupTable[k]);
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
