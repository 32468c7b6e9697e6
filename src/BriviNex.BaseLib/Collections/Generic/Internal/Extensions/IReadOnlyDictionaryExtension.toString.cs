using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using ElementsCanBeNullAttribute = BriviNex.BaseLib.Annotations.ElementsCanBeNullAttribute;


namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions;

public static partial class IReadOnlyDictionaryExtension
{
    /// <summary>Returns a <see cref="String"/> representation of the given dictionary using the
    /// specified format provider and the given array formatting parameters.</summary>
    [NotNull]
    public static string ToString<TKey, TValue>([NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> readOnlyDictionary,
        [CanBeNull] IFormatProvider? formatProvider, [NotNull] ArrayFormattingParameters arrayFormattingParameters)
    {
        // Only the dictionary and the parameters are checked; a null formatProvider is passed
        // through as allowed.
        Always.RequiresNotNull(readOnlyDictionary, nameof(readOnlyDictionary));
        Always.RequiresNotNull(arrayFormattingParameters, nameof(arrayFormattingParameters));

        // The element formatter ignores its provider argument and captures the outer
        // formatProvider instead; a null element formats as an empty string rather than throwing.
        return readOnlyDictionary.ToString(formatProvider, (o, _) => o?.FormatToString(formatProvider, arrayFormattingParameters) ?? string.Empty, arrayFormattingParameters);
    }

    /// <summary>Returns a <see cref="String"/> representation of the given dictionary using the
    /// specified format provider, given element formatter, and given array formatting parameters.</summary>
    [NotNull]
    public static string ToString<TKey, TValue>([NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> readOnlyDictionary,
        [CanBeNull] IFormatProvider? formatProvider, [NotNull] Func<object?, IFormatProvider?, string> elementFormatter,
        [NotNull] ArrayFormattingParameters arrayFormattingParameters)
    {
        // The formatter is checked here because it is invoked once per entry and a null one would
        // fail only midway.
        Always.RequiresNotNull(readOnlyDictionary, nameof(readOnlyDictionary));
        Always.RequiresNotNull(elementFormatter, nameof(elementFormatter));
        Always.RequiresNotNull(arrayFormattingParameters, nameof(arrayFormattingParameters));

        // Fixes the ellipsis to "..." and wraps each dimension in braces, so output reads like a
        // dictionary literal rather than an array.
        return readOnlyDictionary.ToString(formatProvider, elementFormatter, arrayFormattingParameters, "...",
            "{", "}");
    }

    /// <summary>Returns a <see cref="String"/> representation of the given dictionary using the
    /// specified format provider, given element formatter, given array formatting parameters, given ellipsis,
    /// given dimension prefix and given dimension postfix.</summary>
    [NotNull]
    public static string ToString<TKey, TValue>([NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> readOnlyDictionary,
        [CanBeNull] IFormatProvider? formatProvider, [NotNull] Func<object?, IFormatProvider?, string> elementFormatter,
        [NotNull] ArrayFormattingParameters arrayFormattingParameters, [NotNull] string ellipsis,
        [NotNull] string dimensionPrefix, [NotNull] string dimensionPostfix)
    {
        // Every string argument is required non-null because each is concatenated into the result.
        Always.RequiresNotNull(readOnlyDictionary, nameof(readOnlyDictionary));
        Always.RequiresNotNull(elementFormatter, nameof(elementFormatter));
        Always.RequiresNotNull(arrayFormattingParameters, nameof(arrayFormattingParameters));
        Always.RequiresNotNull(ellipsis, nameof(ellipsis));
        Always.RequiresNotNull(dimensionPrefix, nameof(dimensionPrefix));
        Always.RequiresNotNull(dimensionPostfix, nameof(dimensionPostfix));

        // Materializes the pairs into a list so the list formatter can be reused; each
        // KeyValuePair is handed to the element formatter as one boxed object, and entries appear
        // in the dictionary's enumeration order.
        return IReadOnlyListExtension.ToString<KeyValuePair<TKey, TValue>>(readOnlyDictionary.ToList(), formatProvider, elementFormatter, arrayFormattingParameters, ellipsis,
            dimensionPrefix, dimensionPostfix);
    }

    /// <summary>Returns a <see cref="String"/> representation of the given dictionary count along
    /// with the dictionary formatted using the specified format provider and array formatting parameters.</summary>
    [NotNull]
    public static string ToStringWithCount<TKey, TValue>([NotNull, ElementsCanBeNull] this IReadOnlyDictionary<TKey, TValue> readOnlyDictionary,
        [CanBeNull] IFormatProvider? formatProvider, [NotNull] ArrayFormattingParameters arrayFormattingParameters)
    {
        // Same null preconditions as ToString, since this method delegates to it after adding the
        // count.
        Always.RequiresNotNull(readOnlyDictionary, nameof(readOnlyDictionary));
        Always.RequiresNotNull(arrayFormattingParameters, nameof(arrayFormattingParameters));

        // The count is taken from Count, not from the formatted text, so it reflects every entry
        // even if the array formatting parameters truncate the listing with the ellipsis. Three
        // entries give output starting with "[3] ".
        return string.Format(formatProvider, "[{0}] {1}", readOnlyDictionary.Count,
            readOnlyDictionary.ToString(formatProvider, (o, _) => o?.FormatToString(formatProvider, arrayFormattingParameters) ?? string.Empty, arrayFormattingParameters));
    }
}
