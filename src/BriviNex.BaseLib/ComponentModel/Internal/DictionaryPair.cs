using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.ComponentModel.Internal
{

/// <summary>
/// Represents a dictionary key-value pair. This can be used as a collection element in <see cref="DictionaryBindingList{TKey,TValue,TElement}"/>.
/// </summary>
/// <typeparam name="TKey">Type of the key.</typeparam>
/// <typeparam name="TValue">Type of the value.</typeparam>
[System.Runtime.InteropServices.ComVisible(false)]
public class DictionaryPair<TKey, TValue>
{
    private void ObjectInvariant()
    {
        System.Diagnostics.Debug.Assert(Dictionary is not null);
        System.Diagnostics.Debug.Assert(_key is not null);
    }

    /// <summary>
    /// Holds only the key; the value is not copied and is read from the dictionary on each access.
    /// </summary>
    public DictionaryPair([NotNull] TKey key, [ElementsCanBeNull][NotNull] IDictionary<TKey, TValue> dictionary)
    {
        Always.RequiresNotNull(key, nameof(key));
        Always.RequiresNotNull(dictionary, nameof(dictionary));

        _key = key;
        Dictionary = dictionary;
    }

    /// <summary>
    /// Key.
    /// </summary>
    [NotNull]
    public TKey Key
    {
        get => _key;
        protected set
        {
            Always.RequiresNotNull(value, nameof(value));

            _key = value;
        }
    }

    /// <summary>
    /// Value.
    /// </summary>
    [CanBeNull]
    public TValue Value
    {
        get
        {
            // A missing key yields default(TValue) instead of throwing.
            Dictionary.TryGetValue(Key, out var value);
            return value;
        }
        set
        {
            // The indexer adds the key if it was removed, recreating the entry.
            Dictionary[Key] = value;
        }
    }

    [ElementsCanBeNull]
    [NotNull]
    protected IDictionary<TKey, TValue> Dictionary { get; }

    [NotNull]
    private TKey _key;
}

}
