/*
 * Maps a browse path format error code to its resource message and wraps both, with an optional
 * inner exception, in a StringParsingError. The parser builds each error it reports through these
 * methods.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Navigation.Parsing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Text.Extensions;

#pragma warning disable 1591     // https://msdn.microsoft.com/en-us/library/87ex1ays(v=vs.110).aspx

namespace BriviNex.BaseLib.Navigation.Parsing
{
internal static class BrowsePathParserUtilities
{
    [NotNull]
    public static IStringParsingError CreateError(BrowsePathFormatErrorCode code)
    {
        // Convenience overload that passes no inner exception.
        return CreateError(code, null);
    }

    [NotNull]
    public static IStringParsingError CreateError(BrowsePathFormatErrorCode code, [CanBeNull] Exception innerException)
    {
        string message;

        // Each code that has a message is listed explicitly, so a new code added to the enum falls
        // through to the throwing default until it gets a case here.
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
            // None and undefined numeric values cannot become an error object; the exception
            // message carries the numeric code so an unexpected value can be identified.
            case BrowsePathFormatErrorCode.None:
            default:
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, "Invalid browse path format error code ({0}).", (int)code),
                    "code").SetErrorId("BriviNex.{50D9714E}");
        }

        // The original code is kept on the error, which lets FormatErrorMessage print it as the
        // symbolic code.
        return new StringParsingError(code, message, innerException);
    }
}

}
