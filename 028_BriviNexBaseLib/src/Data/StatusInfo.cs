namespace BriviNex.BaseLib.Data;

/// <summary>
///    Basic technology-independent status information. An enumeration of four mutually
///    exclusive status codes (Unknown, Normal, Warning, Error).
/// </summary>
[BriviNex.BaseLib.Annotations.Designable]
[System.Runtime.InteropServices.ComVisible(true)]
[System.CLSCompliant(true)]
[System.ComponentModel.Description("Basic technology-independent status information. An enumeration of four mutually exclusive status codes (Unknown, Normal, Warning, Error).")]
[System.Runtime.InteropServices.Guid("822B1CDC-5E60-4D8F-A4E9-DB7C794F9243")]
public enum StatusInfo
{
    /// <summary>
    ///    Unknown status.
    /// </summary>
    [System.ComponentModel.Description("Unknown status.")]
    Unknown = 0,

    /// <summary>
    ///    Normal status.
    /// </summary>
    [System.ComponentModel.Description("Normal status.")]
    Normal = 1,

    /// <summary>
    ///    Warning status.
    /// </summary>
    [System.ComponentModel.Description("Warning status.")]
    Warning = 2,

    /// <summary>
    ///    Error status.
    /// </summary>
    [System.ComponentModel.Description("Error status.")]
    Error = 3,
}
