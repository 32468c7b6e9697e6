/*
 * Handles label editing and item refreshes for the node tree and its list views. A tree label edit
 * starts in the before-edit handler, which either lets the node presentation edit the node
 * directly or opens an inline editor with prepared text. The after-edit handler cancels or
 * discards unchanged edits, or schedules the creation of a node object from the new label and then
 * puts the result into the tree. The UpdateItems and UpdateTreeNode wrappers delegate to the type
 * descriptions and bracket each refresh with BeginUpdate and EndUpdate view events, reporting
 * removed and added items in between. Shared state such as _selectedTreeNode, _newAddedNode and
 * _nodeEditing links these handlers, along with the drop-down that picks list-view display modes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;

using BriviNex.BaseLib.Annotations;


#pragma warning disable WFO1000

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl,
        IBrowseErrorsProducer, IBrowsePresentationHost, IServiceScope, IDisposable,
        IBrowseNodesControlCommunication
    {
        /// <summary>
        /// Turns an edited entry into a real node object, either by asking _browseable to create
        /// one from the typed name or by taking the object an edit dialog already produced. On
        /// success the result is the edited entry itself (when it had no object yet) or a new
        /// sibling entry. On failure it is a placeholder entry with errors attached. It returns
        /// null without touching anything when both name and newNodeFromEditNode are null, or when
        /// the entry, its parent or the parent's node is absent.
        /// </summary>
        [CanBeNull]
        private BrowseNodeWithParent CreateNodeAfterEditLabel([CanBeNull] TreeNode parentTreeNode,
            [CanBeNull] TreeNode treeNode,
            [CanBeNull] BrowseNodeWithParent nodeWithParent,
            [CanBeNull] string name, [CanBeNull] object newNodeFromEditNode)
        {
            // Preconditions
            if ((name == null) && (newNodeFromEditNode == null))
                return null;

            // Preliminaries
            var typeToCreate = nodeWithParent?.GetNodeType();
            // The null-conditional call also yields null when nodeWithParent is null, so
            // nodeWithParent is known to be non-null past this check.
            if (typeToCreate == null)
                return null;

            // A parent is required because both creation and the duplicate search below work
            // relative to the parent's node path.
            var parentNodeWithParent = nodeWithParent.Parent;
            if (parentNodeWithParent == null)
                return null;

            var parentNode = BrowseNodeWithParent.GetNode(parentNodeWithParent);
            if (parentNode == null)
                return null;

            // Update node custom info - set temporarily null
            var previousInfoIds = nodeWithParent.StartUpdate(BrowseNodeKinds.None, false);

            // StartUpdate has been called above, and no path from here returns early, so every
            // call reaches the matching EndUpdate with previousInfoIds unless something throws.
            BrowseNodeWithParent resultNodeWithParent;

            Exception exception;
            object newNode;
            // A typed name needs the browseable to build the object; an object from the edit
            // dialog is used as is, with no creation error.
            if (newNodeFromEditNode == null)
            {
                _browseable.CreateNode(parentNode, typeToCreate, name, out newNode, out exception);
            }
            else
            {
                newNode = newNodeFromEditNode;
                exception = null;
            }


            // A null originalNode means the edited entry has no object yet (a freshly added
            // entry), so a successful result fills that entry in place instead of adding a
            // sibling.
            var originalNode = nodeWithParent.Node ?? nodeWithParent.OriginalNode;

            Exception previousException = null;

            // First check if the path already exists in the tree (tracker code may not have been properly programmed)
            if (newNode != null)
            {
                // The candidate path is the parent path plus the new object. For example, a parent
                // path [root, folder] and new object X gives [root, folder, X].
                var nodePath = parentNodeWithParent.NodePath.NodePath.ToArray().AppendOne(newNode);
                var identicalNodeWithParent = FindNodeWithParentByNodePath(nodePath.ToArray(), false, null, false, false, true, nodeWithParent.Node);
                // A match means the created object already exists in the tree, so the creation is
                // rejected. Any creation exception is remembered, and a new exception records
                // whether the match is the very object being edited.
                if (identicalNodeWithParent != null)
                {
                    // If we have had an exception, remember that for a later use
                    if (exception != null)
                        previousException = exception;

                    // OK, how can exactly this happen?
                    // Let's write an informative exception anyway, so that it helps, if some
                    // unusual scenario occurs.
                    // One such known scenario is when CreateNode is implemented in an "incorrect" way,
                    // trying repeatedly to generate another unique name, when the first name is unique.
                    if (originalNode == newNode)
                    {
                        // Same reference as the edited node: the creator handed back the existing
                        // object instead of a new one.
                        exception = new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrCreateNodeReturnsMatchAndReferenceEqualsNodeTextFormat, newNode.ToString())).SetErrorId("BriviNex.{20E489B4}");
                    }
                    else
                    {
                        exception = new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrCreateNodeReturnsMatchEqualsNodeTextFormat, newNode.ToString())).SetErrorId("BriviNex.{9F025FE3}");
                    }

                    // In the dialog path no name was typed, so a display name is derived from the
                    // would-be path for the placeholder entry below.
                    if (name == null)
                    {
                        name = BrowseNodeWithParent.GetNodeDisplayName(_browseNodesTexts, _nodePresentation, parentNodeWithParent.NodePath.NodePath.ToArray().AppendOne(newNode), BrowseNodesFormView.None, null);
                    }

                    // Clearing newNode forces the error branch below, so the duplicate is never
                    // added to the tree.
                    newNode = null;
                }
            }

            // Second step - try to add the node to the tree
            if ((newNode != null) && (exception == null))
            {
                // With no object yet, the presentation is told about a created node, and the
                // edited entry itself adopts the new object.
                if (originalNode == null)
                {
                    _nodePresentation.NodeCreated(newNode);
                    // This variable is needed to set up the comparison of Nodes correctly for this node and its descendants
                    nodeWithParent.SetNode(_browseable, newNode, true, _nodePathTracker);

                    // The result is the same instance as the edited entry;
                    // AfterAddNewNodeToTreeView uses that identity to refresh the tree node in
                    // place.
                    resultNodeWithParent = nodeWithParent;
                }
                else
                {
                    // NodeEdited is only reported for typed names; an object from EditNode has
                    // already been through the presentation.
                    if (newNodeFromEditNode == null)
                    {
                        // The path passed identifies the old object, that is the parent path plus
                        // originalNode.
                        _nodePresentation.NodeEdited(newNode, parentNodeWithParent.NodePath.NodePath.ToArray().AppendOne(originalNode), this);
                    }

                    // A separate entry typed after the new object is added under the parent. The
                    // old tree node is removed later by AfterAddNewNodeToTreeView, because the
                    // result then differs from the edited entry.
                    resultNodeWithParent = parentNodeWithParent.AddNode(BrowseNodeKinds.None, newNode.GetType(), null, true, true, true);
                    // This variable is needed to set up the comparison of Nodes correctly for this node and its descendants
                    resultNodeWithParent.SetNode(_browseable, newNode, true, _nodePathTracker);
                }

                // Reached only when a node was actually set or added.
                NodesChanged();
            }
            else
            {
                // Now, let's assume that treeNode is also known, i.e. everything is in sync, and let's do the same thing
                // as is meant in the unedited case here - i. e. returning the new node with error attached.

                // See above, for the same comment.
                if (exception != null)
                    previousException = exception;

                // The generic null-node error is always reported here, and the earlier exception,
                // if any, goes with it as a second message. When a duplicate was found,
                // previousException now holds the duplicate error, which replaces any creation
                // exception stored before.
                exception = new InvalidOperationException(GetMessage(BrowseNodesTextId.ErrCreateNodeReturnsNullNode, null)).SetErrorId("BriviNex.{4ADB711E}");

                // The placeholder keeps the edited entry's kinds and the typed or derived name.
                // When an original object exists it is passed along, so the entry still refers to
                // it.
                if (originalNode == null)
                {
                    resultNodeWithParent = parentNodeWithParent.AddNode(nodeWithParent.Kinds, typeToCreate, name, true, true, true);
                }
                else
                {
                    resultNodeWithParent = parentNodeWithParent.AddNode(nodeWithParent.Kinds, typeToCreate, name, originalNode);
                }

                var exceptionText = _browsePresentation.GetExceptionText(exception);

                // The first message is the null-node error; the collection holds one or two
                // messages depending on previousException.
                var errorCollection = new BrowseErrorCollection
                    {
                        new BrowseErrorMessage
                        {
                            Exception = exception,
                            Kind = BrowseErrorKind.Other,
                            Level = BrowseErrorLevel.BrowsingException,
                            Message = exceptionText,
                            Parent = nodeWithParent,
                            Sender = this
                        }
                    };

                if (previousException != null)
                {
                    errorCollection.Add(
                        new BrowseErrorMessage
                        {
                            Exception = previousException,
                            Kind = BrowseErrorKind.Other,
                            Level = BrowseErrorLevel.BrowsingException,
                            Message = _browsePresentation.GetExceptionText(previousException),
                            Parent = nodeWithParent,
                            Sender = this
                        });
                }

                // The errors are attached to the placeholder entry so that they show against it in
                // the tree, together with the current _isActiveGuid.
                AddError_TS(resultNodeWithParent, errorCollection, true, _isActiveGuid);

            }

            // We need to add the node to the listview eventually (which is then done when node is added). Do not do it here, or something may
            // be done twice

            var journal = new BrowseErrorCollection();
            // Both image and text phases are marked done. When EndUpdate reports a change, the
            // tree node image is refreshed from the entry's state.
            if (nodeWithParent.EndUpdate(previousInfoIds,
                new[]
                {
                        BrowseNodeUpdatePhases.Done, // image
                        BrowseNodeUpdatePhases.Done // text
                },
                journal, journal))
            {
                UpdateNodeImage(parentTreeNode, treeNode, nodeWithParent);
            }

            // May be the edited entry, a new sibling, or a placeholder carrying errors.
            return resultNodeWithParent;
        }

        /// <summary>
        /// The context menu is shared, so it is refilled with the view-mode items on each click
        /// before being shown.
        /// </summary>
        private void viewsButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            listViewsContextMenuStrip.Items.Clear();
            listViewsContextMenuStrip.Items.AddRange(_listViewViewMenuItems);

            UpdateAndShowViewsMenu(sender, false, true);
        }

        /// <summary>
        /// Drives the view-mode drop-down from a check box whose Tag holds the target ListView.
        /// Visibility of the five view items comes from the list's options, with separate options
        /// for nodesListView and for the other list. A setByOptions of false hides all five items.
        /// Check marks follow the list's current View. With onlyUpdateItems set, only the items are
        /// refreshed and nothing is shown.
        /// </summary>
        private void UpdateAndShowViewsMenu([CanBeNull] object sender, bool onlyUpdateItems, bool setByOptions)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                // A click while the box is already checked or indeterminate closes instead of
                // reopening: the box is unchecked and the menu is not shown.
                if ((!onlyUpdateItems) && (checkBox.CheckState != CheckState.Unchecked))
                {
                    // Some weird Windows.Forms behavior.
                    // Mutual exclusion with ListViewsContextMenu.OnVisibleChanged must be implemented.
                    checkBox.CheckState = CheckState.Unchecked;
                }
                else
                {
                    ListView listView = checkBox.Tag as ListView;
                    if ((listView) != null)
                    {
                        if (!onlyUpdateItems)
                        {
                            // Storing the check box on the menu lets
                            // listViewsContextMenuStrip_VisibleChanged find it again when the menu
                            // closes.
                            listViewsContextMenuStrip.Tag = checkBox;
                        }

                        // Reference comparison picks the option set: the main nodes list uses the
                        // List* options, any other list uses the SelectedList* options.
                        if (ReferenceEquals(listView, nodesListView))
                        {
                            detailsToolStripMenuItem.Visible = setByOptions && (_options.ListAllowViewDetails);
                            tileToolStripMenuItem.Visible = setByOptions && (_options.ListAllowViewTile);
                            smallIconToolStripMenuItem.Visible = setByOptions && (_options.ListAllowViewSmallIcon);
                            largeIconToolStripMenuItem.Visible = setByOptions && (_options.ListAllowViewLargeIcon);
                            listToolStripMenuItem.Visible = setByOptions && (_options.ListAllowViewList);
                        }
                        else
                        {
                            detailsToolStripMenuItem.Visible = setByOptions && (_options.SelectedListAllowViewDetails);
                            tileToolStripMenuItem.Visible = setByOptions && (_options.SelectedListAllowViewTile);
                            smallIconToolStripMenuItem.Visible = setByOptions && (_options.SelectedListAllowViewSmallIcon);
                            largeIconToolStripMenuItem.Visible = setByOptions && (_options.SelectedListAllowViewLargeIcon);
                            listToolStripMenuItem.Visible = setByOptions && (_options.SelectedListAllowViewList);
                        }

                        // Exactly one item matches the current View value, so at most one item
                        // carries a check mark.
                        detailsToolStripMenuItem.Checked = (listView.View == View.Details);
                        largeIconToolStripMenuItem.Checked = (listView.View == View.LargeIcon);
                        listToolStripMenuItem.Checked = (listView.View == View.List);
                        smallIconToolStripMenuItem.Checked = (listView.View == View.SmallIcon);
                        tileToolStripMenuItem.Checked = (listView.View == View.Tile);

                        if (!onlyUpdateItems)
                        {
                            checkBox.CheckState = CheckState.Checked;
                            // The offset (0, checkBox.Height) places the menu directly under the
                            // check box's lower-left corner.
                            listViewsContextMenuStrip.Show(checkBox, 0, checkBox.Height);
                            listViewsContextMenuStrip.Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the menu hides, the box stays checked only while it still has focus. This way a
        /// click on the focused box reaches the close branch of UpdateAndShowViewsMenu instead of
        /// reopening the menu.
        /// </summary>
        private void listViewsContextMenuStrip_VisibleChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            var control = sender as Control;
            if (control != null)
            {
                if (!control.Visible)
                {
                    CheckBox checkBox = control.Tag as CheckBox;
                    if (checkBox != null)
                    {
                        checkBox.CheckState = (checkBox.Focused ? CheckState.Checked : CheckState.Unchecked);
                    }
                }
            }
        }

        /// <summary>
        /// A box left in the indeterminate state while losing focus is reset, so the next click
        /// opens the menu.
        /// </summary>
        private void viewsCheckBox_Leave([NotNull] object sender, [NotNull] EventArgs e)
        {
            var checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                if (checkBox.CheckState == CheckState.Indeterminate)
                    checkBox.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Raises one RemovedNode event, then one AddedNode event, for each list item that carries
        /// a node-with-parent. Each event links the entry to parentTreeNode, with false for removed
        /// and true for added. Nothing is raised when parentTreeNode is null.
        /// </summary>
        private void OnRemovedOrAddedItems([CanBeNull] TreeNode parentTreeNode, [CanBeNull] IEnumerable<ListViewItem> removedItems, [CanBeNull] IEnumerable<ListViewItem> addedItems)
        {
            if (parentTreeNode == null)
                return;

            if (removedItems != null)
            {
                foreach (ListViewItem item in removedItems)
                {
                    BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(item);
                    if (nodeWithParent != null)
                    {
                        OnBrowseNodeViewChange(new BrowseNodeViewEventArgs(BrowseNodeViewEventArgs.BrowseNodeEvent.RemovedNode,
                            new BrowseNodeVisualLink(nodeWithParent, parentTreeNode, false)));
                    }
                }
            }

            if (addedItems != null)
            {
                foreach (ListViewItem item in addedItems)
                {
                    BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(item);
                    if (nodeWithParent != null)
                    {
                        OnBrowseNodeViewChange(new BrowseNodeViewEventArgs(BrowseNodeViewEventArgs.BrowseNodeEvent.AddedNode,
                            new BrowseNodeVisualLink(nodeWithParent, parentTreeNode, true)));
                    }
                }
            }
        }

        /// <summary>
        /// Tree counterpart of the list overload: the visual link is built from the tree node
        /// itself, so no parent node is needed. Items without a node-with-parent are skipped.
        /// </summary>
        private void OnRemovedOrAddedItems([CanBeNull, ItemNotNull] IReadOnlyList<TreeNode> removedItems, [CanBeNull, ItemNotNull] IReadOnlyList<TreeNode> addedItems)
        {
            if (removedItems != null)
            {
                foreach (TreeNode item in removedItems)
                {
                    if (BrowseNodeWithParent.GetNodeWithParent(item) != null)
                    {

                        OnBrowseNodeViewChange(new BrowseNodeViewEventArgs(BrowseNodeViewEventArgs.BrowseNodeEvent.RemovedNode,
                            new BrowseNodeVisualLink(item, false)));
                    }
                }
            }

            if (addedItems != null)
            {
                foreach (TreeNode item in addedItems)
                {
                    // Only consider items with node-with-parent attached.
                    if (BrowseNodeWithParent.GetNodeWithParent(item) != null)
                    {
                        OnBrowseNodeViewChange(new BrowseNodeViewEventArgs(BrowseNodeViewEventArgs.BrowseNodeEvent.AddedNode,
                            new BrowseNodeVisualLink(item, true)));
                    }
                }
            }
        }


        /// <summary>
        /// Raises a view event with no node attached, used for update brackets and order changes.
        /// </summary>
        private void OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent viewEvent)
        {
            OnBrowseNodeViewChange(new BrowseNodeViewEventArgs(viewEvent));
        }

        /// <summary>
        /// Ends the bracket opened by ListViewItem_BeforeSort, reporting the order change before
        /// EndUpdate so listeners see it inside the update.
        /// </summary>
        private void ListViewItemSorter_AfterSort([NotNull] object sender, [NotNull] EventArgs e)
        {
            OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.OrderChanged);
            OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.EndUpdate);
        }

        private void ListViewItemSorter_BeforeSort([NotNull] object sender, [NotNull] EventArgs e)
        {
            OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.BeginUpdate);
        }


        /// <summary>
        /// Refreshes a list view through _typeDescriptions inside a BeginUpdate/EndUpdate bracket
        /// and returns the item to focus. Null is returned when _typeDescriptions is null, but the
        /// post-processing for the two known lists still runs.
        /// </summary>
        [CanBeNull]
        private ListViewItem UpdateItems([CanBeNull] ListView listView, [CanBeNull] BrowseNodeWithParent parentNode, [CanBeNull, ItemNotNull] Collection<BrowseNodeWithParent> nodes, BrowseNodesFormView view,
            BrowseNodeKinds kinds, bool includeCommands, bool removePreviousItems, bool removeAllColumns, bool onlyAddNew, bool showNodePathInToolTip, [NotNull] BrowseNodesToolTipStyle toolTipStyle)
        {
            bool noSelectionRemain = false;
            // Focus and scroll position of the main list are captured only while _lastFocusedNode
            // is null, so an earlier capture is not overwritten by a later refresh.
            if ((ReferenceEquals(listView, nodesListView)) && (_lastFocusedNode == null))
            {
                _lastFocusedNode = BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
                _lastTopNode = GetTopNode(nodesListView);
                _lastTopIndex = GetTopIndex(nodesListView);
            }

            OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.BeginUpdate);

            ListViewItem focusedItem = null;

            if (_typeDescriptions != null)
            {
                // Added and removed events are only raised when the main list shows the children
                // of the currently selected tree node; other refreshes pass null collectors.
                if ((ReferenceEquals(listView, nodesListView)) && (parentNode != null) && (BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode) == parentNode))
                {
                    var removedItems = new Collection<ListViewItem>();
                    var addedItems = new Collection<ListViewItem>();
                    focusedItem = _typeDescriptions.UpdateItems(listView, parentNode, nodes, view, kinds, includeCommands, removePreviousItems, removeAllColumns, onlyAddNew,
                        showNodePathInToolTip, toolTipStyle, removedItems, addedItems, out noSelectionRemain);
                    OnRemovedOrAddedItems(_selectedTreeNode, removedItems, addedItems);
                }
                else
                {
                    focusedItem = _typeDescriptions.UpdateItems(listView, parentNode, nodes, view, kinds, includeCommands, removePreviousItems, removeAllColumns, onlyAddNew,
                        showNodePathInToolTip, toolTipStyle, null, null, out noSelectionRemain);
                }
            }

            // This is to reinitialize, but mostly it may not be needed
            if ((ReferenceEquals(listView, nodesListView)))
            {
                // Reset because this list refresh was not triggered by a selection in the tree.
                _eventCurrentPathAfterSelectInTree = false;
                // Adds the no-item message to the list when this refresh leaves it empty.
                AddNoItemMessageToView(nodesListView, parentNode);

                // This is the KEY action (lost through Reinitialize).
                NodesListViewSelectedIndexChanged(nodesListView, true, true);
            }

            if ((ReferenceEquals(listView, selectedNodesListView)))
            {
                // This is a workaround that never should have existed...
                if (noSelectionRemain)
                {
                    // Records that the selected-nodes list lost its selection during the update.
                    _eventSelectedInSelectedListChanged = true;
                }
            }

            OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.EndUpdate);

            return focusedItem;
        }

        /// <summary>
        /// Refreshes tree nodes under parentTreeNode and returns the tree node to focus. Nodes the
        /// type descriptions ask to refresh are browsed only after EndUpdate, through
        /// UpdateRequestedNodes.
        /// </summary>
        [CanBeNull]
        private TreeNode UpdateItems([CanBeNull] TreeView treeView, [CanBeNull] TreeNode parentTreeNode, [NotNull, ItemNotNull] Collection<BrowseNodeWithParent> nodes, BrowseNodesFormView view,
            BrowseNodeKinds kinds, bool includeCommands, bool removePreviousItems, bool onlyAddNew, [NotNull] BrowseNodesToolTipStyle toolTipStyle)
        {
            var requestedUpdateNodes = new Collection<TreeNode>();
            TreeNode focusedTreeNode = null;
            if (_typeDescriptions != null)
            {
                var removedItems = new Collection<TreeNode>();
                var addedItems = new Collection<TreeNode>();
                OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.BeginUpdate);
                bool noSelectionRemain;
                focusedTreeNode = _typeDescriptions.UpdateItems(treeView, parentTreeNode, nodes, view, kinds, includeCommands, removePreviousItems, onlyAddNew,
                    toolTipStyle, requestedUpdateNodes, removedItems, addedItems, UpdateCommands, out noSelectionRemain);
                OnRemovedOrAddedItems(removedItems, addedItems);
                // The selection vanished during the update, so the select handler is rerun for
                // whatever is selected now. A TreeViewEventArgs built this way has action Unknown
                // (0), so errors are not reset.
                if (noSelectionRemain)
                {
                    nodesTreeView_AfterSelect(nodesTreeView, new TreeViewEventArgs(nodesTreeView.SelectedNode));
                }

                OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.EndUpdate);
            }

            // Runs even when _typeDescriptions is null; the collection is then empty and nothing
            // happens.
            UpdateRequestedNodes(requestedUpdateNodes);

            return focusedTreeNode;
        }

        /// <summary>
        /// Replaces or refreshes a single tree node. Only removals are reported here, and the
        /// no-selection flag returned by the type descriptions is discarded.
        /// </summary>
        [CanBeNull]
        private TreeNode UpdateTreeNode([CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent newNodeWithParent,
            BrowseNodesFormView view, BrowseNodeKinds showKindsInTree, bool includeCommands, [CanBeNull] TreeView treeView, [NotNull] BrowseNodesToolTipStyle toolTipStyle)
        {
            var requestedUpdateNodes = new Collection<TreeNode>();
            TreeNode resultNode = null;
            if (_typeDescriptions != null)
            {
                var removedItems = new Collection<TreeNode>();
                OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.BeginUpdate);
                resultNode = _typeDescriptions.UpdateTreeNode(treeNode, newNodeWithParent, view, showKindsInTree, includeCommands, treeView, toolTipStyle,
                    requestedUpdateNodes, removedItems, UpdateCommands, out _);
                OnRemovedOrAddedItems(removedItems, null);

                OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.EndUpdate);
            }

            UpdateRequestedNodes(requestedUpdateNodes);
            return resultNode;
        }

        /// <summary>
        /// Each requested tree node gets its children browsed again, with branches always included
        /// besides the kinds shown in the tree.
        /// </summary>
        private void UpdateRequestedNodes([NotNull, ItemNotNull] ICollection<TreeNode> requestedUpdateNodes)
        {

            if (requestedUpdateNodes.Count == 0)
            {
                return;
            }

            foreach (TreeNode item in requestedUpdateNodes)
            {
                BrowseChildrenFrom(item, _showTreeNodeKinds | BrowseNodeKinds.Branch, false, false, BrowseNodeKinds.None, false, false, BrowseNodeInformationTypes.None);
            }
        }
        /// <summary>
        /// Ends a tree label edit. The edit is always cancelled at the TreeView level, so the label
        /// is never taken directly; a new text instead runs through CreateNodeAfterEditLabel after
        /// the handler returns.
        /// </summary>
        private void nodesTreeView_AfterLabelEdit([NotNull] object sender, [NotNull] NodeLabelEditEventArgs e)
        {
            HideHint(treePanel);

            // Add-new controls are refreshed first because edit mode changed their state.
            UpdateAddNewControl_old(_selectedTreeNode, addNewNodeTypeStripComboBox, addNewNodeToolStripButton, addNewNodeToolStripMenuItem);
            UpdateAddNewControl(_selectedTreeNode, addNewNodeToolStripSplitButton, nodeContextMenuStrip, true);

            if (e.Node != null)
            {
                var tag = e.Node.Tag;
                var nodeWithParent = (tag as BrowseNodeWithParent);

                // An entry with no object, a null label and a temporary name is a freshly added
                // node whose edit was abandoned, so its tree node is removed and the parent
                // selected again.
                if ((nodeWithParent == null) || (((nodeWithParent.Node == null) && (e.Label == null)) && (nodeWithParent.IsNullTemporaryName)))
                {
                    // This is a sign that the tree node is newly added
                    _newAddedNode = null;
                    SelectNode(nodesTreeView, e.Node.Parent);
                    DeleteNodeInTree(e.Node);
                    SelectedNodeChanged(nodesTreeView, false, false, false);
                    e.CancelEdit = true;
                    EditingEnd();
                    return;
                }

                // The label is compared with EditedText when editing text was prepared, otherwise
                // with the displayed text. For example, EditedText "Report" and label "Report"
                // counts as unchanged and the edit is cancelled.
                if ((e.Label == null) || ((nodeWithParent.Node != null) && (nodeWithParent.EditedText == null ? String.Equals(e.Label, nodeWithParent.TreeNodeText) : String.Equals(e.Label, nodeWithParent.EditedText))))
                {
                    // Cancel or did not change the text
                    _newAddedNode = null;
                    SelectedNodeChanged(nodesTreeView, false, false, false);
                    e.CancelEdit = true;
                    EditingEnd();
                    return;
                }

                // Now, the following looks rather strange. Seems that we are trying to update
                // e.ChangeNode = CreateNodeAfterEditLabel
                // in the BeginInvoke after the event handler, since "ChangeNode" is not in effect
                // after the event handler returns.
                // Of course, e.ChangeNode is read-only so it cannot be executed "readily".
                // The "nodeWithParent.TreeNode = Me.ReplaceNode (node, e.ChangeNode)" call by itself will
                // not work because UpdateTreeNode presumes that e.ChangeNode is already a replacing
                // node.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    // Runs after the handler has returned, so replacing or deleting e.Node does
                    // not clash with the TreeView's own edit completion.
                    BrowseNodeWithParent newNodeWithParent = CreateNodeAfterEditLabel(null, e.Node, nodeWithParent, e.Label, null);
                    AfterAddNewNodeToTreeView(e.Node.Parent, e.Node, nodeWithParent, newNodeWithParent);
                }));
            }

            // Also reached after scheduling the deferred creation; the deferred work supplies the
            // visible result.
            e.CancelEdit = true;
            _newAddedNode = null;
            EditingEnd();
        }

        /// <summary>
        /// Puts the outcome of an edit into the tree. If the result is the edited entry itself, its
        /// tree node is refreshed in place. Otherwise the new entry is inserted, selected, and the
        /// old tree node is deleted. A null result only clears _newAddedNode.
        /// </summary>
        private void AfterAddNewNodeToTreeView([CanBeNull] TreeNode parentTreeNode, [CanBeNull] TreeNode editedTreeNode, [CanBeNull] BrowseNodeWithParent editedNodeWithParent,
            [CanBeNull] BrowseNodeWithParent newNodeWithParent)
        {
            if (newNodeWithParent != null)
            {
                if ((ReferenceEquals(newNodeWithParent, editedNodeWithParent)) && (editedTreeNode != null))
                {
                    _newAddedNode = null;
                    // _newAddedNode is cleared first so the select handler no longer ignores this
                    // node.
                    UpdateTreeNode(editedTreeNode, null, BrowseNodesFormView.Tree, _showTreeNodeKinds | BrowseNodeKinds.Branch, _options.ShowCommandsInTree, nodesTreeView, _nodesTreeToolTipStyle);

                    // We need to reselect the node since the system does not change tiypes well.
                    nodesTreeView_AfterSelectInternal(nodesTreeView.SelectedNode, true, true);

                    // The parent's text and the selected-nodes list are refreshed because the
                    // parent's children changed.
                    UpdateTreeNodeText(parentTreeNode, null);
                    UpdateSelectedNodesListAfterChangeNodes(parentTreeNode);

                    // Depending on the text labels, the node can now be at another position
                    // The best way I found is to scedule an action later on
                    this.BeginInvoke(new MethodInvoker(ReSortTreeView));

                    // The sort is deferred with BeginInvoke because the new label can move the
                    // node to another position.
                    return;
                }

                // The node object type was changed so that it could not be edited in place
                TreeNode resultNode = UpdateItems(nodesTreeView, parentTreeNode, new Collection<BrowseNodeWithParent> {newNodeWithParent}, BrowseNodesFormView.Tree, newNodeWithParent.Kinds,
                    _options.ShowCommandsInTree, false, true, _nodesTreeToolTipStyle);
                // Setting SelectedNode raises the TreeView's select handling for the new node.
                if (resultNode != null)
                {
                    // This additionally selects the new node
                    nodesTreeView.SelectedNode = resultNode;
                }

                if (editedTreeNode != null)
                {
                    // and the old one is deleted
                    DeleteNodeInTree(editedTreeNode);
                }
            }

            _newAddedNode = null;
        }

        /// <summary>
        /// Sorts the tree and restores the previous selection, since sorting can move the selected
        /// node. OrderChanged is reported inside the update bracket.
        /// </summary>
        private void ReSortTreeView()
        {
            OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.BeginUpdate);
            TreeNode node = nodesTreeView.SelectedNode;
            nodesTreeView.Sort();
            OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.OrderChanged);
            nodesTreeView.SelectedNode = node;
            OnViewChanged(BrowseNodeViewEventArgs.BrowseNodeEvent.EndUpdate);
        }

        /// <summary>
        /// Selection events for the node still being added are ignored until its edit finishes.
        /// </summary>
        private void nodesTreeView_AfterSelect([NotNull] object sender, [NotNull] TreeViewEventArgs e)
        {
            if (ReferenceEquals(e.Node, _newAddedNode))
            {
                return;
            }

            _eventCurrentPathAfterSelectInTree = true;
            // Errors are reset only for real selection actions such as mouse or keyboard (non-zero
            // actions), not for programmatic selections with action Unknown.
            bool resetExceptions = ((uint) e.Action > 0);
            nodesTreeView_AfterSelectInternal(e.Node, false, resetExceptions);
        }

        /// <summary>
        /// Makes selectedTreeNode current and, when it differs from the previous selection or
        /// forceUpdate is set, refreshes labels, filters, leaves, buttons and add-new controls,
        /// then raises SelectedNodeChanged. Returns whether that refresh ran.
        /// </summary>
        private bool nodesTreeView_AfterSelectInternal([CanBeNull] TreeNode selectedTreeNode, bool forceUpdate, bool resetExceptions = true)
        {
            // The option overrides the caller, so errors are never cleared on selection when it is
            // off.
            if (!_options.ClearErrorsBoxAfterSelectAnotherNode)
                resetExceptions = false;

            // Compared before _selectedTreeNode is overwritten; reselecting the same node does
            // nothing unless forced.
            bool changedSelectedTreeNode = !ReferenceEquals(_selectedTreeNode, selectedTreeNode);

            _selectedTreeNode = selectedTreeNode;
            if ((forceUpdate) || (changedSelectedTreeNode))
            {
                UpdateLabels(new[] {treeLabel, listLabel, branchesFilterLabel, leavesFilterLabel, nodeInformationLabel}, BrowseNodeWithParent.GetNodeWithParent(_selectedTreeNode), false);
                UpdateFilter(branchesFilterPropertyGrid, _selectedTreeNode, true, false);
                UpdateFilter(leavesFilterPropertyGrid, _selectedTreeNode, true, false);
                UpdateHasChildren(_selectedTreeNode);
                BrowseLeavesFrom(_selectedTreeNode, true, resetExceptions);

                UpdateSelectedNode(_selectedTreeNode, _selectedTreeNode?.TreeView, false, null);
                UpdateAddNewControl_old(_selectedTreeNode, addNewNodeTypeStripComboBox, addNewNodeToolStripButton, addNewNodeToolStripMenuItem);
                UpdateAddNewControl(_selectedTreeNode, addNewNodeToolStripSplitButton, nodeContextMenuStrip, true);

                UpdateRefreshButton(_selectedTreeNode);
                UpdateUpButton(_selectedTreeNode);

                UpdateExpandButtons(_selectedTreeNode);

                #region Events

                SelectedNodeChanged(nodesTreeView, false, false, false);

                #endregion
                return true; // something was changed
            }

            return false; // nothing changed
        }

        /// <summary>
        /// Starts a tree label edit for entries that have a parent and allow editing. If the node
        /// presentation handles the edit itself, the inline editor is cancelled and any returned
        /// object is applied at once. Otherwise the inline editor is prepared with text, selection
        /// and font from the presentation. Any other node has its edit cancelled.
        /// </summary>
        private void nodesTreeView_BeforeLabelEdit([NotNull] object sender, [NotNull] NodeLabelEditEventArgs e)
        {

            TreeNode node = e.Node;
            if (node != null)
            {
                var nodeWithParent = (node.Tag as BrowseNodeWithParent);
                // Entries without a parent are never editable, because the node creation path
                // builds on the parent.
                if ((nodeWithParent != null) && (nodeWithParent.Parent != null) && (nodeWithParent.CanEdited))
                {
                    var nodePath = nodeWithParent.NodePath;

                    // A true result means the presentation handled the edit itself, for example
                    // with a dialog; a null editedNode then means nothing changed.
                    if (nodePath.IsValid() && _nodePresentation.EditNode(nodePath.NodePath,
                        this, out var editedNode))
                    {
                        e.CancelEdit = true;
                        if (editedNode != null)
                        {
                            // Unlike the typed-label path, this runs synchronously, since the
                            // inline edit was cancelled and no TreeView edit is in progress.
                            BrowseNodeWithParent newNodeWithParent = CreateNodeAfterEditLabel(null, e.Node, nodeWithParent, null, editedNode);
                            AfterAddNewNodeToTreeView(e.Node.Parent, e.Node, nodeWithParent, newNodeWithParent);
                            NodesChanged();
                        }
                    }
                    else
                    {
                        _nodeEditing = true;
                        // -1 for start and length asks SetEditedText for no special selection
                        // unless the presentation provides one.
                        int editedTextStartIndex = -1;
                        int editedTextSelectionLength = -1;
                        BrowseNodeWithParent parentNodeWithParent = nodeWithParent.Parent;

                        var nodePathForEdit = parentNodeWithParent.NodePath;
                        string editText = null;
                        // Could be in parts as well.
                        Font font = new BrowseNodeStyle(e.Node, e.Node.TreeView?.Font, Color.Empty).Font;

                        // Editing text is requested from the parent's path, because the node's own
                        // path may change with the edit.
                        var nodeType = nodeWithParent.GetNodeType();
                        if ((nodeType != null) &&
                            (nodePathForEdit.IsValid() && _nodePresentation.GetTextForEditing(nodePathForEdit.NodePath, nodeWithParent.Node, nodeType, BrowseNodesFormViews.Tree,
                                ref editText, ref editedTextStartIndex, ref editedTextSelectionLength, ref font)))
                        {
                            nodeWithParent.EditedText = editText;
                        }
                        else
                        {
                            // Without presentation text, EditedText is cleared so that the
                            // after-edit comparison falls back to the displayed text.
                            nodeWithParent.EditedText = null;
                            editedTextStartIndex = -1;
                            editedTextSelectionLength = -1;
                        }

                        // The editor gets the prepared text, else the displayed text, else an
                        // empty string, together with the chosen selection range and font.
                        NativeMethods.SetEditedText(e.Node.TreeView, nodeWithParent.EditedText ?? nodeWithParent.TreeNodeText ?? "", editedTextStartIndex, editedTextSelectionLength, font);

                        SetButtonsInEditMode();
                        ShowHint(treePanel, e.Node.Bounds, nodesTreeView.Location, false, nodeWithParent);
                    }

                    return;
                }
            }

            // Edits of non-editable or parentless nodes are refused, and a pending new-node marker
            // is dropped.
            e.CancelEdit = true;
            _newAddedNode = null;
        }
    }
}
