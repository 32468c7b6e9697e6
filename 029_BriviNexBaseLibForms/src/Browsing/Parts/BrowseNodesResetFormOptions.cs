using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing.DataModels;
using BriviNex.BaseLib.ComponentModel;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Specifies the options applied when the form is reset.
    /// </summary>
    [ComVisible(false)]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, " + AssemblyNames.BaseLibVSDesign, typeof(UITypeEditor))]
    [Designable]
    [Flags]
    public enum BrowseNodesResetFormOptions
    {
        /// <summary>
        /// The none.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// The clear cache.
        /// </summary>
        ClearCache = 0x1,

        /// <summary>
        /// The collapse branches.
        /// </summary>
        CollapseBranches = 0x2,

        /// <summary>
        /// The expand first level.
        /// </summary>
        ExpandFirstLevel = 0x4,

        /// <summary>
        /// The expand all branches.
        /// </summary>
        ExpandAllBranches = 0x8,

        /// <summary>
        /// The unselect all nodes.
        /// </summary>
        UnselectAllNodes = 0x10,

        /// <summary>
        /// The set current node.
        /// </summary>
        SetCurrentPath = 0x20,

        /// <summary>
        /// The add manually added.
        /// </summary>
        AddManuallyAdded = 0x40,

        /// <summary>
        /// The set selected nodes.
        /// </summary>
        SetSelectedNodes = 0x80,

        /// <summary>
        /// The clear error messages.
        /// </summary>
        ClearErrorMessages = 0x100,

        /// <summary>
        /// The expand last level in current path.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        ExpandLastLevelInCurrentPath = 0x200,

        /// <summary>
        /// The expand node on minimum level in current path.
        /// </summary>

        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        ExpandNodeOnMinimumLevelInCurrentPath = 0x400,

        /// <summary>
        /// The select control by focused node.
        /// </summary>
        SelectControlByFocusedNode = 0x800,

        /// <summary>
        /// The set predefined filters.
        /// </summary>
        SetPredefinedFilters = 0x1000,

        /// <summary>
        /// The reset after inactive.
        /// </summary>
        ResetAfterInactive = 0x2000,

        /// <summary>
        /// The reset default.
        /// </summary>
        ResetDefault = SetPredefinedFilters | SelectControlByFocusedNode | ClearErrorMessages | SetSelectedNodes | AddManuallyAdded | SetCurrentPath | ClearCache | ResetAfterInactive
    }
}
