using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions
{
/// <summary>
/// Provides extension methods for <see cref='T:System.Collections.Generic.KeyValuePair`2' />.
/// </summary>
[ComVisible(false)]
public static class KeyValuePairExtensions
{
#region Public Methods at KeyValuePairT<tKey,tValue>

    /// <summary>
    /// Deconstructs a key-value pair into its key and value.
    /// </summary>
    public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
    {
        key = pair.Key;
        value = pair.Value;
    }

    /// <summary>
    /// Returns a key-value pair with "inverted direction".
    /// <para/>DEVIATION: new method.
    /// </summary>
    /// <typeparam name="TKey">Key type.</typeparam>
    /// <typeparam name="TValue">Value type.</typeparam>
    /// <param name="pair">The key value pair.</param>
    /// <returns>Key-value pair created by swapping <b>Key</b> and <b>Value</b> properties from the input <paramref name="pair"/>.</returns>
    public static KeyValuePair<TValue, TKey> Inverse<TKey, TValue>(this KeyValuePair<TKey, TValue> pair)
    {
        // Swaps Key and Value without copying them, so reference types stay shared; for example,
        // (1, "a") becomes ("a", 1).
        return new KeyValuePair<TValue, TKey>(pair.Value, pair.Key);
    }

#endregion
}
}
