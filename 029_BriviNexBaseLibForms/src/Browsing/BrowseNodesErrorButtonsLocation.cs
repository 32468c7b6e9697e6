using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Enumeration of possible locations of buttons associated with displaying browsing errors.
    /// </summary>
    /// <seealso cref="BrowseNodesDivisionStyleOptions.ErrorButtonsLocation" />
    [Designable]
    [ComVisible(false)]
    public enum BrowseNodesErrorButtonsLocation
    {
        /// <summary>Buttons are located on the left.</summary>
        Left,

        /// <summary>Buttons are located on the right.</summary>
        Right,
    }
}
