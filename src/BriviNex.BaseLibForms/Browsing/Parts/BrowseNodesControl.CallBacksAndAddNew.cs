// ReSharper disable once CheckNamespace

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Threading;


namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// A control for browsing and selecting a node.
    /// </summary>
    internal partial class BrowseNodesControl: UserControl, IBrowseNodesControl, IBrowseNodesControlCommunication
    {
        /// <summary>
        /// Handles one path step whose target is newParent, or the root level when newParent is
        /// null, by selecting it and running prms.CallBackParameters once its children are
        /// available. If no cache node can be resolved, isError is set to 1 and nothing else
        /// happens, so the caller can report through SetPathWaitForCallBackEAfterError. Otherwise
        /// it either finishes a selection the tree already shows, or tries to show the node in the
        /// list under prms.Parent, falling back to selecting newParent as a branch in the tree.
        /// </summary>
        private void SetPathWaitForCallBackWaitForLeavesView([CanBeNull] TreeNode newParent, BrowseNodeKinds kinds,
            [NotNull] SetPathWaitForCallBackParameters prms,
            [NotNull] BrowseNodeUpdatePhases[] phases, out int isError)
        {
            isError = 0;
            // A null parent means the root level, so the cache root is used; a tree node whose Tag
            // is not a BrowseNodeWithParent gives null and ends the step as an error.
            var br = newParent == null ? this._cacheRoot : newParent.Tag as BrowseNodeWithParent;
            if (br == null)
            {
                isError = 1;
                return;
            }

            // The tree already shows newParent as selected, but the control's own
            // _selectedTreeNode may not have caught up yet.
            if (nodesTreeView.SelectedNode == newParent)
            {
                var doRest = true;
                if (this._selectedTreeNode != newParent)
                {
                    // The callback is registered before the after-select handling so that a load
                    // started by that handling reports back through Call. When the handler returns
                    // true, doRest becomes false and the registration is left to fire later;
                    // otherwise it is withdrawn by its guid and Call runs directly below.
                    var guid = br.SetCallBack(BrowseNodesCallBackFor.BranchesForPartOrDone, this.Call, prms.CallBackParameters);
                    doRest = !this.nodesTreeView_AfterSelectInternal(newParent, false, false);
                    if (doRest)
                    {
                        br.ResetCallBack(guid);
                    }
                }

                if (doRest)
                {
                    // Runs the continuation at once with the phases this step received, because no
                    // load is pending for it.
                    this.Call(prms.CallBackParameters, phases, out var requeue, false);
                }
            }
            else
            {
                var found = false;
                // Only the UsePlace variant of the function tries to place the terminal node in
                // the list view.
                if (prms.Function == BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace)
                {
                    // Because && binds tighter than ||, the list placement is tried when newParent
                    // is detached from any tree view, or when this is not the first path index,
                    // the list is preferred and the requested kinds overlap the kinds shown in the
                    // list.
                    if (newParent != null && newParent.TreeView == null ||
                        prms?.Index > 0 && prms.TerminalNodePlace == BrowseTerminalNodePlace.PreferList &&
                        (kinds & _showListNodeKinds) != 0)
                    {
                        // The node ends up in the list although the tree was preferred, so
                        // PreferList is recorded in _resetTerminalNodePlace.
                        if (prms != null && prms.Function == BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace
                            && prms.TerminalNodePlace == BrowseTerminalNodePlace.PreferTree)
                        {
                            this._resetTerminalNodePlace = BrowseTerminalNodePlace.PreferList;
                        }

                        // Wraps the caller's callback parameters in focus parameters (parent, the
                        // node to focus, the wrapped parameters), which is the shape
                        // FocusNodeCallBack consumes once the children of prms.Parent are loaded.
                        var ffnp = new FocusNodeCallFunctionParameters(prms.Parent, newParent?.Tag as BrowseNodeWithParent,
                            prms.CallBackParameters, this._isActiveGuid, prms.LineGuid);
                        // With callOnlyAfterSuccess true the wrapped callback runs directly only
                        // if prms.Parent really became selected; a false result falls through to
                        // the tree fallback below.
                        found = this.SelectNodeAndAfterLoadChildrenCallCallBack(prms.Parent, kinds, ffnp, true);
                    }
                }

                // Fallback: newParent itself is selected in the tree as a branch, and a list
                // preference is recorded as PreferTree because the node is placed in the tree
                // instead.
                if (!found)
                {
                    if (prms != null && prms.Function == BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace
                        && prms.TerminalNodePlace == BrowseTerminalNodePlace.PreferList)
                    {
                        this._resetTerminalNodePlace = BrowseTerminalNodePlace.PreferTree;
                    }
                    // callOnlyAfterSuccess is false here, so the continuation still runs even if
                    // the selection does not take effect, and the path chain is not left waiting.
                    this.SelectNodeAndAfterLoadChildrenCallCallBack(newParent, BrowseNodeKinds.Branch, prms.CallBackParameters, false);
                }
            }
        }

        /// <summary>
        /// Reports a failed path step and then usually lets the callback chain go on. An isError of
        /// 1, which SetPathWaitForCallBackWaitForLeavesView sets when no cache node is found, picks
        /// the set-path message texts; any other value picks the add-node texts. In both branches
        /// the text also depends on how the failing element was chosen: selected, manually added,
        /// or any other (non-last) variety.
        /// </summary>
        private void SetPathWaitForCallBackEAfterError(int isError, AddNodeVariety variety,
            [NotNull] SetPathWaitForCallBackParameters prms, [NotNull] BrowseNodeUpdatePhases[] phases,
            [CanBeNull] IEnumerable<object> currentElementNodePathWithNull)
        {
            var doRest = true;
            BrowseNodesTextId code;
            if (isError == 1)
            {
                code = variety switch
                {
                    AddNodeVariety.Selected => BrowseNodesTextId.ErrSetPathAddNodeManuallySelectedTextFormat,
                    AddNodeVariety.ManuallyAdded => BrowseNodesTextId.ErrSetPathTextFormat,
                    _ => BrowseNodesTextId.ErrSetPathAddNodeNonLastTextFormat,
                };

                // For the three path-setting functions the generic set-path text overrides the
                // variety choice, and the browser goes back to prms.Parent. selectForNullNode is
                // true so even a parent without a cache node is selected. The continuation is
                // handed to that selection, which is why doRest becomes false and Call is not made
                // again below.
                if (prms.Function == BrowseNodesCallBackFunction.SetPathWaitForLeavesView
                    || prms.Function == BrowseNodesCallBackFunction.SetPathWaitForLeavesViewUsePlace
                    || prms.Function == BrowseNodesCallBackFunction.SetPathOnlyLastVariety)
                {
                    code = BrowseNodesTextId.ErrSetPathTextFormat;
                    this.SelectNodeAndAfterLoadChildrenCallCallBack(prms.Parent, BrowseNodeKinds.Branch, prms.CallBackParameters, false, true);
                    doRest = false;
                }

                // Null paths are shown as the literal text NULL instead of being passed to the
                // display conversion.
                this.ShowMessage(BrowseNodeWithParent.GetNodeWithParent(prms.Parent), code,
                    prms.CurrentPathWithNull == null ? "NULL" : BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation,
                        prms.CurrentPathWithNull, true),
                    currentElementNodePathWithNull == null ? "NULL" : BrowseNodeWithParent.GetNodeDisplayName(_browseNodesTexts, _nodePresentation,
                        currentElementNodePathWithNull, BrowseNodesFormView.None));
            }
            else
            {
                BrowseNodesTextId textId;
                if (prms.Function == BrowseNodesCallBackFunction.AddNodePath)
                {
                    textId = variety switch
                    {
                        AddNodeVariety.Selected => BrowseNodesTextId.ErrAddNodeManuallySelectedTextFormat,
                        AddNodeVariety.ManuallyAdded => BrowseNodesTextId.ErrAddNodeTextFormat,
                        _ => BrowseNodesTextId.ErrAddNodeNonLastTextFormat,
                    };
                }
                else
                {
                    // Functions other than AddNodePath get the text saying the node will not be
                    // added, whatever the variety.
                    textId = BrowseNodesTextId.ErrSetPathAddNodeWillNotBeTextFormat;
                }

                // Unlike the set-path message, this one is tied to no node and gets _minimumLevel
                // as an extra format argument.
                this.ShowMessage(null, textId,
                    prms.CurrentPathWithNull == null ? "NULL" : BrowseNodeWithParent.ConvertToDisplayString(_browseNodesTexts, _nodePresentation,
                        prms.CurrentPathWithNull, true),
                    BrowseNodeWithParent.GetNodeDisplayName(_browseNodesTexts, _nodePresentation,
                        currentElementNodePathWithNull, BrowseNodesFormView.None),
                    this._minimumLevel);
            }

            // doRest is still true unless the parent was reselected above, so in every other case
            // the chain goes on with the same phases.
            if (doRest)
            {
                this.Call(prms.CallBackParameters, phases, out var requeue, false);
            }
        }

        /// <summary>
        /// Selects a node in the given tree view. When the main tree ends up with no selection
        /// after null was requested, the after-select handler is called directly with a null node,
        /// so the no-selection state is handled even if the tree raised no event for it.
        /// </summary>
        private void SelectNode([NotNull] TreeView tv, [CanBeNull] TreeNode selectedNode)
        {
            tv.SelectedNode = selectedNode;
            if (tv.SelectedNode == null && selectedNode == null && tv == this.nodesTreeView)
            {
                this.nodesTreeView_AfterSelect(tv, new TreeViewEventArgs(null, TreeViewAction.Unknown));
            }
        }

        /// <summary>
        /// Selects parent in the main tree and returns true when the selection did not fully take
        /// effect, meaning either the tree or _selectedTreeNode differs from parent. For example,
        /// if both end up equal to parent, the result is false and
        /// SelectNodeAndAfterLoadChildrenCallCallBack leaves its registered callback in place. For
        /// a null parent that leaves no selection, the answer comes from running the after-select
        /// handler directly.
        /// </summary>
        private bool SelectNode([CanBeNull] TreeNode parent)
        {
            this.nodesTreeView.SelectedNode = parent;
            var result = this.nodesTreeView.SelectedNode != parent || this._selectedTreeNode != parent;
            if (this.nodesTreeView.SelectedNode == null && parent == null)
            {
                result = !this.nodesTreeView_AfterSelectInternal(null, false, false);
            }
            return result;
        }

        /// <summary>
        /// Selects parent (the root level when null) and makes callBack run after its children of
        /// the given kinds are loaded. The callback is registered on the cache node first and the
        /// selection is then triggered. If the selection leaves nothing pending (doRest), the
        /// registration is withdrawn and Call runs directly, unless callOnlyAfterSuccess is set and
        /// the selection failed. Returns whether both the tree and _selectedTreeNode now hold
        /// parent.
        /// </summary>
        private bool SelectNodeAndAfterLoadChildrenCallCallBack([CanBeNull] TreeNode parent, BrowseNodeKinds kinds,
            [CanBeNull] BrowseNodesCallBackParameters callBack, bool callOnlyAfterSuccess, bool selectForNullNode = false)
        {
            var doRest = true;
            if (this._selectedTreeNode != parent)
            {
                // A non-null parent whose Tag is not a BrowseNodeWithParent gives br null: no
                // callback is registered, and selection is only tried when selectForNullNode is
                // set.
                var br = parent == null ? this._cacheRoot : parent.Tag as BrowseNodeWithParent;
                var guid = Guid.Empty;
                if (br != null)
                {
                    guid = br.SetCallBack(BrowseNodesCallBackFor.ForPartOrDone(kinds), this.Call, callBack);
                }
                if (br != null || selectForNullNode)
                {
                    // The tree already shows parent, so assigning SelectedNode again would change
                    // nothing; the after-select handling is run directly instead.
                    if (this.nodesTreeView.SelectedNode == parent)
                    {
                        doRest = !this.nodesTreeView_AfterSelectInternal(parent, false, false);
                    }
                    else
                        doRest = this.SelectNode(parent);
                }
                // With doRest true nothing will fire the registration, so it is withdrawn by its
                // guid and the callback is delivered by the direct Call below instead.
                if (doRest && br != null)
                {
                    br.ResetCallBack(guid);
                }
            }
            else
            {
                // _selectedTreeNode already equals parent, so only the tree's visible selection is
                // brought in line; doRest stays true and the callback runs directly.
                this.nodesTreeView.SelectedNode = parent;
            }

            var result = this.nodesTreeView.SelectedNode == parent && this._selectedTreeNode == parent;

            if (doRest)
            {
                // With callOnlyAfterSuccess false the callback runs even when the selection
                // failed, which keeps the caller's chain moving.
                if (result || !callOnlyAfterSuccess)
                {
                    this.Call(callBack, BrowseNodesCallBackFor.ToDoIdontKnow, out var requeue, false);
                }
            }
            return result;
        }

        private void AddSubtreeCallBack([CanBeNull] BrowseNodesCallBackParameters parameters)
        {
            if (parameters is AddSubtreeCallBackParameters prms)
            {
                var statusLink1 = prms.StatusLink1;
                var parent = prms.ParentNode;
                var todo = prms.NodeToDo;
                var onlyThis = prms.OnlyThisNodes;
                var doNext = false;
                if (todo != null)
                {
                    // A dead or deleted parent adds no children, but entries already queued are
                    // still processed below.
                    if (parent != null &&
                        BrowseNodeWithParent.GetNodeWithParent(parent) is { } brwd && !(brwd.IsDead || brwd.IsDeleted))
                    {
                        // The parent is attached to a tree view, so its existing tree nodes are
                        // walked; entries whose Tag has no cache node are skipped.
                        if (parent.TreeView != null)
                        {
                            foreach (TreeNode tn in parent.Nodes)
                            {
                                var node = BrowseNodeWithParent.GetNodeWithParent(tn);
                                if (node != null)
                                {
                                    if (onlyThis == null || onlyThis.Contains(node))
                                    {
                                        if (!(node.IsDead || node.IsDeleted))
                                        {
                                            // Under a collapsed parent, a child whose tree node is
                                            // not marked updated is queued as a new detached
                                            // TreeNodeWithProperties carrying the same cache node
                                            // in Tag. The real tree node is queued only when the
                                            // parent is expanded or the child is already updated.
                                            if (!parent.IsExpanded)
                                            {
                                                if (node.IsTreeNodeUpdated == null || node.IsTreeNodeUpdated.Value == false)
                                                {
                                                    var dum = new TreeNodeWithProperties("AddSubtree for: " + tn.Text)
                                                    {
                                                        Tag = node,
                                                    };
                                                    todo.Add(dum);
                                                    continue;
                                                }
                                            }
                                            todo.Add(tn);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The parent is detached from the tree, so children come from the
                            // cache node itself, filtered to the kinds shown in the tree plus
                            // Branch, each wrapped in a new detached TreeNodeWithProperties.
                            foreach (var childNode in brwd.Nodes)
                            {
                                if (onlyThis == null || onlyThis.Contains(childNode))
                                {
                                    if (childNode.CanViewedByKinds(this._showTreeNodeKinds | BrowseNodeKinds.Branch, false, BrowseNodesFormView.None))
                                    {
                                        var dum = new TreeNodeWithProperties("AddSubtree for: " + childNode.Format(this._browseNodesTexts, this._nodePresentation, false, BrowseNodesFormView.Tree))
                                        {
                                            Tag = childNode,
                                        };
                                        todo.Add(dum);
                                    }
                                }
                            }
                        }

                        // With no restriction set, every viewable child that passes the selectable
                        // check is marked selected and added to the selected-nodes list, and the
                        // OK button state is refreshed.
                        if (onlyThis == null)
                        {
                            var selected = new Collection<BrowseNodeWithParent>();
                            foreach (var childNode in brwd.Nodes)
                            {
                                if (childNode.CanViewed && BrowseNodeWithParent.GetSelectable(this._browseable, childNode, this._allowedSelectedKinds, this._selectableFilter))
                                {
                                    childNode.IsSelected = true;
                                    selected.Add(childNode);
                                }
                            }
                            UpdateItems(this.selectedNodesListView, null, selected, BrowseNodesFormView.Selected,
                                this._allowedSelectedKinds, false, false, false, true, this._options.ShowNodePathInToolTip, this._selectedNodesListToolTipStyle);
                            this.UpdateOkButton(false);
                        }
                    }
                    while (todo.Count > 0)
                    {
                        var tn = todo[0];
                        todo.RemoveAt(0);
                        if (BrowseNodeWithParent.GetNodeWithParent(tn) is { } brw && !(brw.IsDead || brw.IsDeleted))
                        {
                            brw.SetCallBack(BrowseNodesCallBackFor.AllForPart, this.Call,
                                new AddSubtreeCallBackParameters(statusLink1, tn, todo, null, this._isActiveGuid, prms.LineGuid));
                            this.BrowseChildrenFrom(tn, BrowseNodeKinds.Branch | this._allowedSelectedKinds, false, false, BrowseNodeKinds.None, false, false, BrowseNodeInformationTypes.None);
                            doNext = true;
                            break;
                        }
                    }
                }
                // Only when this run started no load and the queue is empty is the AddingSubtree
                // status switched off for statusLink1.
                if (!doNext && statusLink1 != null && todo.Count == 0)
                {
                    this.SetStatus(BrowseNodesControlStatus.AddingSubtree, false, statusLink1);
                }
            }
        }

        /// <summary>
        /// After a load reports, focuses ffn.Node in the list view if ffn.Parent is still the
        /// selected tree node. phases must hold at least two entries; the load counts as done if
        /// either has the Done flag, for example phases[0] without Done and phases[1] with Done.
        /// While the load is not done and the node is not found, requeue is set so this runs again.
        /// Once done, a failure is reported as a message and the wrapped callback is called.
        /// </summary>
        private void FocusNodeCallBack([NotNull] BrowseNodesCallBackParameters parameters, [NotNull] BrowseNodeUpdatePhases[] phases, out bool requeue)
        {
            var isDone = (phases[0] & BrowseNodeUpdatePhases.Done) == BrowseNodeUpdatePhases.Done ||
                (phases[1] & BrowseNodeUpdatePhases.Done) == BrowseNodeUpdatePhases.Done;

            requeue = false;
            if (parameters is FocusNodeCallFunctionParameters ffn)
            {
                var parent = ffn.Parent;
                var node = ffn.Node;
                var foundC = 0;
                // If the selection has moved to another node, the focus cannot apply; once done,
                // the no-match-path message is shown.
                if (this._selectedTreeNode == parent)
                {
                    if (node != null)
                    {
                        // A hidden list view is not searched, so foundC stays 0.
                        if (nodesListView.Visible)
                        {
                            foreach (ListViewItem lvi in this.nodesListView.Items)
                            {
                                // Items are matched by reference between the list item's Tag and
                                // the cache node.
                                if (lvi.Tag == node)
                                {
                                    lvi.Focused = true;
                                    // In single select with that option, or when no selected-nodes
                                    // list is shown, the item itself is marked selected; otherwise
                                    // selection is left to the selection-changed handler, which is
                                    // called directly.
                                    if (!this._multiSelect && this._options.NoSelectableItemsIsDisplayedAsSelectedInSingleSelect)
                                    {
                                        lvi.Selected = true;
                                    }
                                    else
                                        if (!this._options.ShowSelectedNodesList)
                                    {
                                        lvi.Selected = true;
                                    }
                                    else
                                        this.NodesListViewSelectedIndexChanged(this.nodesListView, true, false);
                                    this.nodesListView.EnsureVisible(lvi.Index);
                                    foundC++;
                                    break;
                                }
                            }
                        }
                    }
                    if (foundC == 0)
                    {
                        if (isDone)
                        {
                            this.ShowMessage(BrowseNodeWithParent.GetNodeWithParent(parent), BrowseNodesTextId.ErrCannotFocusLastNodeTextFormat,
                                node?.Format(this._browseNodesTexts, this._nodePresentation, true, BrowseNodesFormView.None) ?? "NULL");
                            requeue = false;
                        }
                        else
                        {
                            requeue = true;
                        }
                    }
                }
                else
                {
                    if (isDone)
                    {
                        this.ShowMessage(BrowseNodeWithParent.GetNodeWithParent(parent), BrowseNodesTextId.ErrCannotFocusLastNodeNoMatchPathTextFormat,
                            node?.Format(this._browseNodesTexts, this._nodePresentation, true, BrowseNodesFormView.None) ?? "NULL");
                        requeue = false;
                    }
                    else
                    {
                        requeue = true;
                    }
                }
                // The wrapped continuation runs only once this focus attempt is final, and its own
                // requeue result becomes this method's result.
                if (!requeue)
                {
                    this.Call(ffn.CallBackParameters, BrowseNodesCallBackFor.ToDoIdontKnow, out requeue, false);
                }
            }
        }

        /// <summary>
        /// Stores the list or tree view that last sent an event in the add-new button's Tag; other
        /// senders, or setSender false, leave the Tag unchanged.
        /// </summary>
        private void UpdateAddNewButton([CanBeNull] object sender, bool setSender)
        {
            if (setSender)
            {
                if (sender == this.nodesListView || sender == this.nodesTreeView)
                {
                    this.addNewNodeToolStripButton.Tag = sender;
                }
            }
        }

        /// <summary>
        /// Rebuilds the add-new menu entries for the types that can be added under treeNode, either
        /// in the split button's drop-down or in the context menu's section between its two add-new
        /// separators. It returns at once when the old combo-box controls are configured. Existing
        /// items in the target range are reused in place, new items are inserted when the range
        /// runs out, and leftover slots are cleared and hidden. The other menu's entries are
        /// cleared each time.
        /// </summary>
        private void UpdateAddNewControl([CanBeNull] TreeNode treeNode, [NotNull] ToolStripSplitButton2 splitButton,
            [NotNull] ContextMenuStrip contextMenuStrip, bool toSplitButton)
        {
            if (this._options.ShowOldAddNewControls)
            {
                return;
            }
            var what = BrowseNodeKinds.None;

            // Example: ShowAddNewBranches true and ShowAddNewLeaves false give Branch; if the tree
            // shows Branch and Leaf, what becomes Branch and only branch types are looked up.
            var showAddNewKinds = (this._options.ShowAddNewBranches ? BrowseNodeKinds.Branch : BrowseNodeKinds.None)
                | (this._options.ShowAddNewLeaves ? BrowseNodeKinds.Leaf : BrowseNodeKinds.None);

            what |= this._showTreeNodeKinds & showAddNewKinds;
            what |= this._showListNodeKinds & showAddNewKinds;

            var addableTypes = new List<BrowseTypeDescriptionWithKind>();

            if (what != BrowseNodeKinds.None)
            {
                this.GetAddableTypes(treeNode, what, true, out var addableBranchTypes, out var addableLeafTypes);

                var addableBranchTypesArray = addableBranchTypes.ToArray();
                var addableLeafTypesArray = addableLeafTypes.ToArray();

                foreach (var addableBranchType in addableBranchTypesArray)
                {
                    // Without _typeDescriptions no entries are built, so every slot is cleared and
                    // hidden below.
                    if (this._typeDescriptions != null)
                    {
                        // A type that is addable as both branch and leaf gets the combined Branch
                        // and Leaf kind here, and the leaf loop adds a second entry for it with
                        // Leaf.
                        var td = new BrowseTypeDescriptionWithKind(this._typeDescriptions.FindTypeDescriptionWithAutoUpdate(addableBranchType),
                            (BrowseNodeKinds) ((int) BrowseNodeKinds.Branch
                                | (addableLeafTypesArray.Contains(addableBranchType) ? (int)BrowseNodeKinds.Leaf : 0)));
                        addableTypes.Add(td);
                    }
                }

                foreach (var addableLeafType in addableLeafTypesArray)
                {
                    if (this._typeDescriptions != null)
                    {
                        var td = new BrowseTypeDescriptionWithKind(this._typeDescriptions.FindTypeDescriptionWithAutoUpdate(addableLeafType),
                            BrowseNodeKinds.Leaf);
                        addableTypes.Add(td);
                    }
                }
            }

            // Entries are sorted by display text in the current culture, so menu order and the
            // shortcut assignment below follow that order.
            addableTypes.Sort((thisItem, otherItem) => String.Compare(thisItem?.ToString(), otherItem?.ToString(),
                StringComparison.CurrentCulture));

            // The type object behind the current default item, or else the first drop-down item,
            // is remembered so the same type can stay the default after the rebuild.
            var currentThisObject = splitButton.DefaultItem?.Tag ?? (splitButton.DropDownItems.Count > 0 ? splitButton.DropDownItems[0]?.Tag : null);
            ToolStripMenuItem? firstShortcutted = null;
            // The context menu range starts just after addNewNodeBeginToolStripSeparator (index 0
            // if it is missing) and ends at addNewNodeEndToolStripSeparator, or at the end of the
            // menu if that separator is missing.
            var firstAddNewDefaultIndexInSplitMenu = contextMenuStrip.Items.IndexOf(this.addNewNodeBeginToolStripSeparator) + 1;
            var firstAddNewDefaultIndexInContextMenu = contextMenuStrip.Items.IndexOf(this.addNewNodeEndToolStripSeparator);
            if (firstAddNewDefaultIndexInContextMenu < 0)
            {
                firstAddNewDefaultIndexInContextMenu = contextMenuStrip.Items.Count;
            }
            // In split mode the whole drop-down list is the range.
            var itemsToBeUpdated = toSplitButton
                ? splitButton.DropDownItems
                : contextMenuStrip.Items;
            var fromIndex = toSplitButton
                ? 0
                : firstAddNewDefaultIndexInSplitMenu;
            var toIndex = toSplitButton
                ? splitButton.DropDownItems.Count
                : firstAddNewDefaultIndexInContextMenu;
            var itemIndex = 0;
            foreach (var addableType in addableTypes)
            {
                ToolStripMenuItem? thisItem;
                // Once the range is used up, each further type inserts a new item at fromIndex
                // with the click handler for its menu. Example: with 2 existing slots and 4 types,
                // slots 0 and 1 are reused and new items are inserted at 2 and 3, pushing the end
                // separator down.
                if (fromIndex >= toIndex)
                {
                    thisItem = new ToolStripMenuItem();
                    if (toSplitButton)
                    {
                        thisItem.Click += this.AddNewTypeMenuItem_Click;
                    }
                    else
                    {
                        thisItem.Click += this.AddNewTypeContextMenuItem_Click;
                    }
                    itemsToBeUpdated.Insert(fromIndex, thisItem);
                }
                else
                    thisItem = itemsToBeUpdated[fromIndex] as ToolStripMenuItem;

                if (thisItem != null)
                {
                    thisItem.Tag = addableType;
                    thisItem.Text = String.Format(CultureInfo.CurrentCulture, BrowsingResource.AddNewNodeMenuItemTextFormat, addableType.ToString());
                    thisItem.ImageKey = this._typeDescriptions?.GetManuallyAddedTypeImageKey(addableType.Description.ThisType, BrowseNodesFormView.ToolsMenu);
                    thisItem.ImageScaling = ToolStripItemImageScaling.None;
                    thisItem.Visible = true;
                    thisItem.Enabled = true;
                    // The first nine entries in sorted order each get their own fixed Control,
                    // Space and Shift based shortcut combination; later entries get none.
                    switch (itemIndex)
                    {
                        case 0:
                            thisItem.ShortcutKeys = Keys.Control | Keys.Space | Keys.ShiftKey | Keys.LButton;
                            break;
                        case 1:
                            thisItem.ShortcutKeys = Keys.Control | Keys.Space | Keys.ShiftKey | Keys.RButton;
                            break;
                        case 2:
                            thisItem.ShortcutKeys = Keys.Control | Keys.Space | Keys.ShiftKey | Keys.LButton | Keys.RButton;
                            break;
                        case 3:
                            thisItem.ShortcutKeys = Keys.Control | Keys.Space | Keys.ShiftKey | Keys.MButton;
                            break;
                        case 4:
                            thisItem.ShortcutKeys = Keys.Control | Keys.Space | Keys.ShiftKey | Keys.LButton | Keys.MButton;
                            break;
                        case 5:
                            thisItem.ShortcutKeys = Keys.Control | Keys.Space | Keys.ShiftKey | Keys.RButton | Keys.MButton;
                            break;
                        case 6:
                            thisItem.ShortcutKeys = Keys.Control | Keys.Space | Keys.ShiftKey | Keys.LButton | Keys.RButton | Keys.MButton;
                            break;
                        case 7:
                            thisItem.ShortcutKeys = Keys.Control | Keys.Space | Keys.ShiftKey | Keys.Back;
                            break;
                        case 8:
                            thisItem.ShortcutKeys = Keys.Control | Keys.Space | Keys.ShiftKey | Keys.LButton | Keys.Back;
                            break;
                        default:
                            thisItem.ShortcutKeys = Keys.None;
                            break;
                    }
                    // The first item is the default unless a later item's Tag is the remembered
                    // type object, in which case that later item replaces it.
                    if ((currentThisObject == addableType) || firstShortcutted == null)
                        firstShortcutted = thisItem;
                }
                fromIndex++;
                itemIndex++;
            }
            // Slots after the last used type are cleared and hidden but kept in the menu for
            // reuse.
            for (var index = fromIndex; index < toIndex; index++)
            {
                ClearAndHideAddNewMenuItem(itemsToBeUpdated[index]);
            }

            var isEnabled = addableTypes.Count > 0;

            if (toSplitButton)
            {
                this.SetDefaultItemOnAddNewButton(splitButton, firstShortcutted);

                splitButton.UpdateLayout(true);
                // In split mode the add-new section of nodeContextMenuStrip is cleared, using the
                // section indices taken from the passed context menu.
                for (var index = firstAddNewDefaultIndexInSplitMenu; index < firstAddNewDefaultIndexInContextMenu; index++)
                {
                    ClearAndHideAddNewMenuItem(this.nodeContextMenuStrip.Items[index]);
                }
            }
            else
            {
                // In context mode every split-button entry is cleared, and the remembered type
                // object goes back on the first entry so a later split-button rebuild can find the
                // same default.
                foreach (ToolStripItem item in splitButton.DropDownItems)
                {
                    ClearAndHideAddNewMenuItem(item);
                }

                if (splitButton.DropDownItems.Count > 0)
                {
                    if (splitButton.DropDownItems[0] != null)
                    {
                        splitButton.DropDownItems[0].Tag = currentThisObject;
                    }
                }

                splitButton.UpdateLayout(true);
                // The separator above the context entries is shown only when at least one type can
                // be added.
                this.addNewNodeBeginToolStripSeparator.Visible = isEnabled;
            }
        }

        /// <summary>
        /// Empties a menu slot without removing it, so UpdateAddNewControl can refill it later.
        /// </summary>
        private static void ClearAndHideAddNewMenuItem([NotNull] ToolStripItem item)
        {
            item.Visible = false;
            item.Enabled = false;
            item.Text = null;
            item.ImageKey = null;
            if (item is ToolStripMenuItem itemAsMenuItem)
            {
                itemAsMenuItem.ShortcutKeys = Keys.None;
            }
        }

        /// <summary>
        /// Adds a node of the clicked item's type under the tree's selected node; the type is null
        /// if the sender is not a menu item or its Tag is not a type description.
        /// </summary>
        private void AddNewTypeMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            this.AddNewNode(this.nodesTreeView.SelectedNode, (sender as ToolStripMenuItem)?.Tag as BrowseTypeDescriptionWithKind, null);
        }

        private void AddNewTypeContextMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Prefers a tree node kept in the begin separator's Tag and falls back to the tree's
            // selected node when none is kept there.
            this.AddNewNode(this.addNewNodeBeginToolStripSeparator.Tag as TreeNode ?? this.nodesTreeView.SelectedNode, (sender as ToolStripMenuItem)?.Tag as BrowseTypeDescriptionWithKind, null);
        }

        /// <summary>
        /// Older add-new variant driven by a combo box, active only when ShowOldAddNewControls is
        /// set; when no add-new kinds are shown, the controls are left as they are. The items are
        /// rebuilt while _addNewNodeTypeIndexChanging is true, which covers the SelectedIndex
        /// assignment made during the rebuild.
        /// </summary>
        private void UpdateAddNewControl_old([CanBeNull] TreeNode treeNode, [NotNull] ToolStripComboBox toolStripComboBox,
            [CanBeNull] ToolStripItem toolStripButton, [CanBeNull] ToolStripMenuItem contextMenuItem)
        {
            if (!this._options.ShowOldAddNewControls)
            {
                return;
            }

            // Without a separate button, the visibility of the combo box and the context item
            // follows whether any type is available; with a button only the enabled states change.
            var showVisible = toolStripButton == null;

            var what = BrowseNodeKinds.None;

            var showAddNewKinds = (this._options.ShowAddNewBranches ? BrowseNodeKinds.Branch : BrowseNodeKinds.None)
                | (this._options.ShowAddNewLeaves ? BrowseNodeKinds.Leaf : BrowseNodeKinds.None);

            what |= this._showTreeNodeKinds & showAddNewKinds;
            what |= this._showListNodeKinds & showAddNewKinds;
            if (what != BrowseNodeKinds.None)
            {
                this._addNewNodeTypeIndexChanging = true;

                var currentTypeDescription = toolStripComboBox.SelectedItem as BrowseTypeDescriptionWithKind;

                toolStripComboBox.Items.Clear();

                this.GetAddableTypes(treeNode, what, true, out var addableBranchTypes, out var addableLeafTypes);

                var addableBranchTypesArray = addableBranchTypes.ToArray();
                var addableLeafTypesArray = addableLeafTypes.ToArray();

                foreach (var addableBranchType in addableBranchTypesArray)
                {
                    if (this._typeDescriptions != null)
                    {
                        var td = new BrowseTypeDescriptionWithKind(this._typeDescriptions.FindTypeDescriptionWithAutoUpdate(addableBranchType),
                            (BrowseNodeKinds) ((int) BrowseNodeKinds.Branch
                                | (addableLeafTypesArray.Contains(addableBranchType) ? (int)BrowseNodeKinds.Leaf : 0)));
                        toolStripComboBox.Items.Add(td);
                        // If nothing was selected before, the first entry added becomes the one to
                        // reselect.
                        if (currentTypeDescription == null)
                            currentTypeDescription = td;
                    }
                }

                foreach (var addableLeafType in addableLeafTypesArray)
                {
                    if (this._typeDescriptions != null)
                    {
                        var td = new BrowseTypeDescriptionWithKind(this._typeDescriptions.FindTypeDescriptionWithAutoUpdate(addableLeafType),
                            BrowseNodeKinds.Leaf);
                        toolStripComboBox.Items.Add(td);
                        if (currentTypeDescription == null)
                            currentTypeDescription = td;
                    }
                }

                if (toolStripComboBox.Items.Count > 0)
                {
                    // The entries are new objects, so the earlier choice is found again by display
                    // text, falling back to index 0. Example: if the selected text now sits at
                    // index 2, index 2 is selected.
                    var nextIndex = FindIndexByDescriptionText(toolStripComboBox, currentTypeDescription?.ToString());
                    if (nextIndex < 0)
                        nextIndex = 0;
                    toolStripComboBox.SelectedIndex = nextIndex;
                }

                if (toolStripComboBox.Items.Count == 0)
                {
                    toolStripComboBox.Text = "";
                }

                var enabled = toolStripComboBox.Items.Count > 0;
                toolStripComboBox.Enabled = enabled;
                if (showVisible)
                    toolStripComboBox.Visible = enabled;
                if (toolStripButton != null)
                {
                    toolStripButton.Enabled = enabled;
                }
                if (contextMenuItem != null)
                {
                    contextMenuItem.Enabled = enabled;
                    if (showVisible)
                        contextMenuItem.Visible = enabled;
                }

                this._addNewNodeTypeIndexChanging = false;
            }
        }

        /// <summary>
        /// Returns the index of the first combo item whose text equals descriptionText under
        /// current-culture comparison, or -1 when there is no match or the text is null.
        /// </summary>
        private static int FindIndexByDescriptionText([NotNull] ToolStripComboBox toolStripComboBox, [CanBeNull] string descriptionText)
        {
            var result = -1;
            if (descriptionText != null)
            {
                for (var i = 0; i < toolStripComboBox.Items.Count; i++)
                {
                    if (String.Equals(toolStripComboBox.Items[i].ToString(), descriptionText, StringComparison.CurrentCulture))
                    {
                        result = i;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Disables the delete, add-new, add, add-subtree, refresh, expand and level controls and
        /// the menu panel while a node is being edited. The tools drop-down stays enabled only if
        /// FillDropDownItems(true) returns true, and the node last shown in the menu panel is
        /// forgotten.
        /// </summary>
        private void SetButtonsInEditMode()
        {
            this.deleteNodeToolStripMenuItem.Enabled = false;
            this.deleteNodeToolStripButton.Enabled = false;
            this.addNewNodeTypeStripComboBox.Enabled = false;
            this.addNewNodeTypeToolStripComboBox.Enabled = false;
            this.addNewNodeToolStripSplitButton.Enabled = false;
            this.addNewNodeToolStripButton.Enabled = false;
            this.addNewNodeToolStripMenuItem.Enabled = false;
            this.toolsToolStripDropDownButton.Enabled = this.FillDropDownItems(true);
            this.addButton.Enabled = false;
            this.add2Button.Enabled = false;
            this.addSubtreeButton.Enabled = false;
            this.addSubtree2Button.Enabled = false;
            this.refreshToolStripButton.Enabled = false;
            this.expandAllToolStripButton.Enabled = false;
            this.showThisLevelToolStripButton.Enabled = false;
            this.expandAllSublevelsButton.Enabled = false;
            this.showThisLevelButton.Enabled = false;
            this._menuPanel.Enabled = false;
            this._lastMenuPanelNodeWithParent = null;
        }
    }
}
