using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Internal;
using System.ComponentModel;

namespace BriviNex.BaseLib.Data
{
/// <summary>
/// Basic technology-independent status information. An enumeration of four mutually exclusive status codes (Unknown, Normal, Warning, Error).
/// </summary>
[CLSCompliant(true)]
[ComVisible(true)]
[Description("Basic technology-independent status information. An enumeration of four mutually exclusive status codes (Unknown, Normal, Warning, Error).")]
[Designable]
[DisplayName2("Status Info")]
[Guid("822B1CDC-5E60-4D8F-A4E9-DB7C794F9243")]
public enum StatusInfo
{
    /// <summary>
    /// Unknown status.
    /// </summary>
    [Description("Unknown status.")]
    Unknown = 0,

    /// <summary>
    /// Normal status.
    /// </summary>
    [Description("Normal status.")]
    Normal = 1,

    /// <summary>
    /// Warning status.
    /// </summary>
    [Description("Warning status.")]
    Warning = 2,

    /// <summary>
    /// Error status.
    /// </summary>
    [Description("Error status.")]
    Error = 3,

    // Names that the status of the particular technologies is expressed with; each is the same as one of the four
    // basic codes above.

    /// <summary>
    /// No status (the same as <see cref="Unknown"/>).
    /// </summary>
    [Description("No status.")]
    None = Unknown,

    /// <summary>
    /// Good status (the same as <see cref="Normal"/>).
    /// </summary>
    [Description("Good status.")]
    Good = Normal,

    /// <summary>
    /// Nominal status (the same as <see cref="Normal"/>).
    /// </summary>
    [Description("Nominal status.")]
    Nominal = Normal,

    /// <summary>
    /// OK status (the same as <see cref="Normal"/>).
    /// </summary>
    [Description("OK status.")]
    Ok = Normal,

    /// <summary>
    /// Success (the same as <see cref="Normal"/>).
    /// </summary>
    [Description("Success.")]
    Success = Normal,

    /// <summary>
    /// Uncertain status (the same as <see cref="Warning"/>).
    /// </summary>
    [Description("Uncertain status.")]
    Uncertain = Warning,

    /// <summary>
    /// Bad or uncertain status (the same as <see cref="Warning"/>).
    /// </summary>
    [Description("Bad or uncertain status.")]
    BadOrUncertain = Warning,

    /// <summary>
    /// A failure that can be ignored (the same as <see cref="Warning"/>).
    /// </summary>
    [Description("Ignorable failure.")]
    FailureIgnorable = Warning,

    /// <summary>
    /// Bad status (the same as <see cref="Error"/>).
    /// </summary>
    [Description("Bad status.")]
    Bad = Error,

    /// <summary>
    /// Failure (the same as <see cref="Error"/>).
    /// </summary>
    [Description("Failure.")]
    Failure = Error,

    /// <summary>
    /// An operation that has completed (the same as <see cref="Normal"/>).
    /// </summary>
    [Description("Done.")]
    Done = Normal,

    /// <summary>
    /// An operation that has not completed (the same as <see cref="Unknown"/>).
    /// </summary>
    [Description("Undone.")]
    Undone = Unknown,
}

}
