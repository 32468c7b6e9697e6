namespace BriviNex.BaseLib.Text
{
    #region Using Directives

    using System;
    using System.Diagnostics;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Text.Extensions;
    using BriviNex.BaseLib.Utilities.Internal;

    #endregion

    /// <summary>
    /// Protect-character generic functionality.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CharacterEscaped
    {
        #region Public Static Fields

        /// <summary>
        /// The ampersand character (&amp;), escaped.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static readonly CharacterEscaped Ampersand = new CharacterEscaped('&');

        #endregion

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="escapeCharacter">
        /// The escape character
        /// </param>
        public CharacterEscaped(char escapeCharacter)
        {
            // Store unmodified
            this.EscapeCharacter = escapeCharacter;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The escape character.
        /// </summary>
        public char EscapeCharacter { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Parses an escaped value until a termination condition is true, and unescapes it.
        /// </summary>
        /// <param name="input">
        /// The input to parse. Must not be <c>null</c>.
        /// </param>
        /// <param name="terminate">
        /// The predicate to determine the position where parsing terminates. Must not be <c>null</c>.
        /// </param>
        /// <param name="output">
        /// The output which is the unescaped version of the input, from the beginning up to the termination point. Never set to <c>null</c>.
        /// </param>
        /// <param name="remainder">
        /// The output which is the remainder of the unparsed input substring. Never set to <c>null</c>.
        /// </param>
        [Pure]
        public void ParseAndUnescapeUntil([NotNull] string input, [NotNull] Predicate<string> terminate,
            [NotNull] out string output, [NotNull] out string remainder)
        {
            Always.RequiresNotNull(input, nameof(input));
            Always.RequiresNotNull(terminate, nameof(terminate));

            var outputStringBuilder = new System.Text.StringBuilder();
            var remainderStringBuilder = new System.Text.StringBuilder(input);
            // The predicate sees the whole unparsed remainder at each step, so it can test for a
            // multi-character terminator with StartsWith; checking happens before each character,
            // so an escaped terminator is never tested against its escape character.
            while (!remainderStringBuilder.IsEmpty() && !terminate(remainderStringBuilder.ToString()))
            {
                var c = remainderStringBuilder[0];
                // An escape character makes the next character literal, so an escaped terminator
                // is copied to the output rather than ending the parse.
                if (c == this.EscapeCharacter)
                {
                    // Discard the escape character
                    remainderStringBuilder.Remove(0, 1);
                    // A trailing escape character with nothing after it is dropped and parsing
                    // stops with an empty remainder.
                    if (remainderStringBuilder.IsEmpty())
                        break;
                    c = remainderStringBuilder[0];
                }

                // Append to output
                outputStringBuilder.Append(c);
                // Removing from the front is linear in the remaining length, so parsing long input
                // is quadratic.
                remainderStringBuilder.Remove(0, 1);
            }
            output = outputStringBuilder.ToString();
            remainder = remainderStringBuilder.ToString();
        }

        /// <summary>
        /// Replaces the specified character by its escape sequence.
        /// </summary>
        /// <param name="charToEscape">
        /// The character to escape.
        /// </param>
        /// <param name="value">
        /// The value to be altered. Must not be <c>null</c>.
        /// </param>
        /// <returns>
        /// The value with the character replaced by its escape sequence.
        /// Never returns <c>null</c>.
        /// </returns>
        [Pure]
        [MustUseReturnValue]
        [NotNull]
        public string ReplaceByEscapeSequence(char charToEscape, [NotNull] string value)
        {
            Always.RequiresNotNull(value, nameof(value));

            // Every occurrence is prefixed with the escape character; an escape character already
            // in the value is not doubled, so with escape & and char ; the value "a&;" becomes
            // "a&&;".
            return value.Replace(StringUtilities.FromChar(charToEscape),
                StringUtilities.FromChar(this.EscapeCharacter) + StringUtilities.FromChar(charToEscape));
        }

        /// <summary>
        /// Replaces characters in an ordered manner by their escape sequences: first the escape character
        /// itself, then the rest of characters.
        /// </summary>
        /// <param name="charsToEscape">
        /// The unordered list of characters to escape. Must not be <c>null</c>.
        /// </param>
        /// <param name="value">
        /// The value to be altered. Must not be <c>null</c>.
        /// </param>
        /// <returns>
        /// The value with the chararacters replaced by their escape sequences.
        /// Never returns <c>null</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="charsToEscape"/> or <paramref name="value"/> is <c>null</c>.
        /// </exception>
        [Pure]
        [MustUseReturnValue]
        [NotNull]
        public string ReplaceByEscapeSequence([NotNull] string charsToEscape, [NotNull] string value)
        {
            Always.RequiresNotNull(charsToEscape, nameof(charsToEscape));
            Always.RequiresNotNull(value, nameof(value));

            // An empty value is returned unchanged before any set is built.
            if (string.IsNullOrEmpty(value))
                return value;
            // The set removes duplicate characters so no character is escaped twice.
            var charSetToEscape = new System.Collections.Generic.HashSet<char>(charsToEscape);
            // Escape the escape character first
            if (charSetToEscape.Remove(this.EscapeCharacter))
                value = value.Replace(StringUtilities.FromChar(this.EscapeCharacter),
                    StringUtilities.FromChar(this.EscapeCharacter) + StringUtilities.FromChar(this.EscapeCharacter));
            // Then the rest of characters
            foreach (var charToEscape in charSetToEscape)
                value = value.Replace(StringUtilities.FromChar(charToEscape),
                    StringUtilities.FromChar(this.EscapeCharacter) + StringUtilities.FromChar(charToEscape));
            // The escape character is doubled first; doing it last would double the escapes just
            // added, so "a;" with escape & would become "a&&;" instead of "a&;".
            return value;
        }

        #endregion
    }
}
