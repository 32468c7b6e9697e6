using System;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines constant that specify the look and behavior of the browse nodes control in a forms designer.
    /// </summary>
    [Designable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum BrowseNodesControlDesignStyle
    {
        /// <summary>
        /// Do not use predefined values in the designer.
        /// </summary>
        None,

        /// <summary>
        /// Prepare the control for standalone use.
        /// </summary>
        OnlyOne,

        /// <summary>
        /// Prepare the control for standalone use.
        /// </summary>
        Single,

        /// <summary>
        /// Prepare the control to be used as the first of two related controls (for example for OPC Data Access).
        /// </summary>
        Master,

        /// <summary>
        /// Prepare the control to be used as the second of two related controls (for example for OPC Data Access).
        /// </summary>
        Slave,

        /// <summary>
        /// Customized style.
        /// </summary>
        Customized = byte.MaxValue,
    }
}
