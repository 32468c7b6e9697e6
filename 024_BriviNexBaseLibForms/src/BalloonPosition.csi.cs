using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Defines how the anchor point of a form (such as balloon) is determined.
    /// </summary>
    [ComVisible(false)]
    public enum BalloonPosition
    {
        /// <summary>
        /// Absolute position on the screen.
        /// </summary>
        Absolute = 0,

        /// <summary>
        /// Tracking the specified window rectangle, as retrieved by <see cref="NativeMethods.GetWindowRect"/>.
        /// </summary>
        Track = 1
    }
}
