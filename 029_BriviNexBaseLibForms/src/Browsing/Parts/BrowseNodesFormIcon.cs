using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Represents the table icon identifier.
    /// </summary>
    [ComVisible(false)]
    public enum BrowseNodesFormIcon
    {
        //
        // Has to be in sync with the BaseLib.Browse.Internal Icon enumeration and with
        // icon descriptions in the ValidateRange clause of the BrowseIcon.
        //

        /// <summary>
        /// Title icon identifier.
        /// </summary>
        Title,

        /// <summary>
        /// NoneImage icon identifier.
        /// </summary>
        NoneImage,
        
        /// <summary>
        /// ErrorImage icon identifier.
        /// </summary>
        ErrorNode,

        /// <summary>
        /// AddedImage icon identifier.
        /// </summary>
        AddedNode,

        /// <summary>
        /// BrowsedImage icon identifier.
        /// </summary>
        BrowsedNode,

        /// <summary>
        /// SelectablePositionImage icon identifier.
        /// </summary>
        SelectableNode,

        /// <summary>
        /// NonSelectablePositionImage icon identifier.
        /// </summary>
        NoSelectableNode
    }
}
