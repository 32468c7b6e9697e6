using System;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// The enumeration of the control design styles.
    /// </summary>
    [Designable]
    internal enum BrowseNodesControlDesignStyle
    {
        /// <summary>
        /// No style.
        /// </summary>
        None = 0,

        /// <summary>
        /// Both panels are visible, the tree panel is wide.
        /// </summary>
        OnlyOne = 0x1,

        /// <summary>
        /// Single control. Vertical layout, only relevant panel is visible, bottom command row is visible.
        /// </summary>
        Single = 0x2,

        /// <summary>
        /// Master of an interconnected pair of controls. Horizontal layout, left panel corresponds to slave control,
        /// right panel to the master. Only relevant panel is visible, bottom command row is visible.
        /// </summary>
        Master = 0x3,

        /// <summary>
        /// Slave of an interconnected pair of controls. Horizontal layout, left panel corresponds to slave control,
        /// right panel to the master. Only relevant panel is visible, bottom command row is not visible.
        /// </summary>
        Slave = 0x4,

        /// <summary>
        /// The control customized without any presumptions.
        /// </summary>
        Customized = 0xff,
    }
}
