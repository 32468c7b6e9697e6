using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Represents the status of the control.
    /// </summary>
    [ComVisible(false)]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, " + AssemblyNames.BaseLibVSDesign, typeof(UITypeEditor))]
    [Designable]
    [Flags]
    public enum BrowseNodesControlStatus
    {
        /// <summary>
        /// No operations are being executed.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// Adding some manually added nodes.
        /// </summary>
        AddingManuallyAdded = 0x1,

        /// <summary>
        /// Adding a subtree.
        /// </summary>
        AddingSubtree = 0x2,

        /// <summary>
        /// Setting the current path.
        /// </summary>
        SettingCurrentPath = 0x4,

        /// <summary>
        /// Adding selected nodes.
        /// </summary>
        AddingSelectedNodes = 0x8,

        /// <summary>
        /// Adding nodes by applying new filter values.
        /// </summary>
        AddingFilters = 0x10
    }
}
