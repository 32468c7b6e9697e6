/*
 * Declares the argument and object contracts of the BrowseNodesControl user control, one partial
 * part of the class. Every event-handler method here only states that its sender and event
 * arguments are non-null and has no body beyond that. ObjectInvariant lists the fields and static
 * event keys that must stay non-null for the whole life of the control. The two defines apply only
 * to this file: Contract.Invariant is conditional on CONTRACTS_FULL and SuppressMessageAttribute
 * on CODE_ANALYSIS, so without them those calls and attributes would be dropped at compile time.
 */
#define CONTRACTS_FULL
#define CODE_ANALYSIS

namespace BriviNex.BaseLib.Forms.Browsing
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics.Contracts;

    /// <summary>
    /// Represents a tree and a list of nodes for browsing.
    /// </summary>
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        /// <summary>
        /// Key-down handler for the selected-nodes list view; it requires a non-null sender and
        /// non-null key arguments, checked sender first, so a call with both null reports the
        /// sender.
        /// </summary>
        private void selectedNodesListView_KeyDown([NotNull] System.Object sender, [NotNull] System.Windows.Forms.KeyEventArgs e)
        {
            // The parameter name is passed as a string so a failed check can say which argument
            // was null; it must match the parameter if that is renamed.
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Selection-change handler for the selected-nodes list view; it holds the same two
        /// non-null preconditions as the other handlers.
        /// </summary>
        private void selectedNodesListView_SelectedIndexChanged([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Requires only the sender: the boolean flag is a value type and cannot be null, so it has
        /// no precondition.
        /// </summary>
        private void SelectedNodesListViewSelectedIndexChanged([NotNull] object sender, bool fromSelectedNodesListViewSelectedIndexChanged)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
        }

        /// <summary>
        /// Click handler for the up button of the tool strip; sender and event arguments must both
        /// be non-null.
        /// </summary>
        private void upToolStripButton_Click([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Takes only a sender and requires it to be non-null; it has no event arguments to check.
        /// </summary>
        private void UpClick([NotNull] System.Object sender)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
        }

        /// <summary>
        /// SecurityCritical marks this link handler as security-critical code under the .NET
        /// transparency model; the attribute is kept here alongside the two non-null preconditions
        /// on sender and link arguments.
        /// </summary>
        [System.Security.SecurityCritical]
        private void richTextBox_LinkClicked([NotNull] System.Object sender, [NotNull] System.Windows.Forms.LinkClickedEventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Click handler for the back button of the tool strip; both arguments are required to be
        /// non-null.
        /// </summary>
        private void backToolStripButton1_Click([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Click handler for the forward button of the tool strip; both arguments are required to
        /// be non-null.
        /// </summary>
        private void forwardToolStripButton1_Click([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Click handler for the delete-node menu item; sender is checked before the event
        /// arguments.
        /// </summary>
        private void deleteNodeToolStripMenuItem_Click([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Click handler for the add-new-node menu item; sender is checked before the event
        /// arguments.
        /// </summary>
        private void addNewNodeToolStripMenuItem_Click([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Click handler for the refresh menu item; both arguments must be non-null.
        /// </summary>
        private void refreshToolStripMenuItem_Click([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Click handler for the up menu item, separate from the tool-strip button handler above,
        /// with the same two preconditions.
        /// </summary>
        private void upToolStripMenuItem_Click([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Click handler for the second refresh menu item; both arguments must be non-null.
        /// </summary>
        private void refresh2ToolStripMenuItem_Click([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        [System.Diagnostics.Contracts.ContractInvariantMethod]
        [JetBrains.Annotations.UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            // The invariants are evaluated in order, so the first null field in this list is the
            // one a failure reports; each line covers one field and adding a field to the class
            // means adding a line here if it must never be null.
            Contract.Invariant(this.listLabel != null);
            Contract.Invariant(this.treePanel != null);
            Contract.Invariant(this.listPanel != null);
            Contract.Invariant(this.nodesListView != null);
            Contract.Invariant(this.bottomPanel != null);
            Contract.Invariant(this.selectedNodesPanel != null);
            Contract.Invariant(this.selectedNodesListView != null);
            Contract.Invariant(this.selectedNodesLabel != null);
            Contract.Invariant(this.cancelButton != null);
            Contract.Invariant(this.okButton != null);
            Contract.Invariant(this.selectedButtonsPanel != null);
            Contract.Invariant(this.panel1 != null);
            Contract.Invariant(this.addButton != null);
            Contract.Invariant(this.removeButton != null);
            Contract.Invariant(this.buttonsPanel != null);
            Contract.Invariant(this.branchesFilterLabel != null);
            Contract.Invariant(this.branchesFilterPropertyGrid != null);
            Contract.Invariant(this.toolStrip1 != null);
            Contract.Invariant(this.refreshToolStripButton != null);
            Contract.Invariant(this.addNewNodeTypeStripComboBox != null);
            Contract.Invariant(this.addNewNodeToolStripButton != null);
            Contract.Invariant(this.deleteNodeToolStripButton != null);
            Contract.Invariant(this.leavesFilterLabel != null);
            Contract.Invariant(this.leavesFilterPropertyGrid != null);
            Contract.Invariant(this.listViewsContextMenuStrip != null);
            Contract.Invariant(this.detailsToolStripMenuItem != null);
            Contract.Invariant(this.largeIconToolStripMenuItem != null);
            Contract.Invariant(this.listToolStripMenuItem != null);
            Contract.Invariant(this.smallIconToolStripMenuItem != null);
            Contract.Invariant(this.tileToolStripMenuItem != null);
            // Panels, labels, splitters, menus, image lists and tool-strip items in this block all
            // have to stay assigned, so replacing one at run time must never leave the field set
            // to null.
            Contract.Invariant(this.listTopPanel != null);
            Contract.Invariant(this.selectedTopPanel != null);
            Contract.Invariant(this.nodesTreeView != null);
            Contract.Invariant(this.treeLabel != null);
            Contract.Invariant(this.upToolStripButton != null);
            Contract.Invariant(this.nodeIdentificationPanel != null);
            Contract.Invariant(this.nodeIdentificationTextBox != null);
            Contract.Invariant(this.nodeIdentificationLabel != null);
            Contract.Invariant(this.statusStrip1 != null);
            Contract.Invariant(this.selectedCountToolStripStatusLabel != null);
            Contract.Invariant(this.nodeInformationPanel != null);
            Contract.Invariant(this.nodeInformationRichTextBox != null);
            Contract.Invariant(this.nodeInformationLabel != null);
            Contract.Invariant(this.formInformationPanel != null);
            Contract.Invariant(this.formInformationRichTextBox != null);
            Contract.Invariant(this.formInformationLabel != null);
            Contract.Invariant(this.branchesFilterPanel != null);
            Contract.Invariant(this.leavesFilterPanel != null);
            Contract.Invariant(this.leafFilterTopPanel != null);
            Contract.Invariant(this.branchFilterTopPanel != null);
            Contract.Invariant(this.branchFilterCancelButton != null);
            Contract.Invariant(this.leafFilterCancelButton != null);
            Contract.Invariant(this.backToolStripButton1 != null);
            Contract.Invariant(this.forwardToolStripButton1 != null);
            Contract.Invariant(this.showOrHideTreeToolStripButton1 != null);
            Contract.Invariant(this.toolStripSeparator1 != null);
            Contract.Invariant(this.middlePanel != null);
            Contract.Invariant(this.topPanel != null);
            Contract.Invariant(this.nodePanel != null);
            Contract.Invariant(this.leafFilterApplyButton != null);
            // The image lists and the two tooltip components are held to the same non-null rule as
            // the visible controls.
            Contract.Invariant(this.image10List != null);
            Contract.Invariant(this.toolTip1 != null);
            Contract.Invariant(this.branchFilterApplyButton != null);
            Contract.Invariant(this.addSubtreeButton != null);
            Contract.Invariant(this.freeToolStripStatusLabel != null);
            Contract.Invariant(this.statusToolStripStatusLabel != null);
            Contract.Invariant(this.buttonsBottomPanel != null);
            Contract.Invariant(this.nodeInformationRtfPanel != null);
            Contract.Invariant(this.formInformationRtfPanel != null);
            Contract.Invariant(this.image16List != null);
            Contract.Invariant(this.image18x10List != null);
            Contract.Invariant(this.listViewsCheckBox != null);
            Contract.Invariant(this.selectedListViewsCheckBox != null);
            Contract.Invariant(this.selectedBottomPanel != null);
            Contract.Invariant(this.selectedButtonsTopPanel != null);
            Contract.Invariant(this.selectedBottons2Panel != null);
            Contract.Invariant(this.remove2Button != null);
            Contract.Invariant(this.addSubtree2Button != null);
            Contract.Invariant(this.add2Button != null);
            Contract.Invariant(this.branchFilterDefaultButton != null);
            Contract.Invariant(this.leafFilterDefaultButton != null);
            Contract.Invariant(this.treeImageList != null);
            Contract.Invariant(this.listSmallImageList != null);
            Contract.Invariant(this.listLargeImageList != null);
            Contract.Invariant(this.selectedSmallImageList != null);
            Contract.Invariant(this.selectedLargeImageList != null);
            // The errors sub-control and its panel must exist whenever the class invariant is
            // checked, as must the context menus listed after them.
            Contract.Invariant(this.browseErrorsControl1 != null);
            Contract.Invariant(this.exceptionPanel != null);
            Contract.Invariant(this.nodeContextMenuStrip != null);
            Contract.Invariant(this.refreshToolStripMenuItem != null);
            Contract.Invariant(this.upToolStripMenuItem != null);
            Contract.Invariant(this.showOrHideTreeToolStripMenuItem != null);
            Contract.Invariant(this.addNewNodeTypeToolStripComboBox != null);
            Contract.Invariant(this.addNewNodeToolStripMenuItem != null);
            Contract.Invariant(this.deleteNodeToolStripMenuItem != null);
            Contract.Invariant(this.richTextBoxContextMenuStrip1 != null);
            Contract.Invariant(this.toolStripSeparator2 != null);
            Contract.Invariant(this.refresh2ToolStripMenuItem != null);
            Contract.Invariant(this.nodeSplitter != null);
            Contract.Invariant(this.bottomSplitter != null);
            Contract.Invariant(this.topSplitter != null);
            Contract.Invariant(this.selectedBottomSplitter != null);
            Contract.Invariant(this.listSplitter != null);
            Contract.Invariant(this.selectedRightPanel != null);
            Contract.Invariant(this.treePanelSplitter != null);
            Contract.Invariant(this.brancheFilterSplitter != null);
            Contract.Invariant(this.leafFilterSplitter != null);
            Contract.Invariant(this.nodeToolStripSeparator != null);
            Contract.Invariant(this.toolsToolStripDropDownButton != null);
            Contract.Invariant(this.expandAllSublevelsButton != null);
            Contract.Invariant(this.showThisLevelButton != null);
            Contract.Invariant(this.treeTopPanel != null);
            Contract.Invariant(this.viewNodeErrorsToolStripMenuItem != null);
            Contract.Invariant(this.viewNodeErrorsToolStripButton != null);
            Contract.Invariant(this.noToolsToolStripMenuItem != null);
            Contract.Invariant(this.selectionToolStripSeparator != null);
            Contract.Invariant(this.selectAllToolStripMenuItem != null);
            Contract.Invariant(this.selectNoneToolStripMenuItem != null);
            Contract.Invariant(this.invertSelectionToolStripMenuItem != null);
            Contract.Invariant(this.hintToolTip != null);
            Contract.Invariant(this.stopAddSubtreeToolStripMenuItem != null);
            Contract.Invariant(this.stopOperationToolStripDropDownButton != null);
            Contract.Invariant(this.stopSetSelectedToolStripMenuItem != null);
            Contract.Invariant(this.stopOperationContextMenuStrip != null);
            Contract.Invariant(this.statusLightNoBusyToolStripStatusLabel != null);
            Contract.Invariant(this.statusLightBusyToolStripStatusLabel != null);
            // From here on the invariants cover non-control state: text formats for list items and
            // selected-count messages, which must never be null.
            Contract.Invariant(this._listItemNoItemTextFormat != null);
            Contract.Invariant(this._listItemNoItemAfterFilterTextFormat != null);
            Contract.Invariant(this._countOfSelectedNodesTextFormat != null);
            Contract.Invariant(this._countOfSelectedNodeTextFormat != null);
            // Cache root, current paths, selection path collections, filters, options and the
            // browse and presentation objects must all stay assigned; clearing one of them should
            // replace it with an empty value rather than setting null.
            Contract.Invariant(this._cacheRoot != null);
            Contract.Invariant(this._eventCurrentPath != null);
            Contract.Invariant(this._browseable != null);
            Contract.Invariant(this._browsePresentation != null);
            Contract.Invariant(this._filterPropertyChanged != null);
            Contract.Invariant(this._filterTreeNode != null);
            Contract.Invariant(this._options != null);
            Contract.Invariant(this._newCurrentPath != null);
            Contract.Invariant(this._newManuallyAddedNodePaths != null);
            Contract.Invariant(this._newSelectedNodePaths != null);
            Contract.Invariant(this._newBranchFilters != null);
            Contract.Invariant(this._newLeafFilters != null);
            Contract.Invariant(this._predefinedFilters != null);
            Contract.Invariant(this._previousSelectedNodePaths != null);
            Contract.Invariant(this._listItemWorkingTextFormat != null);
            Contract.Invariant(this._treeNodeWorkingTextFormat != null);
            Contract.Invariant(this._statusLink != null);
            Contract.Invariant(this._nodePresentation != null);
            Contract.Invariant(this._selectableFilter != null);
            // The three line-guid collections and the pending end-editing delegate collection also
            // must never be null, so empty input means an empty collection, not a missing one.
            Contract.Invariant(this._setSelectedLineGuids != null);
            Contract.Invariant(this._addSubtreeLineGuids != null);
            Contract.Invariant(this._addManuallyAddedNodeLineGuids != null);
            Contract.Invariant(this._informationNodePath != null);
            Contract.Invariant(this._updateChildrenDelegatesWaitingToEndEditing != null);
            Contract.Invariant(this._markerManager != null);
            // These are static keys, referenced without this, so the invariant also requires the
            // class-level event keys to be initialized before any instance invariant is checked.
            Contract.Invariant(BrowseErrorsEventKey != null);
            Contract.Invariant(SelectedNodePathsChangedKey != null);
            Contract.Invariant(IsActiveChangedKey != null);
            Contract.Invariant(InformationNodePathChangedKey != null);
            Contract.Invariant(DoubleClickOnSelectableNodeInTreeKey != null);
            Contract.Invariant(DoubleClickOnSelectableNodeInListKey != null);
            Contract.Invariant(MinimumSizeChangedKey != null);
            Contract.Invariant(CurrentPathChangedKey != null);
            // The last key checked; a null here means the Oking event key was not set up.
            Contract.Invariant(OkingKey != null);
        }

        /// <summary>
        /// Load handler of the control itself; sender and event arguments must both be non-null.
        /// </summary>
        private void BrowseNodesControl_Load([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Size-change handler for the middle panel, with the same two non-null preconditions.
        /// </summary>
        private void middlePanel_SizeChanged([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Size-change handler for the tree panel; sender is checked before the event arguments.
        /// </summary>
        private void treePanel_SizeChanged([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Size-change handler for the list panel; sender is checked before the event arguments.
        /// </summary>
        private void listPanel_SizeChanged([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Size-change handler for the right panel of the selected-nodes area; both arguments must
        /// be non-null.
        /// </summary>
        private void selectedRightPanel_SizeChanged([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Size-change handler for the whole control, holding the same preconditions as the panel
        /// handlers above.
        /// </summary>
        private void BrowseNodesControl_SizeChanged([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Double-click handler for the nodes tree view; sender and event arguments must both be
        /// non-null.
        /// </summary>
        private void nodesTreeView_DoubleClick([NotNull] System.Object sender, [NotNull] System.EventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Mouse-down handler for the nodes tree view; the mouse arguments are required non-null
        /// like the event arguments of the other handlers.
        /// </summary>
        private void nodesTreeView_MouseDown([NotNull] System.Object sender, [NotNull] System.Windows.Forms.MouseEventArgs e)
        {
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(sender, "sender");
            BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(e, "e");
        }
    }
}
