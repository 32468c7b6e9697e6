namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    ///   Defines constants that identify the place where the terminal node must be displayed.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum BrowseTerminalNodePlace
    {
        /// <summary>
        ///   Displays the terminal node as a leaf in the leaves list view or a branch in the tree view.
        /// </summary>
        PreferList,

        /// <summary>
        ///   Displays the terminal node in the tree view only.
        /// </summary>
        PreferTree
    }
}
