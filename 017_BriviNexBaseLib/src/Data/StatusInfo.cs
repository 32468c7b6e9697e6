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
    Error = 3
}

}
