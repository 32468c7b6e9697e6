using System;
using System.Globalization;
using Text = System.Text;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Text.Extensions;

namespace BriviNex.BaseLib.Utilities.Internal
{
    /// <summary>
    /// String utilities.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class StringUtilities
    {
        #region Constants

        /// <summary>
        /// String to use for a <c>null</c> value.
        /// </summary>
        public const string NullValueString = "null";

        #endregion

        /// <summary>
        /// True if a given string equals any of list of strings
        /// </summary>
        public static bool EqualsOneOf([NotNull] string a, [ItemNotNull, NotNull] string[] bs, StringComparison stringComparison)
        {
            Always.RequiresNotNull(a, nameof(a));
            Always.RequiresAllNotNull(bs, nameof(bs));

            return Array.Exists(bs, b => string.Equals(a, b, stringComparison));
        }

        /// <summary>
        /// Formats an object to a string using an exact format and a format provider.
        /// </summary>
        /// <param name="formatProvider">
        /// The format provider used for formatting <paramref name="argument"/>.
        /// </param>
        /// <param name="format">
        /// The exact format used for formatting <paramref name="argument"/>.
        /// </param>
        /// <param name="argument">
        /// The object to format.
        /// </param>
        /// <remarks>
        /// Unlike <see cref="Text.StringBuilder.Format(IFormatProvider,string,object)"/>
        /// and <see cref="string.Format(IFormatProvider,string,object)"/>,
        /// no curly brackets are needed around the <paramref name="format"/>.
        /// </remarks>
        [Pure, MustUseReturnValue, NotNull]
        public static string FormatObject([CanBeNull] IFormatProvider formatProvider, [CanBeNull] string format, [CanBeNull] object argument)
        {
            if (string.IsNullOrEmpty(format))
            {
                // With no format, objects are formatted through FormatToString with array limits,
                // and a null argument or null result becomes an empty string, not "null".
                return (argument != null) ? argument.FormatToString(formatProvider, new ArrayFormattingParameters(20, 5, 3)) ?? string.Empty : string.Empty;
            }
            else
            {
                // The doubled braces escape to literal braces, so format "N2" becomes "{0:N2}".
                // The invariant culture keeps this wrapper step independent of the caller's
                // culture.
                var actualFormat = string.Format(CultureInfo.InvariantCulture, "{{0:{0}}}", format);
                // A format containing braces or other invalid text makes string.Format throw
                // FormatException here.
                return string.Format(formatProvider, actualFormat, argument);
            }
        }

        /// <summary>
        /// Formats an object to a string using an exact format, using format provider of the current culture.
        /// </summary>
        /// <param name="argument">
        /// The object to format.
        /// </param>
        /// <remarks>
        /// Unlike <see cref="Text.StringBuilder.Format(IFormatProvider,string,object)"/>
        /// and <see cref="string.Format(IFormatProvider,string,object)"/>,
        /// no curly brackets are needed around the <paramref name="argument"/>.
        /// </remarks>
        [Pure, MustUseReturnValue, NotNull]
        public static string FormatObject([CanBeNull] object argument)
        {
            // The cast selects the string overload. Without it, a null literal would be ambiguous
            // with the provider overload.
            return FormatObject((string) null, argument);
        }

        /// <summary>
        /// Formats an object to a string using an exact format, using format provider of the current culture.
        /// </summary>
        /// <param name="format">
        /// The exact format used for formatting <paramref name="argument"/>.
        /// </param>
        /// <param name="argument">
        /// The object to format.
        /// </param>
        /// <remarks>
        /// Unlike <see cref="Text.StringBuilder.Format(IFormatProvider,string,object)"/>
        /// and <see cref="string.Format(IFormatProvider,string,object)"/>,
        /// no curly brackets are needed around the <paramref name="format"/>.
        /// </remarks>
        [Pure, MustUseReturnValue, NotNull]
        public static string FormatObject([CanBeNull] string format, [CanBeNull] object argument)
        {
            return FormatObject(CultureInfo.CurrentCulture, format, argument);
        }

        /// <summary>
        /// Formats a value to a string using an exact format and a format provider.
        /// </summary>
        /// <param name="formatProvider">
        /// The format provider used for formatting <paramref name="argument"/>.
        /// </param>
        /// <param name="format">
        /// The exact format used for formatting <paramref name="argument"/>.
        /// </param>
        /// <param name="argument">
        /// The object to format; can be null.
        /// </param>
        /// <remarks>
        /// <para>Unlike <see cref="Text.StringBuilder.Format(IFormatProvider,string,object)"/>
        /// and <see cref="string.Format(IFormatProvider,string,object)"/>,
        /// no curly brackets are needed around the <paramref name="format"/>.</para>
        /// <para>If <paramref name="argument"/> is <c>null</c>, the string "null" is returned.</para>
        /// </remarks>
        [Pure, MustUseReturnValue, NotNull]
        public static string FormatValue([CanBeNull] IFormatProvider formatProvider, [CanBeNull] string format, [CanBeNull] object argument)
        {
            // Unlike FormatObject, a null argument gives the text "null" rather than an empty
            // string.
            return (argument != null) ? FormatObject(formatProvider, format, argument) : NullValueString;
        }

        /// <summary>
        /// Formats a value to a string using an exact format, using format provider of the current culture.
        /// </summary>
        /// <param name="argument">
        /// The object to format; can be null.
        /// </param>
        /// <remarks>
        /// <para>Unlike <see cref="Text.StringBuilder.Format(IFormatProvider,string,object)"/>
        /// and <see cref="string.Format(IFormatProvider,string,object)"/>,
        /// no curly brackets are needed around the <paramref name="argument"/>.</para>
        /// <para>If <paramref name="argument"/> is <c>null</c>, the string "null" is returned.</para>
        /// </remarks>
        [Pure, MustUseReturnValue, NotNull]
        public static string FormatValue([CanBeNull] object argument)
        {
            return FormatValue((string) null, argument);
        }

        /// <summary>
        /// Formats a value to a string using an exact format, using format provider of the current culture.
        /// </summary>
        /// <param name="format">
        /// The exact format used for formatting <paramref name="argument"/>.
        /// </param>
        /// <param name="argument">
        /// The object to format; can be null.
        /// </param>
        /// <remarks>
        /// <para>Unlike <see cref="Text.StringBuilder.Format(IFormatProvider,string,object)"/>
        /// and <see cref="string.Format(IFormatProvider,string,object)"/>,
        /// no curly brackets are needed around the <paramref name="format"/>.</para>
        /// <para>If <paramref name="argument"/> is <c>null</c>, the string "null" is returned.</para>
        /// </remarks>
        [Pure, MustUseReturnValue, NotNull]
        public static string FormatValue([CanBeNull] string format, [CanBeNull] object argument)
        {
            return FormatValue(CultureInfo.CurrentCulture, format, argument);
        }

        /// <summary>
        /// Returns the given character as a string.
        /// </summary>
        [Pure, MustUseReturnValue, NotNull]
        public static string FromChar(char value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts lines (strings that do not contain End-Of-Line chars) to a text string (string that can contain End-Of-Line chars).
        /// </summary>
        /// <param name="lines">
        /// One or more lines (strings that do not contain End-Of-Line chars).
        /// </param>
        /// <returns>
        /// A text string (string that can contain End-Of-Line chars) representing <paramref name="lines"/>.
        /// </returns>
        [NotNull]
        public static string FromLines([NotNull] System.Collections.Generic.IEnumerable<string> lines)
        {
            // An empty sequence gives an empty string. Null items are joined as empty lines.
            return string.Join(Environment.NewLine, Always.PassThroughNonNull(lines, nameof(lines)));
        }

        /// <summary>
        /// True if a non-null string is empty. Similar to <see cref="string.IsNullOrEmpty"/>
        /// but <c>null</c> is not treated as empty.
        /// </summary>
        [Pure, MustUseReturnValue]
        public static bool IsNonNullAndEmpty([CanBeNull] string input)
        {
            return (input != null) && (input.Length == 0);
        }

        /// <summary>
        /// Joins (concatenates) together non-empty values with a specified separator.
        /// </summary>
        /// <param name="separator">
        /// The separator to consider as non-empty and to use for joining.
        /// </param>
        /// <param name="values">
        /// The values to consider for joining (concatenating).
        /// </param>
        [NotNull]
        public static string JoinValuesThatAreNotEmpty([NotNull] string separator, [NotNull] System.Collections.Generic.IEnumerable<string> values)
        {
            Always.RequiresNotNull(separator, nameof(separator));
            Always.RequiresNotNull(values, nameof(values));

            // Null and empty values are dropped, so no doubled separators appear. Whitespace-only
            // values are kept.
            return string.Join(separator, System.Linq.Enumerable.Where(values, s => !string.IsNullOrEmpty(s)));
        }

        /// <summary>
        /// Creates textual indent of a tree item.
        /// </summary>
        [NotNull]
        public static string MakeTreeIndentation([NotNull] bool[] isLastIndicators, int indentWidth, int leadWidth)
        {
            Always.RequiresNotNull(isLastIndicators, nameof(isLastIndicators));
            Always.Requires<ArgumentOutOfRangeException>(indentWidth >= 1, nameof(indentWidth));
            Always.Requires<ArgumentOutOfRangeException>(leadWidth >= 1, nameof(leadWidth));

            // Index 0 is the root level and emits nothing. Each later entry adds one column group,
            // and the last entry is the item itself.
            var count = isLastIndicators.Length;

            var result = new System.Text.StringBuilder();

            // An array of length 0 or 1 yields an empty string.
            for (int i = 1; i < count; i++)
            {
                bool isLeaf = i == (count - 1);
                bool isLast = isLastIndicators[i];
                // Ancestor levels draw a vertical bar while that ancestor still has siblings
                // below. The item's own level draws a branch or a corner.
                char symbol = isLeaf ? (isLast ? '└' : '├') : (isLast ? ' ' : '│');
                result.Append(symbol);
                if (isLeaf)
                    result.Append('─', leadWidth);
                else
                    result.Append(' ', indentWidth - 1);
            }

            return result.ToString();
        }

        /// <summary>
        /// Returns <c>string.Empty</c> (<c>""</c>) if input is <c>null</c>; input itself otherwise.
        /// </summary>
        /// <param name="input">
        /// The string to check for nulls.
        /// </param>
        [NotNull]
        public static string NullToEmpty([CanBeNull] string input)
        {
            return input ?? string.Empty;
        }


        /// <summary>
        /// Returns an ordered list.
        /// </summary>
        /// <param name="values">
        /// The values.
        /// </param>
        [NotNull]
        public static string OrderedList([NotNull] System.Collections.Generic.IEnumerable<string> values)
        {
            Always.RequiresNotNull(values, nameof(values));

            var result = new System.Text.StringBuilder();
            var index = 1;

            foreach (var value in values)
            {
                // Numbering starts at 1. Every item, including the last, ends with a line break,
                // and null values print as empty.
                result.AppendFormatLine(CultureInfo.CurrentCulture, "{0}. {1}", index, value);
                index++;
            }

            return result.ToString();
        }

        /// <summary>
        /// Determines whether two strings is non-null and have the same value. Raises no exceptions.
        /// </summary>
        /// <remarks>
        /// The method returns <c>true</c> if both strings are non-null and have the same value. The method returns
        /// <c>false</c> in all the other cases, including the case when one or both of the arguments is <c>null</c>.
        /// The method ignores the current culture, and uses ordinal (CLR) comparison.
        /// </remarks>
        /// <param name="a">The first string to compare..</param>
        /// <param name="b">The second string to compare.</param>
        /// <param name="ignoreCase">
        /// If <c>true</c>, a case-insensitive comparison is performed; if <c>false</c>,
        /// a case-sensitive comparison is performed.
        /// </param>
        public static bool OrdinalEquals([CanBeNull] string a, [CanBeNull] string b, bool ignoreCase)
        {
            // Null arguments never compare equal here, even when both are null.
            return (a != null) && (b != null) && string.Equals(a, b, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        /// <summary>
        /// Returns <c>""</c> (empty string) if input is <c>null</c>; input itself otherwise.
        /// </summary>
        /// <param name="input">
        /// The input string.
        /// </param>
        [NotNull]
        public static string ToNonNull([CanBeNull] string input)
        {
            return input ?? "";
        }

        /// <summary>
        /// Tries to format using the passed in format string.
        /// </summary>
        /// <param name="provider">
        /// An object that supplies culture-specific formatting information.
        /// </param>
        /// <param name="format">The format string to use.</param>
        /// <param name="arg0">The only parameter to format into the format string.</param>
        /// <param name="result">The formatted string or <c>null</c>.</param>
        [CanBeNull, Pure]
        public static Exception TryFormat([CanBeNull] IFormatProvider provider, [NotNull] string format,
            [CanBeNull] object arg0, [CanBeNull] out string result)
        {
            Always.RequiresNotNull(format, nameof(format));

            result = null;
            try
            {
                // Only FormatException is caught and returned. Other exceptions still propagate,
                // and result stays null on failure.
                result = string.Format(provider, format, arg0);
            }
            catch (FormatException exception)
            {
                return exception;
            }

            return null;
        }

        /// <summary>
        /// Returns an unordered list.
        /// </summary>
        /// <param name="values">
        /// The values.
        /// </param>
        [NotNull]
        public static string UnorderedList([NotNull] System.Collections.Generic.IEnumerable<string> values)
        {
            Always.RequiresNotNull(values, nameof(values));

            var result = new System.Text.StringBuilder();

            foreach (var value in values)
            {
                result.AppendFormatLine(CultureInfo.CurrentCulture, "- {0}", value);
            }

            return result.ToString();
        }
    }
}
