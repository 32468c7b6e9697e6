using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using ElementsCanBeNullAttribute = BriviNex.BaseLib.Annotations.ElementsCanBeNullAttribute;

namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

#region Interface

/// <summary>
/// Provides extension methods for <see cref="IReadOnlyDictionary{TKey,TValue}"/> instances.
/// </summary>
[ComVisible(false)]
public static partial class IReadOnlyDictionaryExtension
{
    #region Public Extension Methods

    /// <summary>Compares all elements of the two dictionaries.</summary>
    [MustUseReturnValue, Pure]
    public static bool AnnotatedSequenceEqual<TKey, TValue>([NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> first, [NotNull, ElementsCanBeNull] IReadOnlyDictionary<TKey, TValue> second)
    {
        Always.RequiresNotNull(first, nameof(first));
        Always.RequiresNotNull(second, nameof(second));

        // The same instance is equal to itself without enumerating.
        if (ReferenceEquals(first, second))
            return true;

        // Equal counts plus every key of first found in second with an equal value means the
        // dictionaries match, so no reverse pass over second is needed.
        if (second.Count != first.Count)
            return false.AnnotateWithMemberName(Object2.EqualsAnnotationList, nameof(first.Count));

        foreach (var pair in first)
        {
            var key = pair.Key;
            var leftValue = pair.Value;
            // Values are compared with object.Equals, so two null values match and reference types
            // without an Equals override match only when they are the same instance.
            if (!second.TryGetValue(key, out var rightValue) || !Equals(leftValue, rightValue))
                return false.AnnotateWithIndexValue(Object2.EqualsAnnotationList, key);
        }

        return true;
    }

    /// <summary>Checks nullability of the input parameters before calling <see cref="IReadOnlyDictionary{TKey,TValue}.ContainsKey"/>.</summary>
    [MustUseReturnValue, Pure]
    public static bool ContainsKeyWithCheck<TKey, TValue>([NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> readOnlyDictionary, [NotNull] TKey key)
    {
        Always.RequiresNotNull(readOnlyDictionary, nameof(readOnlyDictionary));
        // The key is checked here so a null key is rejected by this library's check before it
        // reaches the dictionary implementation.
        Always.RequiresNotNull(key, nameof(key));

        return readOnlyDictionary.ContainsKey(key);
    }


    /// <summary>Determines whether the two dictionaries contain the same set of key/value pairs.</summary>
    public static bool ContentEquals<TKey, TValue>([NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> readOnlyDictionary, [NotNull, ElementsCanBeNull] IReadOnlyDictionary<TKey, TValue> other)
    {
        Always.RequiresNotNull(readOnlyDictionary, nameof(readOnlyDictionary));
        Always.RequiresNotNull(other, nameof(other));

        return readOnlyDictionary.ContentEquals(other, KeyValuePairEqualityComparer<TKey, TValue>.Default);
    }


    /// <summary>Determines whether the two sets of key/value pairs contain the same entries.</summary>
    public static bool ContentEquals<TKey, TValue>([NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> readOnlyDictionary, [NotNull, ElementsCanBeNull] IReadOnlyDictionary<TKey, TValue> other, [NotNull] IEqualityComparer<KeyValuePair<TKey, TValue>> keyValuePairEqualityComparer)
    {
        Always.RequiresNotNull(readOnlyDictionary, nameof(readOnlyDictionary));
        Always.RequiresNotNull(other, nameof(other));
        Always.RequiresNotNull(keyValuePairEqualityComparer, nameof(keyValuePairEqualityComparer));

        if (ReferenceEquals(other, readOnlyDictionary))
            return true;

        // The count check lets the single Except pass stand in for a two-way comparison.
        if (other.Count != readOnlyDictionary.Count)
            return false;

        // Except yields distinct pairs of this dictionary missing from other; with counts already
        // equal and keys unique, none missing means the sets match.
        if (readOnlyDictionary.Except(other, keyValuePairEqualityComparer).Any())
            return false;

        return true;
    }


    /// <summary>Returns the value associated with the specified key. Returns the default value of <typeparamref name="TValue"/> if the key is not present.</summary>
    [CanBeNull]
    public static TValue FindOrDefault<TKey, TValue>(
        [NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> dictionary, [NotNull] TKey key)
    {
        Always.RequiresNotNull(dictionary, nameof(dictionary));
        Always.RequiresNotNull(key, nameof(key));

        // Returns default(TValue) on a miss, which for reference types is null and for value types
        // zero.
        if (!dictionary.TryGetValue(key, out TValue value))
            return default;
        return value;
    }

    /// <summary>Finds key given the value.</summary>
    [CanBeNull, MustUseReturnValue, Pure]
    public static TKey FindValue<TKey, TValue>([NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> readOnlyDictionary, [NotNull] Func<TValue, bool> predicate)
    {
        Always.RequiresNotNull(readOnlyDictionary, nameof(readOnlyDictionary));
        Always.RequiresNotNull(predicate, nameof(predicate));

        // When no value matches, FirstOrDefault yields a default pair, so the result is
        // default(TKey) and cannot be told apart from a match on a key that equals default. With
        // several matches, which key wins depends on enumeration order.
        return readOnlyDictionary.FirstOrDefault(pair => predicate(pair.Value)).Key;
    }

    /// <summary>Atempts to return value associated with key, and returns the default value of <typeparamref name="TValue"/> if the attempt fails.
    /// </summary>
    /// <param name="readOnlyDictionary">Dictionary from which to retrieve the value.</param>
    /// <param name="key">Key. Must not be <see langword="null"/>.</param>
    /// <returns>Value associated with key, or the default value, if the key is not found.</returns>
    [CanBeNull, MustUseReturnValue, Pure]
    public static TValue GetValueOrDefault2<TKey, TValue>([NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> readOnlyDictionary, [NotNull] TKey key)
    {
        Always.RequiresNotNull(readOnlyDictionary, nameof(readOnlyDictionary));
        Always.RequiresNotNull(key, nameof(key));

        // Passes default(TValue) as the fallback, so this overload keeps the same miss behaviour
        // as FindOrDefault.
        return readOnlyDictionary.GetValueOrDefault2(key, default);
    }


    /// <summary>Atempts to return value associated with key, and returns the value provided as the <paramref name="defaultValue"/> parameter if the attempt fails.
    /// </summary>
    /// <param name="readOnlyDictionary">Dictionary from which to retrieve the value.</param>
    /// <param name="key">Key. Must not be <see langword="null"/>.</param>
    /// <param name="defaultValue">The value to be returned if the key is not found.</param>
    /// <returns>Value associated with key, or the specified default, if the key is not found.</returns>
    [CanBeNull, MustUseReturnValue, Pure]
    public static TValue GetValueOrDefault2<TKey, TValue>([NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> readOnlyDictionary,
        [NotNull] TKey key, [CanBeNull] TValue defaultValue)
    {
        Always.RequiresNotNull(readOnlyDictionary, nameof(readOnlyDictionary));
        Always.RequiresNotNull(key, nameof(key));

        // A stored value equal to defaultValue cannot be told apart from a missing key; use
        // LookupValue or TryGetValueWithCheck when that matters.
        if (!readOnlyDictionary.TryGetValue(key, out TValue? value))
            return defaultValue;
        return value;
    }


    /// <summary>Tries to get the value from the dictionary. If found, returns <see langword="true"/> and
    /// assigns the value to the <paramref name="value"/> parameter.
    /// </summary>
    /// <param name="readOnlyDictionary">The dictionary to attempt to get the value from.</param>
    /// <param name="key">Key of the value to retrieve. Must not be <see langword="null"/>.</param>
    /// <param name="value">The value the function attempts to retrieve. Assigned only when the function returns <see langword="true"/>;
    /// otherwise it is left unchanged.
    /// </param>
    [Pure]
    public static bool LookupValue<TKey, TValue>(
        [NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> readOnlyDictionary, [NotNull] TKey key, [CanBeNull] ref TValue value)
    {
        Always.RequiresNotNull(readOnlyDictionary, nameof(readOnlyDictionary));
        Always.RequiresNotNull(key, nameof(key));

        // The out variable is written by TryGetValue even on failure, so it is kept apart from
        // value to leave the caller's value unchanged when the key is missing.
        if (!readOnlyDictionary.TryGetValue(key, out TValue? newValue))
            return false;
        value = newValue;
        return true;
    }



    /// <summary>Checks nullability of the input parameters before calling <see cref="IReadOnlyDictionary{TKey,TValue}.TryGetValue"/>.</summary>
    [Pure]
    public static bool TryGetValueWithCheck<TKey, TValue>([NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> readOnlyDictionary, [NotNull] TKey key, [CanBeNull] out TValue value)
    {
        Always.RequiresNotNull(readOnlyDictionary, nameof(readOnlyDictionary));
        Always.RequiresNotNull(key, nameof(key));

        return readOnlyDictionary.TryGetValue(key, out value);
    }

    #endregion
}


#endregion
