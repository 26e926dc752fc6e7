/*
 * Keeps an observable list of items together with a change book, ItemsStates, that maps each item
 * to its state and to a clone of its values taken when the book first saw it. InsertItem,
 * RemoveItem and ClearItems route their changes through SetItemState, and a handler on each item's
 * PropertyChanged marks edits as Modified. AcceptChanges resets the book to Unchanged with fresh
 * clones, and the From* factories call it after loading so loaded items start clean. ChangesToXml
 * and ToCsv write the book out with each state and the original primary key values, and FromCsv
 * rebuilds those states from such a file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.IO;

namespace System.Data {
    /// <summary>
    /// T must implement INotifyPropertyChanged, because insert, remove and clear cast each item to
    /// it and any other T throws InvalidCastException there. Items are also the dictionary keys, so
    /// T's Equals and GetHashCode decide which entries count as one item.
    /// </summary>
    public class DbList<T> : ObservableCollection<T> {
        /// <summary>
        /// Keyed by the item itself, so two items that are equal under T's Equals share one entry.
        /// A removed item stays here as Deleted after it leaves the list, until AcceptChanges drops
        /// it; an Added item that is removed leaves the book at once.
        /// </summary>
        public Dictionary<T, DbItem<T>> ItemsStates { get; }
        public DbList() {
            ItemsStates = new Dictionary<T, DbItem<T>>();
            this.PropertyChanged += DbList_PropertyChanged;
        }
        private void DbList_PropertyChanged(object sender, PropertyChangedEventArgs e) {
        }
        /// <summary>
        /// Each item is marked Deleted before the base clears it, so a cleared list still reports
        /// its saved items as deletions. Property handlers are detached here.
        /// </summary>
        protected override void ClearItems() {
            foreach (var item in Items) {
                SetItemState(item, ItemState.Deleted);
                ((INotifyPropertyChanged)item).PropertyChanged -= Note_PropertyChanged;
            }
            // The states are set before base.ClearItems because Items is empty afterwards.
            base.ClearItems();
        }
        protected override void InsertItem(int index, T item) {
            // A removed item still has a Deleted entry. Putting it back makes it Modified rather
            // than Added, so its kept Original stays and it is reported as a change, not as a new
            // item.
            var state0 = GetItemState(item);
            if (state0 != null && state0.State == ItemState.Deleted) {
                state0.State = ItemState.Modified;
            }
            else {
                // For an unseen item this creates an Added entry with a clone. A tracked Unchanged
                // item becomes Added, and a Modified or Added one keeps its state.
                SetItemState(item, ItemState.Added);
            }
            ((INotifyPropertyChanged)item).PropertyChanged += Note_PropertyChanged;
            base.InsertItem(index, item);
        }
        protected override void RemoveItem(int index) {
            var item = this[index];
            // An Added item leaves the book here; any other item becomes Deleted and stays tracked
            // even though it is no longer in the list.
            SetItemState(item, ItemState.Deleted);
            ((INotifyPropertyChanged)item).PropertyChanged -= Note_PropertyChanged;
            base.RemoveItem(index);
        }
        private void Note_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // Any property change on a listed item counts. SetItemState only moves Unchanged to
            // Modified, so an Added item stays Added after edits.
            var item = (T)sender;
            SetItemState(item, ItemState.Modified);
        }
        /// <summary>
        /// Example: a new item x is added, has no entry yet, and gets {Original = clone of x,
        /// Added}; editing x leaves it Added, and removing x drops the entry so nothing is
        /// reported. A loaded item goes Unchanged, then Modified on edit, then Deleted on removal,
        /// and the first clone stays as Original throughout.
        /// </summary>
        public void SetItemState(T item, ItemState state) {
            if (!ItemsStates.ContainsKey(item)) {
                // If this item is not in the states book, it is a new note.
                // We should keep its original values.
                var orgItem = item.Clone<T>();
                var state0 = new DbItem<T> {
                    Original = orgItem,
                    State = state
                };
                ItemsStates.Add(item, state0);
            }
            else {
                var state0 = ItemsStates[item];
                if (state == ItemState.Deleted) {
                    // An added item that is deleted again leaves the states book.
                    if (state0.State == ItemState.Added) {
                        ItemsStates.Remove(item);
                    }
                    else {
                        state0.State = ItemState.Deleted;
                    }
                }
                else {
                    // We only set state from UnChanged.
                    if (state0.State == ItemState.Unchanged) {
                        state0.State = state;
                    }
                }
            }
        }
        /// <summary>
        /// Returns null for an untracked item; InsertItem relies on that to tell new items from
        /// removed ones.
        /// </summary>
        public DbItem<T> GetItemState(T item) {
            if (ItemsStates.ContainsKey(item)) {
                return ItemsStates[item];
            }
            else {
                return null;
            }
        }
        // This method turns a list to be unchanged.
        public void AcceptChanges() {
            // Live items get a fresh clone and Unchanged first. Deleted items are no longer in
            // Items, so only the second loop drops them.
            foreach (var item in this.Items) {
                AcceptChange(item);
            }
            // It's safe to remove deleted items.
            foreach (var item in ItemsStates.Keys.ToList()) {
                if (ItemsStates[item].State == ItemState.Deleted) {
                    ItemsStates.Remove(item);
                }
            }
        }
        // This method allows us to accept change one item after it has been saved.
        public void AcceptChange(T item) {
            // Untracked items are left alone. The entry is replaced so that Original becomes a
            // clone of the saved values, and the next key change is then reported against them.
            if (ItemsStates.Keys.Contains(item)) {
                ItemsStates.Remove(item);
                var itemOld = item.Clone<T>();
                ItemsStates.Add(item, new DbItem<T> {
                    Original = itemOld,
                    State = ItemState.Unchanged
                });
            }
        }
        public bool IsAdded(T item) {
            if (ItemsStates.Keys.Contains(item)) {
                return ItemsStates[item].State == ItemState.Added;
            }
            else {
                return false;
            }
        }
        public System.Collections.Generic.IEnumerable<XElement> ChangesToXml() {
            var list = new List<XElement>();
            // T's primary key properties are read once; their values on Original go into each
            // changed element's ov child.
            var primaryKeys = DbValue.PrimaryKeyProperties(typeof(T).GetRuntimeProperties());
            // Find out the items and their states in the current list.
            foreach (var item in ItemsStates.Keys) {
                var ds = ItemsStates[item];
                XElement ele = null;
                // A deleted item is written as an empty element named after T, carrying only its
                // state and ov keys. Added and Modified items get their full FromObject form,
                // Unchanged ones are skipped, and elements follow the dictionary's enumeration
                // order.
                if (ds.State == ItemState.Deleted) {
                    ele = new XElement(typeof(T).Name);
                } else if (ds.State != ItemState.Unchanged) {
                    ele = item.FromObject();
                }
                if (ele != null) {
                    ele.SetElementValue("state", ds.State.ToString());
                    if (ds.Original != null) {
                        // We should put the primary keys' original values in the changed xml.
                        var orgTag = new XElement("ov");
                        foreach(var prop in primaryKeys) {
                            // Example: an Id changed from 5 to 7 since the last accept gives ov
                            // with Id="5".
                            orgTag.SetAttributeValue(prop.Name, prop.GetValue(ds.Original, null));
                        }
                        ele.Add(orgTag);
                    }
                    list.Add(ele);
                }
            }
            return list;
        }
        // Extra CSV columns: the state and the primary keys' original values.
        private List<ICsvExtraProperty<T>> GetExtraProperties(List<PropertyInfo> primaryKeys) {
            // Both columns look up ItemsStates[item], so only tracked items may be written through
            // them; an untracked one throws KeyNotFoundException.
            var exProps = new List<ICsvExtraProperty<T>>();
            exProps.Add(new CsvExtraProperty<T, ItemState>(":state", item => {
                return ItemsStates[item].State;
            }));
            foreach(var primaryKey in primaryKeys) {
                // Column names are ":ov" plus the key name, e.g. ":ovId", and FromCsv reads the
                // same names back.
                exProps.Add(new CsvExtraPropertyReflective<T>(string.Format(":ov{0}", primaryKey.Name), primaryKey.PropertyType, item => {
                    return primaryKey.GetValue(ItemsStates[item].Original);
                }));
            }
            return exProps;
        }
        // To include the changes on rows
        public void ChangesToCsv(Stream stream, bool includeHeaders = true) {
            // Same as ToCsv with changesOnly set, so Unchanged entries are left out.
            ToCsv(stream, true, includeHeaders);
        }
        public void ToCsv(CsvEmitter emitter, bool changesOnly = false, bool includeHeaders = true) {
            if (emitter == null) {
                throw new ArgumentNullException("emitter");
            }
            CsvSerializer<T> serializer;
            var primaryKeys = DbValue.PrimaryKeyProperties(typeof(T).GetRuntimeProperties());
            serializer = new CsvSerializer<T>(GetExtraProperties(primaryKeys));
            serializer.Bind(emitter);
            if (changesOnly) {
                // Rows come from the book, not from the list, so deleted items are written in both
                // modes; changesOnly keeps only the non-Unchanged entries.
                serializer.EmitAll(ItemsStates.Keys.Where(item => {
                    return ItemsStates[item].State != ItemState.Unchanged;
                }), includeHeaders);
            }
            else {
                serializer.EmitAll(ItemsStates.Keys, includeHeaders);
            }
        }
        public void ToCsv(Stream stream, bool changesOnly = false, bool includeHeaders = true) {
            if (stream == null) {
                throw new ArgumentNullException("stream");
            }
            var emitter = new CsvEmitter {
                QuotingMode = CsvQuotingMode.OnlyWhenNecessary
            };
            emitter.Bind(stream);
            ToCsv(emitter, changesOnly, includeHeaders);
        }
        /// <summary>
        /// Loaded items pass through Add, which marks them Added, and AcceptChanges then turns them
        /// Unchanged with their loaded values as Original.
        /// </summary>
        public static DbList<T> FromXml(XElement node) {
            var list = new DbList<T>();
            var items = node.ToObjects<T>();
            foreach (var item in items) {
                list.Add(item);
            }
            list.AcceptChanges();
            return list;
        }
        public static DbList<T> FromCsv(CsvParser parser) {
            if (parser == null) {
                throw new ArgumentNullException("parser");
            }
            var list = new DbList<T>();
            var primaryKeys = DbValue.PrimaryKeyProperties(typeof(T).GetRuntimeProperties());
            var deserializer = new CsvDeserializer<T>(list.GetExtraProperties(primaryKeys)).Bind(parser);
            deserializer.NullablityMismatchCoalescant = true;
            var extras = new List<KeyValuePair<T, Dictionary<string, object>>>();
            // Each row is added as it is parsed, and its extra columns are kept per item for the
            // pass after AcceptChanges.
            deserializer.ParseAll((item, extra) => {
                list.Add(item);
                extras.Add(new KeyValuePair<T, Dictionary<string, object>>(item, extra));
            }, true);
            // After this every parsed item is Unchanged with its parsed values as Original; the
            // loop below then overwrites the key values in Original and restores the written
            // state.
            list.AcceptChanges();
            // A change set (":state" and the keys' original values ":ov…") comes back with the
            // states it was written with.
            foreach (var pair in extras) {
                // A :state value that is not an ItemState, or is Unchanged, leaves the row
                // Unchanged. A null :ov value keeps the parsed key in Original.
                if (!(pair.Value[":state"] is ItemState state) || state == ItemState.Unchanged) continue;
                foreach (var primaryKey in primaryKeys) {
                    var ov = pair.Value[string.Format(":ov{0}", primaryKey.Name)];
                    // Example: a row with Id 7, :state Modified and :ovId 5 ends in the list with
                    // Id 7, Original Id 5 and state Modified.
                    if (ov != null) primaryKey.SetValue(list.ItemsStates[pair.Key].Original, ov);
                }
                // Original keys are set before Remove because RemoveItem keeps the entry as
                // Deleted, so the entry still reports the old keys. Other states are written
                // directly, bypassing the SetItemState rules.
                if (state == ItemState.Deleted) list.Remove(pair.Key);
                else list.ItemsStates[pair.Key].State = state;
            }
            return list;
        }
        public static DbList<T> FromCsv(Stream stream) {
            if (stream == null) {
                throw new ArgumentNullException("stream");
            }
            var parser = new CsvParser();
            parser.Bind(stream);
            return FromCsv(parser);
        }
        public static DbList<T> FromEnumerable(IEnumerable<T> enumerable) {
            var list = new DbList<T>();
            foreach(T item in enumerable) {
                list.Add(item);
            }
            list.AcceptChanges();
            return list;
        }
        /// <summary>
        /// Deleted entries count, so a list emptied by removals still has changes until
        /// AcceptChanges.
        /// </summary>
        public bool HasChanges() {
            foreach(var di in ItemsStates.Values) {
                if (di.State != ItemState.Unchanged) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Items not yet present and not deleted are added, which marks them Added, and then the other list's state
        /// is applied under the SetItemState rules, so an Unchanged source state cannot undo a
        /// local change.
        /// </summary>
        public void MergeWith(DbList<T> list) {
            if (list == null) {
                throw new ArgumentNullException("list");
            }
            // Items match by T's equality. A locally removed item is not in the list, so Add sends
            // it through InsertItem, which turns its Deleted entry to Modified. Example: an item
            // Unchanged here and Modified there ends Modified.
            foreach(var item in list.ItemsStates.Keys) {
                var state = list.ItemsStates[item].State;
                if (!Contains(item) && state != ItemState.Deleted) {
                    Add(item);
                }
                SetItemState(item, state);
            }
        }
    }
}
