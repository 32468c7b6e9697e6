using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Generic.Internal
{

/// <summary>
/// A dictionary that keeps a one-to-one map between keys and values, so that it can also be looked up from values to
/// keys, through its <see cref="Inverse"/>.
/// </summary>
/// <typeparam name="TKey">The type of the keys.</typeparam>
/// <typeparam name="TValue">The type of the values.</typeparam>
/// <remarks>
/// Adding a key or a value that is already present throws. Setting a value through the indexer replaces the
/// mappings of both the key and the value, so that the map stays one-to-one.
/// </remarks>
[PublicAPI]
[ComVisible(false)]
public class BiDictionary<TKey, TValue> : IDictionary<TKey, TValue>, IReadOnlyDictionary<TKey, TValue>
{
    #region Construction

    /// <summary>
    /// Initializes a new empty instance of the <see cref="BiDictionary{TKey,TValue}"/> class.
    /// </summary>
    public BiDictionary()
        : this(EqualityComparer<TKey>.Default, EqualityComparer<TValue>.Default)
    {
    }

    /// <summary>
    /// Initializes a new empty instance of the <see cref="BiDictionary{TKey,TValue}"/> class, with the given
    /// equality comparers for keys and values.
    /// </summary>
    public BiDictionary([NotNull] IEqualityComparer<TKey> keyComparer, [NotNull] IEqualityComparer<TValue> valueComparer)
    {
        Always.RequiresNotNull(keyComparer, nameof(keyComparer));
        Always.RequiresNotNull(valueComparer, nameof(valueComparer));

        _forward = new Dictionary<TKey, TValue>(keyComparer);
        _backward = new Dictionary<TValue, TKey>(valueComparer);
        Inverse = new BiDictionary<TValue, TKey>(_backward, _forward, this);
    }

    private BiDictionary([NotNull] Dictionary<TKey, TValue> forward, [NotNull] Dictionary<TValue, TKey> backward,
        [NotNull] BiDictionary<TValue, TKey> inverse)
    {
        _forward = forward;
        _backward = backward;
        Inverse = inverse;
    }

    #endregion

    #region Public properties

    /// <summary>
    /// The inverse dictionary, from values to keys. It shares the contents with this dictionary.
    /// </summary>
    [NotNull]
    public BiDictionary<TValue, TKey> Inverse { get; }

    /// <inheritdoc cref="IDictionary{TKey,TValue}.this"/>
    public TValue this[[NotNull] TKey key]
    {
        get => _forward[key];
        set
        {
            Always.RequiresNotNull(key, nameof(key));
            Always.RequiresNotNull(value, nameof(value));

            // Both the old value of this key and the old key of this value lose their mappings.
            if (_forward.TryGetValue(key, out TValue oldValue))
                _backward.Remove(oldValue);
            if (_backward.TryGetValue(value, out TKey oldKey))
                _forward.Remove(oldKey);
            _forward[key] = value;
            _backward[value] = key;
        }
    }

    /// <inheritdoc cref="ICollection{T}.Count"/>
    public int Count => _forward.Count;

    /// <inheritdoc/>
    public bool IsReadOnly => false;

    /// <inheritdoc cref="IDictionary{TKey,TValue}.Keys"/>
    [NotNull]
    public ICollection<TKey> Keys => _forward.Keys;

    /// <inheritdoc cref="IDictionary{TKey,TValue}.Values"/>
    [NotNull]
    public ICollection<TValue> Values => _forward.Values;

    IEnumerable<TKey> IReadOnlyDictionary<TKey, TValue>.Keys => Keys;

    IEnumerable<TValue> IReadOnlyDictionary<TKey, TValue>.Values => Values;

    #endregion

    #region Public methods

    /// <summary>
    /// Adds a key and a value. Throws if the key or the value is already present.
    /// </summary>
    public void Add([NotNull] TKey key, [NotNull] TValue value)
    {
        Always.RequiresNotNull(key, nameof(key));
        Always.RequiresNotNull(value, nameof(value));
        if (_forward.ContainsKey(key))
            throw new ArgumentException("An element with the same key already exists in the dictionary.", nameof(key));
        if (_backward.ContainsKey(value))
            throw new ArgumentException("An element with the same value already exists in the dictionary.", nameof(value));

        _forward.Add(key, value);
        _backward.Add(value, key);
    }

    /// <inheritdoc/>
    public void Add(KeyValuePair<TKey, TValue> item) => Add(item.Key, item.Value);

    /// <inheritdoc cref="ICollection{T}.Clear"/>
    public void Clear()
    {
        _forward.Clear();
        _backward.Clear();
    }

    /// <inheritdoc/>
    public bool Contains(KeyValuePair<TKey, TValue> item) => ((ICollection<KeyValuePair<TKey, TValue>>) _forward).Contains(item);

    /// <inheritdoc cref="IDictionary{TKey,TValue}.ContainsKey"/>
    public bool ContainsKey([NotNull] TKey key) => _forward.ContainsKey(key);

    /// <inheritdoc/>
    public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) =>
        ((ICollection<KeyValuePair<TKey, TValue>>) _forward).CopyTo(array, arrayIndex);

    /// <inheritdoc/>
    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => _forward.GetEnumerator();

    /// <summary>
    /// Removes the key and its value.
    /// </summary>
    /// <returns><see langword="true"/> if the key was present; otherwise, <see langword="false"/>.</returns>
    public bool Remove([NotNull] TKey key)
    {
        if (!_forward.TryGetValue(key, out TValue value))
            return false;
        _forward.Remove(key);
        _backward.Remove(value);
        return true;
    }

    /// <inheritdoc/>
    public bool Remove(KeyValuePair<TKey, TValue> item) => Contains(item) && Remove(item.Key);

    /// <inheritdoc cref="IDictionary{TKey,TValue}.TryGetValue"/>
    public bool TryGetValue([NotNull] TKey key, out TValue value) => _forward.TryGetValue(key, out value);

    #endregion

    #region Private members

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    [NotNull]
    private readonly Dictionary<TKey, TValue> _forward;

    [NotNull]
    private readonly Dictionary<TValue, TKey> _backward;

    #endregion
}

}
