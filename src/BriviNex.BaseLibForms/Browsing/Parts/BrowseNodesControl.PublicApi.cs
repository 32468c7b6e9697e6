/*
 * Exposes the public and interface-facing surface of the browse control: the set of views the
 * options turn on, starting and stopping, node operations that outside code calls with a node path
 * (expand, add, delete, refresh, replace checks, deletion callbacks), and the events it raises.
 * Most node operations first turn the path into a list and return early while the control is
 * inactive, then look the node up in the tree view and fall back to the node cache. Resetting runs
 * as four ordered phases; a phase that starts asynchronous browsing registers a callback on the
 * cache root carrying the phase to resume from, and stops the run. Line GUIDs taken from the cache
 * root tag asynchronous operations so their callbacks can be reset as a group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Forms.Internal;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.Graphs;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Interaction;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	// ReSharper disable All
	internal partial class BrowseNodesControl : UserControl,
		IBrowseErrorPresentation,
		IBrowseNodesControl,
		IBrowseErrorsProducer,
		IBrowsePresentationHost,
		IServiceScope,
		IDisposable,
		IBrowseNodesControlCommunication
	{
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BrowseNodesFormViews SupportedViews
		{
			// Builds the flags from the current options on every read. ContextMenu and NodeCommand
			// are added regardless of options. ToolsMenu needs both the toolbar and its tools
			// button, so a toolbar without the button yields ToolStrip but not ToolsMenu.
			get
			{
				BrowseNodesFormViews views = BrowseNodesFormViews.None;
				if (_options.ShowTreeWithBranches || _options.ShowTreeWithLeaves)
					views |= BrowseNodesFormViews.Tree;
				if (_options.ShowListWithBranches || _options.ShowListWithLeaves)
					views |= BrowseNodesFormViews.List;
				if (_options.ShowSelectedNodesList)
					views |= BrowseNodesFormViews.Selected;
				if (_options.ShowNodeInformationLabel || _options.ShowNodeInformationBox)
					views |= BrowseNodesFormViews.Info;
				views |= BrowseNodesFormViews.ContextMenu;
				BrowseNodesControlOptions options = _options;
				if (options != null && options.ShowToolBar && options.ShowToolsButton)
					views |= BrowseNodesFormViews.ToolsMenu;
				views |= BrowseNodesFormViews.NodeCommand;
				if (_options.ShowToolBar)
					views |= BrowseNodesFormViews.ToolStrip;
				if (_options.ShowStatusBar)
					views |= BrowseNodesFormViews.StatusStrip;
				if (_options.ShowActionsPane)
					views |= BrowseNodesFormViews.ActionsPane;
				if (_options.ShowLegendPane)
					views |= BrowseNodesFormViews.LegendPane;
				return views;
			}
		}

		public void ExpandNode([NotNull] IEnumerable<object> nodePath, int levels = 3)
		{
			// Reuses the argument when it is already a list, so the path is enumerated only once
			// by the later Any and ToArray calls.
			IEnumerable<object> nodePathList = nodePath == null ? null : (nodePath as IList<object> ?? nodePath.ToList());
			if (!_isActive)
				return;

			TreeNode treeNode = null;
			// An empty path targets the first root node of the tree; if the tree has no nodes,
			// treeNode stays null and is still passed on.
			if (!nodePathList.Any())
			{
				TreeNodeCollection nodes = nodesTreeView.Nodes;
				if (nodes.Count > 0)
					treeNode = nodes[0];
			}
			else
				treeNode = FindTreeNodeByNodePath(nodePathList.ToArray(), false);

			// Passes 3 minus levels, not levels itself: the default of 3 passes 0, and levels 1
			// passes 2.
			ExpandAll(treeNode, 3 - levels, null);
		}

		/// <summary>
		/// Applies the view to the nodes list only when the matching ListAllowView option permits
		/// it. A View value without a case leaves allowed false, so nothing changes and false is
		/// returned.
		/// </summary>
		private bool SetNodesListViewView(View view)
		{
			bool allowed = false;
			switch (view)
			{
				case View.Details:
					allowed = _options.ListAllowViewDetails;
					break;
				case View.LargeIcon:
					allowed = _options.ListAllowViewLargeIcon;
					break;
				case View.List:
					allowed = _options.ListAllowViewList;
					break;
				case View.Tile:
					allowed = _options.ListAllowViewTile;
					break;
				case View.SmallIcon:
					allowed = _options.ListAllowViewSmallIcon;
					break;
			}
			if (allowed)
				ListView2Extension.SetView(nodesListView, view);
			return allowed;
		}

		/// <summary>
		/// Same rule as SetNodesListViewView, but reads the SelectedListAllowView options and
		/// changes the selected-nodes list.
		/// </summary>
		private bool SetSelectedNodesListViewView(View view)
		{
			bool allowed = false;
			switch (view)
			{
				case View.Details:
					allowed = _options.SelectedListAllowViewDetails;
					break;
				case View.LargeIcon:
					allowed = _options.SelectedListAllowViewLargeIcon;
					break;
				case View.List:
					allowed = _options.SelectedListAllowViewList;
					break;
				case View.Tile:
					allowed = _options.SelectedListAllowViewTile;
					break;
				case View.SmallIcon:
					allowed = _options.SelectedListAllowViewSmallIcon;
					break;
			}
			if (allowed)
				ListView2Extension.SetView(selectedNodesListView, view);
			return allowed;
		}

		/// <summary>
		/// callBackPoint picks the first phase to run: 0 runs all four, 2 resumes at phase 2, 3
		/// runs only phase 3. A phase that returns true has started asynchronous work, and the rest
		/// of the run is left to the callback it registered.
		/// </summary>
		private void ResetForm(BrowseNodesResetFormOptions resetFormOptions, int callBackPoint, Guid resetLineGuid)
		{
			if (!_isActive)
				return;

			// Phase 0 always returns false, so phase 1 follows in the same call.
			if (callBackPoint <= 0 && ResetFormPhase0(resetFormOptions))
				return;
			if (callBackPoint <= 1 && ResetFormPhase1(resetFormOptions, resetLineGuid))
				return;
			if (callBackPoint <= 2 && ResetFormPhase2(resetFormOptions, resetLineGuid))
				return;
			if (callBackPoint <= 3)
				ResetFormPhase3(resetFormOptions);
		}

		/// <summary>
		/// Synchronous first phase. It turns off current-path events, drops the pending
		/// clear-information work, and moves focus to the cancel button before any views are
		/// cleared. It always returns false.
		/// </summary>
		private bool ResetFormPhase0(BrowseNodesResetFormOptions resetFormOptions)
		{
			_raiseCurrentPathEvent = false;
			_clearNodeInformationThread = null;
			_clearInformationNodePathThread = null;
			cancelButton.Select();

			// ClearCache empties the tree, both lists, the search text and the markers, and
			// forgets the selected tree node, so nothing stale remains before the cache root is
			// rebuilt in phase 1.
			if ((resetFormOptions & BrowseNodesResetFormOptions.ClearCache) == BrowseNodesResetFormOptions.ClearCache)
			{
				nodesTreeView.Nodes.Clear();
				_selectedTreeNode = null;
				nodesListView.Clear();
				if (_options.ShowSearchBox)
					searchToolStripComboBox.Text = null;
				_markerManager.Reset();
				selectedNodesListView.Clear();
				UpdateMenuPanel(null, true, true);
			}

			// Focus goes to the first view that shows nodes: the tree if it shows any kinds, else
			// the nodes list, else the selected-nodes list.
			if (_showTreeNodeKinds != BrowseNodeKinds.None)
				nodesTreeView.Select();
			else if (_showListNodeKinds != BrowseNodeKinds.None)
				nodesListView.Select();
			else
				selectedNodesListView.Select();

			_selectedNodeId = null;
			return false;
		}

		/// <summary>
		/// Resets the status display and, if requested, the collected errors. It then starts
		/// browsing the root and always returns true, so the remaining phases run later from the
		/// callback.
		/// </summary>
		private bool ResetFormPhase1(BrowseNodesResetFormOptions resetFormOptions, Guid resetLineGuid)
		{
			_status = BrowseNodesControlStatus.None;
			_statusToDisplay = BrowseNodesControlStatus.None;
			_statusLink.Clear();
			UpdateStatusText();

			if ((resetFormOptions & BrowseNodesResetFormOptions.ClearErrorMessages) == BrowseNodesResetFormOptions.ClearErrorMessages)
				ResetExceptions();

			if ((resetFormOptions & BrowseNodesResetFormOptions.ClearCache) == BrowseNodesResetFormOptions.ClearCache)
			{
				// Both filter slots (index 0 and 1) are cleared together, and a fresh cache root
				// is made as a branch. This must happen before SetCallBack below, which registers
				// on whatever _cacheRoot is at that moment.
				_filterPropertyChanged[0] = false;
				_filterPropertyChanged[1] = false;
				_filterTreeNode[0] = null;
				_filterTreeNode[1] = null;
				_eventCurrentPath = BrowseNodePath.Empty;
				_eventCurrentPathPartially = true;
				_cacheRoot = new BrowseNodeWithParent { IsCacheRoot = true, Kinds = BrowseNodeKinds.Branch };
			}

			// Current-path events come back on only after the cache reset, so the reset itself
			// raises no current-path change.
			_raiseCurrentPathEvent = true;

			if ((resetFormOptions & BrowseNodesResetFormOptions.CollapseBranches) == BrowseNodesResetFormOptions.CollapseBranches)
				nodesTreeView.CollapseAll();

			// The callback parameters record point 2, the phase after this one, together with
			// _isActiveGuid and the reset line GUID. They are registered before browsing starts so
			// the callback is in place when browsing finishes.
			_cacheRoot.SetCallBack(
				new[] { BrowseNodeUpdatePhases.Done, BrowseNodeUpdatePhases.Done },
				new BrowseNodesCallBackMethod(Call),
				new ResetFormCallBackParameters(resetFormOptions, 2, _isActiveGuid, resetLineGuid));
			BrowseChildrenFrom(null, BrowseNodeKinds.All, false, true, BrowseNodeKinds.All, true, false, BrowseNodeInformationTypes.None);
			return true;
		}

		/// <summary>
		/// Copies _isActive into each feature's own activity flag just before that feature's step,
		/// then applies the predefined filters, the manually added paths and the current path as
		/// the flags request.
		/// </summary>
		private bool ResetFormPhase2(BrowseNodesResetFormOptions resetFormOptions, Guid resetLineGuid)
		{
			_isActiveForNodeFilters = _isActive;
			if ((resetFormOptions & BrowseNodesResetFormOptions.SetPredefinedFilters) == BrowseNodesResetFormOptions.SetPredefinedFilters)
				NodeFiltersChanged(BrowseNodeKinds.All);

			_isActiveForManuallyAddedNodePaths = _isActive;
			if ((resetFormOptions & BrowseNodesResetFormOptions.AddManuallyAdded) == BrowseNodesResetFormOptions.AddManuallyAdded)
				ManuallyAddedChanged();

			// Keeps the terminal node place as it was before the current path is set; phase 3 uses
			// this saved value to choose which view gets focus.
			_resetTerminalNodePlace = _terminalNodePlace;
			_isActiveForCurrentPath = _isActive;
			if ((resetFormOptions & BrowseNodesResetFormOptions.SetCurrentPath) == BrowseNodesResetFormOptions.SetCurrentPath)
			{
				// Setting the current path is asynchronous. The parameters record point 3, so this
				// phase returns true and phase 3 runs from the callback. Without SetCurrentPath it
				// returns false and phase 3 runs at once.
				SetNewCurrentPath(true,
					new ResetFormCallBackParameters(resetFormOptions, 3, _isActiveGuid, resetLineGuid),
					BrowseNodesCallBackFor.AllForDone,
					GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath));
				return true;
			}
			return false;
		}

		/// <summary>
		/// Last phase: syncs the selection, expands as requested, reapplies the selected nodes,
		/// clears list selections and moves focus. It always returns false.
		/// </summary>
		private bool ResetFormPhase3(BrowseNodesResetFormOptions resetFormOptions)
		{
			// Runs the after-select handling when the tree's selection differs from the cached
			// _selectedTreeNode, so the cache matches what the tree now shows.
			if (nodesTreeView.SelectedNode != _selectedTreeNode)
				nodesTreeView_AfterSelectInternal(nodesTreeView.SelectedNode, false, false);

			if ((resetFormOptions & BrowseNodesResetFormOptions.ExpandFirstLevel) == BrowseNodesResetFormOptions.ExpandFirstLevel)
			{
				foreach (TreeNode treeNode in nodesTreeView.Nodes)
					treeNode.Expand();
			}

			// && binds tighter than ||: ExpandLastLevelInCurrentPath expands the selected node on
			// its own, while ExpandNodeOnMinimumLevelInCurrentPath expands it only when its level
			// equals _minimumLevel.
			if ((resetFormOptions & BrowseNodesResetFormOptions.ExpandLastLevelInCurrentPath) == BrowseNodesResetFormOptions.ExpandLastLevelInCurrentPath
				|| (resetFormOptions & BrowseNodesResetFormOptions.ExpandNodeOnMinimumLevelInCurrentPath) == BrowseNodesResetFormOptions.ExpandNodeOnMinimumLevelInCurrentPath
				&& BrowseNodeWithParent.GetNodeLevel(_selectedTreeNode) == _minimumLevel)
			{
				_selectedTreeNode?.Expand();
			}

			if ((resetFormOptions & BrowseNodesResetFormOptions.ExpandAllBranches) == BrowseNodesResetFormOptions.ExpandAllBranches)
				nodesTreeView.ExpandAll();

			_isActiveForSelectedNodePaths = _isActive;
			// Selected nodes are reapplied only when their destination is not the tree view.
			// Otherwise, if a retest is pending and the cache was not cleared, the existing
			// selected paths are tested again.
			if ((resetFormOptions & BrowseNodesResetFormOptions.SetSelectedNodes) == BrowseNodesResetFormOptions.SetSelectedNodes
				&& GetSelectedDestinationControl() != SelectedDestinationControl.TreeView)
				SelectedNodesChanged();
			else if (_doReTestSelectedNodePaths && (resetFormOptions & BrowseNodesResetFormOptions.ClearCache) != BrowseNodesResetFormOptions.ClearCache)
				ReTestSelectedNodePaths();

			if ((resetFormOptions & BrowseNodesResetFormOptions.UnselectAllNodes) == BrowseNodesResetFormOptions.UnselectAllNodes)
			{
				nodesListView.SelectedItems.Clear();
				selectedNodesListView.SelectedItems.Clear();
			}

			if ((resetFormOptions & BrowseNodesResetFormOptions.SelectControlByFocusedNode) == BrowseNodesResetFormOptions.SelectControlByFocusedNode)
			{
				// With the saved place set to List, the nodes list gets focus. Otherwise the
				// selected-nodes list gets it when it is shown and the tree shows no kinds, and in
				// every other case the tree does.
				if (_resetTerminalNodePlace == BrowseTerminalNodePlace.List)
					nodesListView.Select();
				else if (_options.ShowSelectedNodesList && _showTreeNodeKinds == BrowseNodeKinds.None)
					selectedNodesListView.Select();
				else
					nodesTreeView.Select();
			}
			return false;
		}

		/// <summary>
		/// Activates at once when the window handle exists; before that, it only records the
		/// request in _startAfterCreateHandle.
		/// </summary>
		public void Start()
		{
			if (IsHandleCreated)
			{
				IsActive = true;
				return;
			}
			_startAfterCreateHandle = true;
		}

		public void Stop()
		{
			IsActive = false;
		}

		[Description("Event raised when there are any browse errors.")]
		[DisplayName("Browse Errors Event")]
		public event EventHandler<BrowseErrorsEventArgs> BrowseErrorsEvent
		{
			// Handlers live in the component's Events list under a key, so an event with no
			// subscribers takes no field storage.
			add { Events.AddHandler(BrowseErrorsEventKey, value); }
			remove { Events.RemoveHandler(BrowseErrorsEventKey, value); }
		}

		/// <summary>
		/// Events[key] holds the combined delegate, or null when nobody has subscribed, so ?.Invoke
		/// does nothing in that case.
		/// </summary>
		private void OnBrowseErrorsEvent([NotNull] BrowseErrorsEventArgs e)
		{
			((EventHandler<BrowseErrorsEventArgs>)Events[BrowseErrorsEventKey])?.Invoke(this, e);
		}

		[Description("Event raised when the value of the SelectedNodePaths property is changed on this control.")]
		[DisplayName("Selected Node Paths Changed")]
		public event EventHandler<EventArgs> SelectedNodePathsChanged
		{
			add { Events.AddHandler(SelectedNodePathsChangedKey, value); }
			remove { Events.RemoveHandler(SelectedNodePathsChangedKey, value); }
		}

		private void OnSelectedNodePathsChanged()
		{
			((EventHandler<EventArgs>)Events[SelectedNodePathsChangedKey])?.Invoke(this, EventArgs.Empty);
		}

		[Description("Event raised when the information node is changed on this control. Empty NodePath means no valid node is selected.")]
		[DisplayName("Information Node Path Changed")]
		public event EventHandler<BrowseNodePathEventArgs> InformationNodePathChanged
		{
			add { Events.AddHandler(InformationNodePathChangedKey, value); }
			remove { Events.RemoveHandler(InformationNodePathChangedKey, value); }
		}

		[CanBeNull]
		private Control GetActiveControl()
		{
			return ActiveControl;
		}

		/// <summary>
		/// Remembers the active control before calling handlers. If the handlers leave the control
		/// with no active control, focus is put back where it was.
		/// </summary>
		private void OnInformationNodePathChanged([NotNull] BrowseNodePathEventArgs e)
		{
			Control activeControl = ActiveControl;
			((EventHandler<BrowseNodePathEventArgs>)Events[InformationNodePathChangedKey])?.Invoke(this, e);
			if (GetActiveControl() == null && activeControl != null)
				ActiveControl = activeControl;
		}

		[Description("Event raised when the value of the CurrentPath property is changed on this control.")]
		[DisplayName("Current Path Changed")]
		public event EventHandler<BrowseCurrentPathEventArgs> CurrentPathChanged
		{
			add { Events.AddHandler(CurrentPathChangedKey, value); }
			remove { Events.RemoveHandler(CurrentPathChangedKey, value); }
		}

		private void OnCurrentPathChanged([NotNull] BrowseCurrentPathEventArgs e)
		{
			((EventHandler<BrowseCurrentPathEventArgs>)Events[CurrentPathChangedKey])?.Invoke(this, e);
		}

		[Description("Occurs when the selectable node in tree is double-clicked.")]
		[DisplayName("Double-click On Selectable Node In Tree")]
		public event EventHandler<BrowseNodePathEventArgs> DoubleClickOnSelectableNodeInTree
		{
			add { Events.AddHandler(DoubleClickOnSelectableNodeInTreeKey, value); }
			remove { Events.RemoveHandler(DoubleClickOnSelectableNodeInTreeKey, value); }
		}

		private void OnDoubleClickOnSelectableNodeInTree([NotNull] BrowseNodePathEventArgs e)
		{
			((EventHandler<BrowseNodePathEventArgs>)Events[DoubleClickOnSelectableNodeInTreeKey])?.Invoke(this, e);
		}

		[Description("Occurs when the selectable node in list is double-clicked.")]
		[DisplayName("Double-click On Selectable Node In List")]
		public event EventHandler<BrowseNodePathEventArgs> DoubleClickOnSelectableNodeInList
		{
			add { Events.AddHandler(DoubleClickOnSelectableNodeInListKey, value); }
			remove { Events.RemoveHandler(DoubleClickOnSelectableNodeInListKey, value); }
		}

		private void OnDoubleClickOnSelectableNodeInList([NotNull] BrowseNodePathEventArgs e)
		{
			((EventHandler<BrowseNodePathEventArgs>)Events[DoubleClickOnSelectableNodeInListKey])?.Invoke(this, e);
		}

		[Description("Event raised when the value of the IsActive property is changed on this control.")]
		[DisplayName("Is Active Changed")]
		public event EventHandler<EventArgs> IsActiveChanged
		{
			add { Events.AddHandler(IsActiveChangedKey, value); }
			remove { Events.RemoveHandler(IsActiveChangedKey, value); }
		}

		private void OnIsActiveChanged()
		{
			((EventHandler<EventArgs>)Events[IsActiveChangedKey])?.Invoke(this, EventArgs.Empty);
		}

		[Description("Event raised when the value of the MinimumSize property is changed after redesign of controls on this control.")]
		[DisplayName("Minimum Size Changed")]
		public event EventHandler<EventArgs> MinimumSizeChanged
		{
			add { Events.AddHandler(MinimumSizeChangedKey, value); }
			remove { Events.RemoveHandler(MinimumSizeChangedKey, value); }
		}

		private void OnMinimumSizeChanged()
		{
			((EventHandler<EventArgs>)Events[MinimumSizeChangedKey])?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Has the cache root write a new GUID into the given field, which replaces the line that
		/// field held, and resets the named status. Returns the new value for tagging the next
		/// operation.
		/// </summary>
		private Guid GenerateNewLineGuid(ref Guid lineGuid, BrowseNodesControlStatus statusPropertyToReset)
		{
			_cacheRoot.GenerateNewLineGuid(ref lineGuid);
			ResetStatusI(statusPropertyToReset);
			return lineGuid;
		}

		/// <summary>
		/// Starts from Guid.Empty, lets the cache root fill it in, and adds the result to lineGuids
		/// so ResetLineGuids can later cancel every line in the group.
		/// </summary>
		private Guid GenerateNewLineGuid([NotNull] List<Guid> lineGuids)
		{
			Guid lineGuid = Guid.Empty;
			_cacheRoot.GenerateNewLineGuid(ref lineGuid);
			lineGuids.Add(lineGuid);
			return lineGuid;
		}

		/// <summary>
		/// Resets the cache root's callbacks for every GUID in the group, then empties the list and
		/// resets the named status.
		/// </summary>
		private void ResetLineGuids([NotNull] List<Guid> lineGuids, BrowseNodesControlStatus statusPropertyToReset)
		{
			_cacheRoot.ResetLinesCallBack(lineGuids, true);
			lineGuids.Clear();
			ResetStatusI(statusPropertyToReset);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[NotNull]
		public IServiceProvider ServiceProvider
		{
			// Builds a new provider on each read. It adds the parent's runtime provider when there
			// is one, then a user-driven interaction provider, then the fallback provider, in that
			// order.
			get
			{
				var serviceProvider = new CollectionServiceProvider();
				IServiceProvider parentServiceProvider = Parent?.FindRuntimeServiceProvider();
				if (parentServiceProvider != null)
					serviceProvider.Add(parentServiceProvider);
				serviceProvider.Add(ServiceProviderUtilities.SingleService(typeof(IInteractionProvider), WindowsFormsInteractionProvider.UserDriven));
				serviceProvider.Add(_fallbackServiceProvider);
				return serviceProvider;
			}
		}

		/// <summary>
		/// Unlike ExpandNode, this converts the path without a null check.
		/// </summary>
		public void AddManualNode(IEnumerable<object> nodePath, bool select)
		{
			IEnumerable<object> nodePathList = nodePath as IList<object> ?? nodePath.ToList();
			if (!_isActive)
				return;

			// The tools button's Tag decides where the node goes: a TreeView tag means the tree, a
			// ListView tag means the list, and anything else keeps the current terminal node
			// place.
			BrowseTerminalNodePlace terminalNodePlace =
				toolsToolStripDropDownButton.Tag is TreeView ? BrowseTerminalNodePlace.Tree :
				toolsToolStripDropDownButton.Tag is ListView ? BrowseTerminalNodePlace.List :
				_terminalNodePlace;

			// With select, the path is set as the current path and the method returns, so
			// AddNodePaths is not called. Otherwise the node is added as manually added, under a
			// line GUID kept in _addManuallyAddedNodeLineGuids.
			if (select)
			{
				SetPath(nodePathList, false, true, terminalNodePlace, false, null, BrowseNodesCallBackFor.AllForNone,
					GenerateNewLineGuid(ref _setCurrentPathLineGuid, BrowseNodesControlStatus.SettingCurrentPath), false, true);
				return;
			}

			AddNodePaths(new[] { nodePathList }, false, true, AddNodeVariety.ManuallyAdded, null,
				GenerateNewLineGuid(_addManuallyAddedNodeLineGuids), -1);
		}

		/// <summary>
		/// Returns false while inactive, for paths shorter than _minimumLevel, or when the last
		/// node is null. Otherwise it swaps the last node for newNode and returns true only when no
		/// node is found at that path, e.g. old path [a, b] with new node c looks up [a, c].
		/// </summary>
		public bool CanReplaceNode(IEnumerable<object> oldNodePath, object newNode)
		{
			IEnumerable<object> nodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
			if (!_isActive)
				return false;
			if (nodePathList.Count() < _minimumLevel)
				return false;

			object oldNode = nodePathList.LastOrDefault();
			if (oldNode == null)
				return false;

			IEnumerable<object> newNodePath = nodePathList.ReplaceLast(newNode);
			return FindNodeWithParentByNodePath(newNodePath.ToArray(), false, null, false, false, true, oldNode) == null;
		}

		public void DeleteManualNode(IEnumerable<object> manuallyAddedNodePath)
		{
			IEnumerable<object> nodePathList = manuallyAddedNodePath as IList<object> ?? manuallyAddedNodePath.ToList();
			if (!_isActive)
				return;

			object[] nodePathArray = nodePathList.ToArray();
			TreeNode treeNode = FindTreeNodeByNodePath(nodePathArray, true);
			// Falls back to the node cache when the node is not in the tree view, so nodes shown
			// only in the list can still be found.
			BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode)
				?? FindNodeWithParentByNodePath(nodePathArray, true, null, true, false, true, null);
			if (nodeWithParent == null || !nodeWithParent.CanDeleted)
				return;
			// An already deleted node returns here, so deleting the same path twice changes
			// nothing.
			if (nodeWithParent.IsDeleted)
				return;

			nodeWithParent.IsDeleted = true;

			// If the deleted node appears in the nodes list, the children of the selected tree
			// node are browsed again for that node's kinds, and the method returns without the
			// tree update below. A node with no kinds falls through.
			if (_showListNodeKinds != BrowseNodeKinds.None)
			{
				foreach (ListViewItem listViewItem in nodesListView.Items)
				{
					if (nodeWithParent == BrowseNodeWithParent.GetNodeWithParent(listViewItem))
					{
						BrowseNodeKinds kinds = nodeWithParent.Kinds;
						if (kinds != BrowseNodeKinds.None)
						{
							BrowseChildrenFrom(_selectedTreeNode, kinds, false, false, kinds, false, false, BrowseNodeInformationTypes.None);
							return;
						}
					}
				}
			}

			if (treeNode != null)
				UpdateAfterDeleteNode(nodesTreeView, treeNode, nodeWithParent.Kinds);
		}

		/// <summary>
		/// A node missing from the tree but present in the cache is wrapped in a temporary
		/// TreeNodeWithProperties so the refresh routine can take a tree node. Its parent tree node
		/// is looked up by the parent's path and stays null for a root-level node.
		/// </summary>
		public void RefreshNode(IEnumerable<object> nodePath, bool onlyIfNeeded, BrowseNodeInformationTypes informationTypesToRefresh)
		{
			IEnumerable<object> nodePathList = nodePath as IList<object> ?? nodePath.ToList();
			if (!_isActive)
				return;

			object[] nodePathArray = nodePathList.ToArray();
			TreeNode treeNode = FindTreeNodeByNodePath(nodePathArray, true);
			TreeNode parentTreeNode = null;
			if (treeNode == null)
			{
				BrowseNodeWithParent nodeWithParent = FindNodeWithParentByNodePath(nodePathArray, true, null, false, false, true, null);
				if (nodeWithParent != null)
				{
					treeNode = new TreeNodeWithProperties { Tag = nodeWithParent };
					BrowseNodePath parentNodePath = nodeWithParent.Parent?.NodePath;
					if (parentNodePath != null)
						parentTreeNode = FindTreeNodeByNodePath(parentNodePath.NodePath.ToArray(), false);
				}
			}
			else
				parentTreeNode = treeNode.Parent;

			if (treeNode != null)
				RefreshTreeOrListOInvisibleNode(treeNode, parentTreeNode, informationTypesToRefresh, onlyIfNeeded, true, true);
		}

		/// <summary>
		/// Unlike the other operations, this skips the _isActive check. A path that matches no
		/// cached node is ignored.
		/// </summary>
		public void RegisterNodeDeletionCallback(IEnumerable<object> nodePath, Action callback)
		{
			object[] nodePathArray = (nodePath as IList<object> ?? nodePath.ToList()).ToArray();
			BrowseNodeWithParent nodeWithParent = FindNodeWithParentByNodePath(nodePathArray, true, null, false, false, true, null);
			nodeWithParent?.RegisterNodeDeletionCallback(callback);
		}

		public void UnregisterNodeDeletionCallback(IEnumerable<object> nodePath, Action callback)
		{
			object[] nodePathArray = (nodePath as IList<object> ?? nodePath.ToList()).ToArray();
			BrowseNodeWithParent nodeWithParent = FindNodeWithParentByNodePath(nodePathArray, true, null, false, false, true, null);
			nodeWithParent?.UnregisterNodeDeletionCallback(callback);
		}

		/// <summary>
		/// Returns false while inactive or when the lookup, which passes BrowseNodeKinds.Branch,
		/// finds no node.
		/// </summary>
		public bool IsNodeManual(IEnumerable<object> nodePath)
		{
			IEnumerable<object> nodePathList = nodePath as IList<object> ?? nodePath.ToList();
			if (!_isActive)
				return false;

			BrowseNodeWithParent nodeWithParent = FindNodeWithParentByNodePath(nodePathList.ToArray(), true, BrowseNodeKinds.Branch, true, false, true, null);
			return nodeWithParent != null && nodeWithParent.IsManuallyAdded;
		}

		/// <summary>
		/// Does nothing unless the parent is in the tree and type descriptions are loaded. The node
		/// type's description is paired with the requested kinds before the node is added.
		/// </summary>
		public void UserAddNode(IEnumerable<object> parentNodePath, Type nodeType, object creationInfo, BrowseNodeKinds kinds)
		{
			IEnumerable<object> nodePathList = parentNodePath as IList<object> ?? parentNodePath.ToList();
			if (!_isActive)
				return;

			TreeNode parentTreeNode = FindTreeNodeByNodePath(nodePathList.ToArray(), true);
			if (parentTreeNode != null && _typeDescriptions != null)
			{
				var typeDescriptionWithKind = new BrowseTypeDescriptionWithKind(_typeDescriptions.FindTypeDescriptionWithAutoUpdate(nodeType), kinds);
				AddNewNode(parentTreeNode, typeDescriptionWithKind, creationInfo);
			}
		}

		/// <summary>
		/// Wraps the live tree node collection, so traversal sees the tree as it is at the time of
		/// traversal, with each tree node turned into a node path by
		/// ConvertTreeNodeToValidNodePath.
		/// </summary>
		public IForestTraversable<IEnumerable<object>> GetTreeTraversable()
		{
			return new ViewForestTraversable<IEnumerable<object>>(nodesTreeView.Nodes, ConvertTreeNodeToValidNodePath);
		}

		/// <summary>
		/// These explicit members give collaborators that hold IBrowseNodesControlCommunication the
		/// control's texts, images, presentation and type descriptions without making them public
		/// on the control.
		/// </summary>
		BrowseNodesTexts IBrowseNodesControlCommunication.BrowseNodesTexts => _browseNodesTexts;

		ImageList IBrowseNodesControlCommunication.ImageList => stripImageList;

		INodePresentation IBrowseNodesControlCommunication.NodePresentation => _nodePresentation;

		BrowseTypeDescriptions IBrowseNodesControlCommunication.TypeDescriptions => _typeDescriptions;

		event EventHandler<BrowseNodeViewEventArgs> IBrowseNodesControlCommunication.BrowseNodeViewChanged
		{
			add { Events.AddHandler(BrowseNodeViewChangedKey, value); }
			remove { Events.RemoveHandler(BrowseNodeViewChangedKey, value); }
		}

		/// <summary>
		/// Updates the legend before notifying subscribers, so handlers see a legend that already
		/// reflects the view change.
		/// </summary>
		private void OnBrowseNodeViewChange([NotNull] BrowseNodeViewEventArgs e)
		{
			UpdateLegend_BrowseNodeViewChanged(e);
			((EventHandler<BrowseNodeViewEventArgs>)Events[BrowseNodeViewChangedKey])?.Invoke(this, e);
		}

		IBrowseNode IBrowseNodesControlCommunication.GetFirstChildNode(IBrowseNode browseNode, BrowseNodesFormViews view, Func<object, bool> isValid)
		{
			return GetFirstChildNode(browseNode, view, isValid);
		}
	}
}
