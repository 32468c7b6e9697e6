/*
 * Carries the browse control through a requested path step by step, and also adds a whole subtree
 * to the selection, focuses a node in the list and refreshes the add-new controls. Each step
 * receives a parameter object and works with the nodes already loaded. When children are still
 * missing, it registers Call with follow-up parameters on a BrowseNodeWithParent, starts a load
 * with BrowseChildrenFrom and returns. The caller's follow-up parameters are handed to Call when a
 * step finishes or reports an error. Selection runs through SelectNode and
 * SelectNodeAndAfterLoadChildrenCallCallBack, which compare nodesTreeView.SelectedNode with
 * _selectedTreeNode to decide whether to run the after-select handler and when to invoke the
 * follow-up.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Properties;
using BriviNex.BaseLib.Testing;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// A control that displays and allows navigation through nodes of a hierarchic namespace.
    /// </summary>
    public partial class BrowseNodesControl: UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        #region Private Methods - Set path implementation

        /// <summary>
        /// Resolves one level of a path per invocation. The parameters carry the parent tree node,
        /// the full path, the index of the element to resolve, the caller's follow-up parameters
        /// and any error messages gathered so far. It either waits for the parent's children to
        /// load, resolves or adds the node for path[index] and moves on to index + 1, or finishes
        /// at the last element according to prms.Function. A true isReCall skips the
        /// loaded-children check and the load request.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = AssemblyInfo.SuppressMessageJustificationProvisionalCode)]
        [SuppressMessage("Microsoft.Maintainability", "CA1505:AvoidUnmantainableCode", Justification = AssemblyInfo.SuppressMessageJustificationProvisionalCode)]
        private void SetPathWaitForCallBack([CanBeNull] BrowseNodesCallBackParameters parameters, bool isReCall)
        {
            // Any other parameter type is ignored and nothing is called back.
            var prms = parameters as SetPathWaitForCallBackParameters;
            if (prms != null)
            {
                // 0 means no error. 1 means the element's node was not found or cannot lead to the
                // next level; SetPathWaitForCallBackWaitForLeavesView can also return it. 2 means
                // a Selected element above _minimumLevel was not found. Any non-zero value ends
                // the walk in SetPathWaitForCallBackEAfterError.
                int errorKind = 0;

                var parent = prms.Parent;
                var path = prms.CurrentPath;
                int index = prms.Index;
                var callBackPrms = prms.CallBackPrms;
                var errorMessages = prms.ErrorMessages;

                // Get position of item in requested path

                object item = null;
                // A null path or an index at or past its end leaves item null, so the load check
                // and the node adding below are skipped.
                if (path != null)
                {
                    if (index < path.Count)
                        item = path[index];
                }

                // Every level other than the restricted last element is looked up as a branch
                // only.
                BrowseNodeKinds expectedKinds = BrowseNodeKinds.Branch;
                bool nodeMustBeAdded = false;

                AddNodeVariety addNewVariety = AddNodeVariety.ManuallyAdded;

                // True only for the last path element whose index is at least _minimumLevel; its
                // kinds are then asked from the browseable source instead of assuming Branch.
                // Example: with a path of 3 items and _minimumLevel 1, index 0 and 1 give false
                // (not last) and index 2 gives true.
                bool isNodeRestricted = (index >= _minimumLevel) &&
                                        (path != null) && ((index + 1 == path.Count));

                // For AddNodePath, a ManuallyAdded last element has to be created rather than
                // found, so the loaded-children check is skipped for it. The variety also picks
                // the error texts and is passed to FindTreeNodeByNode as a Selected flag.
                if (prms.Function == BrowseNodesCallBackFunction.AddNodePath)
                {
                    var prmsAdd = prms.CallBackPrms as AddNodePathContinueCallBackParameters;
                    if (prmsAdd != null)
                    {
                        if ((path != null) && ((index + 1 == path.Count)))
                            nodeMustBeAdded = (prmsAdd.Variety == AddNodeVariety.ManuallyAdded);
                        addNewVariety = prmsAdd.Variety;
                    }
                }

                // Stays None until kinds are fetched from the browseable source, so RetrieveKinds
                // runs at most once per invocation.
                var expectedKindsUsed = BrowseNodeKinds.None;

                // find node 

                BrowseNodeWithParent nodeWithParent;
                if (item != null)
                {
                    if (isNodeRestricted)
                    {
                        expectedKinds = BrowseNodeWithParent.RetrieveKinds(_browseable,
                                                                           BrowseNodeWithParent.GetNode(parent),
                                                                           item);
                        expectedKindsUsed = expectedKinds;
                    }

                    // If the parent's children of the expected kinds are not loaded yet, Call is
                    // registered on the parent with ReCallCallBackParameters wrapping these
                    // parameters, and loading of the parent's children is started. This invocation
                    // then returns without resolving the element.
                    if ((! isReCall) && (! nodeMustBeAdded))
                    {
                        nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(parent);
                        if ((nodeWithParent != null) && (! nodeWithParent.IsUpdated(expectedKinds)))
                        {
                            nodeWithParent.SetCallBack(expectedKinds, Call, new ReCallCallBackParameters(prms, _isActiveGuid, prms.LineGuid));
                            BrowseChildrenFrom(parent, expectedKinds, false, false);
                            return;
                        }
                    }
                }

                var node = FindTreeNodeByNode(parent, item, expectedKinds, addNewVariety == AddNodeVariety.Selected);

                // A missing node at a valid index is added, recorded as an error, or, for a
                // Selected element, replaced by a detached tree node holding the new data node.
                if ((index >= 0) && (node == null))
                {
                    if ((parent != null) && (item != null))
                    {
                        // A Selected element on a level above _minimumLevel is not added. Example:
                        // with _minimumLevel 3 and index 1, 1 + 1 < 3, so errorKind becomes 2.
                        if ((index + 1 < _minimumLevel) && (addNewVariety == AddNodeVariety.Selected))
                            errorKind = 2;
                        else
                        {
                            var kindsToAdd = BrowseNodeKinds.None;
                            // Above the minimum level nothing is asked for, so kindsToAdd stays
                            // None there.
                            if (index + 1 >= _minimumLevel)
                                kindsToAdd = GetAddableKinds(parent, expectedKinds, item.GetType());
                            if (kindsToAdd != 0)
                            {
                                if (expectedKindsUsed == 0)
                                {
                                    expectedKindsUsed = BrowseNodeWithParent.RetrieveKinds(_browseable,
                                                                                           BrowseNodeWithParent.GetNode(parent),
                                                                                           item);
                                }
                                // The new node is created and searched with the item's full
                                // retrieved kinds, not just the addable subset.
                                kindsToAdd = expectedKindsUsed;
                                var nodeWithParentChild = AddNewNode(parent, item, kindsToAdd);
                                node = FindTreeNodeByNode(parent, item, kindsToAdd, addNewVariety == AddNodeVariety.Selected);
                                // If the added node does not show up in the tree, a detached
                                // TreeNode carrying the new data node is used in its place. Its
                                // null TreeView later sends the terminal step to the list
                                // placement.
                                if ((node == null) && (nodeWithParentChild != null))
                                {
                                    var newNode = new TreeNode("") {Tag = nodeWithParentChild};
                                    node = newNode;
                                }
                            }
                            else if (addNewVariety == AddNodeVariety.Selected)
                            {
                                // A Selected element the parent may not hold is still put into the
                                // data path with its retrieved kinds and wrapped in a detached
                                // TreeNode so the walk can continue. An ErrNodeNotAddedTextFormat
                                // message is queued for it.
                                if (expectedKindsUsed == 0)
                                {
                                    expectedKindsUsed = BrowseNodeWithParent.RetrieveKinds(_browseable,
                                                                                           BrowseNodeWithParent.GetNode(parent),
                                                                                           item);
                                }
                                expectedKinds |= expectedKindsUsed;
                                var nodeWithParentChild = BrowseNodeWithParent.AddNodePath((parent.Tag as BrowseNodeWithParent), new[] {item}, expectedKinds, false, false);
                                string message = ShowMessage(null, BrowseNodesTextId.ErrNodeNotAddedTextFormat, BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, path),
                                                             BrowseNodeWithParent.GetNodeDisplayName(_browsePresentation, _nodePresentation, item, BrowseNodesFormViews.None));
                                var newNode = new TreeNode("") {Tag = nodeWithParentChild};
                                node = newNode;
                                // The list is created only when needed. It travels in the
                                // parameters to the next level, and the terminal step attaches it
                                // to the final node.
                                if (errorMessages == null)
                                    errorMessages = new List<string>();
                                errorMessages.Add(message);
                            }

                        }
                    }
                    // Nothing was found and no other error was set, so the element is reported as
                    // not found.
                    if ((node == null) && (errorKind == 0))
                        errorKind = 1;
                }


                if (errorKind == 0)
                {
                    // Not the last element: the node must be a branch to continue, otherwise
                    // errorKind is 1.
                    if ((path != null) && (index + 1 < path.Count))
                    {
                        var nodeWithParent2 = (node == null) ? null : (node.Tag as BrowseNodeWithParent);
                        if ((nodeWithParent2 == null) || ((nodeWithParent2.Kinds & BrowseNodeKinds.Branch) == 0))
                            errorKind = 1;
                        else
                        {
                            // Same function, path, follow-up and messages, one level deeper, with
                            // the found node as the new parent.
                            var prmc = new SetPathWaitForCallBackParameters(prms.Function, _isActiveGuid, prms.LineGuid, (IList<object>) path, prms.TerminalNodePlace, index + 1, node, callBackPrms, errorMessages);
                            // Recurses at once when the node is expanded, has no child tree nodes,
                            // or the function is AddNodePath. A collapsed node with children is
                            // first expanded, with the next step registered for its branch
                            // children, only if at least two elements follow it. Example: with a
                            // path of 4, index 1 expands (1 + 2 < 4) while index 2 calls directly
                            // (2 + 2 = 4).
                            if ((node.IsExpanded) || (node.Nodes.Count == 0) || (prms.Function == BrowseNodesCallBackFunction.AddNodePath))
                                Call(prmc, false);
                            else
                            {
                                if (index + 2 < path.Count)
                                {
                                    nodeWithParent2.SetCallBack(BrowseNodeKinds.Branch, Call, prmc);
                                    node.Expand();
                                }
                                else
                                    Call(prmc, false);
                            }
                        }
                    }
                    else
                    {
                        // Last element reached: its kinds now come from the node found or added.
                        expectedKinds = BrowseNodeWithParent.GetKinds(node);

                        // A path ending above _minimumLevel is still completed, but with a warning
                        // whose text depends on the function and the variety.
                        if (index + 1 < _minimumLevel)
                        {
                            var text = BrowseNodesTextId.ErrCurrentPathIsShorterThanMinimumLevelTextFormat;
                            if (prms.Function == BrowseNodesCallBackFunction.AddNodePath)
                            {
                                switch (addNewVariety)
                                {
                                    case AddNodeVariety.ManuallyAdded:
                                        text = BrowseNodesTextId.ErrNodePathIsShorterThanMinimumLevelTextFormat;
                                        break;
                                    case AddNodeVariety.Selected:
                                        text = BrowseNodesTextId.ErrSelectedNodePathIsShorterThanMinimumLevelTextFormat;
                                        break;
                                    case AddNodeVariety.NodeWithBranchFilter:
                                    case AddNodeVariety.NodeWithLeafFilter:
                                        text = BrowseNodesTextId.ErrNodePathForFilterIsShorterThanMinimumLevelTextFormat;
                                        break;
                                }
                            }
                            ShowMessage(null, text, path == null ? "NULL" : (BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, path)), _minimumLevel);
                        }

                        // Queued messages are attached to the final node before its selection is
                        // changed.
                        SetPathWaitForCallBackAddErroMessagesToNode(errorMessages, node);

                        switch (prms.Function)
                        {
                            case BrowseNodesCallBackFunction.SetPathWaitForPath:
                            case BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace:
                                {
                                    // List placement applies only to the UsePlace function. It is
                                    // used when the final node is not in the tree view (such as a
                                    // detached node from above), or when it lies below the first
                                    // level, no place was requested and its kinds are shown in the
                                    // list. The parent is then selected and the node is focused
                                    // through FocusNodeCallFunctionParameters before the
                                    // follow-up.
                                    if ((prms.Function == BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace) &&
                                        (((node != null) && (node.TreeView == null))
                                        || ((index > 0) && (prms.TerminalNodePlace == BrowseTerminalNodePlace.None) &&
                                            (expectedKinds & _showListNodeKinds) != 0)))
                                    {
                                        if ((prms.Function == BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace) &&
                                            (prms.TerminalNodePlace == BrowseTerminalNodePlace.PreferTree))
                                        {
                                            _resetTerminalNodePlace = BrowseTerminalNodePlace.PreferList;
                                        }
                                        var prmsFn = new FocusNodeCallFunctionParameters(parent,
                                                                                         node == null ? null : (node.Tag as BrowseNodeWithParent),
                                                                                         callBackPrms, _isActiveGuid, prms.LineGuid);
                                        SelectNodeAndAfterLoadChildrenCallCallBack(parent, expectedKinds,
                                                                                   prmsFn, false);
                                    }
                                    else
                                    {
                                        if ((prms.Function == BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace) &&
                                            (prms.TerminalNodePlace == BrowseTerminalNodePlace.None))
                                        {
                                            _resetTerminalNodePlace = BrowseTerminalNodePlace.PreferTree;
                                        }
                                        // Tree placement: the node itself is selected and the
                                        // follow-up is invoked right away.
                                        SelectNode(node);
                                        Call(callBackPrms, false);
                                    }
                                    break;
                                }

                            case BrowseNodesCallBackFunction.SetPathWaitForLeavesView:
                            case BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace:
                                {
                                    // errorKind comes back as 1 only when no data node exists for
                                    // the final node.
                                    SetPathWaitForCallBackWaitForLeavesView(node, expectedKinds, prms, out errorKind);
                                    break;
                                }

                            case BrowseNodesCallBackFunction.AddNodePath:
                                {
                                    // AddNodePath only needs the node to exist, so the selection
                                    // is left unchanged.
                                    Call(callBackPrms, false);
                                    break;
                                }
                        }
                    }
                }

                /////////////// Error
                if (errorKind != 0)
                {
                    SetPathWaitForCallBackEAfterError(errorKind, addNewVariety, prms, item);
                }
            }
        }

        /// <summary>
        /// Turns the queued plain messages into semantic data errors on the node's data node, with
        /// this control as sender. The list is then emptied so the messages are not attached twice.
        /// It is emptied even when the node carries no BrowseNodeWithParent, and nothing happens
        /// when either argument is null.
        /// </summary>
        private void SetPathWaitForCallBackAddErroMessagesToNode([CanBeNull] [InstantHandle] ICollection<string> errorMessages, [CanBeNull] TreeNode newParent)
        {
            if ((errorMessages != null) && (newParent != null))
            {
                var nodeWithParent = newParent.Tag as BrowseNodeWithParent;
                var errors = new BrowseErrorCollection();
                if (nodeWithParent != null)
                {
                    foreach (var errorMessage in errorMessages)
                    {
                        errors.Add(new BrowseErrorMessage
                            {
                                Parent = nodeWithParent,
                                Kind = BrowseErrorKind.Other,
                                Level = BrowseErrorLevel.SemanticsDataError,
                                Message = errorMessage,
                                Sender = this
                            });
                    }
                    nodeWithParent.AddErrorMessageForOthers(errors);
                }
                errorMessages.Clear();
            }
        }

        /// <summary>
        /// Finishes a walk that should end with the node's leaves shown. A null node stands for
        /// _cacheRoot. isError becomes 1 only when no data node is found for newParent.
        /// </summary>
        private void SetPathWaitForCallBackWaitForLeavesView([CanBeNull] TreeNode newParent, BrowseNodeKinds kinds, [NotNull] SetPathWaitForCallBackParameters prms, out int isError)
        {
            isError = 0;
            var nodeWithParent = (newParent == null) ? _cacheRoot : (newParent.Tag as BrowseNodeWithParent);
            if (nodeWithParent == null)
                isError = 1;
            else
            {
                // The tree already shows the node. If the control has not handled that selection
                // yet, Call is registered and the after-select handler is run. When it returns
                // false, the registration is removed and the follow-up is called here; a true
                // result leaves the registration in place.
                if (nodesTreeView.SelectedNode == newParent)
                {
                    bool bOk = true;

                    if (_selectedTreeNode != newParent)
                    {
                        // Manage allowed value transition
                        var guid = nodeWithParent.SetCallBack(BrowseNodeKinds.Branch, Call, prms.CallBackPrms);
                        bOk = !nodesTreeView_AfterSelectInternal(newParent, false, false);
                        if (bOk)
                            nodeWithParent.ResetCallBack(guid);
                    }

                    if (bOk)
                        Call(prms.CallBackPrms, false);
                }
                else
                {
                    bool called = false;

                    // Same list-placement test as in SetPathWaitForCallBack, with prms.Index as
                    // the level.
                    if ((prms.Function == BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace) &&
                        (((newParent != null) && (newParent.TreeView == null))
                        || ((prms.Index > 0) && (prms.TerminalNodePlace == BrowseTerminalNodePlace.None) &&
                            (kinds & _showListNodeKinds) != 0)))
                    {
                        if ((prms.Function == BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace) &&
                            (prms.TerminalNodePlace == BrowseTerminalNodePlace.PreferTree))
                        {
                            _resetTerminalNodePlace = BrowseTerminalNodePlace.PreferList;
                        }
                        var prms2 = new FocusNodeCallFunctionParameters(prms.Parent,
                                                                        newParent == null ? null : (newParent.Tag as BrowseNodeWithParent),
                                                                        prms.CallBackPrms, _isActiveGuid, prms.LineGuid);
                        // callOnlyAfterSuccess is true, so a selection that does not settle
                        // returns false and the tree fallback below runs instead.
                        called = SelectNodeAndAfterLoadChildrenCallCallBack(prms.Parent, kinds, prms2, true);
                    }

                    if (!called)
                    {
                        if ((prms.Function == BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace) &&
                            (prms.TerminalNodePlace == BrowseTerminalNodePlace.None))
                        {
                            _resetTerminalNodePlace = BrowseTerminalNodePlace.PreferTree;
                        }
                        // Fallback: the node itself is selected in the tree, with Call registered
                        // for its branch children.
                        SelectNodeAndAfterLoadChildrenCallCallBack(newParent, BrowseNodeKinds.Branch, prms.CallBackPrms, false);
                    }
                }
            }
        }

        /// <summary>
        /// Reports a failed walk and then invokes the follow-up. For isError 1 the not-found text
        /// is chosen by variety. For function value 0, the leaves-view function and both UsePlace
        /// functions, the text becomes ErrSetPathTextFormat and the parent is selected with the
        /// follow-up passed to that selection, so bOk blocks a second call at the end. Any other
        /// isError value uses the data-not-found texts and also reports _minimumLevel.
        /// </summary>
        private void SetPathWaitForCallBackEAfterError(int isError, AddNodeVariety variety, [NotNull] SetPathWaitForCallBackParameters prms, [CanBeNull] object currentPathElement)
        {
            bool bOk = true;
            if (isError == 1)
            {
                BrowseNodesTextId errorText = variety == AddNodeVariety.Selected
                                                  ? BrowseNodesTextId.ErrSelectedNodeNotFoundTextFormat
                                                  : (variety == AddNodeVariety.ManuallyAdded
                                                         ? BrowseNodesTextId.ErrNodeNotFoundTextFormat
                                                         : BrowseNodesTextId.ErrNodeForFilterNotFoundTextFormat);
                if ((prms.Function == 0)
                    || (prms.Function == BrowseNodesCallBackFunction.SetPathWaitForLeavesView)
                    || (prms.Function == BrowseNodesCallBackFunction.SetPathWaitForPathUsePlace)
                    || (prms.Function == BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace))
                {
                    errorText = BrowseNodesTextId.ErrSetPathTextFormat;
                    // selectForNullNode makes the selection happen even when no data node is found
                    // for the parent.
                    SelectNodeAndAfterLoadChildrenCallCallBack(prms.Parent, BrowseNodeKinds.Branch, prms.CallBackPrms, false, true);
                    bOk = false;
                }

                var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(prms.Parent);
                ShowMessage(nodeWithParent, errorText,
                            prms.CurrentPath == null ? "NULL" : (BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, prms.CurrentPath)),
                            currentPathElement == null ? "NULL" : (BrowseNodeWithParent.GetNodeDisplayName(_browsePresentation, _nodePresentation, currentPathElement, BrowseNodesFormViews.None)));
            }
            else
            {
                // Stays null, so this message is not tied to any data node.
                BrowseNodeWithParent node = null;
                BrowseNodesTextId errorText;
                if (prms.Function != BrowseNodesCallBackFunction.AddNodePath)
                    errorText = BrowseNodesTextId.ErrLeavesNotfoundTextFormat;
                else
                {
                    switch (variety)
                    {
                        case AddNodeVariety.Selected:
                            errorText = BrowseNodesTextId.ErrSelectedNodeDataNotfoundTextFormat;
                            break;
                        case AddNodeVariety.ManuallyAdded:
                            errorText = BrowseNodesTextId.ErrNodeDataNotfoundTextFormat;
                            break;
                        default:
                            errorText = BrowseNodesTextId.ErrNodeForFilterDataNotfoundTextFormat;
                            break;
                    }
                }
                ShowMessage(node, errorText, prms.CurrentPath == null ? "NULL" : (BrowseNodeWithParent.ConvertToDisplayString(_browsePresentation, _nodePresentation, prms.CurrentPath)),
                            BrowseNodeWithParent.GetNodeDisplayName(_browsePresentation, _nodePresentation, currentPathElement, BrowseNodesFormViews.None), _minimumLevel);
            }

            if (bOk)
                Call(prms.CallBackPrms, false);
        }

        /// <summary>
        /// Assigns the tree view's selection. When a selection on nodesTreeView is set to null and
        /// stays null, the AfterSelect handler is run directly with a null node so that clearing is
        /// processed like any other selection.
        /// </summary>
        private void SelectNode([NotNull] TreeView tv, [CanBeNull] TreeNode selectedNode)
        {
            tv.SelectedNode = selectedNode;
            if ((tv.SelectedNode == null) && (selectedNode == null) && (tv == nodesTreeView))
                nodesTreeView_AfterSelect(tv, new TreeViewEventArgs(null));
        }

        /// <summary>
        /// Selects parent in nodesTreeView and returns true when, afterwards, the view's selection
        /// or _selectedTreeNode differs from parent. When the selection is cleared to null, the
        /// after-select handler is run directly and its negated result is returned instead.
        /// </summary>
        private bool SelectNode([CanBeNull] TreeNode parent)
        {
            nodesTreeView.SelectedNode = parent;
            bool ok2 = (nodesTreeView.SelectedNode != parent) || (_selectedTreeNode != parent);
            if ((nodesTreeView.SelectedNode == null) && (parent == null))
                ok2 = !nodesTreeView_AfterSelectInternal(null, false, false);

            return ok2;
        }

        /// <summary>
        /// Makes parent the handled selection and invokes callBack. If the control has not handled
        /// parent yet, Call is registered on its data node for kinds, and the selection is made or
        /// re-run. When that reports ok, the registration is removed and callBack may be invoked
        /// here; otherwise the registration stays and callBack is not invoked. Returns true only if
        /// both nodesTreeView.SelectedNode and _selectedTreeNode equal parent afterwards; with
        /// callOnlyAfterSuccess, callBack is invoked only in that case.
        /// </summary>
        private bool SelectNodeAndAfterLoadChildrenCallCallBack([CanBeNull] TreeNode parent,
                                                                BrowseNodeKinds kinds,
                                                                [CanBeNull] BrowseNodesCallBackParameters callBack,
                                                                bool callOnlyAfterSuccess,
                                                                bool selectForNullNode = false)
        {
            bool ok = true;
            if (_selectedTreeNode != parent)
            {
                // A null parent maps to _cacheRoot. guid stays Empty when no data node exists, and
                // it is then never reset.
                var parent2 = (parent == null) ? _cacheRoot : (parent.Tag as BrowseNodeWithParent);
                var guid = Guid.Empty;
                if (parent2 != null)
                {
                    guid = parent2.SetCallBack(kinds, Call, callBack);
                }

                if ((parent2 != null) || selectForNullNode)
                {
                    // The view already shows parent, so the after-select handler is run directly
                    // instead of assigning the same node again.
                    if (nodesTreeView.SelectedNode == parent)
                    {
                        ok = !nodesTreeView_AfterSelectInternal(parent, false, false);
                    }
                    else
                    {
                        ok = SelectNode(parent);
                    }
                }

                // Removes the registration made above, so on success callBack is only invoked from
                // this method.
                if (ok && (parent2 != null))
                {
                    parent2.ResetCallBack(guid);
                }
            }
            else
                nodesTreeView.SelectedNode = parent;

            bool ok2 = (nodesTreeView.SelectedNode == parent) && (_selectedTreeNode == parent);
            if (ok)
            {
                if (ok2 || (!callOnlyAfterSuccess))
                {
                    Call(callBack, false);
                }
            }
            return ok2;
        }
  
        #endregion Private Methods - Set path implementation
        
        #region Private methods - AddSubtree implementation
        
        /// <summary>
        /// Walks a subtree breadth first through one work list shared by every step. Each
        /// invocation appends the loaded child tree nodes of ParentNode, then removes the first
        /// queued node, registers Call with new parameters for it and starts loading its children,
        /// so the next invocation continues from there. When nothing more is started and the list
        /// is empty, the AddingSubtree status linked by StatusLink1 is cleared.
        /// </summary>
        private void AddSubtreeCallBack([CanBeNull] BrowseNodesCallBackParameters parameters)
        {
            var prms = parameters as AddSubtreeCallBackParameters;
            if (prms != null)
            {
                bool ok = false;
                var newStatusLink1 = prms.StatusLink1;
                var parent = prms.ParentNode;
                var nodeToDo = prms.NodeToDo;
                var onlyThisNodes = prms.OnlyThisNodes;

                if (nodeToDo != null)
                {
                    if (parent != null)
                    {
                        // Only child tree nodes tagged with a BrowseNodeWithParent are queued, and
                        // when OnlyThisNodes is set, only those whose data node is in it.
                        nodeToDo.AddRange(from pair
                                          in (from TreeNode childNode in parent.Nodes select new { node = childNode, nodeWithParent = (childNode.Tag as BrowseNodeWithParent) })
                                          where pair.nodeWithParent != null
                                          where ((onlyThisNodes == null) || (onlyThisNodes.Contains(pair.nodeWithParent)))
                                          select pair.node);
                        // Without a filter, every viewable and selectable data child of the parent
                        // is marked selected and added to the selected-nodes list, and the OK
                        // button is refreshed.
                        if (onlyThisNodes == null)
                        {
                            var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(parent);
                            if (nodeWithParent != null)
                            {
                                var selectedSubNodes = new Collection<BrowseNodeWithParent>();
                                foreach (BrowseNodeWithParent selectedNode in nodeWithParent.Nodes)
                                {
                                    if ((selectedNode != null) && (selectedNode.CanViewed) && BrowseNodeWithParent.GetSelectable(_browseable, selectedNode, _allowedSelectedKinds, _selectableFilter))
                                    {
                                        selectedNode.IsSelected = true;
                                        selectedSubNodes.Add(selectedNode);
                                    }
                                }
                                UpdateItems(selectedNodesListView, null, selectedSubNodes, BrowseNodesFormViews.Selected,
                                            _allowedSelectedKinds, false, false, true, _options.ShowNodePathInToolTip, _options.MaxErrorMessageCountInToolTipInSelectedNodesList);
                                UpdateOkButton();
                            }
                        }
                    }

                    // Nodes are taken from the front and appended at the back, which gives the
                    // breadth-first order.
                    if (nodeToDo.Any())
                    {
                        var node = nodeToDo[0];
                        nodeToDo.RemoveAt(0);
                        var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(node);
                        if (nodeWithParent != null)
                        {
                            // The next step gets a null filter, so below the first level every
                            // child is queued and selected.
                            nodeWithParent.SetCallBack(BrowseNodeKinds.All, Call,
                                                       new AddSubtreeCallBackParameters(newStatusLink1, node, nodeToDo, null, _isActiveGuid, prms.LineGuid));
                            BrowseChildrenFrom(node, BrowseNodeKinds.Branch | _allowedSelectedKinds, false, false);
                            ok = true;
                        }
                    }
                }

                // Reached when no new step was started. The status is cleared only if no queued
                // nodes remain.
                if ((!ok) && (newStatusLink1 != null))
                {
                    if (! nodeToDo.Any())
                        SetStatus(BrowseNodesControlStatus.AddingSubtree, false, newStatusLink1);
                }
            }
        }

        #endregion


        #region Private Methods - FocusNode implementation

        /// <summary>
        /// Focuses a data node in the list view when the control's handled tree selection is the
        /// expected parent. The item is also selected in single-select mode with
        /// NoSelectableItemsIsDisplayedAsSelectedInSingleSelect, or when the selected-nodes list is
        /// hidden; otherwise the list's selection-change handling is run. A parent mismatch or a
        /// missing item is reported with a message, and the follow-up is invoked whenever the
        /// parameters have the expected type.
        /// </summary>
        private void FocusNodeCallBack([NotNull] BrowseNodesCallBackParameters parameters)
        {
            var prms = parameters as FocusNodeCallFunctionParameters;
            if (prms != null)
            {
                var parent = prms.Parent;
                var focusThis = prms.Node;
                int found = 0;
                if (_selectedTreeNode == parent)
                {
                    if ((focusThis != null) && (nodesListView.Visible))
                    {
                        foreach (ListViewItem item in nodesListView.Items)
                        {
                            if (item.Tag == focusThis)
                            {
                                item.Focused = true;
                                if (! _multiSelect && _options.NoSelectableItemsIsDisplayedAsSelectedInSingleSelect)
                                    item.Selected = true;
                                else if (!_options.ShowSelectedNodesList)
                                    item.Selected = true;
                                else
                                    NodesListViewSelectedIndexChanged(nodesListView, true);
                                nodesListView.EnsureVisible(item.Index);
                                found++;
                                break;
                            }
                        }
                    }
                    if (found == 0)
                    {
                        ShowMessage(BrowseNodeWithParent.GetNodeWithParent(parent), BrowseNodesTextId.ErrNodeInParentNotfoundTextFormat,
                                    focusThis == null ? "NULL" : (focusThis.Format(_browsePresentation, _nodePresentation, true, BrowseNodesFormViews.None)));
                    }
                }
                else
                {
                    ShowMessage(BrowseNodeWithParent.GetNodeWithParent(parent), BrowseNodesTextId.ErrParentNodeNotfoundInListTextFormat,
                                focusThis == null ? "NULL" : (focusThis.Format(_browsePresentation, _nodePresentation, true, BrowseNodesFormViews.None)));
                }
                Call(prms.CallBackPrms, false);
            }
        }

        #endregion Private Methods - FocusNode implementation


        #region Private Methods - Update controls

        /// <summary>
        /// Stores in the add-new button's Tag whether the list view or the tree view last asked for
        /// it. Other senders, or setSender false, leave the Tag unchanged.
        /// </summary>
        private void UpdateAddNewButton([CanBeNull] object sender, bool setSender)
        {
            if (setSender)
            {
                if ((sender == nodesListView) || (sender == nodesTreeView))
                    addNewNodeToolStripButton.Tag = sender;
            }
        }

        /// <summary>
        /// Rebuilds both add-new type combo boxes for treeNode. The kinds offered are those shown
        /// in the tree or the list and enabled by ShowAddNewBranches or ShowAddNewLeaves; if none
        /// remain, the controls are left as they are. Branch types come first, also flagged Leaf
        /// when they are leaf types too, followed by every leaf type. Example: branch types {A} and
        /// leaf types {A, B} give A (Branch|Leaf), A (Leaf), B (Leaf).
        /// </summary>
        private void UpdateAddNewControl([CanBeNull] TreeNode treeNode)
        {
            var kindsToAdd = BrowseNodeKinds.None;
            var kindsToAdd1 = ((_options.ShowAddNewBranches) ? BrowseNodeKinds.Branch : BrowseNodeKinds.None)
                              | ((_options.ShowAddNewLeaves) ? BrowseNodeKinds.Leaf : BrowseNodeKinds.None);

            kindsToAdd |= _showTreeNodeKinds & kindsToAdd1;
            kindsToAdd |= _showListNodeKinds & kindsToAdd1;

            if (kindsToAdd != BrowseNodeKinds.None)
            {
                // Stays set across every item and SelectedIndex change below until the end of the
                // rebuild.
                _addNewNodeTypeIndexChanging = true;
                // The previous choice is read from the first box only; here both boxes receive the
                // same items and index.
                var oldType = addNewNodeTypeStripComboBox.SelectedItem as BrowseTypeDescriptionWithKind;
                addNewNodeTypeStripComboBox.Items.Clear();
                addNewNodeTypeToolStripComboBox.Items.Clear();
                
                // Add node types
                System.Collections.Generic.IEnumerable<Type> branchTypes, leafTypes;
                GetAddableTypes(treeNode, kindsToAdd, out branchTypes, out leafTypes);
                foreach (var type in branchTypes)
                {
                    // Without _typeDescriptions no items are added, which leaves both boxes empty
                    // and disabled.
                    if (_typeDescriptions != null)
                    {
                        var typeDescription = new BrowseTypeDescriptionWithKind(_typeDescriptions.FindTypeDescriptionWithAutoUpdate(type),
                                                                                BrowseNodeKinds.Branch | ((leafTypes.Contains(type)) ? BrowseNodeKinds.Leaf : BrowseNodeKinds.None));
                        addNewNodeTypeStripComboBox.Items.Add(typeDescription);
                        addNewNodeTypeToolStripComboBox.Items.Add(typeDescription);
                        // With no previous choice, the first type added becomes the one to
                        // restore, which resolves to index 0.
                        if (oldType == null)
                            oldType = typeDescription;
                    }
                }
                foreach (var type in leafTypes)
                {
                    if (_typeDescriptions != null)
                    {
                        var typeDescription = new BrowseTypeDescriptionWithKind(_typeDescriptions.FindTypeDescriptionWithAutoUpdate(type), BrowseNodeKinds.Leaf);
                        addNewNodeTypeStripComboBox.Items.Add(typeDescription);
                        addNewNodeTypeToolStripComboBox.Items.Add(typeDescription);
                        if (oldType == null)
                            oldType = typeDescription;
                    }
                }

                // Go back to old type
                {
                    var count = addNewNodeTypeStripComboBox.Items.Count;
                    if (count > 0)
                    {
                        int newIndex = -1;
                        if (oldType != null)
                        {
                            for (int i = 0; (i < count); i++)
                            {
                                var item = addNewNodeTypeStripComboBox.Items[i];
                                // Matching is by display text under the current culture, and the
                                // first equal entry wins. If the previous text is absent from the
                                // new list, index 0 is used.
                                if (string.Equals(item.ToString(), oldType.ToString(), StringComparison.CurrentCulture))
                                {
                                    newIndex = i;
                                    break;
                                }
                            }
                        }
                        if (newIndex < 0)
                            newIndex = 0;
                        addNewNodeTypeStripComboBox.SelectedIndex = newIndex;
                        addNewNodeTypeToolStripComboBox.SelectedIndex = newIndex;
                    }
                    // Empty boxes also get their edit text cleared.
                    if (addNewNodeTypeStripComboBox.Items.Count == 0)
                    {
                        addNewNodeTypeStripComboBox.Text = "";
                        addNewNodeTypeToolStripComboBox.Text = "";
                    }
                }
                addNewNodeTypeStripComboBox.Enabled = (addNewNodeTypeStripComboBox.Items.Count > 0);
                addNewNodeTypeToolStripComboBox.Enabled = addNewNodeTypeStripComboBox.Enabled;
                addNewNodeToolStripButton.Enabled = (addNewNodeTypeStripComboBox.Items.Count > 0);
                addNewNodeToolStripMenuItem.Enabled = addNewNodeToolStripButton.Enabled;
                _addNewNodeTypeIndexChanging = false;
            }
        }

        /// <summary>
        /// Turns off deleting, adding (buttons, menu items, type choosers and subtree adds) and the
        /// tools drop-down.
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

        /// <summary>
        /// Updates given label with the node.
        /// </summary>
        /// <param name="label">The label.</param>
        /// <param name="nodeWithParent">Node with parent.</param>
        /// <param name="forceUpdate">if set to <see langword="true" /> the update is forced.</param>
        private void UpdateLabel([CanBeNull] Label label, [CanBeNull] BrowseNodeWithParent nodeWithParent, bool forceUpdate)
        {
            // The label may be null; it is passed on unchanged in a one-element array.
            UpdateLabels(new[] {label}, nodeWithParent, forceUpdate);
        }

        #endregion
    }
}
