using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Option values used in the <see cref="BrowseNodesForm.ResetForm(BrowseNodesResetFormOptions)" /> method.
    /// </summary>
    [Flags]
    [Designable]
    [ComVisible(false)]
    [Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.40.251.1, " +
            "Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    public enum BrowseNodesResetFormOptions
    {
        /// <summary>Resets all settings.</summary>
        None = 0,

        /// <summary>Clears the cache.</summary>
        ClearCache = 1,

        /// <summary>Collapses branches.</summary>
        CollapseBranches = 1 << 1,

        /// <summary>Expands first level.</summary>
        ExpandFirstLevel = 1 << 2,

        /// <summary>Expands all branches.</summary>
        ExpandAllBranches = 1 << 3,

        /// <summary>Unselects all nodes.</summary>
        UnselectAllNodes = 1 << 4,

        /// <summary>Sets current path.</summary>
        SetCurrentPath = 1 << 5,

        /// <summary>Adds manually.</summary>
        AddManuallyAdded = 1 << 6,

        /// <summary>Sets selected nodes.</summary>
        SetSelectedNodes = 1 << 7,

        /// <summary>Clears error messages.</summary>
        ClearErrorMessages = 1 << 8,

        /// <summary>Expand the last level in the current path.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        ExpandLastLevelInCurrentPath = 1 << 9,

        /// <summary>Expand the node on a minimum level in the current path.</summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        ExpandNodeOnMinimumLevelInCurrentPath = 1 << 10,

        /// <summary>Select the appropriate <see cref="BrowseNodesControl"/> in
        /// <see cref="BrowseNodesPanel"/> used the last.</summary>
        SelectControlByFocusedNode = 1 << 11,

        /// <summary>Reset both filters by predefined its.</summary>
        SetPredefinedFilters = 1 << 12,

        /// <summary>Reset after inactive state.</summary>
        ResetAfterInactive = 1 << 13,

        /// <summary>Default reset: clears the cache, sets the current path, adds manually added nodes,
        /// sets selected nodes, clears error messages, selects the appropriate control,
        /// applies predefined filters, and resets after inactive state.</summary>
        ResetDefault = ClearCache 
            | SetCurrentPath 
            | AddManuallyAdded 
            | SetSelectedNodes 
            | ClearErrorMessages
            | SelectControlByFocusedNode 
            | SetPredefinedFilters 
            | ResetAfterInactive,
    }
}
