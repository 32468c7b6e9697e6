using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms;

/// <summary>
/// Icon to be displayed on a balloon-window.
/// </summary>
[ComVisible(false)]
public enum BalloonIcon
{
    /// <summary>
    /// Do not show any icon.
    /// </summary>
    None = 0,

    /// <summary>
    /// Show "Information" icon.
    /// </summary>
    Info = 1,

    /// <summary>
    /// Show "Warning" icon.
    /// </summary>
    Warning = 2,

    /// <summary>
    /// Show "Error" icon.
    /// </summary>
    Error = 3,
}
