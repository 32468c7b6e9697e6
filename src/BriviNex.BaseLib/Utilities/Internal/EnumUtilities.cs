/*
 * Parses text into enumeration values and builds helper values and syntax strings from enumeration
 * types, with no shared state between calls. Every parse overload funnels into the non-generic
 * Parse, which tries Enum.Parse first. When that throws ArgumentException, it either retries with
 * prefix abbreviations resolved or adds readable details to the exception and rethrows it. The
 * TryParse overloads wrap that same path and return the ArgumentException or OverflowException
 * instead of throwing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;

namespace BriviNex.BaseLib.Utilities.Internal;

/// <summary>
/// Enumeration utility methods.
/// </summary>
[ComVisible(false)]
public static class EnumUtilities
{
    /// <exclude/>
    [MustUseReturnValue]
    [Pure]
    // ReSharper disable once UnusedMember.Global
    public static long GetAllFlagsNumericValue([NotNull] Type enumType)
    {
        return GetAllFlagsNumericValue(Always.PassThroughNonNull(enumType), "");
    }

    /// <exclude/>
    [MustUseReturnValue]
    [Pure]
    public static long GetAllFlagsNumericValue([NotNull] Type enumType, [NotNull] string version)
    {
        Always.RequiresNotNull(enumType);
        Always.RequiresNotNull(version);

        // Accumulates a bitwise OR of the values of qualifying names; for A=1, B=2 and C=4 with
        // only C outside the version, the result is 3.
        long value = 0;
        foreach (string name in Enum.GetNames(enumType))
        {
            // Names whose member lookup yields null are skipped rather than treated as an error.
            MemberInfo memberInfo = enumType.GetSingleMember(name);

            // ReSharper disable once MergeSequentialChecks
            if (memberInfo != null && memberInfo.IsInVersion(version))
            {
                object enumValue = Enum.Parse(enumType, name);
                // Convert.ToInt64 throws OverflowException for a ulong-backed value above
                // long.MaxValue; aliases with the same value only re-set bits already present.
                value |= Convert.ToInt64(enumValue, CultureInfo.InvariantCulture);
            }
        }
        return value;
    }

    // ReSharper disable once UnusedMember.Global
    /// <exclude/>
    [NotNull]
    public static IEnumerable<TEnum> GetValues<TEnum>() where TEnum : Enum
    {
        // Enum.GetValues yields one entry per name, so aliased values appear once for each alias.
        return Enum.GetValues(typeof(TEnum)).Cast<TEnum>();
    }

    /// <exclude/>
    [MustUseReturnValue]
    [Pure]
    public static bool IsDefined<TEnum>([CanBeNull] TEnum value) where TEnum : Enum
    {
        // The null test is needed because the Enum constraint also admits System.Enum itself,
        // which is a reference type; for a flags value such as 3 that has no own name,
        // Enum.IsDefined returns false.
        return value != null && Enum.IsDefined(typeof(TEnum), value);
    }

    /// <summary>
    /// Returns the greater of two enumeration values.
    /// </summary>
    /// <remarks>
    /// This method works even with <see langword="null"/> enumeration values, unlike using the arithmetic
    /// "greater than" operator. <see langword="null"/> enumeration values are considered to be less
    /// than any non-<see langword="null"/> enumeration value.
    /// </remarks>
    [MustUseReturnValue]
    [Pure]
    [CanBeNull]
    // ReSharper disable once UnusedMember.Global
    public static TEnum Max<TEnum>([CanBeNull] TEnum value1, [CanBeNull] TEnum value2) where TEnum : Enum
    {
        // A null argument loses to any non-null one, so null comes back only when both are null.
        if (value1 == null)
            return value2;
        if (value2 == null)
            return value1;
        // The default comparer orders by underlying numeric value; on a tie value2 is returned.
        return Comparer<TEnum>.Default.Compare(value1, value2) <= 0 ? value2 : value1;
    }

    [MustUseReturnValue]
    [Pure]
    [NotNull]
    public static string MultipleChoiceSyntaxString([NotNull] string singleChoice)
    {
        Always.RequiresNotNull(singleChoice);
        // For "name" this yields "name[,name]...".
        return FormattableString.Invariant($"{singleChoice}[,{singleChoice}]...");
    }

    /// <exclude/>
    [MustUseReturnValue]
    [Pure]
    [NotNull]
    public static string NameChoiceSyntaxString([NotNull] Type enumType)
    {
        Always.RequiresNotNull(enumType);
        // Names come in the order Enum.GetNames returns them, for example "A|B|C".
        return String.Join("|", Enum.GetNames(enumType));
    }

    /// <exclude/>
    [MustUseReturnValue]
    [Pure]
    [NotNull]
    // ReSharper disable once UnusedMember.Global
    [Throws(typeof(ArgumentException))] // For valid type TEnum
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OverflowException))]
    public static TEnum Parse<TEnum>([NotNull] string value) where TEnum : Enum
    {
        Always.RequiresNotNull(value);

        return Parse<TEnum>(value, false);
    }

    /// <exclude/>
    [MustUseReturnValue]
    [Pure]
    [NotNull]
    // ReSharper disable once UnusedMember.Global
    [Throws(typeof(ArgumentException))] // For valid type TEnum
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OverflowException))]
    public static TEnum Parse<TEnum>([NotNull] string value, bool ignoreCase) where TEnum : Enum
    {
        Always.RequiresNotNull(value);

        // Abbreviations are disabled, so the call behaves like plain Enum.Parse plus the added
        // exception details.
        return Parse<TEnum>(value, ignoreCase, false);
    }

    public static TEnum SafeParse<TEnum>([NotNull] string value) where TEnum : struct
    {
        Always.RequiresNotNull(value);

        // Enum.TryParse also accepts numeric text, so "42" succeeds even when no name has that
        // value.
        if (!Enum.TryParse(value, out TEnum result))
        {
            // Failure yields the zero value, which a caller cannot tell apart from successfully
            // parsing a name whose value is zero.
            return default(TEnum);
        }
        return result;
    }

    /// <exclude/>
    [MustUseReturnValue]
    [Pure]
    [NotNull]
    [Throws(typeof(ArgumentException))] // For valid type TEnum
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OverflowException))]
    public static TEnum Parse<TEnum>([NotNull] string value, bool ignoreCase, bool abbreviations) where TEnum : Enum
    {
        Always.RequiresNotNull(value);

        return (TEnum)Parse(typeof(TEnum), value, ignoreCase, abbreviations);
    }

    /// <exclude/>
    [MustUseReturnValue]
    [Pure]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryParse<TEnum>([NotNull] string value, bool ignoreCase, bool abbreviations, [CanBeNull] out TEnum result) where TEnum : Enum

    {
        Always.RequiresNotNull(value);

        // The out parameter is assigned before the call so it has a defined value on the failure
        // path.
        result = default(TEnum);
        Exception exception = TryParse(typeof(TEnum), value, ignoreCase, abbreviations, out object objectResult);
        if (exception != null)
        {
            return exception;
        }
        result = (TEnum)objectResult;
        return null;
    }

    /// <exclude/>
    [MustUseReturnValue]
    [Pure]
    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public static Exception TryParse([NotNull] Type enumType, [NotNull] string value, bool ignoreCase, bool abbreviations, [CanBeNull] out object result)
    {
        Always.RequiresNotNull(enumType);
        Always.RequiresNotNull(value);

        result = null;
        try
        {
            // Only ArgumentException and OverflowException are turned into return values; any
            // other exception still propagates.
            result = Parse(enumType, value, ignoreCase, abbreviations);
            return null;
        }
        catch (ArgumentException argumentException)
        {
            return argumentException;
        }
        catch (OverflowException overflowException)
        {
            return overflowException;
        }
    }

    // ReSharper disable MemberCanBePrivate.Global

    /// <exclude/>
    [MustUseReturnValue]
    [Pure]
    [NotNull]
    // ReSharper disable once UnusedMember.Global
    [Throws(typeof(ArgumentException))] // For valid enumType
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(OverflowException))]
    public static object Parse([NotNull] Type enumType, [NotNull] string value, bool ignoreCase, bool abbreviations)
    {
        Always.RequiresNotNull(enumType);
        Always.RequiresNotNull(value);

        try
        {
            // Process standard parsing first
            return Enum.Parse(enumType, value, ignoreCase);
        }
        catch (ArgumentException argumentException)
        {
            if (abbreviations)
            {
                // On this path the original exception is discarded, and any failure is reported by
                // ParseAbbreviations with its own details.
                return ParseAbbreviations(enumType, value, ignoreCase);
            }

            AddParseExceptionDetails(argumentException, enumType, ignoreCase, abbreviations);
            // A bare throw keeps the original stack trace, and the details added just before
            // travel with the same exception object.
            throw;
        }
    }

    private static void AddParseExceptionDetails(
        [NotNull] ArgumentException argumentException, [NotNull] Type enumType, bool ignoreCase, bool abbreviations)
    {
        argumentException.AddDetail(
FormattableString.Invariant($"Parsing as enumeration value of type \"{enumType}\". Use one or more names or numeric values, separated by commas (,)."));
        argumentException.AddDetail(
            "Valid names: " + String.Join(", ", Enum.GetNames(enumType).Ellipt(10, "...")) + ".");
        List<string> flags = new List<string>();
        if (!ignoreCase)
        {
            flags.Add("The value is case-sensitive.");
        }
        if (!abbreviations)
        {
            flags.Add("Abbreviations are not allowed.");
        }
        // When both case-insensitivity and abbreviations are enabled, no third detail is added.
        if (flags.Count != 0)
        {
            argumentException.AddDetail(String.Join(" ", flags));
        }
    }

    /// <exclude/>
    [MustUseReturnValue]
    [Pure]
    [NotNull]
    private static object ParseAbbreviations([NotNull] Type enumType, [NotNull] string value, bool ignoreCase)
    {
        string[] names = Enum.GetNames(enumType);

        // Each comma-separated element is resolved independently, so flag combinations such as
        // "re, gr" can be abbreviated element by element.
        string[] stringElements = value.Split(',');
        List<string> ambiguousStringElements = new List<string>();
        List<string> resultStringElements = new List<string>();
        foreach (string element in stringElements)
        {
            string trimmedElement = element.Trim();

            // Do a "brute-force search" on all the names, because it works
            // with any enumeration type, flags or non-flags
            List<string> selectedNames = names
                .Where(s => s.StartsWith(trimmedElement, ignoreCase, CultureInfo.CurrentCulture))
                .Take(2).ToList();
            string resultStringElement;
            switch (selectedNames.Count)
            {
                // With names Alpha, Beta and Bravo, "a" expands to "Alpha".
                case 1:
                    resultStringElement = selectedNames[0];
                    break;
                // "b" matches both Beta and Bravo and is recorded as ambiguous. An exact name that
                // is also the prefix of a longer name, such as Red with RedDark, lands here too,
                // but it still parses because the element is kept unchanged.
                case 2:
                    ambiguousStringElements.Add(trimmedElement);
                    resultStringElement = element;
                    break;
                // Zero matches keep the element as typed, so numeric elements such as "3" still
                // reach Enum.Parse.
                default:
                    resultStringElement = element;
                    break;
            }
            resultStringElements.Add(resultStringElement);
        }
        // Untrimmed elements are rejoined as they were typed, because Enum.Parse tolerates
        // whitespace around comma-separated items.
        string resultString = String.Join(",", resultStringElements);
        try
        {
            return Enum.Parse(enumType, resultString, ignoreCase);
        }
        catch (ArgumentException argumentException)
        {
            // Ambiguities are reported only when the retry fails; an ambiguous element that is
            // itself an exact name parses without any complaint.
            if (ambiguousStringElements.Count != 0)
            {
                string quotedAmbiguousStringElements = String.Join(", ",
                    ambiguousStringElements.Select(s => "'" + s + "'"));
                argumentException.AddDetail(
                    "Ambiguous abbreviation match(es): " + quotedAmbiguousStringElements + ".");
            }
            // The value true is passed so the details omit the "Abbreviations are not allowed"
            // sentence, since abbreviations were attempted.
            AddParseExceptionDetails(argumentException, enumType, ignoreCase, true);
            throw;
        }
    }

    // ReSharper restore MemberCanBePrivate.Global
}
