/*
 * Numbers every text the browse nodes control can show, grouped by value: changeable labels and
 * formats from 0, form status texts from 25, null-node names at 32 and 33, and error and message
 * texts from 999 upward. Members without an explicit value take the previous value plus one, so
 * each explicit number anchors the run of members that follows it.
 */
namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Defines constants indicating the global text identifier.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]

    public enum BrowseNodesTextId
    {
        //
        // Changeable texts
        //

        Title = 0,    // constant = 0
        NodesTreeLabelFormat = 1,
        NodesListViewLabelFormat = 2,
        SelectedNodesListViewLabel = 3,
        BranchFilterLabelFormat = 4,
        LeafFilterLabelFormat = 5,
        NodeIdentificationLabelFormat = 6,
        FormInformationLabel = 7,
        CurrentNodeInformationLabelFormat = 8,
        ExceptionsLabel = 9,

        CountOfSelectedNodesTextFormat = 10,
        CountOfSelectedNodeTextFormat = 11,
        FormInformationText = 12,
        ListItemNoItemTextFormat = 13,
        /// <summary>
        /// Implicit values continue as 14, 15, 16 and 17. A member added after
        /// TreeNodeNotBrowseYetTextFormat would take 18 and share the value of
        /// NextTextsMustBeInResource, since C# allows duplicate enum values.
        /// </summary>
        ListItemNoItemAfterFilterTextFormat,
        ListItemWorkingTextFormat,
        TreeNodeWorkingTextFormat,
        TreeNodeNotBrowseYetTextFormat,

        /// <summary>
        /// The entries after this one count up to UnknownTypeNameTextFormat = 24, one below
        /// FormStatusSeparator.
        /// </summary>
        NextTextsMustBeInResource = 18,
        MessageSaveOrDiscardBranchesFilterText,
        MessageSaveOrDiscardLeavesFilterText,
        UnknownNodeDisplayNameTextFormat,
        NullNodeDisplayNameInPathTextFormat,
        NodeBrowseNameInPathTextFormat,
        UnknownTypeNameTextFormat,

        //
        // Not changable texts
        //

        //
        // Form status in information panel
        //
        // Constant = 25 ... 31
        FormStatusSeparator = 25,
        /// <summary>
        /// These are listed in the same order as the BrowseNodesControlStatus members, None first,
        /// and end at 31.
        /// </summary>
        FormStatusNone = 26,
        FormStatusAddingManuallyAdded = 27,
        FormStatusAddingSubtree = 28,
        FormStatusSettingCurrentPath = 29,
        FormStatusAddingSelectedNodes = 30,
        FormStatusAddingFilters = 31,

        // Constant = 32 ... 33

        NullNodeDisplayName = 32,
        NullNodeWithParent,

        //
        // Error messages in error panel
        //
        // Constant = 999 ... 1999

        NoErrorText = 999,
        ErrSemanticsDataErrorLevelConstant = 1000,
        ErrSetPathTextFormat,
        ErrSetSelectedNodeTextFormat,
        ErrAddNodePathTextFormat,
        ErrAddNodePathBelowMinimumLevelTextFormat,
        ErrSetPathBelowMinimumLevelTextFormat,
        ErrSelectedNodeContainsUnknownNode,
        ErrAddSelectedNodePathBelowMinimumLevelTextFormat,
        ErrAddSelectedNodePathTextFormat,
        ErrSetSelectedNodeNoSelectableTextFormat,
        ErrSetSelectedNodeNoMatchParentTextFormat,
        ErrSelectedNodeMustBeSameAsCurrentPath,
        ErrCannotFocusLastNodeTextFormat,
        ErrCannotFocusLastNodeNoMatchPathTextFormat,
        /// <summary>
        /// The explicit 1016 leaves 1014 and 1015 unassigned, because the previous entry is 1013.
        /// The two entries after it become 1017 and 1018.
        /// </summary>
        ErrSetSelectedNodeAnyErrorTextFormat = 1016, // The text for Context = SetSelectedNodeTextFormat
        ErrAddNodePathForFilterTextFormat,
        ErrAddNodePathForFilterBelowMinimumLevelTextFormat,

        ErrPresentationDataErrorLevelConstant = 1050,

        ErrBrowsingExceptionLevelConstant = 1080,

        /// <summary>
        /// The entries after this one run from 1091 to 1101, ending with
        /// ErrCurrentPathIsNullTextFormat, well below InvalidOperationExceptionTextFormat = 1200.
        /// </summary>
        ErrCodeContractViolationLevelConstant = 1090,
        ErrCurrentPathIsShorterThanMinimumLevelTextFormat,
        ErrNodePathIsShorterThanMinimumLevelTextFormat,
        ErrSelectedNodePathIsShorterThanMinimumLevelTextFormat,
        ErrSelectedNodePathContainsNullNodeTextFormat,
        ErrSelectedNodePathsContainNullNodePathTextFormat,
        ErrNodePathsContainNullNodePathTextFormat,
        ErrCurrentPathContainsNullNodeTextFormat,
        ErrCreateNodeReturnsNullNode,
        ErrNodePathForFilterIsShorterThanMinimumLevelTextFormat,
        ArgumentNullExceptionTextFormat,
        ErrCurrentPathIsNullTextFormat,

        InvalidOperationExceptionTextFormat = 1200,

        /// <summary>
        /// ErrSameAddableBranchTypeAndLeafAddableType becomes 1203, so 1201, 1204, 1205 and 1207
        /// stay unassigned.
        /// </summary>
        ErrFilterMustBeCloneable = 1202,
        ErrSameAddableBranchTypeAndLeafAddableType,

        ErrSelectedNodesIsMuch = 1206,
        ErrNoControlForSelectedNodes = 1208,

        ErrInvalidBrowseIconImageConversion = 1209,

        MessageBoxTextFormat = 1300,
    }
}
