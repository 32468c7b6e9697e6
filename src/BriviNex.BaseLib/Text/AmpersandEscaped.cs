using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Text
{
    /// <summary>
    ///   Methods for ampersand escaping.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class AmpersandEscaped
    {
        /// <summary>
        ///   The escape character.
        /// </summary>
        public const char EscapeCharacter = '&';

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Returns a string with a specific character escaped by using the ampersand character.
        /// </summary>
        [NotNull]
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
        public static string ReplaceByEscapeSequence(char charToEscape, [NotNull] string value)
        {
            // charToEscape is a char and needs no check. value may be empty but not null.
            ContractUtils.RequiresNotNull(value, "value");
            // The result is never null, even for an empty value. Both Pure attributes let
            // contracts and checkers call this as free of side effects.
            ContractUtils.EnsuresNotNullResult<string>();
            return ReplaceByEscapeSequence(charToEscape.ToString(), value);
        }

        //////////////////////////////////////////////////////////////////////////
        /// <summary>
        ///   Returns a string with specific characters escaped by using the ampersand character.
        /// </summary>
        [NotNull]
        [System.Diagnostics.Contracts.Pure]
        [Pure]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static string ReplaceByEscapeSequence([NotNull] string charsToEscape, [NotNull] string value)
        {
            // Either string may be empty; only null is rejected. An empty charsToEscape still
            // passes.
            ContractUtils.RequiresNotNull(charsToEscape, "charsToEscape");
            ContractUtils.RequiresNotNull(value, "value");
            ContractUtils.EnsuresNotNullResult<string>();
            // Each character from the set is preceded by the escape character, e.g. "a/b" with "/" gives "a&/b".
            var stringBuilder = new System.Text.StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (charsToEscape.IndexOf(c) >= 0)
                    stringBuilder.Append(EscapeCharacter);
                stringBuilder.Append(c);
            }
            return stringBuilder.ToString();
        }
    }
}
