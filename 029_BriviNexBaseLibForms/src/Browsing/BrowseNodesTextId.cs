/*
 * Gives each text of the browse form a numeric id. Members without an explicit value take 0 to 38
 * in declaration order, and NoErrorText is 999. Error texts have explicit numbers grouped in
 * blocks from 1000 upward, and skipped numbers are marked as reserved or unused.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing
{
    // Indexes to texts.
    [ComVisible(false)]
    public enum BrowseNodesTextId
    {
        /// <summary>
        /// Title is 0, and each later member without an explicit value is one more than the one
        /// before. Inserting a member here shifts every implicit value after it.
        /// </summary>
        Title,

        NodesTreeLabelFormat,
        NodesListViewLabelFormat,
        SelectedNodesListViewLabel,
        BranchFilterLabelFormat,
        LeafFilterLabelFormat,
        NodeIdentificationLabelFormat,

        FormInformationLabel,
        CurrentNodeInformationLabelFormat,
        ExceptionsLabel,
        CountOfSelectedNodesTextFormat,
        CountOfSelectedNodeTextFormat,
        FormInformationText,

        ListItemNoItemTextFormat,
        ListItemNoItemAfterFilterTextFormat,
        ListItemWorkingTextFormat,

        TreeNodeWorkingTextFormat,
        TreeNodeNotBrowseYetTextFormat,
        TreeNodeNumberOfChildrenIsUnknownTextFormat,
        TreeNodeNumberOfLeavesTextFormat,
        TreeNodeNumberOfBranchesTextFormat,
        TreeNodeNumberOfBranchesAndLeavesTextFormat,

        /// <summary>
        /// Counting from Title at 0, NextTextsMustBeInResource takes the value 23.
        /// </summary>
        NextTextsMustBeInResource,

        MessageSaveOrDiscardBranchesFilterText,
        MessageSaveOrDiscardLeavesFilterText,
        UnknownNodeDisplayNameTextFormat,
        NullNodeDisplayNameInPathTextFormat,
        NodeBrowseNameInPathTextFormat,
        UnknownTypeNameTextFormat,
        FormStatusSeparator,
        FormStatusNone,
        FormStatusAddingManuallyAdded,
        FormStatusAddingSubtree,
        FormStatusSettingCurrentPath,
        FormStatusAddingSelectedNodes,
        FormStatusAddingFilters,
        NullNodeDisplayName,
        /// <summary>
        /// NullNodeWithParent is 38, the last implicit value, so 39 through 998 stay free below
        /// NoErrorText.
        /// </summary>
        NullNodeWithParent,

        NoErrorText = 999,    // 999 to allow adding additional, non-critical texts.

        // Browse Errors
        ErrSemanticsDataErrorLevelConstant = 1000,
        /// <summary>
        /// Browse error ids count on from the 1000 block constant. 1014 and 1015 are skipped, so
        /// ErrSetSelectedNodeAnyErrorTextFormat is 1016.
        /// </summary>
        ErrSetPathTextFormat = 1001,
        ErrSetSelectedNodeTextFormat = 1002,
        ErrAddNodePathTextFormat = 1003,
        ErrAddNodePathBelowMinimumLevelTextFormat = 1004,
        ErrSetPathBelowMinimumLevelTextFormat = 1005,
        ErrSelectedNodeContainsUnknownNode = 1006,
        ErrAddSelectedNodePathBelowMinimumLevelTextFormat = 1007,
        ErrAddSelectedNodePathTextFormat = 1008,
        ErrSetSelectedNodeNoSelectableTextFormat = 1009,
        ErrSetSelectedNodeNoMatchParentTextFormat = 1010,
        ErrSelectedNodeMustBeSameAsCurrentPath = 1011,
        ErrCannotFocusLastNodeTextFormat = 1012,
        ErrCannotFocusLastNodeNoMatchPathTextFormat = 1013,
        // RESERVED:  = 1014,  1015 (was used before)
        ErrSetSelectedNodeAnyErrorTextFormat = 1016,
        ErrAddNodePathForFilterTextFormat = 1017,
        ErrAddNodePathForFilterBelowMinimumLevelTextFormat = 1018,

        // PresentationDataError
        ErrPresentationDataErrorLevelConstant = 1050,

        // Browsing Exception errors
        ErrBrowsingExceptionLevelConstant = 1080,

        // Code Contract Violation errors
        ErrCodeContractViolationLevelConstant = 1090,
        /// <summary>
        /// The block opened at 1090 runs without gaps up to 1101. The 1050 and 1080 blocks hold
        /// only their constants.
        /// </summary>
        ErrCurrentPathIsShorterThanMinimumLevelTextFormat = 1091,
        ErrNodePathIsShorterThanMinimumLevelTextFormat = 1092,
        ErrSelectedNodePathIsShorterThanMinimumLevelTextFormat = 1093,
        ErrSelectedNodePathContainsNullNodeTextFormat = 1094,
        ErrSelectedNodePathsContainNullNodePathTextFormat = 1095,
        ErrNodePathsContainNullNodePathTextFormat = 1096,
        ErrCurrentPathContainsNullNodeTextFormat = 1097,
        ErrCreateNodeReturnsNullNode = 1098,
        ErrNodePathForFilterIsShorterThanMinimumLevelTextFormat = 1099,
        ArgumentNullExceptionTextFormat = 1100,
        ErrCurrentPathIsNullTextFormat = 1101,

        // Errors informing about the exception got from the browseable object.
        InvalidOperationExceptionTextFormat = 1200,
        // Unused: = 1201, 
        ErrFilterMustBeCloneable = 1202,
        /// <summary>
        /// The numbers 1201, 1204, 1205 and 1207 are left out of this block, so its values are not
        /// contiguous.
        /// </summary>
        ErrSameAddableBranchTypeAndLeafAddableType = 1203,
        // Unused: = 1204
        // Unused: = 1205,
        ErrSelectedNodesIsMuch = 1206,
        // Unused: = 1207,
        ErrNoControlForSelectedNodes = 1208,
        /// <summary>
        /// 1209 is the last value of the 1200 block. MessageBoxTextFormat opens its own block at
        /// 1300.
        /// </summary>
        ErrInvalidBrowseIconImageConversion = 1209,

        // Message box
        MessageBoxTextFormat = 1300,
    }
}
