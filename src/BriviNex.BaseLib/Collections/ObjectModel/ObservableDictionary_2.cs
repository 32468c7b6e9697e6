using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Portable;
// ReSharper disable PossibleNullReferenceException
// ReSharper disable PossibleUnintendedReferenceComparison
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Collections.ObjectModel
{
/// <summary>
/// Represents a dictionary that provides notifications when items get added, removed, or when the whole list is refreshed.
/// </summary>
// ReSharper disable once PartialTypeWithSinglePart
/// <typeparam name="TKey">
/// Type of the key (e.g. a string).
/// </typeparam>
/// <typeparam name="TValue">
/// Type of the value. Note that you can set this type to the same type as the
/// <typeparam name="TKey"></typeparam>
/// type (e.g. to a string), in which case the <typeparam name="TValue"></typeparam> would actually be
/// redundant and each entry in the dictionary would in fact behave like an item in a hash table.
/// </typeparam>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ComVisible(false)]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
public partial class ObservableDictionary<TKey, TValue> : IDictionary, ICollection, IEnumerable, IDictionary<TKey, TValue>,
    ICollection<KeyValuePair<TKey, TValue>>, IEnumerable<KeyValuePair<TKey, TValue>>,
    INotifyCollectionChanged, INotifyPropertyChanged, IReadOnlyCollection<KeyValuePair<TKey, TValue>> {

    /// <summary>
    /// Property names raised by OnPropertyChanged after every change; "Item[]" is the name bindings
    /// use to refresh indexer values.
    /// </summary>
    private const string CountString = "Count";
    private const string IndexerName = "Item[]";
    private const string KeysName = "Keys";
    private const string ValuesName = "Values";

    /// <summary>
    /// The dictionary that we are wrapping.
    /// </summary>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Dictionary<TKey, TValue> _dictionary;


    #region Constructors

    /// <summary>
    /// Initializes a new instance of the dictionary.
    /// </summary>
    public ObservableDictionary() {
        // Every constructor must leave _dictionary non-null, as the class invariant below
        // requires.
        _dictionary = new Dictionary<TKey, TValue>();
    }

    /// <summary>
    /// Initializes a new instance of the dictionary.
    /// </summary>
    /// <param name="dictionary">
    /// The dictionary from which the new dictionary should be initialized.
    /// </param>
    public ObservableDictionary([NotNull] IDictionary<TKey, TValue> dictionary) {
        // Code contracts
        ContractUtils.RequiresNotNull(dictionary, "dictionary");
        _dictionary = new Dictionary<TKey, TValue>(dictionary);
    }

    /// <summary>
    /// A null comparer is passed on to Dictionary, which then uses the default equality comparer
    /// for TKey.
    /// </summary>
    public ObservableDictionary([CanBeNull] IEqualityComparer<TKey> comparer) {
        _dictionary = new Dictionary<TKey, TValue>(comparer);
    }

    /// <summary>
    /// A negative capacity makes the Dictionary constructor throw ArgumentOutOfRangeException.
    /// </summary>
    public ObservableDictionary(int capacity) {
        _dictionary = new Dictionary<TKey, TValue>(capacity);
    }

    /// <summary>
    /// Initializes a new instance of the dictionary, using the specified key comparer.
    /// </summary>
    /// <param name="dictionary">
    /// The dictionary from which the new dictionary should be initialized.
    /// </param>
    /// <param name="comparer">
    /// The comparer to use when comparing keys.
    /// </param>
    public ObservableDictionary([NotNull] IDictionary<TKey, TValue> dictionary, [CanBeNull] IEqualityComparer<TKey> comparer) {
        // Code contracts
        ContractUtils.RequiresNotNull(dictionary, "dictionary");
        _dictionary = new Dictionary<TKey, TValue>(dictionary, comparer);
    }

    public ObservableDictionary(int capacity, [CanBeNull] IEqualityComparer<TKey> comparer) {
        _dictionary = new Dictionary<TKey, TValue>(capacity, comparer);
    }

    #endregion


    #region Properties

    #region ICollection

    /// <summary>
    /// Non-generic view built as a fresh copy on each call, so later changes to the dictionary do
    /// not show in a list already returned.
    /// </summary>
    ICollection IDictionary.Values {
        get {
            var list = new ArrayList2();
            foreach (TValue value in Values)
                list.Add(value);
            return list;
        }
    }

    /// <summary>
    /// Fresh copy on each call, like IDictionary.Values; adding to it does not add keys to the
    /// dictionary.
    /// </summary>
    ICollection IDictionary.Keys {
        get {
            var list = new ArrayList2();
            foreach (TKey key in Keys)
                list.Add(key);
            return list;
        }
    }

    /// <summary>
    /// Synchronization state and root come from the wrapped dictionary, so locking on SyncRoot
    /// locks the same object as locking on the inner dictionary.
    /// </summary>
    bool ICollection.IsSynchronized => ((ICollection)_dictionary).IsSynchronized;


    object ICollection.SyncRoot => ((ICollection)_dictionary).SyncRoot;

    #endregion


    #region IDictionary

    bool IDictionary.IsFixedSize => ((IDictionary)_dictionary).IsFixedSize;

    /// <summary>
    /// The cast throws InvalidCastException when key is not a TKey.
    /// </summary>
    bool IDictionary.Contains(object key) {
        // Code contracts
        NoContract.RequiresNotNull(key, "key");

        return ContainsKey((TKey)key);
    }

    /// <summary>
    /// Both casts throw InvalidCastException on a wrong type; a null value only casts when TValue
    /// is a reference or nullable type.
    /// </summary>
    void IDictionary.Add(object key, [CanBeNull] object value) {
        // Code contracts
        NoContract.RequiresNotNull(key, "key");

        Add((TKey)key, (TValue)value);
    }

    /// <summary>
    /// Wraps the generic enumerator so that non-generic callers receive DictionaryEntry items.
    /// </summary>
    IDictionaryEnumerator IDictionary.GetEnumerator() {
        IEnumerator<KeyValuePair<TKey, TValue>> _ = GetEnumerator();
        return new Enumerator(_);
    }

    public ICollection<TKey> Keys {
        [NotNull]
        get {
            // Code contracts
            ContractUtils.EnsuresNotNullResult<ICollection<TKey>>();

            return Dictionary.Keys;
        }
    }

    void IDictionary.Remove(object key) {
        // Code contracts
        NoContract.RequiresNotNull(key, "key");

        Remove((TKey)key);
    }

    /// <summary>
    /// The getter has the same missing-key behaviour as the generic indexer, not the null result
    /// that Hashtable returns.
    /// </summary>
    [CanBeNull]
    object IDictionary.this[object key] {
        get {
            return this[(TKey)key];
        }
        // The setter goes through the generic indexer, so it overwrites an existing key instead of
        // throwing and raises the same notifications.
        set => this[(TKey)key] = (TValue)value;
    }

    public ICollection<TValue> Values {
        [NotNull]
        get {
            // Code contracts
            ContractUtils.EnsuresNotNullResult<ICollection<TValue>>();

            return Dictionary.Values;
        }
    }

    #endregion


    #region IDictionary<TKey, TValue> Generic Members

    /// <summary>
    /// Reads go straight to the inner dictionary and raise no events; a missing key throws
    /// KeyNotFoundException.
    /// </summary>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
    [CanBeNull]
    public TValue this[[NotNull] TKey key] {
        get {
            // Code contracts
            NoContract.RequiresNotNull(key, "key");

            return Dictionary[key];
        }
        // Insert is called with add set to false, so an existing key is overwritten rather than
        // rejected.
        set {
            // Code contracts
            NoContract.RequiresNotNull(key, "key");

            // Insert operation
            Insert(key, value, false);
        }
    }

    #endregion


    #region ICollection<KeyValuePair<TKey, TValue>> Generic Members

    /// <summary>
    /// The field is kept out of serialization so that subscribers are not serialized along with the
    /// data.
    /// </summary>
    [field: NonSerialized]
    public event NotifyCollectionChangedEventHandler CollectionChanged;

    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;


    public bool IsReadOnly => Dictionary.IsReadOnly;

    /// <summary>
    /// Gets the number of key/value pairs in the dictionary.
    /// </summary>
    public int Count => Dictionary.Count;

    void ICollection.CopyTo(Array array, int index) => ((ICollection)_dictionary).CopyTo(array, index);

    /// <summary>
    /// Gets the value associated with the specified key.
    /// </summary>
    public bool TryGetValue([NotNull] TKey key, out TValue value) => Dictionary.TryGetValue(key, out value);

    void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

    bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
    {
        // Only a pair whose value matches too is removed.
        bool result = Dictionary.Remove(item);
        if (result)
            OnCollectionChanged();
        return result;
    }

    #endregion


    /// <summary>
    /// Access to the storage for subclasses and for every member here; a non-null result is
    /// required by contract.
    /// </summary>
    [NotNull]
    protected IDictionary<TKey, TValue> Dictionary {
        get {
            // Code contracts
            ContractUtils.EnsuresNotNullResult<IDictionary<TKey, TValue>>();

            return _dictionary;
        }
    }

    #endregion


    #region Methods

    /// <summary>
    /// Adds a new item to the dictionary.
    /// </summary>
    /// <param name="key">
    /// The key of the item being added. Cannot be <see langword="null"/>.
    /// </param>
    /// <param name="value">
    /// The value of the item being added.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="key"/> is <see langword="null"/>.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// The <paramref name="key"/> is already present in the dictionary.
    /// </exception>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
    public void Add([NotNull] TKey key, [CanBeNull] TValue value) {
        // Code contracts
        NoContract.RequiresNotNull(key, "key");

        // Insert is called with add set to true, so a duplicate key is rejected with
        // ArgumentException.
        Insert(key, value, true);
    }

    /// <summary>
    /// Adds elements from a dictionary into the dictionary.
    /// </summary>
    /// <param name="items">
    /// The collection whose elements should be added to the dictionary.
    /// The collection itself cannot be <see langword="null"/>, but it can
    /// contain <see langword="null"/> elements if the type <typeparamref name="TValue"/> is a reference type.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="items"/> is <see langword="null"/>.
    /// </exception>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public void AddRange([NotNull] IDictionary<TKey, TValue> items) {
        // Code contracts
        ContractUtils.RequiresNotNull(items, "items");

        if (items.Count == 0)
            return;
        // All keys are checked before any is added, so a duplicate leaves the dictionary unchanged.
        foreach (TKey key in items.Keys)
            if (Dictionary.ContainsKey(key))
                throw new ArgumentException("An item with the same key has already been added.", nameof(items));
        foreach (KeyValuePair<TKey, TValue> pair in items)
            Dictionary.Add(pair);
        OnCollectionChanged(NotifyCollectionChangedAction.Add, items.ToArray());
    }

    /// <summary>
    /// Clears the dictionary of all the items.
    /// </summary>
    public void Clear() {
        // Clearing an empty dictionary raises no events, so listeners only hear about real
        // changes.
        if (Dictionary.Count > 0) {
            Dictionary.Clear();
            // A Reset is raised because the removed items are not known individually after Clear.
            OnCollectionChanged();
        }
    }

    [System.Diagnostics.Contracts.Pure]
    [JetBrains.Annotations.Pure]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
    public bool ContainsKey([NotNull] TKey key) {
        // Code contracts
        NoContract.RequiresNotNull(key, "key");

        return Dictionary.ContainsKey(key);
    }

    public bool Contains(KeyValuePair<TKey, TValue> item)
        => Dictionary.Contains(item);

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
    public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) {
        // Code contracts
        NoContract.RequiresNotNull(array, "array");

        Dictionary.CopyTo(array, arrayIndex);
    }

    /// <summary>
    /// Removes all items with a given key from the dictionary.
    /// </summary>
    /// <param name="key">
    /// The key of the items to be removed from the dictionary.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="key"/> is <see langword="null"/>.
    /// </exception>
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId="0#")]
    public bool Remove([NotNull] TKey key) {
        // Code contracts
        NoContract.RequiresNotNull(key, "key");

        // The removed value is not passed on; a successful removal raises a Reset rather than a
        // Remove carrying the pair.
        TValue existingValue;
        Dictionary.TryGetValue(key, out existingValue);
        bool result = Dictionary.Remove(key);
        // A key that is not present returns false and raises no events.
        if (result)
            OnCollectionChanged();
        return result;
    }


    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() {
        return Dictionary.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator() {
        return ((IEnumerable)Dictionary).GetEnumerator();
    }


    /// <summary>
    /// Called when a property gets changed.
    /// </summary>
    /// <param name="propertyName">
    /// The name of the property which has been changed.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="propertyName"/> is <see langword="null"/>.
    /// </exception>
    protected virtual void OnPropertyChanged([NotNull] string propertyName) {
        // Code contracts
        ContractUtils.RequiresNotNull(propertyName, "propertyName");

        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }


    /// <summary>
    /// Inserts an item into the dictionary.
    /// </summary>
    /// <param name="key">
    /// The key of the item to insert.
    /// </param>
    /// <param name="value">
    /// The value of the item to insert.
    /// </param>
    /// <param name="add">
    /// <see langword="true"/> if the <paramref name="key"/> and <paramref name="value"/> comes from an "Add(key, value)" call; <see langword="false"/> if it comes from a this[key] indexer call.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="key"/> is <see langword="null"/>.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// The <paramref name="key"/> already exists in the dictionary
    /// and <paramref name="add"/> is <see langword="true"/>.
    /// </exception>
    /// <remarks>
    /// If the <paramref name="key"/> already exists in the dictionary,
    /// it sets the value of the existing dictionary <paramref name="key"/> entry
    /// to <paramref name="value"/> if <paramref name="add"/> is <see langword="false"/>.
    /// </remarks>
    private void Insert([NotNull] TKey key, [CanBeNull] TValue value, bool add) {
        // Code contracts
        ContractUtils.RequiresNotNull(key, "key");

        if (Dictionary.TryGetValue(key, out TValue item)) {
            if (add)
                throw new ArgumentException("An item with the same key has already been added.", nameof(key));
            // Setting the same value again raises no events.
            if (Equals(item, value))
                return;
            Dictionary[key] = value;
            OnCollectionChanged(NotifyCollectionChangedAction.Replace,
                new KeyValuePair<TKey, TValue>(key, value), new KeyValuePair<TKey, TValue>(key, item));
        }
        else {
            Dictionary[key] = value;
            OnCollectionChanged(NotifyCollectionChangedAction.Add, new KeyValuePair<TKey, TValue>(key, value));
        }
    }


    /// <summary>
    /// Checked by the Code Contracts rewriter after each public member runs.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
        => Contract.Invariant(_dictionary != null);


    /// <summary>
    /// Raises the <see cref="CollectionChanged"/> event with the provided arguments.
    /// </summary>
    private void OnCollectionChanged() {
        // Property notifications are raised before CollectionChanged, so handlers of
        // CollectionChanged see properties that have already been announced.
        OnPropertyChanged();
        CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    /// <summary>
    /// Raises the <see cref="CollectionChanged"/> event with the provided arguments.
    /// </summary>
    private void OnCollectionChanged(NotifyCollectionChangedAction action, KeyValuePair<TKey, TValue> changedItem) {
        OnPropertyChanged();
        CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(action, changedItem));
    }

    /// <summary>
    /// Raises the <see cref="CollectionChanged"/> event with the provided arguments.
    /// </summary>
    private void OnCollectionChanged(NotifyCollectionChangedAction action, KeyValuePair<TKey, TValue> newItem,
        KeyValuePair<TKey, TValue> oldItem) {
        OnPropertyChanged();
        CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(action, newItem, oldItem));
    }

    /// <summary>
    /// Raises the <see cref="CollectionChanged"/> event with the provided arguments.
    /// </summary>
    private void OnCollectionChanged(NotifyCollectionChangedAction action, [NotNull] IList newItems) {
        // Code contracts
        ContractUtils.RequiresNotNull(newItems, "newItems");

        OnPropertyChanged();
        CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(action, newItems));
    }


    /// <summary>
    /// All four names are raised on every change, even when only a value was replaced and Count did
    /// not change.
    /// </summary>
    private void OnPropertyChanged() {
        OnPropertyChanged(CountString);
        OnPropertyChanged(IndexerName);
        OnPropertyChanged(KeysName);
        OnPropertyChanged(ValuesName);
    }


    private bool HasKey(TKey key) {
        return Dictionary.ContainsKey(key);
    }

    #endregion


    #region Inner class


    /// <summary>
    /// Legacy unspecific <see cref="IDictionaryEnumerator"/> surrogate for a dictionary.
    /// </summary>
    private class Enumerator : IDictionaryEnumerator {
        /// <summary>
        /// Creates a new instance of the enumerator.
        /// </summary>
        /// <param name="genericEnumerator">
        /// The genericEnumerator from which the enumerator is created.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="genericEnumerator"/> is <see langword="null"/>.
        /// </exception>
        public Enumerator([NotNull] IEnumerator<KeyValuePair<TKey, TValue>> genericEnumerator) {
            // Code contracts
            // ReSharper disable once PossiblyMistakenUseOfParamsMethod
            ContractUtils.RequiresNotNull(genericEnumerator, "genericEnumerator");
            _genericEnumerator = genericEnumerator;
        }

        /// <summary>
        /// MoveNext, Reset and the members below delegate to the wrapped generic enumerator, so
        /// they share its position and its invalidation when the dictionary is modified.
        /// </summary>
        public bool MoveNext() {
            return _genericEnumerator.MoveNext();
        }

        public void Reset() {
            _genericEnumerator.Reset();
        }

        [NotNull]
        public object Current {
            get {
                // Code contracts
                ContractUtils.EnsuresNotNullResult<object>();

                // A dictionary enumerator yields its entries.
                return Entry;
            }
        }

        [NotNull]
        public object Key {
            get {
                // Code contracts
                ContractUtils.EnsuresNotNullResult<object>();

                return _genericEnumerator.Current.Key;
            }
        }

        [CanBeNull]
        public object Value => _genericEnumerator.Current.Value;

        /// <summary>
        /// Built from the current pair; reading it before MoveNext or after the end gives whatever
        /// the generic enumerator's Current gives.
        /// </summary>
        public DictionaryEntry Entry {
            get {
                KeyValuePair<TKey, TValue> pair = _genericEnumerator.Current;
                return new DictionaryEntry(pair.Key, pair.Value);
            }
        }


        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
            => Contract.Invariant(_genericEnumerator != null);


        /// <summary>
        /// The generic enumerator.
        /// </summary>
        [NotNull]
        private readonly IEnumerator<KeyValuePair<TKey, TValue>> _genericEnumerator;
    }

    #endregion
}
}
