using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Defines the initial place of terminal nodes in the form of the Browse Nodes Form.
    /// </summary>
    [ComVisible(false)]
    public enum BrowseTerminalNodePlace
    {
        /// <summary>
        /// Prefer the list.
        /// </summary>
        PreferList,

        /// <summary>
        /// Prefer the tree.
        /// </summary>
        PreferTree
    }
}
