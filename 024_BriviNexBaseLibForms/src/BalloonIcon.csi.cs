using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms
{
    /// <summary>
    /// Defines the specific balloon icons.
    /// </summary>
    [ComVisible(false)]
    public enum BalloonIcon
    {
        /// <summary>
        /// No icon.
        /// </summary>
        None = 0,

        /// <summary>
        /// The "info" icon.
        /// </summary>
        Info = 1,

        /// <summary>
        /// The "warning" icon.
        /// </summary>
        Warning = 2,

        /// <summary>
        /// The "error" icon.
        /// </summary>
        Error = 3
    }
}
