using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace evlalin
{
    /// <summary>
    /// A live view of the items of a source list that satisfy a predicate. Nothing is copied: every read walks the
    /// source, and every change is made to the source, so the view and the source never disagree.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public abstract class SubList<T> : IList<T>, IReadOnlyList<T>, INotifyCollectionChanged
    {
        private readonly IList<T> m_source;
        private readonly Func<T, bool> m_inclusionPredicate;

        /// <summary>
        /// Raised (as a Reset) whenever the source changes in a way that touches an included item.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected SubList(IList<T> source, INotifyCollectionChanged sourceNotifier, Func<T, bool> inclusionPredicate)
        {
            m_source = source ?? throw new ArgumentNullException(nameof(source));
            m_inclusionPredicate = inclusionPredicate ?? throw new ArgumentNullException(nameof(inclusionPredicate));
            sourceNotifier.CollectionChanged += Source_CollectionChanged;
        }

        private void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset
                || (e.NewItems?.Cast<T>().Any(m_inclusionPredicate) ?? false)
                || (e.OldItems?.Cast<T>().Any(m_inclusionPredicate) ?? false))
                CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Gets the index in the source of the item at <paramref name="index"/> in this view.
        /// </summary>
        private int SourceIndexOf(int index)
        {
            if (index >= 0)
                for (int i = 0, found = 0; i < m_source.Count; i++)
                    if (m_inclusionPredicate(m_source[i]) && found++ == index)
                        return i;
            throw new ArgumentOutOfRangeException(nameof(index));
        }

        public T this[int index]
        {
            get { return m_source[SourceIndexOf(index)]; }
            set { m_source[SourceIndexOf(index)] = value; }
        }

        public int Count => m_source.Count(m_inclusionPredicate);

        public bool IsReadOnly => m_source.IsReadOnly;

        /// <summary>
        /// Adds the item to the source. It shows in this view only if it satisfies the predicate.
        /// </summary>
        public void Add(T item)
        {
            m_source.Add(item);
        }

        /// <summary>
        /// Removes every included item from the source.
        /// </summary>
        public void Clear()
        {
            foreach (var item in this.ToList())
                m_source.Remove(item);
        }

        public bool Contains(T item)
        {
            return m_inclusionPredicate(item) && m_source.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            foreach (var item in this)
                array[arrayIndex++] = item;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_source.Where(m_inclusionPredicate).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int IndexOf(T item)
        {
            var index = 0;
            foreach (var included in this)
            {
                if (EqualityComparer<T>.Default.Equals(included, item))
                    return index;
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Inserts the item into the source before the item now at <paramref name="index"/> in this view, or at the
        /// end of the source when <paramref name="index"/> equals <see cref="Count"/>.
        /// </summary>
        public void Insert(int index, T item)
        {
            if (index == Count)
                m_source.Add(item);
            else
                m_source.Insert(SourceIndexOf(index), item);
        }

        /// <summary>
        /// Removes the item from the source, if it is in this view.
        /// </summary>
        /// <returns>False when the item is not in this view.</returns>
        public bool Remove(T item)
        {
            return Contains(item) && m_source.Remove(item);
        }

        public void RemoveAt(int index)
        {
            m_source.RemoveAt(SourceIndexOf(index));
        }
    }

    /// <summary>
    /// A <see cref="SubList{T}"/> over a list of type <typeparamref name="TList"/>.
    /// </summary>
    public class SubList<T, TList> : SubList<T>
        where TList : IList<T>, INotifyCollectionChanged
    {
        public SubList(TList source, Func<T, bool> inclusionPredicate)
            : base(source, source, inclusionPredicate)
        {
        }
    }
}
