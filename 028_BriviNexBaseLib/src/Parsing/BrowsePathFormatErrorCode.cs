#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Parsing
{
    #region Enumeration BrowsePathFormatErrorCode

    /// <summary>
    /// Enumeration of possible format error codes in a browse path string.
    /// </summary>
    /// <seealso cref="BrowsePathFormatException.Code" />
    /// <seealso cref="BrowsePathParser.ParseFormat" />
    /// <seealso cref="BrowsePathParser.ParseFormatOrLog" />
    /// <seealso cref="BrowsePathParser.ParseFormatOrLogExc" />
    /// <seealso cref="BrowsePathParserExtensionMethods.ParseBrowsePathFormat" />
    /// <seealso cref="BrowsePathParserExtensionMethods.ParseBrowsePathFormatOrFormatException" />
    /// <seealso cref="BrowsePathParserExtensionMethods.ParseBrowsePathFormatOrLog" />
    /// <seealso cref="BrowsePathParserExtensionMethods.ParseBrowsePathFormatOrLogExc" />
    [CLSCompliant(true), ComVisible(true), Description("Enumeration of possible format error codes in a browse path string.")]
    [Guid("A2A9082F-3F2E-4F9C-81B9-AB67010EC17F")]
    public enum BrowsePathFormatErrorCode
    {
        /// <summary>
        /// No format error in a browse path.
        /// </summary>
        [Description("No format error in a browse path.")]
        None,

        /// <summary>
        /// The browse path is not relative.
        /// </summary>
        [Description("The browse path is not relative.")]
        NotRelative,

        /// <summary>
        /// No base path given for a relative browse path.
        /// </summary>
        [Description("No base path given for a relative browse path.")]
        RelativeWithNoBase,

        /// <summary>
        /// Badly formed escape sequence.
        /// </summary>
        [Description("Badly formed escape sequence.")]
        BadlyFormedEscape,

        /// <summary>
        /// Empty element in a browse path.
        /// </summary>
        [Description("Empty element in a browse path.")]
        EmptyElement,

        /// <summary>
        /// Invalid browse name.
        /// </summary>
        [Description("Invalid browse name.")]
        InvalidBrowseName,

        /// <summary>
        /// Invalid reference in a browse path.
        /// </summary>
        [Description("Invalid reference in a browse path.")]
        InvalidReference,

        /// <summary>
        /// Unknown reference in a browse path.
        /// </summary>
        [Description("Unknown reference in a browse path.")]
        UnknownReference,
        
        /// <summary>
        /// Reference in a browse path is too deep.
        /// </summary>
        [Description("Reference in a browse path is too deep.")]
        ReferenceTooDeep,        
    }

    #endregion
}
