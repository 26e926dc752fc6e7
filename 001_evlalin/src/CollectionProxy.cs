/*
 * Presents a source list as an observable list of converted proxy items and keeps the two in step
 * in both directions. Source events are mirrored into Backing through CreateBackingItem, and
 * Backing's events are raised again as this proxy's CollectionChanged. Edits made through the
 * proxy change Backing first, then call a handler delegate inside WithoutSourceEvents, so the
 * source's resulting event is not mirrored back as a duplicate. Every proxy item's PropertyChanged
 * goes to PropertyChangedHandler, so the handlers must be set, for example through
 * BindDefaultHandlers, before items are edited or the list is changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace evlalin
{
	public class CollectionProxy<ProxyElementType, SourceElementType, SourceType> : IList<ProxyElementType>, IList, INotifyCollectionChanged
		where SourceType : class, IList<SourceElementType>, INotifyCollectionChanged
		where ProxyElementType : INotifyPropertyChanged, new()
	{
		private SourceType Source;
		private ObservableCollection<ProxyElementType> Backing;
		public event NotifyCollectionChangedEventHandler CollectionChanged;
		public System.Action<ProxyElementType> PropertyChangedHandler { get; set; } // Handles external changes and performs changes in `Source'.
		public System.Action<ProxyElementType> AddHandler { get; set; }
		public System.Action ClearHandler { get; set; }
		public System.Action<int, ProxyElementType> InsertHandler { get; set; }
		public System.Action<ProxyElementType> RemoveHandler { get; set; }
		public System.Action<int> RemoveAtHandler { get; set; }
		// If not specified, `SourceElementType -> ProxyElementType' conversion is attempted by copying matching properties.
		public System.Func<SourceElementType, ProxyElementType> SourceToProxyConverter { get; set; }
		public CollectionProxy(SourceType source, System.Func<SourceElementType, ProxyElementType> sourceToProxyConverter = null)
		{
			Source = source ?? throw new System.ArgumentNullException(nameof(source));
			Backing = new ObservableCollection<ProxyElementType>();
			Source.CollectionChanged += Source_CollectionChanged;
			Backing.CollectionChanged += Backing_CollectionChanged;
			SourceToProxyConverter = sourceToProxyConverter;
			LoadSourceToBacking();
		}

		public void BindDefaultHandlers(System.Func<SourceElementType, ProxyElementType, bool> samenessPredicate)
		{
			// samenessPredicate finds the source item matching a proxy, and property edits are
			// copied onto it. Adds and inserts put a Clone of the proxy into the source. RemoveAt
			// reuses the proxy index, which relies on both lists keeping the same order.
			PropertyChangedHandler = (ProxyElementType proxy) => proxy.CopyMembers(Source.FirstOrFail(item => samenessPredicate(item, proxy)));
			AddHandler = (ProxyElementType proxy) => Source.Add(proxy.Clone<SourceElementType>());
			ClearHandler = () => Source.Clear();
			InsertHandler = (int index, ProxyElementType proxy) => Source.Insert(index, proxy.Clone<SourceElementType>());
			RemoveHandler = (ProxyElementType proxy) => Source.Remove(Source.FirstOrFail(item => samenessPredicate(item, proxy)));
			RemoveAtHandler = (int index) => Source.RemoveAt(index);
		}
		private void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					{
						// A negative starting index means the position is unknown, so the items
						// are appended.
						int index = e.NewStartingIndex < 0 ? Backing.Count : e.NewStartingIndex;
						foreach (SourceElementType item in e.NewItems)
							Backing.Insert(index++, CreateBackingItem(item));
					}
					break;
				case NotifyCollectionChangedAction.Move:
					{
						if (e.NewItems.Count > 1)
							throw new System.NotImplementedException("Multi-item move not implemented by CollectionProxy.");
						// Inserts a duplicate first and then removes the old slot, adjusting both
						// indexes. Moving index 1 to 3 in [a,b,c,d]: insert at 4 gives
						// [a,b,c,d,b], then removing at 1 gives [a,c,d,b].
						Backing.Insert(e.NewStartingIndex + (e.OldStartingIndex < e.NewStartingIndex ? 1 : 0), Backing[e.OldStartingIndex]);
						Backing.RemoveAt(e.OldStartingIndex + (e.OldStartingIndex >= e.NewStartingIndex ? 1 : 0));
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					{
						// Removes at the same index each time because later items shift down into
						// it.
						for (int i = 0; i < e.OldItems.Count; i++)
							Backing.RemoveAt(e.OldStartingIndex);
					}
					break;
				case NotifyCollectionChangedAction.Replace:
					{
						for (int i = 0; i < e.NewItems.Count; i++)
							Backing[i + e.OldStartingIndex] = CreateBackingItem((SourceElementType)e.NewItems[i]);
					}
					break;
				case NotifyCollectionChangedAction.Reset:
					{
						// Backing is emptied without reloading, so it stays empty until the source
						// raises Add events.
						Backing.Clear();
					}
					break;
			}
		}
		private void Backing_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			CollectionChanged?.Invoke(this, e);
		}
		private void WithoutSourceEvents(System.Action action)
		{
			Source.CollectionChanged -= Source_CollectionChanged;
			try { action(); }
			finally { Source.CollectionChanged += Source_CollectionChanged; }
		}
		private void LoadSourceToBacking()
		{
			foreach (var item in Source)
				Backing.Add(CreateBackingItem(item));
		}
		private ProxyElementType CreateBackingItem(SourceElementType sourceItem)
		{
			// A null source item becomes the default proxy value, and no handler is attached to
			// it.
			if (sourceItem == null)
				return default(ProxyElementType);
			ProxyElementType copy;
			if (SourceToProxyConverter != null)
				copy = SourceToProxyConverter(sourceItem);
			else
			{
				copy = new ProxyElementType();
				sourceItem.CopyMembers(copy);
			}
			copy.PropertyChanged += BackingItem_PropertyChanged;
			return copy;
		}
		private void BackingItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			PropertyChangedHandler((ProxyElementType)sender);
		}

		public ProxyElementType this[int index]
		{
			get => Backing[index];
			set
			{
				// The new item is hooked before insertion; on the source the replacement runs as a
				// RemoveAt followed by an Insert at the same index.
				value.PropertyChanged += BackingItem_PropertyChanged;
				Backing[index] = value;
				WithoutSourceEvents(() => { RemoveAtHandler(index); InsertHandler(index, value); });
			}
		}
		public int Count => Backing.Count;
		public bool IsReadOnly => false;
		public bool IsFixedSize => false;
		public bool IsSynchronized => false;
		public object SyncRoot => this;
		object IList.this[int index]
		{
			get => this[index];
			set => this[index] = (ProxyElementType)value;
		}
		public void Add(ProxyElementType item)
		{
			item.PropertyChanged += BackingItem_PropertyChanged;
			// Backing raises CollectionChanged before the source is updated; the source's own
			// Add event is not mirrored back into Backing.
			Backing.Add(item);
			WithoutSourceEvents(() => AddHandler(item));
		}
		public void Clear()
		{
			Backing.Clear();
			// Not wrapped in WithoutSourceEvents, so the source's own Reset event reaches
			// Source_CollectionChanged, which clears the already empty Backing.
			ClearHandler();
		}
		public bool Contains(ProxyElementType item) => Backing.Contains(item);
		public void CopyTo(ProxyElementType[] array, int arrayIndex) => Backing.CopyTo(array, arrayIndex);
		public IEnumerator<ProxyElementType> GetEnumerator() => Backing.GetEnumerator();
		public int IndexOf(ProxyElementType item) => Backing.IndexOf(item);
		public void Insert(int index, ProxyElementType item)
		{
			item.PropertyChanged += BackingItem_PropertyChanged;
			Backing.Insert(index, item);
			WithoutSourceEvents(() => InsertHandler(index, item));
		}
		public bool Remove(ProxyElementType item)
		{
			bool removed = Backing.Remove(item);
			// RemoveHandler runs even when the item was not found in Backing.
			WithoutSourceEvents(() => RemoveHandler(item));
			return removed;
		}
		public void RemoveAt(int index)
		{
			Backing.RemoveAt(index);
			WithoutSourceEvents(() => RemoveAtHandler(index));
		}
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
		public int Add(object value)
		{
			Add((ProxyElementType)value);
			// Add always appends, so the new item's index is Count - 1.
			return Count - 1;
		}
		public bool Contains(object value)
		{
			if (value is ProxyElementType)
			{
				var newValue = (ProxyElementType)value;
				return Contains(newValue);
			}
			return false;
		}
		public int IndexOf(object value)
		{
			if (value is ProxyElementType)
			{
				var newValue = (ProxyElementType)value;
				return IndexOf(newValue);
			}
			return -1;
		}
		public void Insert(int index, object value) => Insert(index, (ProxyElementType)value);
		public void Remove(object value) => Remove((ProxyElementType)value);
		public void CopyTo(System.Array array, int index) => Backing.CopyTo((ProxyElementType[])array, index);
	}
}
