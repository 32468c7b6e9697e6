using System;
using System.Collections;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Contains a collection of object items.
    /// </summary>
    internal class ObjectCollection : IList
    {
        /// <summary>
        /// The list.
        /// </summary>
        [NotNull] [ItemNotNull]
        private readonly IList _list;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ObjectCollection([NotNull] [ItemNotNull] IList list)
        {
            // The list is kept, not copied, so changes made directly to it raise no
            // CollectionChanged.
            _list = list;
        }

        /// <summary>
        /// Event fired when collection has changed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler CollectionChanged;

        /// <summary>
        /// Gets or sets the specified item using the zero-based index.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        // ReSharper disable AssignNullToNotNullAttribute
        public object this[int index]
        {
            get => _list[index];
            set
            {
                _list[index] = value;

                OnCollectionChanged();
            }
        }

        #region IList Members

        /// <summary>
        /// Indicates whether or not a collection is read-only.
        /// </summary>
        public bool IsReadOnly => _list.IsReadOnly;

        /// <summary>
        /// Gets a value indicating whether the list is based on a fixed-size array.
        /// </summary>
        public bool IsFixedSize => _list.IsFixedSize;

        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        public int Add(object value)
        {
            // The event fires only after the inner call returns. If the list throws, for example
            // because it is read-only or fixed-size, no event is raised.
            var result = _list.Add(value);

            OnCollectionChanged();

            return result;
        }

        /// <summary>
        /// Removes all the items from the collection.
        /// </summary>
        public void Clear()
        {
            // The event fires even when the list was already empty.
            _list.Clear();

            OnCollectionChanged();
        }

        /// <summary>
        /// Determines whether the collection contains the specified value.
        /// </summary>
        public bool Contains(object value)
        {
            return _list.Contains(value);
        }

        /// <summary>
        /// Returns the index of the specified value.
        /// </summary>
        public int IndexOf([CanBeNull] object value)
        {
            return _list.IndexOf(value);
        }

        /// <summary>
        /// Inserts an item into the collection at the specified index.
        /// </summary>
        public void Insert(int index, [CanBeNull] object value)
        {
            _list.Insert(index, value);

            OnCollectionChanged();
        }

        /// <summary>
        /// Removes the specified item from the collection.
        /// </summary>
        public void Remove([NotNull] object value)
        {
            // The event fires even when the value was not in the list.
            _list.Remove(value);

            OnCollectionChanged();
        }

        /// <summary>
        /// Removes an item at a specified index.
        /// </summary>
        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);

            OnCollectionChanged();
        }
        #endregion

        #region ICollection Members

        /// <summary>
        /// Gets the number of items in the collection.
        /// </summary>
        public int Count => _list.Count;

        /// <summary>
        /// Gets an object that can be used to synchronize access to the collection.
        /// </summary>
        public object SyncRoot => _list.SyncRoot;

        /// <summary>
        /// Gets a value indicating whether access to the collection is synchronized.
        /// </summary>
        public bool IsSynchronized => _list.IsSynchronized;

        /// <summary>
        /// Copies the elements of the collection to an array, starting at a specified index.
        /// </summary>
        public void CopyTo([ItemNotNull] Array array, int index)
        {
            _list.CopyTo(array, index);
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Enables support for enumerating the items of the collection with the
        /// foreach statement (For Each in Visual Basic .NET).
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Occurs when collection was changed.
        /// </summary>
        private void OnCollectionChanged()
        {
            // Handlers receive EventArgs.Empty and cannot tell what changed, so they must re-read
            // the whole list.
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
