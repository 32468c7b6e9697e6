using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms;

/// <summary>
/// Position of a balloon-window.
/// </summary>
/// <see cref="Notifier.Position" />
/// <seealso cref="BalloonStyleOptions.Position" />
[ComVisible(false)]
public enum BalloonPosition
{
    /// <summary>
    /// Show the balloon-window at an absolute position.
    /// </summary>
    Absolute,

    /// <summary>
    /// Show the balloon-window relatively to a control; the position will be updated
    /// when the tracked object changes position.
    /// </summary>
    Track,
}
