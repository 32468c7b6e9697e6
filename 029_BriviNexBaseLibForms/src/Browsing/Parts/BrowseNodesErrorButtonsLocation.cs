using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Defines the orientation of the additional error box buttons.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    public enum BrowseNodesErrorButtonsLocation
    {
        /// <summary>
        /// Additional buttons are displayed on the left side of table.
        /// </summary>
        Left = 0x00,

        /// <summary>
        /// Additional buttons are displayed on the right side of table.
        /// </summary>
        Right = 0x01
    }
}
