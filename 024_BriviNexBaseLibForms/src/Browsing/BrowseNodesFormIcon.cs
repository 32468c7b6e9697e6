namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines constants that specify image data depending on the circumstances (type of node at runtime).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]

    public enum BrowseNodesFormIcon
    {
        /// <summary>
        /// Main image in the form window title bar.
        /// </summary>
        Title = 0,

        /// <summary>
        /// Default image when none circumstance are applied.
        /// </summary>
        NoneImage,

        /// <summary>
        /// Image of an error node.
        /// </summary>
        ErrorNode,

        /// <summary>
        /// Image of a manually added node.
        /// </summary>
        AddedNode,

        /// <summary>
        /// Image of a browsed node.
        /// </summary>
        BrowsedNode,

        /// <summary>
        /// Image of a selectable node.
        /// </summary>
        SelectableNode,

        /// <summary>
        /// Image of a no-selectable node.
        /// </summary>
        NoSelectableNode,
    }
}
