/*
 * Resolves a path of node objects level by level in the tree view of browse nodes, loading
 * children on demand through a callback scheme. Each wrapper can hold a callback, set with
 * SetCallBack and Call, that resumes work after that wrapper's children have been browsed.
 * SetPathWaitForCallBack uses it to walk a path and then select the result in the tree or the
 * list. AddSubtreeCallBack uses it to walk a queue of tree nodes and mark their selectable
 * children as selected. The remaining methods keep the identification box, the information panel,
 * the information path and the current-path event in step with the view that last selected a node,
 * and replay child updates that were held back during label editing.
 */
namespace BriviNex.BaseLib.Forms.Browsing
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using JetBrains.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Browsing;
    using BriviNex.BaseLib.Collections;
    using BriviNex.BaseLib.ComponentModel;
    using BriviNex.BaseLib.Forms.Browsing.Filters;
    using BriviNex.BaseLib.Forms.Extensions;
    using BriviNex.BaseLib.Forms.Properties;

    #endregion

    /// <summary>
    /// Control for browsing a hierarchical structure of nodes.
    /// </summary>
    /// <remarks>
    /// <para>Provides views of nodes in form of a tree and lists.</para>
    /// </remarks>
    public partial class BrowseNodesControl : System.Windows.Forms.UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        /// <summary>
        /// Callback step of the path walk. Each call handles one element, `prms.Index`, of
        /// `prms.CurrentPath` under `prms.Parent`, then either continues to the next index or
        /// finishes according to `prms.Function`. When a level's children are not loaded yet, the
        /// step registers a callback carrying its parameters and returns, and the same level is
        /// handled again with isReCall true. Error codes are collected in isError and handed to
        /// SetPathWaitForCallBackEAfterError at the end.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", MessageId = "BriviNex.BaseLib.Forms.Browsing.BrowseNodesControl.SetPathWaitForCallBack(BriviNex.BaseLib.Forms.Browsing.BrowseNodesCallBackParameters,System.Boolean)", Justification = "Continuation of legacy code.")]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmantainableCode", MessageId = "BriviNex.BaseLib.Forms.Browsing.BrowseNodesControl.SetPathWaitForCallBack(BriviNex.BaseLib.Forms.Browsing.BrowseNodesCallBackParameters,System.Boolean)", Justification = "Continuation of legacy code.")]
        private void SetPathWaitForCallBack([CanBeNull] BrowseNodesCallBackParameters parameters, bool isReCall)
        {
            // Any other parameter type makes the whole call do nothing.
            var prms = parameters as SetPathWaitForCallBackParameters;
            if (prms != null)
            {
                // 0 means no error. 1 means the element was not found, could not be added, was not
                // a branch where a branch was needed, or the leaves view had no node. 2 means a
                // manual add was asked for above the minimum level.
                int isError = 0;
                TreeNode parent = prms.Parent;
                List<object> currentPath = prms.CurrentPath;
                int index = prms.Index;
                BrowseNodesCallBackParameters callBackPrms = prms.CallBackPrms;
                List<string> errorMessages = prms.ErrorMessages;

                // Stays null when there is no path or the index is past its end. For example,
                // Count 3 and index 3 gives null, and then no lookup or add is attempted for this
                // level.
                object currentPathElement = null;
                if (currentPath != null && index < currentPath.Count)
                    currentPathElement = currentPath[index];

                // Intermediate levels are looked up as branches. Only a last element at or beyond
                // the minimum level gets its kinds from RetrieveKinds.
                BrowseNodeKinds addNewKind = BrowseNodeKinds.Branch;
                bool isModalFilter = false;
                AddNodeVariety variety = AddNodeVariety.ManuallyAdded;

                // Example: with _minimumLevel 2 and a path of three elements, index 2 gives true
                // and index 1 gives false, because it is not the last element.
                bool inFilterLevel = (index >= _minimumLevel) && (currentPath != null) && (index + 1 == currentPath.Count);
                // For AddNodePath the variety comes from the continuation parameters. A manually
                // added last element counts as a modal filter, which skips waiting for the
                // parent's children to load.
                if (prms.Function == BrowseNodesCallBackFunction.AddNodePath)
                {
                    var addNodePathPrms = prms.CallBackPrms as AddNodePathContinueCallBackParameters;
                    if (addNodePathPrms != null)
                    {
                        if ((currentPath != null) && (index + 1 == currentPath.Count))
                            isModalFilter = (addNodePathPrms.Variety == AddNodeVariety.ManuallyAdded);
                        variety = addNodePathPrms.Variety;
                    }
                }
                // Caches the RetrieveKinds result, so the later add branches query it at most once
                // per step.
                BrowseNodeKinds retrievedKind = BrowseNodeKinds.None;

                if (currentPathElement != null)
                {
                    if (inFilterLevel)
                    {
                        addNewKind = BrowseNodeWithParent.RetrieveKinds(_browseable, BrowseNodeWithParent.GetNode(parent), currentPathElement);
                        retrievedKind = addNewKind;
                    }
                    // On the first visit to a level whose parent wrapper is not yet updated for
                    // addNewKind, the step registers a recall carrying the current parameters,
                    // starts browsing the parent's children, and stops. The element is searched
                    // only after loading, or on the recall.
                    if (! isReCall && ! isModalFilter)
                    {
                        BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(parent);
                        if ((nodeWithParent != null) && !nodeWithParent.IsUpdated(addNewKind))
                        {
                            nodeWithParent.SetCallBack(addNewKind, Call, new ReCallCallBackParameters(prms, this._isActiveGuid, prms.LineGuid));
                            BrowseChildrenFrom(parent, addNewKind, false, false);
                            return;
                        }
                    }
                }

                // The last argument is true only for the Selected variety.
                TreeNode newParent = FindTreeNodeByNode(parent, currentPathElement, addNewKind, (variety == AddNodeVariety.Selected));

                // Node not found
                if (index >= 0 && newParent == null)
                {
                    // Adding needs both a parent tree node and an element. Without them a missing
                    // node falls through to error 1.
                    if ((parent != null) && (currentPathElement != null))
                    {
                        // NodeAdd function
                        if (index + 1 < _minimumLevel && variety == AddNodeVariety.ManuallyAdded)
                            isError = 2;
                        else
                        {
                            // Below the minimum level, add stays None, so only the Selected branch
                            // below can still create the node.
                            BrowseNodeKinds add = BrowseNodeKinds.None;
                            if (index + 1 >= _minimumLevel)
                                add = GetAddableKinds(parent, addNewKind, currentPathElement.GetType());

                            if (add != BrowseNodeKinds.None)
                            {
                                if (retrievedKind == BrowseNodeKinds.None)
                                    retrievedKind = BrowseNodeWithParent.RetrieveKinds(_browseable, BrowseNodeWithParent.GetNode(parent), currentPathElement);
                                // GetAddableKinds only decides whether an add happens. The node
                                // itself is always added with the kinds retrieved for the element.
                                add = retrievedKind; // Only retrieved kinds can be added!
                                BrowseNodeWithParent newParentBnp = AddNewNode(parent, currentPathElement, add);
                                newParent = FindTreeNodeByNode(parent, currentPathElement, add, (variety == AddNodeVariety.Selected));
                                // If the added node still has no tree node under parent, a
                                // detached TreeNode with empty text carries the new wrapper so the
                                // walk can go on. Later this node counts as not being in a
                                // TreeView.
                                if (newParent == null)
                                    if (newParentBnp != null)
                                        newParent = new TreeNode("") { Tag = newParentBnp };
                            }
                            else
                            {
                                // A selected element that cannot be added is still added to the
                                // cached path, with its retrieved kinds merged in. An error
                                // message is shown, kept in errorMessages, and attached to the
                                // final node later.
                                if (variety == AddNodeVariety.Selected)
                                {
                                    if (retrievedKind == BrowseNodeKinds.None)
                                        retrievedKind = BrowseNodeWithParent.RetrieveKinds(_browseable, BrowseNodeWithParent.GetNode(parent), currentPathElement);
                                    addNewKind |= retrievedKind;
                                    BrowseNodeWithParent newParentBnp = BrowseNodeWithParent.AddNodePath(parent.Tag as BrowseNodeWithParent, new[] { currentPathElement }, addNewKind, false);
                                    string error = ShowMessage(null,
                                        BrowseNodesTextId.ErrSelectedNodeContainsUnknownNode,
                                        BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, currentPath),
                                        BrowseNodeWithParent.GetNodeDisplayName(_browsePresentation, _nodePresentation, currentPathElement, BrowseNodesFormViews.None)
                                        );
                                    newParent = new TreeNode("") { Tag = newParentBnp };
                                    if (errorMessages == null)
                                        errorMessages = new List<string>();
                                    errorMessages.Add(error);
                                }
                            }
                        }
                    }
                    // Any unresolved element that has not already produced error 2 becomes error
                    // 1.
                    if ((newParent == null) && (isError == 0))
                        isError = 1;
                }


                // Check if there's an error
                if (isError == 0)
                {
                    // There's still at least one item on current path, recursively load next level
                    if (currentPath != null && index + 1 < currentPath.Count)
                    {
                        // A detached or found node continues the walk only if its wrapper has the
                        // Branch kind, because deeper elements must live under a branch.
                        BrowseNodeWithParent newNodeWithParent = (newParent == null) ? null : (newParent.Tag as BrowseNodeWithParent);
                        // Element is a branch or a node but we expect a branch
                        if ((newNodeWithParent == null) || ((newNodeWithParent.Kinds & BrowseNodeKinds.Branch) == 0))
                            isError = 1;
                        else
                        {
                            var repeatParameters = new SetPathWaitForCallBackParameters(prms.Function, this._isActiveGuid, prms.LineGuid, currentPath, prms.TerminalNodePlace, index + 1, newParent,
                                callBackPrms, errorMessages);
                            // The step recurses at once when the node is already expanded, has no
                            // child tree nodes, or the walk is for AddNodePath. Otherwise the node
                            // is collapsed with children, and the next two branches decide how to
                            // go on.
                            if (newParent.IsExpanded || newParent.Nodes.Count == 0 ||
                                prms.Function == BrowseNodesCallBackFunction.AddNodePath)
                                Call(repeatParameters, false);
                            else
                            {
                                // Example: with Count 4 and index 1, 3 < 4, so the next level is
                                // not the last one. The node is then expanded and the step waits
                                // for its Branch callback. With index 2 the next element is the
                                // last one, and the step continues directly.
                                if (index + 2 < currentPath.Count)
                                {
                                    // Expand all subnodes
                                    newNodeWithParent.SetCallBack(BrowseNodeKinds.Branch, Call, repeatParameters);
                                    newParent.Expand();
                                }
                                else
                                {
                                    // Just finish all
                                    Call(repeatParameters, false);
                                }
                            }
                        }
                    }
                    else
                    {
                        // We've finished loading, set the current path
                        BrowseNodeKinds newKinds = BrowseNodeWithParent.GetKinds(newParent);

                        // If the path is too short, show info text
                        if (index + 1 < _minimumLevel)
                        {
                            // A path shorter than the minimum level only produces a message, and
                            // finishing continues afterwards. For AddNodePath the text depends on
                            // the variety. Any other variety keeps the default text.
                            BrowseNodesTextId timeId = BrowseNodesTextId.ErrCurrentPathIsShorterThanMinimumLevelTextFormat;
                            if (prms.Function == BrowseNodesCallBackFunction.AddNodePath)
                            {
                                switch (variety)
                                {
                                    case AddNodeVariety.ManuallyAdded:
                                        timeId = BrowseNodesTextId.ErrNodePathIsShorterThanMinimumLevelTextFormat;
                                        break;
                                    case AddNodeVariety.Selected:
                                        timeId = BrowseNodesTextId.ErrSelectedNodePathIsShorterThanMinimumLevelTextFormat;
                                        break;
                                    case AddNodeVariety.NodeWithBranchFilter:
                                    case AddNodeVariety.NodeWithLeafFilter:
                                        timeId = BrowseNodesTextId.ErrNodePathForFilterIsShorterThanMinimumLevelTextFormat;
                                        break;
                                }
                            }
                            // A null path is shown with the literal text "NULL".
                            ShowMessage((object)null, timeId, 
                                        (currentPath == null) ? "NULL" : BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, currentPath),
                                        _minimumLevel);
                        }
                        
                        // Errors from parameters
                        SetPathWaitForCallBackAddErroMessagesToNode(errorMessages, newParent);

                        // Each finishing function decides how the resolved node is shown before
                        // the caller's callback runs.
                        switch (prms.Function)
                        {
                            case BrowseNodesCallBackFunction.SetPathWaitForPath:
                            case BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace:

                                // The list route is used only for the UsePlace function. It is
                                // taken when the resolved node is detached from the tree, or, with
                                // Auto placement below the root, when its kinds overlap the kinds
                                // shown in the list.
                                if ((prms.Function == BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace)
                                    && ((newParent != null && newParent.TreeView == null) ||
                                        (index > 0 && prms.TerminalNodePlace == BrowseTerminalNodePlace.Auto &&
                                         (newKinds & _showListNodeKinds) != 0)))
                                {
                                    // A PreferTree request that ends in the list is stored as
                                    // PreferList in _resetTerminalNodePlace.
                                    if (prms.Function == BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace &&
                                        prms.TerminalNodePlace == BrowseTerminalNodePlace.PreferTree)
                                        _resetTerminalNodePlace = BrowseTerminalNodePlace.PreferList;
                                    FocusNodeCallFunctionParameters focusNodeCallFunctionParameters =
                                        new FocusNodeCallFunctionParameters(parent, newParent == null ? null : newParent.Tag as BrowseNodeWithParent,
                                                                            callBackPrms, this._isActiveGuid, prms.LineGuid);
                                    // Selects the parent, not the resolved node. The focus
                                    // parameters carry the resolved wrapper and the caller's
                                    // callback, and run once the parent's children for newKinds
                                    // are loaded.
                                    SelectNodeAndAfterLoadChildrenCallCallBack(parent, newKinds, focusNodeCallFunctionParameters, false);
                                }
                                else
                                {
                                    // Tree route: the resolved node itself is selected and the
                                    // caller's callback runs at once. With Auto placement the
                                    // stored place becomes PreferTree.
                                    if (prms.Function == BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace &&
                                        prms.TerminalNodePlace == BrowseTerminalNodePlace.Auto)
                                        _resetTerminalNodePlace = BrowseTerminalNodePlace.PreferTree;
                                    SelectNode(newParent);
                                    Call(callBackPrms, false);
                                }
                                break;
                            case BrowseNodesCallBackFunction.SetPathWaitForLeavesView:
                            case BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace:
                                // Sets isError to 1 when no node was resolved.
                                SetPathWaitForCallBackWaitForLeavesView(newParent, newKinds, prms, out isError);
                                break;
                            // AddNodePath finishes without changing the selection.
                            case BrowseNodesCallBackFunction.AddNodePath:
                                Call(callBackPrms, false);
                                break;
                        }
                    }
                }

                // If there's an error, stop and show it
                if (isError != 0)
                    SetPathWaitForCallBackEAfterError(isError, variety, prms, currentPathElement);
            }
        }

        /// <summary>
        /// Turns collected messages into browse errors on the resolved node's wrapper. The list is
        /// emptied whenever newParent is non-null, even when that node has no wrapper to receive
        /// them.
        /// </summary>
        private void SetPathWaitForCallBackAddErroMessagesToNode([CanBeNull] ICollection<string> errorMessages, [CanBeNull] TreeNode newParent)
        {
            if (errorMessages != null)
            {
                if (newParent != null)
                {
                    BrowseNodeWithParent nodeWithParent = newParent.Tag as BrowseNodeWithParent;
                    // Every message is recorded as kind Other at level SemanticsDataError, with
                    // this control as sender.
                    var errorCollection = new BrowseErrorCollection();
                    if (nodeWithParent != null)
                    {
                        foreach (string message in errorMessages)
                            errorCollection.Add(new BrowseErrorMessage()
                                {Parent = nodeWithParent, Kind = BrowseErrorKind.Other, Level = BrowseErrorLevel.SemanticsDataError, Message = message, Sender = this});
                        nodeWithParent.AddErrorMessageForOthers(errorCollection);
                    }
                    errorMessages.Clear();
                }
            }
        }

        /// <summary>
        /// Finishes a leaves-view walk by selecting the parent and calling the continuation only
        /// after the selection succeeds. A null node gives isError 1. Any function other than the
        /// two leaves-view ones gives 0 without selecting anything.
        /// </summary>
        private void SetPathWaitForCallBackWaitForLeavesView([CanBeNull] TreeNode newParent, BrowseNodeKinds kinds,
            [NotNull] SetPathWaitForCallBackParameters prms, out int isError)
        {
            ContractUtils.RequiresNotNull(prms, "prms");

            if (newParent != null)
            {
                switch (prms.Function)
                {
                    case BrowseNodesCallBackFunction.SetPathWaitForLeavesView:
                        SelectNodeAndAfterLoadChildrenCallCallBack(prms.Parent, kinds, prms.CallBackPrms, true);
                        break;
                    case BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace:
                        SelectNodeAndAfterLoadChildrenCallCallBack(prms.Parent, kinds, prms.CallBackPrms, true);
                        // With Auto placement, a leaves-view result is stored as PreferList.
                        if (prms.TerminalNodePlace == BrowseTerminalNodePlace.Auto)
                            _resetTerminalNodePlace = BrowseTerminalNodePlace.PreferList;
                        break;
                }
                isError = 0;
            }
            else
                isError = 1;
        }

        /// <summary>
        /// Receives the error code (1 or 2), the variety and the element that stopped the walk.
        /// prms must be non-null.
        /// </summary>
        private void SetPathWaitForCallBackEAfterError(int isError, AddNodeVariety variety,
            [NotNull] SetPathWaitForCallBackParameters prms, [CanBeNull] object currentPathElement)
        {
            ContractUtils.RequiresNotNull(prms, "prms");
        }

        private void SelectNode([NotNull] TreeView tv, [CanBeNull] TreeNode selectedNode)
        {
            ContractUtils.RequiresNotNull(tv, "tv");
        }

        /// <summary>
        /// Returns true when the selection did not take effect. The tree's selected node and
        /// _selectedTreeNode, which the after-select handling keeps, must both equal parent.
        /// </summary>
        private bool SelectNode([CanBeNull] TreeNode parent)
        {
            nodesTreeView.SelectedNode = parent;

            bool isError = (nodesTreeView.SelectedNode != parent) || (_selectedTreeNode != parent);
            // When there is no node and nothing is selected, the internal after-select handler is
            // run directly for the empty selection. Its false result counts as an error.
            if ((nodesTreeView.SelectedNode == null) && (parent == null))
                isError = (nodesTreeView_AfterSelectInternal(null, false, false) == false);

            return isError;
        }

        /// <summary>
        /// Selects parent and calls callBack after the children for kinds are loaded. A null parent
        /// uses _cacheRoot. Returns whether both the tree and _selectedTreeNode end on parent.
        /// isError true means the callback was not left pending, so it is reset on the wrapper and
        /// called here. With callOnlyAfterSuccess set, it is called only if the selection
        /// succeeded.
        /// </summary>
        private bool SelectNodeAndAfterLoadChildrenCallCallBack([CanBeNull] TreeNode parent, BrowseNodeKinds kinds, 
            [CanBeNull] BrowseNodesCallBackParameters callBack, bool callOnlyAfterSuccess, bool selectForNullNode = false)
        {
            bool isError = true;

            if (_selectedTreeNode != parent)
            {
                BrowseNodeWithParent nodeWithParent = (parent == null) ? _cacheRoot : (parent.Tag as BrowseNodeWithParent);
                Guid key = Guid.Empty;
                if (nodeWithParent != null)
                    key = nodeWithParent.SetCallBack(kinds, Call, callBack);
                if ((nodeWithParent != null) || selectForNullNode)
                {
                    // When the tree already shows parent as selected but _selectedTreeNode does
                    // not match, the internal handler is invoked directly, because assigning the
                    // same node again would not trigger it.
                    if (nodesTreeView.SelectedNode == parent)
                        isError = (nodesTreeView_AfterSelectInternal(parent, false, false) == false);
                    else
                        isError = SelectNode(parent);
                    // Must check isError, because if it's false, then some other CallBack can be waiting and we mustn't reset it
                }
                if (isError && (nodeWithParent != null))
                    nodeWithParent.ResetCallBack(key);
            }
            else
                nodesTreeView.SelectedNode = parent;

            bool success = ((nodesTreeView.SelectedNode == parent) && (_selectedTreeNode == parent));
            if (isError)
                if (success || !callOnlyAfterSuccess)
                    Call(callBack, false);
            return success;
        }

        /// <summary>
        /// Walks a subtree breadth-first. Each call appends the current node's child tree nodes
        /// that have wrappers, filtered by onlyThisNodes, to the end of the queue. It then takes
        /// the first queued node, registers the next call on it, and browses its children. Calls
        /// registered here pass onlyThisNodes as null.
        /// </summary>
        private void AddSubtreeCallBack([CanBeNull] BrowseNodesCallBackParameters parameters)
        {
            var prms = parameters as AddSubtreeCallBackParameters;
            if (prms != null)
            {
                object statusLink1 = prms.StatusLink1;
                TreeNode parentNode = prms.ParentNode;
                List<TreeNode> nodeToDo = prms.NodeToDo;
                Collection<BrowseNodeWithParent> onlyThisNodes = prms.OnlyThisNodes;
                bool isOK = false;
                if (nodeToDo != null)
                {
                    if (parentNode != null)
                    {
                        // Pairs each child tree node with its wrapper so that nodes without a
                        // wrapper, and nodes outside onlyThisNodes, are dropped before queueing.
                        nodeToDo.AddRange(parentNode.Nodes.Cast<TreeNode>()
                            .Select(node => new {node, nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(node)})
                            .Where(c => c.nodeWithParent != null)
                            .Where(c => onlyThisNodes == null || onlyThisNodes.Contains(c.nodeWithParent))
                            .Select(c => c.node));
                        // Only unfiltered calls mark children. Every viewable child wrapper that
                        // passes GetSelectable is flagged as selected and shown in the selected
                        // list, and the OK button is refreshed.
                        if (onlyThisNodes == null)
                        {
                            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(parentNode);
                            if (nodeWithParent != null)
                            {
                                var nodesWithParent = new Collection<BrowseNodeWithParent>();
                                foreach (BrowseNodeWithParent node in nodeWithParent.Nodes)
                                {
                                    if ((node != null) && (node.CanViewed) &&
                                        BrowseNodeWithParent.GetSelectable(_browseable, node, _allowedSelectedKinds, _selectableFilter))
                                    {
                                        node.IsSelected = true;
                                        nodesWithParent.Add(node);
                                    }
                                }
                                UpdateItems(selectedNodesListView, null, nodesWithParent, BrowseNodesFormViews.Selected, _allowedSelectedKinds, false, false, true,
                                    _options.ShowNodePathInToolTip, _options.MaxErrorMessageCountInToolTipInSelectedNodesList);
                                UpdateOkButton();
                            }
                        }
                    }
                    if (nodeToDo.Any())
                    {
                        // Taking from the front while appending at the end makes the order level
                        // by level. For example, children A and B are handled before A's children.
                        TreeNode newParentNode = nodeToDo[0];
                        nodeToDo.RemoveAt(0);
                        BrowseNodeWithParent newParentBnp = BrowseNodeWithParent.GetNodeWithParent(newParentNode);
                        if (newParentBnp != null)
                        {
                            newParentBnp.SetCallBack(BrowseNodeKinds.All, Call,
                                                     new AddSubtreeCallBackParameters(statusLink1, newParentNode, nodeToDo, null, this._isActiveGuid,
                                                                                      prms.LineGuid));
                            // Branches are browsed too, so that deeper levels can be queued when
                            // the callback runs.
                            BrowseChildrenFrom(newParentNode, BrowseNodeKinds.Branch | _allowedSelectedKinds,
                                                         false, false);
                            isOK = true;
                        }
                    }
                }

                // The AddingSubtree status is cleared only when no further browse was started and
                // the queue is empty.
                if (!isOK && (statusLink1 != null) && (!nodeToDo.Any()))
                    SetStatus(BrowseNodesControlStatus.AddingSubtree, false, statusLink1);
            }
        }

        private void FocusNodeCallBack([NotNull] BrowseNodesCallBackParameters parameters)
        {
            ContractUtils.RequiresNotNull(parameters, "parameters");
        }

        /// <summary>
        /// Remembers whether the add-new button acts on the list or the tree. Other senders leave
        /// its Tag unchanged.
        /// </summary>
        private void UpdateAddNewButton([CanBeNull] object sender, bool setSender)
        {
            if (setSender)
                if ((sender == nodesListView) || (sender == nodesTreeView))
                    addNewNodeToolStripButton.Tag = sender;
        }

        /// <summary>
        /// Disables every add, delete and tools command while a node is being edited. Nothing here
        /// enables them again.
        /// </summary>
        private void SetButtonsInEditMode()
        {
            deleteNodeToolStripMenuItem.Enabled = false;
            deleteNodeToolStripButton.Enabled = false;
            addNewNodeTypeStripComboBox.Enabled = false;
            addNewNodeTypeToolStripComboBox.Enabled = false;
            addNewNodeToolStripButton.Enabled = false;
            addNewNodeToolStripMenuItem.Enabled = false;
            toolsToolStripDropDownButton.Enabled = false;
            addButton.Enabled = false;
            add2Button.Enabled = false;
            addSubtreeButton.Enabled = false;
            addSubtree2Button.Enabled = false;
        }

        private void UpdateLabel([CanBeNull] Label label, [CanBeNull] BrowseNodeWithParent nodeWithParent, bool forceUpdate)
        {
            UpdateLabels(new[] { label }, nodeWithParent, forceUpdate);
        }

        private static bool ClearDummyNode([NotNull] TreeNode treeNode, bool onlyWhetherContain = false)
        {
            ContractUtils.RequiresNotNull(treeNode, "treeNode");

            bool wasClear = false;
            return wasClear;
        }

        /// <summary>
        /// Removes the tree node's dummy child when the node cannot be browsed for the kinds shown
        /// in the tree plus Branch.
        /// </summary>
        private void UpdateHasChildren([CanBeNull] TreeNode treeNode)
        {
            if (treeNode != null)
            {
                // Remove dummy node if the node doesn't have child nodes
                bool isLeaf = CannotBeBrowsed(treeNode, _showTreeNodeKinds | BrowseNodeKinds.Branch, false);
                if (isLeaf)
                    ClearDummyNode(treeNode);
            }
        }

        /// <summary>
        /// Works only in NodeIdentification mode and ignores a repeated wrapper. A wrapper without
        /// a node is stored as null. The text box gets an identifier only when the selectable
        /// filter accepts the node; otherwise it is set to null.
        /// </summary>
        private void UpdateNodeIdentification([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            if (_mode != BrowseNodesFormMode.NodeIdentification)
                return;
            if (_nodeWithParentIdentification == nodeWithParent)
                return;

            _nodeWithParentIdentification = nodeWithParent;
            if (nodeWithParent == null)
                return;

            object node = BrowseNodeWithParent.GetNode(_nodeWithParentIdentification);
            if (node == null)
                _nodeWithParentIdentification = null;

            // A null NodeIdentification is reported here, and no identifier is read without it.
            if (NodeIdentification == null)
                ShowMessage((object)null, BrowseNodesTextId.ArgumentNullExceptionTextFormat, "NodeIdentification");
            string text = null;
            if ((node != null) && (NodeIdentification != null) && _selectableFilter(node))
                text = NodeIdentification.GetNodeId(node);
            nodeIdentificationTextBox.Text = text;

            UpdateLabel(nodeIdentificationLabel, nodeWithParent, false);
        }

        private void UpdateInformationNode([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            // A path containing a null or NoValidNode element counts as empty, and then it is
            // handled like no selection.
            IEnumerable<object> nodePath = BrowseNodeWithParent.GetNodePath(nodeWithParent);
            if (nodePath.Any(node => (node == null) || (ReferenceEquals(node, BrowseNodeWithParent.NoValidNode))))
                nodePath = Enumerable.Empty<object>();
            // An unchanged path neither restarts the delayed clear nor raises the event again.
            if (BrowseNodeWithParent.MatchNodePath(_informationNodePath, nodePath))
                return;
            _informationNodePath = nodePath;

            // With an empty information path, the information path is cleared on a background thread
            // after a delay. Otherwise the change is reported right away, and setting the thread
            // field to null cancels the pending clear.
            if (!_informationNodePath.Any())
            {
                // A new background thread is started for each clear request. It gets itself and
                // the delay as its parameters.
                _clearInformationNodePathThread = new Thread(ClearCurrentNodePathWait) { IsBackground = true };
                _clearInformationNodePathThread.Start(new ClearNodeInformationWaitParameters(_clearInformationNodePathThread, _delayClearNodeInformation));
            }
            else
            {
                _clearInformationNodePathThread = null;
                OnInformationNodePathChanged(new BrowseNodePathEventArgs(_informationNodePath));
            }
        }

        private void ClearCurrentNodePathWait([NotNull] object parameters)
        {
            ContractUtils.RequiresNotNull(parameters, "parameters");
        }

        private void ClearCurrentNodePath([NotNull] Thread thread, Guid isActiveGuid)
        {
            ContractUtils.RequiresNotNull(thread, "thread");
        }

        /// <summary>
        /// Does nothing while the information panel is hidden. A repeated wrapper is skipped unless
        /// a null wrapper asks for the text to be cleared.
        /// </summary>
        private void UpdateNodeInformation([CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            if (!nodeInformationPanel.Visible)
                return;

            bool clearText = ((nodeWithParent == null) && (nodeInformationRichTextBox.Text != null));
            if ((_nodeWithParentInformation == nodeWithParent) && (!clearText))
                return;

            _nodeWithParentInformation = nodeWithParent;

            object node = BrowseNodeWithParent.GetNode(nodeWithParent);
            if (node == null)
                _nodeWithParentInformation = null;
            // With no node, the text is not cleared here. A background thread is started with the
            // delay, and the method returns.
            if (node == null)
            {
                _clearNodeInformationThread = new Thread(ClearNodeInformationWait) { IsBackground = true };
                _clearNodeInformationThread.Start(new ClearNodeInformationWaitParameters(_clearNodeInformationThread, _delayClearNodeInformation));
                return;
            }

            // A node is present, so the field is nulled before the new info text is written.
            _clearNodeInformationThread = null;
            string newText = _nodePresentation.GetInfoText(node);
            this.nodeInformationRichTextBox.UpdateText(newText);
        }

        private void ClearNodeInformationWait([NotNull] object parameters)
        {
            ContractUtils.RequiresNotNull(parameters, "parameters");
        }

        private void ClearNodeInformation([NotNull] Thread thread, Guid isActiveGuid)
        {
            ContractUtils.RequiresNotNull(thread, "thread");
        }

        /// <summary>
        /// Raises CurrentPathChanged only while the control is active and raising is enabled. The
        /// event is raised when the path changes, or when the same path stops being partial. The
        /// path counts as partial while the SettingCurrentPath status bit is set, or after a tree
        /// selection when any list kinds are shown.
        /// </summary>
        private void UpdateEventCurrentPath()
        {
            if (!_isActive)
                return;
            if (!_raiseCurrentPathEvent)
                return;

            IEnumerable<object> newCurrentPath = CurrentPath;
            bool newPartially = ((_status & BrowseNodesControlStatus.SettingCurrentPath) == BrowseNodesControlStatus.SettingCurrentPath) ||
                                (_eventCurrentPathAfterSelectInTree && ((uint)_showListNodeKinds != 0));
            if (BrowseNodeWithParent.MatchNodePath(_eventCurrentPath, newCurrentPath))
            {
                // Same path: the event is raised again only on a change from partial to complete.
                // Any other case returns.
                if (_eventCurrentPathPartially != newPartially && newPartially == false)
                    ;// Raise the event - the path is not partially anymore
                else
                    return;
            }
            _eventCurrentPath = newCurrentPath;
            _eventCurrentPathPartially = newPartially;

            // An empty path is stored, so a later empty path will not count as a change, but no
            // event is raised for it.
            if (!newCurrentPath.Any())
                return;
            // The last argument is true when the path is complete.
            OnCurrentPathChanged(new BrowseCurrentPathEventArgs(_eventCurrentPath, TerminalNodePlace, !newPartially));
        }

        /// <summary>
        /// Updates identification, information and the information path from the view that raised a
        /// selection. It returns early when the options disable updates from that view, or when the
        /// view is hidden. The tree counts as hidden at a width of 1 or less.
        /// </summary>
        private void UpdateSelectedNode([CanBeNull] object sender, [CanBeNull] object selectedNodeControl, bool setSender)
        {
            if (((sender == selectedNodesListView) && (!_options.UpdateNodeInformationFromSelectedList || !selectedNodesListView.Visible)) ||
                ((sender == nodesListView) && (!_options.UpdateNodeInformationFromNodesList || !nodesListView.Visible)) ||
                (((sender == nodesTreeView) || (sender is TreeNode)) && (!_options.UpdateNodeInformationFromNodesTree || nodesTreeView.Width <= 1)))
            {
                return;
            }

            // With setSender the given control becomes the source. Afterwards only calls for that
            // same control pass the check below.
            if (setSender)
                _lastSelectedNodeControl = selectedNodeControl;
            if ((_lastSelectedNodeControl != null) && (_lastSelectedNodeControl != selectedNodeControl))
                return;

            object tag;
            var treeView = sender as TreeView;
            if (treeView != null)
                tag = treeView.SelectedNode;
            else
            {
                var listView = sender as ListView;
                if (listView != null)
                {
                    if (!listView.Visible)
                        return;
                    tag = listView.FocusedItem;
                }
                else
                {
                    tag = sender;
                }
            }
            // The sender yields a tree node, a focused list item or itself, and GetTag turns it
            // into the wrapper it carries.
            tag = BrowseNodeWithParent.GetTag(tag);

            var nodeWithParent = tag as BrowseNodeWithParent;
            // A null wrapper still passes, so every display is cleared. A wrapper whose Node is
            // null is ignored.
            if ((nodeWithParent == null) || (nodeWithParent.Node != null))
            {
                UpdateNodeIdentification(nodeWithParent);
                UpdateNodeInformation(nodeWithParent);
                UpdateInformationNode(nodeWithParent);
            }
        }

        /// <summary>
        /// A null tree node stands for the root and maps to _cacheRoot.
        /// </summary>
        [CanBeNull]
        private BrowseNodeWithParent GetNodeWithParent([CanBeNull] TreeNode treeNode)
        {
            if (treeNode == null)
                return _cacheRoot;
            else
                return (treeNode.Tag as BrowseNodeWithParent);
        }

        /// <summary>
        /// Refreshes the wrapper's image in the tree, the nodes list and the selected list. The
        /// tree node is found under parentTreeNode when it is not given. Nothing happens without
        /// type descriptions.
        /// </summary>
        private void UpdateNodeImage([CanBeNull] TreeNode parentTreeNode, [CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            if (_typeDescriptions == null)
                return;
            if (treeNode == null)
                treeNode = FindTreeNodeByNode(parentTreeNode, nodeWithParent);
            if (treeNode != null)
                _typeDescriptions.UpdateTreeNodeImage(treeNode, BrowseNodesFormViews.Tree, this.nodesTreeView.Font, _options.MaxErrorMessageCountInToolTipInNodesTree);
            _typeDescriptions.UpdateListViewItemsImage(nodesListView, nodeWithParent, false, _options.MaxErrorMessageCountInToolTipInNodesList, BrowseNodesFormViews.List);
            _typeDescriptions.UpdateListViewItemsImage(selectedNodesListView, nodeWithParent, _options.ShowNodePathInToolTip, _options.MaxErrorMessageCountInToolTipInSelectedNodesList, BrowseNodesFormViews.Selected);
        }

        private void AddUpdateChildrenDelegate([NotNull] Delegate updateChildrenDelegate)
        {
            ContractUtils.RequiresNotNull(updateChildrenDelegate, "updateChildrenDelegate");
        }

        /// <summary>
        /// Clears the editing flag and posts each child update held back during editing to the UI
        /// thread with BeginInvoke. The list is emptied right after posting, so each delegate is
        /// queued once.
        /// </summary>
        private void EditingEnd()
        {
            _nodeEditing = false;
            foreach (Delegate updateChildrenDelegate in _updateChildrenDelegatesWaitingToEndEditing)
                BeginInvoke(updateChildrenDelegate);
            _updateChildrenDelegatesWaitingToEndEditing.Clear();
        }
    }
}
