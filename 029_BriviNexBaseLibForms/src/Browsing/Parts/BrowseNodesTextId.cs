using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Identifies text that is part of the "browsing experience" of the default <see cref="BrowseNodesForm" />.
    /// It is used for text localization.
    /// </summary>
    [ComVisible(false)]
    public enum BrowseNodesTextId
    {
        /// <summary>
        /// Title of the browser form.
        /// </summary>
        Title,

        /// <summary>
        /// Label of the hierarchical view of nodes under the root; with <b>%COUNT</b> expression.
        /// </summary>
        NodesTreeLabelFormat,

        /// <summary>
        /// Label of the flat list view of nodes in the current node branch; with <b>%TITLE</b> and <b>%COUNT</b> expressions.
        /// </summary>
        NodesListViewLabelFormat,

        /// <summary>
        /// Label of the selected nodes list view.
        /// </summary>
        SelectedNodesListViewLabel,

        /// <summary>
        /// Label of the box containing the filter for branches; with <b>%TYPE</b> expression.
        /// Note that "%TYPE" is the NodeType.TypeName.
        /// </summary>
        BranchFilterLabelFormat,

        /// <summary>
        /// Label of the box containing the filter for leaves; with <b>%TYPE</b> expression.
        /// Note that "%TYPE" is the NodeType.TypeName.
        /// </summary>
        LeafFilterLabelFormat,

        /// <summary>
        /// Label of the box containing node information; with <b>%NODEDESCRIPTION</b> expression.
        /// </summary>
        NodeIdentificationLabelFormat,

        /// <summary>
        /// Label of the form information section in the node information group box.
        /// </summary>
        FormInformationLabel,

        /// <summary>
        /// Label of the current node information section in the node information group box;
        /// with <b>%NODEDESCRIPTION</b> expression.
        /// </summary>
        CurrentNodeInformationLabelFormat,

        /// <summary>
        /// Label of the exceptions section in the node information group box.
        /// </summary>
        ExceptionsLabel,

        /// <summary>
        /// Label of the count of selected nodes; with <b>%COUNT</b> expression.
        /// </summary>
        CountOfSelectedNodesTextFormat,

        /// <summary>
        /// Label of the count of selected node; with <b>%COUNT</b> expression.
        /// </summary>
        CountOfSelectedNodeTextFormat,

        /// <summary>
        /// Text of the form information section.
        /// </summary>
        FormInformationText,

        /// <summary>
        /// Text when no item is found; with <b>%TYPE</b> expression.
        /// Note that "%TYPE" is the NodeType.TypeName.
        /// </summary>
        ListItemNoItemTextFormat,

        /// <summary>
        /// Text for the list view when no item is found because filtering yields empty result.
        /// Used in conjunction with %TYPE expression when filter tree / filter list checkboxes are in effect.
        /// </summary>
        ListItemNoItemAfterFilterTextFormat,

        /// <summary>
        /// Text for the list view working; with <b>%TYPE</b> expression.
        /// Note that "%TYPE" is the NodeType.TypeName.
        /// </summary>
        ListItemWorkingTextFormat,

        /// <summary>
        /// Text for the tree view working during browsing; with <b>%NODEDESCRIPTION</b> expression.
        /// </summary>
        TreeNodeWorkingTextFormat,

        /// <summary>
        /// Text for the tree view when the node was not browsed yet; with <b>%NODEORDISPLAYNAME</b> expression.
        /// </summary>
        TreeNodeNotBrowseYetTextFormat,

        /// <summary>
        /// Text for the tree view when the node has browsable children, but the number is not known; with <b>%NODEORDISPLAYNAME</b> expression.
        /// </summary>
        TreeNodeNumberOfChildrenIsUnknownTextFormat,

        /// <summary>
        /// Text for the tree view for zero leaves; with <b>%NODEORDISPLAYNAME</b> expression.
        /// </summary>
        TreeNodeNumberOfLeavesTextFormat,

        /// <summary>
        /// Text for the tree view for zero branches; with <b>%NODEORDISPLAYNAME</b> expression.
        /// </summary>
        TreeNodeNumberOfBranchesTextFormat,

        /// <summary>
        /// Text for the tree view when the node has some branches and leaves; with <b>%NODEORDISPLAYNAME</b> expression.
        /// </summary>
        TreeNodeNumberOfBranchesAndLeavesTextFormat,

        /// <summary>
        /// Placeholder for tests that some texts in this enum really exist in the resource.
        /// </summary>
        NextTextsMustBeInResource,

        /// <summary>
        /// Save changes to the branch filters before browsing?.
        /// </summary>
        MessageSaveOrDiscardBranchesFilterText,
        /// <summary>
        /// Save changes to the leaf filters before browsing?.
        /// </summary>
        MessageSaveOrDiscardLeavesFilterText,

        /// <summary>
        /// Text for unknown node display name; includes <b>$DISPLAYNAME</b> expression.
        /// </summary>
        UnknownNodeDisplayNameTextFormat,

        /// <summary>
        /// Text for null node display name in a path; includes <b>$NODEDISPLAYNAME</b> expression.
        /// </summary>
        NullNodeDisplayNameInPathTextFormat,

        /// <summary>
        /// Text for node browse name in a path; includes <b>$NODEBROWSENAME</b> expression.
        /// </summary>
        NodeBrowseNameInPathTextFormat,

        /// <summary>
        /// Text for unknown type name; includes <b>$TYPENAME</b> expression.
        /// </summary>
        UnknownTypeNameTextFormat,

        /// <summary>
        /// Separator of status messages.
        /// </summary>
        FormStatusSeparator,
        /// <summary>
        /// Form status when nothing is performed.
        /// </summary>
        FormStatusNone,
        /// <summary>
        /// Form status text when adding manually added nodes; includes <b>$PATH</b> expression.
        /// </summary>
        FormStatusAddingManuallyAdded,
        /// <summary>
        /// Form status text when adding the subtree; includes <b>$PATH</b> expression.
        /// </summary>
        FormStatusAddingSubtree,
        /// <summary>
        /// Form status text when setting the current path; includes <b>$PATH</b> expression.
        /// </summary>
        FormStatusSettingCurrentPath,
        /// <summary>
        /// Form status text when adding the selected nodes; includes <b>$PATH</b> expression.
        /// </summary>
        FormStatusAddingSelectedNodes,
        /// <summary>
        /// Form status text when adding the filters; includes <b>$PATH</b> expression.
        /// </summary>
        FormStatusAddingFilters,

        /// <summary>
        /// In other texts; used for the null node display name; includes <b>$NODEDISPLAYNAME</b> and <b>$NODEBROWSENAME</b> expression.
        /// </summary>
        NullNodeDisplayName,

        /// <summary>
        /// In other texts; used for the null node with parent; includes <b>$NODEDISPLAYNAME</b> and <b>$NODEBROWSENAME</b> expression.
        /// </summary>
        NullNodeWithParent,

        /// <summary>
        /// Text used for "no error" presentation.
        /// </summary>
        NoErrorText = 999,

        /// <summary>
        /// Error presentation text, used in semantic exceptions for data errors.
        /// </summary>
        ErrSemanticsDataErrorLevelConstant = 1000,

        /// <summary>
        /// Error presentation text when the current path could not have been set.
        /// </summary>
        ErrSetPathTextFormat,

        /// <summary>
        /// Error presentation text when a selected node could not have been set (the exception properties used in format are: <b>Node</b>, <b>NodeId</b>).
        /// </summary>
        ErrSetSelectedNodeTextFormat,

        /// <summary>
        /// Error presentation text when a node path could not have been added.
        /// </summary>
        ErrAddNodePathTextFormat,

        /// <summary>
        /// Error presentation text when a node path could not have been added because it is below the minimum level; includes <b>ErrAddNodePathTextFormat</b> expression.
        /// </summary>
        ErrAddNodePathBelowMinimumLevelTextFormat,

        /// <summary>
        /// Error presentation text when the current path could not have been set because it is below the minimum level; includes <b>ErrSetPathTextFormat</b> expression.
        /// </summary>
        ErrSetPathBelowMinimumLevelTextFormat,

        /// <summary>
        /// Error presentation text when a selected node could not have been set because it is an unknown node (yet to be browsed).
        /// </summary>
        ErrSelectedNodeContainsUnknownNode,

        /// <summary>
        /// Error presentation text when a selected node path could not have been added because it is below the minimum level; includes <b>ErrAddNodePathTextFormat</b> expression.
        /// </summary>
        ErrAddSelectedNodePathBelowMinimumLevelTextFormat,

        /// <summary>
        /// Error presentation text for a selected node.
        /// </summary>
        ErrAddSelectedNodePathTextFormat,

        /// <summary>
        /// Error presentation text when a selected node could not have been set because it has no more a selectable child; includes <b>ErrSetSelectedNodeTextFormat</b> expression.
        /// </summary>
        ErrSetSelectedNodeNoSelectableTextFormat,

        /// <summary>
        /// Error presentation text when a selected node could not have been set because there are no more matching parent nodes; includes <b>ErrSetSelectedNodeTextFormat</b> expression.
        /// </summary>
        ErrSetSelectedNodeNoMatchParentTextFormat,

        /// <summary>
        /// Error presentation text when the selected node path is not complete (does not match the prefix of the current path).
        /// </summary>
        ErrSelectedNodeMustBeSameAsCurrentPath,

        /// <summary>
        /// Error presentation text when the last node could not have been focused.
        /// </summary>
        ErrCannotFocusLastNodeTextFormat,

        /// <summary>
        /// Error presentation text when the last node could not have been focused because the path does not match.
        /// </summary>
        ErrCannotFocusLastNodeNoMatchPathTextFormat,

        /// <summary>
        /// Error presentation text when the selected node structure is not valid.
        /// </summary>
        ErrSetSelectedNodeAnyErrorTextFormat = 1016,

        /// <summary>
        /// Error presentation text when a node could not have been added for filter (can be result of adding branch or leaf filters but not for subtree matching); includes <b>ErrAddNodePathTextFormat</b> expression.
        /// </summary>
        ErrAddNodePathForFilterTextFormat,

        /// <summary>
        /// Error presentation text when a node path for filter could not have been added because it is below the minimum level; includes <b>ErrAddNodePathForFilterTextFormat</b> expression.
        /// </summary>
        ErrAddNodePathForFilterBelowMinimumLevelTextFormat,

        /// <summary>
        /// Error presentation text, used in presentation exceptions for data errors.
        /// </summary>
        ErrPresentationDataErrorLevelConstant = 1050,

        /// <summary>
        /// Error presentation text, used in browsing exceptions, level errors.
        /// </summary>
        ErrBrowsingExceptionLevelConstant = 1080,

        /// <summary>
        /// Error presentation text, used in code contract violations.
        /// </summary>
        ErrCodeContractViolationLevelConstant = 1090,

        /// <summary>
        /// Text when the current path is shorter than the minimum level; with <b>%MINIMUMLEVEL</b> expression.
        /// </summary>
        ErrCurrentPathIsShorterThanMinimumLevelTextFormat,

        /// <summary>
        /// Text when a node path is shorter than the minimum level; with <b>%MINIMUMLEVEL</b> expression.
        /// </summary>
        ErrNodePathIsShorterThanMinimumLevelTextFormat,

        /// <summary>
        /// Text when a selected node path is shorter than the minimum level; with <b>%MINIMUMLEVEL</b> expression.
        /// </summary>
        ErrSelectedNodePathIsShorterThanMinimumLevelTextFormat,

        /// <summary>
        /// Error message when a selected node path contains null node.
        /// </summary>
        ErrSelectedNodePathContainsNullNodeTextFormat,

        /// <summary>
        /// Error message when selected node paths contain null node path.
        /// </summary>
        ErrSelectedNodePathsContainNullNodePathTextFormat,

        /// <summary>
        /// Error message when node paths contain null node path.
        /// </summary>
        ErrNodePathsContainNullNodePathTextFormat,

        /// <summary>
        /// Error message when a current path contains null node.
        /// </summary>
        ErrCurrentPathContainsNullNodeTextFormat,

        /// <summary>
        /// Error message when the CreateNode method returns null node.
        /// </summary>
        ErrCreateNodeReturnsNullNode,

        /// <summary>
        /// Error message when a node path for filter is shorter than the minimum level; with <b>%MINIMUMLEVEL</b> expression.
        /// </summary>
        ErrNodePathForFilterIsShorterThanMinimumLevelTextFormat,

        /// <summary>
        /// Format of Message property of ArgumentNullException; with <b>%PARAMETERNAME</b> expression.
        /// </summary>
        ArgumentNullExceptionTextFormat,

        /// <summary>
        /// Error message format when current path is null.
        /// </summary>
        ErrCurrentPathIsNullTextFormat,

        /// <summary>
        /// Format of Message property of InvalidOperationException; with <b>%OPERATION</b> expression.
        /// </summary>
        InvalidOperationExceptionTextFormat = 1200,

        /// <summary>
        /// Error message when a filter cannot be cloned.
        /// </summary>
        ErrFilterMustBeCloneable = 1202,

        /// <summary>
        /// Error message when a type can be added both as a branch type and as a leaf type.
        /// </summary>
        ErrSameAddableBranchTypeAndLeafAddableType = 1203,

        /// <summary>
        /// Error message when there are too many selected nodes.
        /// </summary>
        ErrSelectedNodesIsMuch = 1206,

        /// <summary>
        /// Error message when there is not a control for selected nodes.
        /// </summary>
        ErrNoControlForSelectedNodes = 1208,

        /// <summary>
        ///  Error message when the conversion to a BrowseIconImage has failed.
        /// </summary>
        ErrInvalidBrowseIconImageConversion = 1209,

        /// <summary>
        /// Text format when the exception is shown as a message box; with <b>%MESSAGE</b> expression.
        /// </summary>
        MessageBoxTextFormat = 1300,
    }

}
