using System;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines constant that indicates the status of a browse nodes control.
    /// </summary>
    [Designable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.ComponentModel.Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [Flags]
    public enum BrowseNodesControlStatus
    {
        /// <summary>
        /// No particular circumstances (constant = 0).
        /// </summary>
        None = 0,

        /// <summary>
        /// The task of adding manually added nodes.
        /// </summary>
        AddingManuallyAdded = 0x0001,

        /// <summary>
        /// The task of adding of a subtree.
        /// </summary>
        AddingSubtree = 0x0002,

        /// <summary>
        /// The task of setting the current path.
        /// </summary>
        SettingCurrentPath = 0x0004,

        /// <summary>
        /// The task of adding selected nodes.
        /// </summary>
        AddingSelectedNodes = 0x0008,

        /// <summary>
        /// The task of adding filters.
        /// </summary>
        AddingFilters = 0x0010,
    }
}
