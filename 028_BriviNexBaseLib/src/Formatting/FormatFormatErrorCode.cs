namespace BriviNex.BaseLib.Formatting;

/// <summary>
///    Code of an error found in a format string.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public enum FormatFormatErrorCode
{
    /// <summary>
    ///    No error has occurred.
    /// </summary>
    None = 0,

    /// <summary>
    ///    Empty format.
    /// </summary>
    EmptyFormat = 1,

    /// <summary>
    ///    Section separator expected.
    /// </summary>
    SectionSeparatorExpected = 2,

    /// <summary>
    ///    String ends before literal escape character is encountered.
    /// </summary>
    IncompleteCharacterEscape = 3,

    /// <summary>
    ///    String ends before literal string is terminated.
    /// </summary>
    IncompleteLiteralString = 4,

    /// <summary>
    ///    Command parameter not closed (a right bracket expected).
    /// </summary>
    ParameterNotClosed = 5,
}
