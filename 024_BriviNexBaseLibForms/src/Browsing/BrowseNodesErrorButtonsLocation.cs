using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines constants specifying the location where the error panel buttons are placed.
    /// </summary>
    [Designable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum BrowseNodesErrorButtonsLocation
    {
        /// <summary>
        /// Left.
        /// </summary>
        Left,

        /// <summary>
        /// Right.
        /// </summary>
        Right,
    }
}
