using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines constants identifying the mode of operation of the browse nodes control.
    /// </summary>
    [Designable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum BrowseNodesFormMode
    {
        /// <summary>
        /// No mode.
        /// </summary>
        None,

        /// <summary>
        /// Selectable - browse for a selectable node on a desired depth level.
        /// </summary>
        Selectable,

        /// <summary>
        /// Node identification - identify existing node on a desired depth level.
        /// </summary>
        NodeIdentification,
    }
}
