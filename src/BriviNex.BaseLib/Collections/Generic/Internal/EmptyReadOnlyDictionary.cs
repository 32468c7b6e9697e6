using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Collections.Generic.Internal;

/// <summary>
/// Provides an implementation of read-only dictionary of a given type which contains no elements.
/// </summary>
/// <typeparam name="TKey">
/// The type of the keys in the dictionary.</typeparam>
/// <typeparam name="TValue">
/// The type of the values in the dictionary.</typeparam>
[ComVisible(false)]
public class EmptyReadOnlyDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
{
    /// <summary>
    /// Prevents instantiation achievable outside of this class.
    /// </summary>
    private EmptyReadOnlyDictionary()
    {
    }

    /// <summary>
    /// An instance of this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    public static readonly EmptyReadOnlyDictionary<TKey, TValue> Instance = new EmptyReadOnlyDictionary<TKey, TValue>();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly IEnumerable<KeyValuePair<TKey, TValue>> EmptyPairEnumerable = Enumerable.Empty<KeyValuePair<TKey, TValue>>();

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>
    /// A 
    /// <see cref="T:System.Collections.Generic.IEnumerator`1">IEnumerator&lt;T&gt;</see> 
    /// that can be used to iterate through the collection.</returns>
#if NET6_0_OR_GREATER
    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
    {
        return EmptyPairEnumerable.GetEnumerator();
    }
#else
    [NotNull]
    public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        => EmptyPairEnumerable.GetEnumerator();
#endif

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>
    /// An <see cref="T:System.Collections.IEnumerator">IEnumerator</see> 
    /// object that can be used to iterate through the collection.</returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Gets the count of pairs in the dictionary.
    /// </summary>
    public int Count => 0;

    /// <summary>
    /// Determines whether the dictionary contains an element with the specified key.
    /// </summary>
    /// <param name="key">
    /// The key to locate in the dictionary.</param>
    /// <returns>
    /// True if the corresponding element was found.</returns>
    /// <exception cref="ArgumentNullException">
    /// key is null.</exception>
#if NET6_0_OR_GREATER
    public bool ContainsKey([NotNull] TKey key)
    {
        Always.RequiresNotNull(key, nameof(key));

        return false;
    }
#else
    public bool ContainsKey(TKey key)
    {
        Always.RequiresNotNull(key, nameof(key));

        return false;
    }
#endif

    /// <summary>
    /// Gets the value that is associated with the specified key.
    /// </summary>
    /// <param name="key">
    /// The key to locate in the dictionary.</param>
    /// <param name="value">
    /// When this method returns, contains the value associated with the specified key, if the key is found; otherwise, the default value for the type of the value parameter. This parameter is passed uninitialized.</param>
    /// <returns>
    /// true if the dictionary contains an element with the specified key; otherwise, false.</returns>
    /// <exception cref="ArgumentNullException">
    /// key is null.</exception>
#if NET6_0_OR_GREATER
    public bool TryGetValue([NotNull] TKey key, [CanBeNull] out TValue value)
    {
        Always.RequiresNotNull(key, nameof(key));

        value = default!;
        return false;
    }
#else
    [NotNull]
    public bool TryGetValue(TKey key, [CanBeNull] out TValue value)
    {
        Always.RequiresNotNull(key, nameof(key));

        value = default(TValue);
        return false;
    }
#endif

    /// <summary>
    /// Gets the element that has the specified key.
    /// </summary>
    /// <param name="key">
    /// The key of the element to get.</param>
    /// <returns>
    /// The element that has the specified key.</returns>
#if NET6_0_OR_GREATER
    [CanBeNull]
    public TValue this[TKey key] => throw new KeyNotFoundException();
#else
    [CanBeNull]
    public TValue this[TKey key] => throw new KeyNotFoundException();
#endif

    /// <summary>
    /// Gets an enumerable collection that contains the keys in the dictionary.
    /// </summary>
    /// <value>
    /// An enumerable collection that contains the keys of the dictionary.</value>
    /// <remarks>The elements returned are in undetermined order.</remarks>
    [NotNull]
    public IEnumerable<TKey> Keys => Enumerable.Empty<TKey>();

    /// <summary>
    /// Gets an enumerable collection that contains the values in the dictionary.
    /// </summary>
    /// <value>
    /// An enumerable collection that contains the values in the dictionary.</value>
    [ElementsMaybeNull]
    [NotNull]
    public IEnumerable<TValue> Values => Enumerable.Empty<TValue>();
}
