/*
 * Part of a Windows Forms user control that browses a hierarchy of branch and leaf nodes. This
 * part applies presentation texts and icons to the form and labels, and deletes and locates tree
 * nodes against the cached node graph rooted at _cacheRoot. It saves or resets state when the
 * control is deactivated or activated, and starts path-setting work that finishes through
 * call-backs. The shared _isActiveGuid ties it together: it is replaced on every activation
 * change, and Call drops any call-back whose parameters carry an older guid. The _isActiveFor*
 * flags gate whether pending _new* values are applied by the ...Changed methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Browsing.Implementation;
using BriviNex.BaseLib.Forms.Unboxing;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing
{
    [System.Runtime.InteropServices.ComVisible(false)]
	[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[Tester("BriviNex.UnitTestLib.Testers.InvalidDataMemberTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
	[ToolboxItem(false)]
	[Designable]
	public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
	{
		#region Private Methods

		/// <summary>
		/// Moves the pending presentations into the active fields, then refreshes the form icon,
		/// the labels and the options. Finally it pushes both presentations to the type
		/// descriptions, but only while the control is active. AfterIsActiveChanged calls this
		/// again on activation, so an inactive control catches up then.
		/// </summary>
		[SecuritySafeCritical]
		[SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
		private void PresentationChanged()
		{
			// Only a different instance triggers a swap. A null pending value resolves to the
			// shared default instance, so the active presentation is not left null by this step.
			if (!ReferenceEquals(_browsePresentation, _newBrowsePresentation))
			{
				_browsePresentation = _newBrowsePresentation ?? DefaultBrowsePresentation.Instance;
			}
			if (!ReferenceEquals(_nodePresentation, _newNodePresentation))
			{
				_nodePresentation = _newNodePresentation ?? DefaultNodePresentation.Instance;
			}
			// The icon is applied only when the presentation returns one and the control is hosted
			// in a form; otherwise the form keeps its current icon.
			if (SetFormIconByBrowsePresentation)
			{
				BrowseIcon icon = _browsePresentation.GetIcon(BrowseNodesFormIcon.Title);
				if (icon != null && ParentForm != null)
				{
					ParentForm.Icon = icon.ToIcon();
				}
			}
			// SetFormLabels reads _browsePresentation, so it must run after the swap above or it
			// would show the old presentation's texts.
			SetFormLabels();
			Options = Options; // Trigger re-checking of options
			// Type descriptions are not updated while inactive; the next activation runs this
			// method again and reaches this branch.
			if (_isActive)
			{
				if (_typeDescriptions != null)
				{
					_typeDescriptions.SetPresentation(_browsePresentation, _nodePresentation);
				}
			}
		}

		/// <summary>
		/// Walks every BrowseNodesTextId value and asks the active presentation for its text. A
		/// null text leaves the current label, Tag or field unchanged. Format-style labels keep the
		/// format string in their Tag and let UpdateLabel render the visible text. Other entries
		/// are stored in fields that later placeholder and count texts are built from.
		/// </summary>
		private void SetFormLabels()
		{
			foreach (BrowseNodesTextId textId in Enum.GetValues(typeof(BrowseNodesTextId)))
			{
				// The information text is refreshed by UpdateFormInformation before GetText is
				// called, so it does not depend on this loop's null check.
				if (textId == BrowseNodesTextId.FormInformationText)
				{
					UpdateFormInformation();
					continue;
				}
				string text = _browsePresentation.GetText(textId);
				if (text != null)
				{
					switch (textId)
					{
						// Never reached, because the continue above skips this id before the
						// switch.
						case BrowseNodesTextId.FormInformationText:
							// Handled above
							break;
						case BrowseNodesTextId.Title:
							if (SetFormTitleByBrowsePresentation && ParentForm != null)
							{
								ParentForm.Text = text;
							}
							break;
						case BrowseNodesTextId.FormInformationLabel:
							formInformationLabel.Text = text;
							break;
						// The Tag keeps the raw format so UpdateLabel can re-render the label
						// whenever its arguments change, not only when the presentation changes.
						case BrowseNodesTextId.BranchFilterLabelFormat:
							branchesFilterLabel.Tag = text;
							UpdateLabel(branchesFilterLabel);
							break;
						case BrowseNodesTextId.LeafFilterLabelFormat:
							leavesFilterLabel.Tag = text;
							UpdateLabel(leavesFilterLabel);
							break;
						case BrowseNodesTextId.NodesListViewLabelFormat:
							listLabel.Tag = text;
							UpdateLabel(listLabel);
							break;
						case BrowseNodesTextId.NodesTreeLabelFormat:
							treeLabel.Tag = text;
							UpdateLabel(treeLabel);
							break;
						case BrowseNodesTextId.NodeIdentificationLabelFormat:
							nodeIdentificationLabel.Tag = text;
							UpdateLabel(nodeIdentificationLabel);
							break;
						case BrowseNodesTextId.CurrentNodeInformationLabelFormat:
							nodeInformationLabel.Tag = text;
							UpdateLabel(nodeInformationLabel);
							break;
						case BrowseNodesTextId.SelectedNodesListViewLabel:
							selectedNodesLabel.Text = text;
							break;
						case BrowseNodesTextId.ExceptionsLabel:
							browseErrorsControl1.LabelText = text;
							break;
						// Stored only in fields, so a new text takes effect the next time a
						// placeholder item or count text is built.
						case BrowseNodesTextId.ListItemNoItemTextFormat:
							_listItemNoItemTextFormat = text;
							break;
						case BrowseNodesTextId.ListItemNoItemAfterFilterTextFormat:
							_listItemNoItemAfterFilterTextFormat = text;
							break;
						case BrowseNodesTextId.ListItemWorkingTextFormat:
							_listItemWorkingTextFormat = text;
							break;
						case BrowseNodesTextId.TreeNodeWorkingTextFormat:
							_treeNodeWorkingTextFormat = text;
							break;
						case BrowseNodesTextId.NoErrorText:
							browseErrorsControl1.NoErrorText = text;
							break;
						case BrowseNodesTextId.CountOfSelectedNodesTextFormat:
							_countOfSelectedNodesTextFormat = text;
							break;
						case BrowseNodesTextId.CountOfSelectedNodeTextFormat:
							_countOfSelectedNodeTextFormat = text;
							break;
					}
				}
			}
		}

        /// <summary>
        /// Starts a children job for the list view limited to _showListNodeKinds. It passes the
        /// current _isActiveGuid so results that arrive after an activation change are ignored by
        /// Call.
        /// </summary>
        private void BrowseLeavesFrom([CanBeNull] TreeNode parentTreeNode, bool parentTreeNodeChanged, bool resetExceptions = true)
        {
            BrowseChildrenJob(parentTreeNode, _showListNodeKinds, false, false, BrowseNodeKinds.None, parentTreeNodeChanged, resetExceptions, _isActiveGuid);
        }

        /// <summary>
        /// Applies the pending current path while it is marked as active. It creates a marker and
        /// sets the SettingCurrentPath status, then hands off to SetPath with end-of-path
        /// parameters. When those parameters come back through Call, the status is cleared and the
        /// caller's callBackPrms are dispatched.
        /// </summary>
        private void SetNewCurrentPath(bool waitForSelect, [CanBeNull] BrowseNodesCallBackParameters callBackPrms, Guid setCurrentPathLineGuid)
        {
            // A pending path not yet handed to this control is left untouched.
            if (!_isActiveForCurrentPath)
                return;
            // A path shorter than _minimumLevel only produces a message; the path is still set.
            // With a minimum level of 2 and a one-element path, the message shows and SetPath runs
            // anyway.
            if (_newCurrentPath.Count() < _minimumLevel)
                ShowMessage(null, BrowseNodesTextId.ErrCurrentPathIsShorterThanMinimumLevelTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, _newCurrentPath), _minimumLevel);
            _markerManager.CreateMarker();
            SetStatus(BrowseNodesControlStatus.SettingCurrentPath, true, _newCurrentPath);
            // The path is passed both as the path to walk and inside the completion parameters, so
            // the status reset in Call reports the same path that was set.
            SetPath(_newCurrentPath, _terminalNodePlace, waitForSelect, new EndOfSetCurrentPathCallBackParameters(_newCurrentPath, callBackPrms, _isActiveGuid, setCurrentPathLineGuid), setCurrentPathLineGuid, true, true);
        }

        /// <summary>
        /// Deletes from whichever control raised the command. A tree deletes its selected node; a
        /// list deletes its selected items or, failing that, its focused item. Afterwards focus
        /// moves to the control stored in the source control's Tag, when there is one.
        /// </summary>
        private void DeleteNode([CanBeNull] object control)
        {
            TreeView treeView = control as TreeView;
            if (treeView != null)
            {
                if (treeView.SelectedNode != null)
                {
                    DeleteNodeInTree(treeView.SelectedNode);
                }
            }
            else
            {
                ListView listView = control as ListView;
                if (listView != null)
                {
                    IEnumerable<ListViewItem> itemsToDelete = (nodesListView.SelectedItems.Count > 0)
                        ? listView.SelectedItems.Cast<ListViewItem>()
                        : new ListViewItem[] { listView.FocusedItem };
                    DeleteNodeInListView(itemsToDelete);
                }
            }
            // The source control's Tag is read as a Control; any other Tag value leaves focus
            // where it is.
            Control focusToSetOnTools = control as Control;
            if (focusToSetOnTools != null)
            {
                focusToSetOnTools = focusToSetOnTools.Tag as Control;
            }
            if (focusToSetOnTools != null)
            {
                ActiveControl = focusToSetOnTools;
            }
        }

        /// <summary>
        /// Deletion is done on the cached data, not on the TreeNode. The node is flagged IsDeleted
        /// and the parent's children of the same kinds are browsed again, so the tree is rebuilt
        /// without it. Null nodes, nodes with no BrowseNodeWithParent tag and nodes that cannot be
        /// deleted are ignored.
        /// </summary>
        private void DeleteNodeInTree([CanBeNull] TreeNode treeNode)
        {
            if (treeNode == null)
                return;

            BrowseNodeWithParent node = treeNode.Tag as BrowseNodeWithParent;
            if (node != null && node.CanDeleted)
            {
                node.IsDeleted = true;
                var treeView = treeNode.TreeView;
                if (treeView != null)
                {
                    // Captured before the rebrowse; for a top-level node this is null, which makes
                    // BrowseChildrenFrom rebuild the root level.
                    var parentTreeNode = treeNode.Parent;
                    // The selection is moved off the doomed node first: to the next visible node,
                    // else the previous visible node, else the parent.
                    if (ReferenceEquals(treeNode, treeView.SelectedNode))
                    {
                        var toSelectTreeNode = treeView.SelectedNode.NextVisibleNode ?? treeView.SelectedNode.PrevVisibleNode ?? parentTreeNode;
                        SelectNode(treeView, toSelectTreeNode);
                    }
                    BrowseChildrenFrom(parentTreeNode, node.Kinds, false, false, node.Kinds);
                }
            }
        }

        private void DeleteNodeInListView([NotNull] IEnumerable<ListViewItem> itemsToDelete)
        {
            ContractUtils.RequiresNotNull(itemsToDelete, "itemsToDelete");
        }

        /// <summary>
        /// Searches only the direct children of parent, or the tree's root nodes when parent is
        /// null. It compares each node's BrowseNodeWithParent with findNode and returns the first
        /// match, or null when none matches or findNode is null.
        /// </summary>
        [CanBeNull]
        private TreeNode FindTreeNodeByNode([CanBeNull] TreeNode parent, [CanBeNull] BrowseNodeWithParent findNode)
        {
            if (findNode == null)
                return null;

            var nodes = (parent == null) ? nodesTreeView.Nodes : parent.Nodes;
            return nodes.Cast<TreeNode>().FirstOrDefault(treeNode => BrowseNodeWithParent.GetNodeWithParent(treeNode) == findNode);
        }

        /// <summary>
        /// Looks in the cached children of parent's node for one that _browseable.MatchNode pairs
        /// with node and whose kinds overlap the mask. A candidate must be viewable, or have
        /// selected descendants when canHasSelected is set. The first matching branch wins;
        /// otherwise the last matching leaf is used. An existing TreeNode for it is returned, or
        /// else a new detached TreeNode tagged with the cached node, which the caller must place in
        /// the tree.
        /// </summary>
        [CanBeNull]
        private TreeNode FindTreeNodeByNode([CanBeNull] TreeNode parent, [CanBeNull] object node, BrowseNodeKinds kinds, bool canHasSelected)
        {
            if (node == null)
                return null;

            BrowseNodeWithParent nodeWithParent = GetNodeWithParent(parent);
            if (nodeWithParent == null)
                return null;

            BrowseNodeWithParent branchNode = null;
            BrowseNodeWithParent leafNode = null;
            foreach (BrowseNodeWithParent partner in nodeWithParent.Nodes)
            {
                if (partner != null && partner.Node != null)
                {
                    if (partner.CanViewed || (canHasSelected && partner.HasSelected))
                    {
                        // MatchNode receives the parent's node, the searched node and the
                        // candidate, so matching may depend on the parent context.
                        if ((partner.Kinds & kinds) != 0 && _browseable.MatchNode(nodeWithParent.Node, node, partner.Node))
                        {
                            if ((partner.Kinds & BrowseNodeKinds.Branch) != 0)
                            {
                                branchNode = partner;
                                break;
                            }
                            else if ((partner.Kinds & BrowseNodeKinds.Leaf) != 0)
                            {
                                // No break here, so a later matching leaf overwrites an earlier
                                // one, and a branch found afterwards still takes precedence.
                                leafNode = partner;
                            }
                        }
                    }
                }
            }
            if (branchNode == null)
                branchNode = leafNode;

            if (branchNode == null)
                return null;

            TreeNode treeNode = FindTreeNodeByNode(parent, branchNode);
            if (treeNode == null)
            {
                // This TreeNode belongs to no collection yet.
                treeNode = new TreeNode();
                treeNode.Tag = branchNode;
            }
            return treeNode;
        }

        /// <summary>
        /// Selectability is decided from the allowed selected kinds and the selectable filter
        /// currently held by the control.
        /// </summary>
        private bool GetSelectable([CanBeNull] object obj)
        {
            return BrowseNodeWithParent.GetSelectable(_browseable, obj, _allowedSelectedKinds, _selectableFilter);
        }

        [NotNull]
        private static IEnumerable<IEnumerable<object>> GetNodePathsFrom([NotNull] IEnumerable items, BrowseNodeKinds kinds)
        {
            ContractUtils.RequiresNotNull(items, "items");
            ContractUtils.EnsuresNotNullResult<IEnumerable<IEnumerable<object>>>();
            return default(IEnumerable<IEnumerable<object>>);
        }

        private static int GetNodePathCountFrom([NotNull] IEnumerable items, BrowseNodeKinds kinds)
        {
            ContractUtils.RequiresNotNull(items, "items");
            return default(int);
        }

        [NotNull]
        private static IEnumerable<IEnumerable<object>> GetNodePathsFrom([CanBeNull] ListView.SelectedListViewItemCollection items, BrowseNodeKinds kinds)
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<IEnumerable<object>>>();
            return default(IEnumerable<IEnumerable<object>>);
        }

        /// <summary>
        /// Counts the items whose kinds overlap the mask; a null collection counts as 0. With mask
        /// Branch and items of kinds Leaf, Branch and Branch|Leaf, the result is 2.
        /// </summary>
        private static int GetNodePathCountFrom([CanBeNull] ListView.SelectedListViewItemCollection items, BrowseNodeKinds kinds)
        {
            int result = 0;
            if (items != null)
            {
                foreach (ListViewItem item in items)
                {
                    if ((BrowseNodeWithParent.GetKinds(item) & kinds) != 0)
                        result++;
                }
            }
            return result;
        }

        [NotNull]
        private static IEnumerable<IEnumerable<object>> GetNodePathsFrom([CanBeNull] TreeNode treeNode, BrowseNodeKinds kinds)
        {
            ContractUtils.EnsuresNotNullResult<IEnumerable<IEnumerable<object>>>();
            return default(IEnumerable<IEnumerable<object>>);
        }

        /// <summary>
        /// Runs only on deactivation. A new guid makes every pending call-back stale. The current
        /// values are kept when RememberValuesAfterInactivated is true. When it is null, they are
        /// kept only if the parent form closed with DialogResult.OK. When it is false, or when it
        /// is null with no parent form, they are not kept. Keeping copies the live path,
        /// selections, manual additions and filters into the pending _new* fields.
        /// </summary>
        private void BeforeIsActiveChanged(bool newIsActive)
        {
            if (!newIsActive)
            {
                _isActiveGuid = Guid.NewGuid();

                bool isResultOk;
                if (RememberValuesAfterInactivated.HasValue && RememberValuesAfterInactivated.Value)
                {
                    isResultOk = true;
                }
                else if (!RememberValuesAfterInactivated.HasValue && ParentForm != null)
                {
                    isResultOk = (ParentForm.DialogResult == DialogResult.OK);
                }
                else
                {
                    isResultOk = false;
                }
                if (isResultOk)
                {
                    _newCurrentPath = CurrentPath;
                    _isActiveForCurrentPath = false;
                    _terminalNodePlace = TerminalNodePlace;
                    _newSelectedNodePaths = SelectedNodePaths;
                    _isActiveForSelectedNodePaths = false;
                    _newManuallyAddedNodePaths = ManuallyAddedNodePaths;
                    _isActiveForManuallyAddedNodePaths = false;
                    _newBranchFilters = BranchFilters;
                    _newLeafFilters = LeafFilters;
                    _isActiveForNodeFilters = false;
                }
                // The gating flags end up false on every deactivation path, so the ...Changed
                // methods skip applying pending values until the flags are set again.
                _isActiveForCurrentPath = false;
                _isActiveForSelectedNodePaths = false;
                _isActiveForManuallyAddedNodePaths = false;
                _isActiveForNodeFilters = false;
            }
        }

        /// <summary>
        /// On activation it issues a new guid, clears the editing state, checks whether the
        /// browseable changed and applies the presentations at once. The form reset is posted with
        /// BeginInvoke, which needs the control's window handle, so it runs after the current
        /// message is processed. ClearCache is added to the reset options when the browseable
        /// changed. On deactivation with ResetAfterInactive, all views, filters, markers and the
        /// cache are cleared. OnIsActiveChanged is raised in every case.
        /// </summary>
        private void AfterIsActiveChanged()
        {
            if (_isActive)
            {
                _isActiveGuid = Guid.NewGuid();
                _raiseCurrentPathEvent = false;
                _nodeEditing = false;
                var browseableChanged = BrowseableChanged(false);
                PresentationChanged();
                BeginInvoke(new MethodInvoker(delegate()
                {
                    ResetForm((browseableChanged)
                        ? _resetFormAfterShow | BrowseNodesResetFormOptions.ClearCache
                        : _resetFormAfterShow, 0, GenerateNewLineGuid(ref _resetLineGuid, BrowseNodesControlStatus.None));
                }));
            }
            else if ((_resetFormAfterShow & BrowseNodesResetFormOptions.ResetAfterInactive) == BrowseNodesResetFormOptions.ResetAfterInactive)
            {
                // Full teardown: queued edit updates, both filter slots, markers and all three
                // views are cleared before the cache is replaced.
                _updateChildrenDelegatesWaitingToEndEditing.Clear();
                _nodeEditing = false;
                _filterPropertyChanged[0] = false;
                _filterPropertyChanged[1] = false;
                _filterTreeNode[0] = null;
                _filterTreeNode[1] = null;
                _markerManager.Reset();
                nodesTreeView.Nodes.Clear();
                _selectedTreeNode = null;
                nodesListView.Clear();
                selectedNodesListView.Clear();
                // A fresh branch-kind cache root drops every cached node, so the next activation
                // browses everything from scratch.
                _cacheRoot = new BrowseNodeWithParent() { IsCacheRoot = true, Kinds = BrowseNodeKinds.Branch };
            }
            OnIsActiveChanged();
        }

        /// <summary>
        /// Adds the pending manual node paths only while they are marked as active, under a newly
        /// generated line guid.
        /// </summary>
        private void ManuallyAddedChanged()
        {
            if (!_isActiveForManuallyAddedNodePaths)
                return;

            AddNodePaths(_newManuallyAddedNodePaths, AddNodeVariety.ManuallyAdded, null, GenerateNewLineGuid(_addManuallyAddedNodeLineGuids));
        }

        private void SelectedNodesChanged()
        {
            if (!_isActiveForSelectedNodePaths)
                return;

            SetSelectedNodes(_newSelectedNodePaths);
        }

        /// <summary>
        /// Copies the pending filters into slot 0 for branches and slot 1 for leaves. A mask of
        /// Branch|Leaf updates both slots. The dictionaries are copied, so later changes to the
        /// pending maps do not alter the filters in use.
        /// </summary>
        private void NodeFiltersChanged(BrowseNodeKinds kinds)
        {
            if (!_isActiveForNodeFilters)
                return;

            if ((kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
            {
                _predefinedFilters[0] = new Dictionary<object, object>(_newBranchFilters);
            }
            if ((kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
            {
                _predefinedFilters[1] = new Dictionary<object, object>(_newLeafFilters);
            }
        }

        [NotNull]
        private Dictionary<object, object> GetNodeFilters(BrowseNodeWithParent.KindIndex kinds)
        {
            ContractUtils.EnsuresNotNullResult<Dictionary<object, object>>();
            return default(Dictionary<object, object>);
        }

        /// <summary>
        /// Chooses where selections go, in priority order: the selected-nodes list, then the nodes
        /// list, then the tree. With list and tree both shown but no selected-nodes list, the
        /// result is ListView.
        /// </summary>
        private SelectedDestinationControl GetSelectedDestinationControl()
        {
            if (_options.ShowSelectedNodesList)
                return SelectedDestinationControl.SelectedListView;
            else if (_options.ShowListWithBranches || _options.ShowListWithLeaves)
                return SelectedDestinationControl.ListView;
            else if (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves)
                return SelectedDestinationControl.TreeView;
            else
                return SelectedDestinationControl.None;
        }

        private void SetSelectedNodes([NotNull] IEnumerable<IEnumerable<object>> selectedNodes, bool canManuallyAdded = true, bool resetSelected = true)
        {
            ContractUtils.RequiresNotNull(selectedNodes, "selectedNodes");
        }

        [CanBeNull]
        private IEnumerable<IEnumerable<object>> SetSelectedNodesGetSelectable([NotNull] IEnumerable<IEnumerable<object>> selectedNodes,
            BrowseNodeKinds allowedSelectedKinds, [CanBeNull] BrowseNodeWithParent parentNodeWithParent)
        {
            ContractUtils.RequiresNotNull(selectedNodes, "selectedNodes");
            return default(IEnumerable<IEnumerable<object>>);
        }

        private void SetSelectedNodesInTree([NotNull] IEnumerable<IEnumerable<object>> selectableNodes, Guid setCurrentPathLineGuid)
        {
            ContractUtils.RequiresNotNull(selectableNodes, "selectableNodes");
        }

        private void SetSelectedNodesInList([NotNull] IEnumerable<IEnumerable<object>> selectableNodes, bool canManuallyAdded,
            bool resetSelected, [CanBeNull] BrowseNodeWithParent parentNodeWithParent)
        {
            ContractUtils.RequiresNotNull(selectableNodes, "selectableNodes");
        }

        /// <summary>
        /// Ignored while the list is hidden. TestFocused runs before the selection is processed.
        /// </summary>
        private void NodesListViewSelectedIndexChanged([CanBeNull] object sender, bool setFocusedByFirst)
        {
            if (!nodesListView.Visible)
                return;
            TestFocused(setFocusedByFirst);
            SelectedNodeChanged(sender, false, false);
            UpdateSelectedNode(sender, sender);
        }

        /// <summary>
        /// The OK button, the remove buttons and the marker buttons are updated on every call. The
        /// remaining updates are skipped when the sender is a hidden or zero-width control. Calls
        /// coming from the selected-leaves list skip the OK, add, new and delete updates. The
        /// current-path event is not refreshed for the selected-nodes list unless setSender is set.
        /// </summary>
        private void SelectedNodeChanged([CanBeNull] object sender, bool setSender, bool fromSelectedLeavesListViewSelectedIndexChanged = false)
        {
            if (!fromSelectedLeavesListViewSelectedIndexChanged)
            {
                UpdateOkButton();
            }

            if (_options.ShowSelectedNodesList)
            {
                bool anyItemsSelected = selectedNodesListView.SelectedItems.Count > 0;
                removeButton.Enabled = anyItemsSelected;
                remove2Button.Enabled = anyItemsSelected;
            }

            UpdateMarkerButtons();

            Control control = sender as Control;
            if (control != null)
            {
                if (!control.Visible || control.Width == 0)
                    return;
            }

            if (!fromSelectedLeavesListViewSelectedIndexChanged)
            {
                UpdateAddButtons(sender, setSender);
                UpdateAddNewButton(sender, setSender);
                UpdateDeleteButton(sender, setSender);
            }
            UpdateToolsButton(sender, setSender);
            if (setSender || !ReferenceEquals(sender, selectedNodesListView))
                UpdateEventCurrentPath();
        }

        private void SetPath([CanBeNull] IEnumerable<object> currentPath, BrowseTerminalNodePlace terminalNodePlace, bool waitForSelect,
            [CanBeNull] BrowseNodesCallBackParameters callBackPrms, Guid setCurrentPathLineGuid, bool showWorkingMessageInListView = false,
            bool useTerminalNodePlace = false)
        {
            // useTerminalNodePlace selects the ...UsePlace variants. waitForSelect selects
            // WaitForPath over WaitForLeavesView. For example, both true gives
            // SetPathWaitForPathUsePlace.
            BrowseNodesCallBackFunction function;
            if (useTerminalNodePlace)
            {
                if (waitForSelect)
                    function = BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace;
                else
                    function = BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace;
            }
            else
            {
                if (waitForSelect)
                    function = BrowseNodesCallBackFunction.SetPathWaitForPath;
                else
                    function = BrowseNodesCallBackFunction.SetPathWaitForLeavesView;
            }

            // A given path is copied into a List and walked from index 0. A null path is marked
            // with index -1 instead.
            if (currentPath != null)
            {
                _cacheRoot.SetCallBack(BrowseNodeKinds.Branch, Call,
                    new SetPathWaitForCallBackParameters(function,
                        _isActiveGuid, setCurrentPathLineGuid, new List<object>(currentPath), terminalNodePlace, 0, null, callBackPrms, null));
            }
            else
            {
                // The call-back is registered on the cache root's branches before the root browse
                // below is started.
                _cacheRoot.SetCallBack(BrowseNodeKinds.Branch, Call,
                    new SetPathWaitForCallBackParameters(function,
                        _isActiveGuid, setCurrentPathLineGuid, null, terminalNodePlace, -1, null, callBackPrms, null));
            }
            BrowseChildrenFrom(null, BrowseNodeKinds.Branch, false, false);

            // The delayed working message is started only when waiting for selection and the list
            // shows some node kinds. The thread is a background thread, so it does not keep the
            // process alive. It receives itself and the current guid, so a newer thread or an
            // activation change can be told apart.
            if (showWorkingMessageInListView && waitForSelect && (_showListNodeKinds != 0))
            {
                _selectedTreeNode = new TreeNode();
                _lastListViewThread = new Thread(ShowWorkingMessageWait) { IsBackground = true };
                _lastListViewThread.Start(
                    new ShowWorkingMessageWaitParameters(_lastListViewThread, _delayForDisplayingWorkingTextAfterSetCurrentPath, _isActiveGuid));
            }
        }

        private BrowseNodeKinds GetAddableKinds([CanBeNull] TreeNode parent, BrowseNodeKinds allowedKinds, [NotNull] Type type)
        {
            ContractUtils.RequiresNotNull(type, "type");
            return default(BrowseNodeKinds);
        }

        [CanBeNull]
        private BrowseNodeWithParent AddNewNode([NotNull] TreeNode parent, [NotNull] object node, BrowseNodeKinds kinds)
        {
            ContractUtils.RequiresNotNull(parent, "parent");
            ContractUtils.RequiresNotNull(node, "node");
            return default(BrowseNodeWithParent);
        }

        #endregion Private Methods

        #region Implementation of IBrowseNodesControl

        /// <summary>
        /// Dispatches a call-back to the handler for its function.
        /// </summary>
        /// <param name="prms">Method parameters.</param>
        /// <param name="isReCall">Parameter that allow forcing the function to call itself.</param>
        internal void Call([CanBeNull] BrowseNodesCallBackParameters prms, bool isReCall = false)
		{
			// A null is ignored here, which also covers a null nested CallBackPrms handed on by
			// the chained cases below.
			if (prms == null)
				return;

            // Drops call-backs created before the latest activation change. Parameters stamped
            // with a guid that BeforeIsActiveChanged or AfterIsActiveChanged has since replaced
            // are ignored.
            if (!_isActiveGuid.Equals(prms.IsActiveGuid))
                return;

            // Each case casts to its own parameter type. Parameters of the wrong type are silently
            // ignored.
            switch (prms.Function)
			{
                // Clears the SettingCurrentPath status, refreshes the current-path event, then
                // dispatches the caller's chained parameters, which pass the guid check again.
                case BrowseNodesCallBackFunction.EndOfSetCurrentPath:
				{
                    EndOfSetCurrentPathCallBackParameters endOfSetCurrentPathCallBackParameters = prms as EndOfSetCurrentPathCallBackParameters;
					if (endOfSetCurrentPathCallBackParameters != null)
					{
						SetStatus(BrowseNodesControlStatus.SettingCurrentPath, false, endOfSetCurrentPathCallBackParameters.CurrentPath);
						UpdateEventCurrentPath();
						Call(endOfSetCurrentPathCallBackParameters.CallBackPrms);
					}
				}
					break;

                // Unwraps the inner parameters and dispatches them with isReCall set.
                case BrowseNodesCallBackFunction.ReCall:
                    {
                        ReCallCallBackParameters reCallCallBackParameters = prms as ReCallCallBackParameters;
                        if (reCallCallBackParameters != null)
                        {
                            Call(reCallCallBackParameters.CallBackPrms, true);
                        }
                    }
                    break;

                case BrowseNodesCallBackFunction.FocusNode:
				{
					FocusNodeCallBack(prms);
				}
					break;

				// Five functions share one handler, which receives the isReCall flag unchanged.
				case BrowseNodesCallBackFunction.SetPathWaitForPath:
                case BrowseNodesCallBackFunction.SetPathWaitForLeavesView:
                case BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace:
                case BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace:
                case BrowseNodesCallBackFunction.AddNodePath:
				{
					SetPathWaitForCallBack(prms, isReCall);
				}
					break;

				// Resumes the reset at the stored call-back point under the same line guid.
				case BrowseNodesCallBackFunction.ResetForm:
				{
                    ResetFormCallBackParameters resetFormCallBackParameters = prms as ResetFormCallBackParameters;
					if (resetFormCallBackParameters != null)
					{
						ResetForm(resetFormCallBackParameters.ResetFormOptions, resetFormCallBackParameters.CallBackPoint, resetFormCallBackParameters.LineGuid);
					}
				}
					break;

                case BrowseNodesCallBackFunction.AddNewNodeContinue:
                {
                    AddNewNodeContiueCallBackParameters addNewNodeContiueCallBackParameters = prms as AddNewNodeContiueCallBackParameters;
                    if (addNewNodeContiueCallBackParameters != null)
                    {
                        AddNewNodeContinue(addNewNodeContiueCallBackParameters.NewNode);
                    }
                }
                    break;

                // Resumes adding paths from the stored Index with the original variety, filters
                // and line guid.
                case BrowseNodesCallBackFunction.AddNodePathContinue:
                {
                        AddNodePathContinueCallBackParameters addNodePathContinueCallBackParameters = prms as AddNodePathContinueCallBackParameters;
                        if (addNodePathContinueCallBackParameters != null)
                        {
                            AddNodePaths(addNodePathContinueCallBackParameters.NodePaths, addNodePathContinueCallBackParameters.Variety,
                                addNodePathContinueCallBackParameters.Filters, addNodePathContinueCallBackParameters.LineGuid,
                                addNodePathContinueCallBackParameters.Index);
                        }
                }
                    break;

                case BrowseNodesCallBackFunction.AddSubtree:
				{
					AddSubtreeCallBack(prms);
				}
					break;

                // Nothing is removed while the type descriptions are not set up.
                case BrowseNodesCallBackFunction.RemoveUnusedImages:
                    {
                        RemoveUnusedImagesCallBackParameters removeUnusedImagesCallBackParameters = prms as RemoveUnusedImagesCallBackParameters;
                        if (removeUnusedImagesCallBackParameters != null && _typeDescriptions != null)
                        {
                            _typeDescriptions.RemoveUnusedImages(removeUnusedImagesCallBackParameters.ImageGuidToRemove);
                        }
                    }
                    break;

                // Expanding continues from the stored tree node with the stored count.
                case BrowseNodesCallBackFunction.ExpandAll:
				{
                    ExpandAllCallBackParameters expandAllCallBackParameters = prms as ExpandAllCallBackParameters;
					if (expandAllCallBackParameters != null)
					{
						ExpandAll(expandAllCallBackParameters.TreeNode, expandAllCallBackParameters.Count);
					}
				}
					break;

				case BrowseNodesCallBackFunction.CollapseSublevel:
				{
					CollapseSublevelCallBackParameters collapseSublevelCallBackParameters = prms as CollapseSublevelCallBackParameters;
					if (collapseSublevelCallBackParameters != null)
					{
						CollapseSublevel(collapseSublevelCallBackParameters.TreeNode);
					}
				}
					break;

            }
        }

        #endregion Implementation of IBrowseNodesControl
    }
}
