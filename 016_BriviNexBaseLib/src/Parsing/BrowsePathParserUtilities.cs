/*
 * Maps each BrowsePathFormatErrorCode to its localized message from Resource1 and wraps the code,
 * the message and an optional inner exception in a StringParsingError. The one-argument overload
 * forwards to the two-argument one. Eight codes have messages; any other value raises
 * ArgumentException instead of producing an error object.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Framework;

namespace BriviNex.BaseLib.Parsing
{
    internal static class BrowsePathParserUtilities
    {
        [NotNull]
        public static IStringParsingError CreateError(BrowsePathFormatErrorCode code)
        {
            Contract.Ensures(Contract.Result<IStringParsingError>() != null);

            // Passing null explicitly keeps a single mapping from codes to messages in the
            // overload below.
            IStringParsingError result = CreateError(code, null);
            return result;
        }

        [NotNull]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public static IStringParsingError CreateError(BrowsePathFormatErrorCode code, [CanBeNull] Exception innerException)
        {
            Contract.Ensures(Contract.Result<IStringParsingError>() != null);

            string message;
            switch (code)
            {
                case BrowsePathFormatErrorCode.BadlyFormedEscape:
                    message = Resource1.BrowsePath_FormatErrorMessage_BadlyFormedEscape;
                    break;
                case BrowsePathFormatErrorCode.RelativeWithNoBase:
                    message = Resource1.BrowsePath_FormatErrorMessage_RelativeWithNoBase;
                    break;
                case BrowsePathFormatErrorCode.NotRelative:
                    message = Resource1.BrowsePath_FormatErrorMessage_NotRelative;
                    break;
                case BrowsePathFormatErrorCode.InvalidReference:
                    message = Resource1.BrowsePath_FormatErrorMessage_InvalidReference;
                    break;
                case BrowsePathFormatErrorCode.UnknownReference:
                    message = Resource1.BrowsePath_FormatErrorMessage_UnknownReference;
                    break;
                case BrowsePathFormatErrorCode.ReferenceTooDeep:
                    message = Resource1.BrowsePath_FormatErrorMessage_ReferenceTooDeep;
                    break;
                case BrowsePathFormatErrorCode.EmptyElement:
                    message = Resource1.BrowsePath_FormatErrorMessage_EmptyElement;
                    break;
                case BrowsePathFormatErrorCode.InvalidBrowseName:
                    message = Resource1.BrowsePath_FormatErrorMessage_InvalidBrowseName;
                    break;
                // An undefined value such as (BrowsePathFormatErrorCode)99 lands here and produces
                // the message "Invalid browse path format error code (99)." with "code" as the
                // parameter name.
                default:
                    string exceptionMessage = String.Format(CultureInfo.CurrentCulture,
                        "Invalid browse path format error code ({0}).", (int)code);
                    throw new ArgumentException(exceptionMessage, "code");
            }

            // Every mapped case assigns message, so this assertion relies on each Resource1 entry
            // returning a non-null string.
            Contract.Assert(message != null);

            IStringParsingError result = new StringParsingError(code, message, innerException);
            return result;
        }
    }
}
