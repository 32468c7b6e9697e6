namespace BriviNex.BaseLib.Formatting;

/// <summary>
///    Type of a formatting element for value.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
public enum FormatElementType
{
    /// <summary>
    ///    Literal type - a string of characters copied unchanged to the output.
    /// </summary>
    Literal = 0,

    /// <summary>
    ///    Custom format type - this element holds custom format.
    /// </summary>
    CustomFormat = 1,
}
