using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.BaseLib.Aliasing.Internal
{
    /// <summary>
    /// Utility methods related to aliasing.
    /// </summary>
    [ComVisible(false), CLSCompliant(true)]
    [ExceptionContractAnnotation]
    [ExceptionContractVerification(true)]
    public static class AliasingUtilities
    {
        /// <summary>
        /// Alias prefix in an input where the alias is to be used instead of the direct value.
        /// </summary>
        public const string AliasPrefix = "{{";

        /// <summary>
        /// Alias postfix in an input where the alias is to be used instead of the direct value.
        /// </summary>
        public const string AliasPostfix = "}}";

        /// <summary>
        /// Formats alias name into an input text (including the prefix and postfix belonging to the input text).
        /// </summary>
        /// <param name="aliasName">Must not be an empty string.</param>
        [Pure][MustUseReturnValue][NotNull]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public static string FormatAlias([NotNull] string aliasName)
        {
            // Null is checked separately so that a null name raises ArgumentNullException and only
            // an empty one raises ArgumentException.
            Always.RequiresNotNull(aliasName, nameof(aliasName));
            Always.Requires(!String.IsNullOrEmpty(aliasName), "Alias name must not be empty.");

            // Example: "Speed" becomes "{{Speed}}", which IsAlias and ParseAlias accept and turn
            // back into "Speed".
            return AliasPrefix + aliasName + AliasPostfix;
        }

        /// <summary>
        /// Returns true if a string would be recognized as an alias by the methods in
        /// this class.
        /// </summary>
        /// <param name="input">
        /// String to be tested whether it represents an alias.
        /// </param>
        /// <returns>
        /// True if the value passed has the correct alias prefix and postfix, false otherwise.
        /// </returns>
        [Pure]
        [MustUseReturnValue]
        [Throws(typeof(ArgumentNullException))]
        public static bool IsAlias([NotNull] string input)
        {
            Always.RequiresNotNull(input, nameof(input));

            // Ordinal comparison avoids culture-sensitive matching of the braces. This only tests
            // the ends: "{{}}" and even "{{}" pass here although TryParseAlias rejects them as
            // empty or too short to hold a name.
            return (input.StartsWith(AliasPrefix, StringComparison.Ordinal) &&
                    input.EndsWith(AliasPostfix, StringComparison.Ordinal));
        }

        /// <summary>
        /// Returns an alias name that results from parsing an input string.
        /// </summary>
        /// <param name="input">
        /// String to be parsed to derive alias name. It is surrounded by
        /// the alias prefix and postfix.
        /// </param>
        /// <returns>
        /// Alias name.
        /// </returns>

        [Pure]
        [MustUseReturnValue]
        [NotNull]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(FormatException))]
        public static string ParseAlias([NotNull] string input)
        {
            Always.RequiresNotNull(input, nameof(input));

            string aliasName;
            // Parsing is shared with TryParseAlias, so the thrown FormatException carries the same
            // message and error id as the non-throwing form.
            var syntaxException = TryParseAlias(input, out aliasName);
            if (syntaxException != null)
                throw syntaxException;
            return aliasName;
        }

        /// <summary>
        /// Returns an alias name that results from parsing an input string, or null if it didn't pass
        /// the alias syntax.
        /// </summary>
        /// <param name="input">
        /// String to be parsed. It is expected to be surrounded by
        /// the alias prefix and postfix.
        /// </param>
        /// <returns>
        /// Alias name.
        /// </returns>
        [Pure]
        [MustUseReturnValue]
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static string SafeParseAlias([NotNull] string input)
        {
            Always.RequiresNotNull(input, nameof(input));

            // Try parsing as the alias syntax
            string aliasName;
            // Any syntax failure, including an empty name, yields null instead of an exception.
            var syntaxException = TryParseAlias(input, out aliasName);
            if (syntaxException != null)
                return null;
            return aliasName;
        }

        /// <summary>
        /// Tries to parse the alias name.
        /// </summary>
        /// <param name="input">
        /// String to be parsed. It is expected to be surrounded by
        /// the alias prefix and postfix.
        /// </param>
        /// <param name="aliasName">
        /// Alias name that results from a successful parsing.
        /// </param>
        /// <returns>
        /// Null if the string was successfully parsed as a alias expression, or an exception
        /// if it was not.
        /// </returns>

        [Pure]
        [MustUseReturnValue]
        [CanBeNull]
        [Throws(typeof(ArgumentNullException))]
        public static FormatException TryParseAlias([NotNull] string input, [CanBeNull] out string aliasName)
        {
            Always.RequiresNotNull(input, nameof(input));

            // Initialize
            aliasName = null;

            // Check whether the input starts with the alias prefix
            if (!input.StartsWith(AliasPrefix, StringComparison.Ordinal))
                return new FormatException($"Alias \"{input}\" does not start with the alias prefix, \"{AliasPrefix}\".").SetErrorId("BriviNex.{2892661B}");

            // Check ending
            if (!input.EndsWith(AliasPostfix, StringComparison.Ordinal))
                return new FormatException($"Alias \"{input}\" does not end with the alias postfix, \"{AliasPostfix}\".").SetErrorId("BriviNex.{16BACCA3}");

            // Get the name
            aliasName = input.Mid(AliasPrefix.Length).LeftExcept(AliasPostfix.Length);

            // Just in case
            if (string.IsNullOrEmpty(aliasName))
                return new FormatException("Invalid alias \"" + input + "\", the alias name is empty.").SetErrorId("BriviNex.{99C13479}");

            // Reaching here means the input had both markers and a non-empty name between them,
            // e.g. "{{A}}" gives "A".
            return null; // OK
        }
    }
}
