using System;
using System.Diagnostics.CodeAnalysis;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines constants indicating the options of the BrowseNodesControl.ResetForm method.
    /// </summary>
    [System.ComponentModel.Editor("BriviNex.BaseLib.Design.FlagsEnumEditor, BriviNex.BaseLibDesign, Version=5.35.1173.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(System.Drawing.Design.UITypeEditor))]
    [Designable]
    [System.Runtime.InteropServices.ComVisible(false)]
    [Flags]
    public enum BrowseNodesResetFormOptions
    {
        /// <summary>
        /// No option (constant = 0).
        /// </summary>
        None = 0x0000,

        /// <summary>
        /// Clear cache of browsed nodes. Only empty control.
        /// </summary>
        ClearCache = 0x0001,

        /// <summary>
        /// Collapse all branches in the tree view. Branches can be collapsed by an user too.
        /// </summary>
        CollapseBranches = 0x0002,

        /// <summary>
        /// Expand the first level in the tree view. If branches collapsed, there is only the first level option.
        /// </summary>
        ExpandFirstLevel = 0x0004,

        /// <summary>
        /// Expand all branches in the tree view.
        /// </summary>
        ExpandAllBranches = 0x0008,

        /// <summary>
        /// Unselect all nodes in all control.
        /// </summary>
        UnselectAllNodes = 0x0010,

        /// <summary>
        /// Set the current path in the tree view and the list views.
        /// </summary>
        SetCurrentPath = 0x0020,

        /// <summary>
        /// Add manually added nodes in tree and list views.
        /// </summary>
        AddManuallyAdded = 0x0040,

        /// <summary>
        /// Set the nodes in SelectedNodes list view as selected nodes.
        /// </summary>
        SetSelectedNodes = 0x0080,

        /// <summary>
        /// All error messages from error panel (Clear error messages).
        /// </summary>
        ClearErrorMessages = 0x0100,
        
        /// <summary>
        /// Expand last level in the current path in tree view. The sublevels will be created. This can be long operation.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        ExpandLastLevelInCurrentPath = 0x0200,
        
        /// <summary>
        /// Expand node on minimal level in current path in tree view. The sublevels will be created. This can be long operation.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
        ExpandNodeOnMinimumLevelInCurrentPath = 0x0400,
        
        /// <summary>
        /// Select the control by the focused node.
        /// </summary>
        SelectControlByFocusedNode = 0x0800,

        /// <summary>
        /// Apply prepared selectable/leaf filters. The filters will be removed from dialogs.
        /// </summary>
        SetPredefinedFilters = 0x1000,

        /// <summary>
        /// Reset the control after it has been inactive.
        /// </summary>
        ResetAfterInactive = 0x2000,
        
        /// <summary>
        /// ResetDefault values.
        /// </summary>
        ResetDefault = SelectControlByFocusedNode | SetPredefinedFilters | ResetAfterInactive | ClearCache | SetCurrentPath | AddManuallyAdded | SetSelectedNodes | ClearErrorMessages,
    }
}
