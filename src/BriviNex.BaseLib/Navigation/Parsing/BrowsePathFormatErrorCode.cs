using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Navigation.Parsing;

/// <summary>
/// Values of the <b>BrowsePathFormatErrorCode</b> type indicate the error cause detected during parsing the path string.
/// </summary>
/// <remarks>
/// The format of the path string does not allow strict grammar enforcement. As such, several situations are undefined.
/// The errors denoted with <b>BrowsePathFormatErrors</b> are specific for detecting the situations where the grammar is taken beyond its limits which would then
/// lead to further strange situations. These errors are not that useful for "debugging", as a client would not remedy these situations anyway.
/// </remarks>

[ComVisible(true)]
[CLSCompliant(true)]
[Guid("A2A9082F-3F2E-4F9C-81B9-AB67010EC17F")]
[Description("Enumeration of possible format error codes in a browse path string.")]
public enum BrowsePathFormatErrorCode
{
    /// <summary>
    /// No format error in a browse path.
    /// </summary>
    [Description("No format error in a browse path.")]
    None,

    /// <summary>
    /// Browse path is not relative.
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
    ReferenceTooDeep
}
