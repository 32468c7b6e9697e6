namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines constants that specify the location of BrowseNodesControl filters panel.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum BrowseNodesFilterLocation
    {
        /// <summary>
        /// Filters panel is bottom part of browsing control.
        /// </summary>
        Bottom,

        /// <summary>
        /// Filters panel is top part of browsing control.
        /// </summary>
        Top,
    }
}
