using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms;

/// <summary>
/// Location of a balloon-window specified relatively to an area or <see cref="System.Windows.Forms.Control"/>.
/// </summary>
/// <see cref="Notifier.Align" />
/// <seealso cref="BalloonStyleOptions.Align" />
[ComVisible(false)]
public enum BalloonAlignment
{
    /// <summary>
    /// Upper left corner of the area or <see cref="System.Windows.Forms.Control"/>.
    /// </summary>
    TopLeft,

    /// <summary>
    /// Upper middle point of the area or <see cref="System.Windows.Forms.Control"/>.
    /// </summary>
    TopMiddle,

    /// <summary>
    /// Upper right corner of the area or <see cref="System.Windows.Forms.Control"/>.
    /// </summary>
    TopRight,

    /// <summary>
    /// Left middle point of the area or <see cref="System.Windows.Forms.Control"/>.
    /// </summary>
    LeftMiddle,

    /// <summary>
    /// Right middle point of the area or <see cref="System.Windows.Forms.Control"/>.
    /// </summary>
    RightMiddle,

    /// <summary>
    /// Lower left corner of the area or <see cref="System.Windows.Forms.Control"/>.
    /// </summary>
    BottomLeft,

    /// <summary>
    /// Lower middle point of the area or <see cref="System.Windows.Forms.Control"/>.
    /// </summary>
    BottomMiddle,

    /// <summary>
    /// Lower right corner of the area or <see cref="System.Windows.Forms.Control"/>.
    /// </summary>
    BottomRight,
}
