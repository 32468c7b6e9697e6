using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Defines the location of the filter user interface.
    /// </summary>
    [ComVisible(false)]
    public enum BrowseNodesFilterLocation
    {
        /// <summary>
        /// Filter UI is displayed at the bottom of the control.
        /// </summary>
        Bottom = 0x00,

        /// <summary>
        /// Filter UI is displayed at the top of the control.
        /// </summary>
        Top = 0x01,
    }
}
