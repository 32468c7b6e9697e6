using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents the control view to be updated by the specified function.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Usage", "CA2217:DoNotMarkEnumsWithFlags")]
    [Flags]
    public enum BrowseNodesFormViews
    {
        /// <summary>
        /// Represents empty value.
        /// </summary>
        None = 0,

        /// <summary>
        /// Represents the tree view parts of the control.
        /// </summary>
        Tree = 0x1,

        /// <summary>
        /// Represents the list view parts of the control.
        /// </summary>
        List = 0x2,

        /// <summary>
        /// Represents the selected view parts of the control.
        /// </summary>
        Selected = 0x4,

        /// <summary>
        /// Represents the information view parts of the control.
        /// </summary>
        Info = 0x8,

        /// <summary>
        /// Represents all views.
        /// </summary>
        AllViews = 0xff
    }
}
