using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing;

/// <summary>
/// Enumeration of browse errors levels.
/// </summary>
/// <seealso cref="BrowseNodesFormErrorEventArgs.ErrorLevel" />
[ComVisible(false)]
public enum BrowseErrorLevel
{
    /// <summary>
    /// Error is user interface contract violation.
    /// </summary>
    CodeContractViolation = 0,

    /// <summary>
    /// Error has occurred over browsing.
    /// </summary>
    BrowsingException = 1,

    /// <summary>
    /// Error is evaluating original code for semantics.
    /// </summary>
    SemanticsDataError = 2,

    /// <summary>
    /// Error is original code for presentation.
    /// </summary>
    PresentationDataError = 3,
}
