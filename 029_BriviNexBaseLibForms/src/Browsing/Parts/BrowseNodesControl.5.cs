#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Constants;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.InformationDisplay;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Properties;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Security.Cryptography;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Windows.Forms;

#endregion

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// A tree-list control, used to select required nodes in a hierarchic address space.
    /// </summary>
    internal partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer, IBrowsePresentationHost
    {
        #region Private Methods

        /// <summary>
        /// Redraws the tree node.
        /// </summary>
        /// <param name="treeNode">Tree node.</param>
        /// <param name="refreshImages">Refresh images.</param>
        private void RefreshTreeNode([CanBeNull] TreeNode treeNode, bool refreshImages)
        {
            // When the refreshed node is the selected one, the cached identification and
            // information of the selected node are dropped and the form information is updated, so
            // the display does not keep showing data from before the refresh.
            if (ReferenceEquals(treeNode, _selectedTreeNode))
            {
                // Marks that the next tree selection handling comes from this refresh, so the
                // current path is re-synchronised after the tree is rebuilt.
                _eventCurrentPathAfterSelectInTree = true;

                _nodeWithParentIdentification = null;
                _nodeWithParentInformation = null;
                UpdateFormInformation();
            }

            // A null tree node is allowed here; the node-with-parent lookup may yield null, and
            // every later use of it is guarded.
            BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);

            // Set update flag on collections -- to force re-check the tree node
            if (nodeWithParent != null)
            {
                // Both branch and leaf collections are reset; resetting only one would leave the
                // other kind served from its earlier, possibly stale, contents.
                nodeWithParent.ResetIsUpdated(BrowseNodeWithParent.KindIndex.Branches);
                nodeWithParent.ResetIsUpdated(BrowseNodeWithParent.KindIndex.Leaves);
            }

            // The list kinds are always requested; tree kinds and branches are added only when the
            // tree node is expanded or has no child tree nodes yet, so a collapsed node that
            // already has children is not repopulated in the tree.
            BrowseNodeKinds showNodeKinds = _showListNodeKinds;
            if (treeNode != null)
            {
                if (treeNode.IsExpanded || (treeNode.Nodes.Count <= 0))
                    showNodeKinds |= _showTreeNodeKinds | BrowseNodeKinds.Branch;
            }

            // Images are reset only when asked for and when there is a node with parent whose
            // children can be walked; with no type descriptions there is nothing to reset.
            if ((refreshImages) && (nodeWithParent != null))
            {
                // Refresh all images
                if (_typeDescriptions != null)
                {
                    // Collects the image identifiers released by the children; Guid.Empty means a
                    // child had no image to release and is skipped.
                    List<Guid> imageGuids = new List<Guid>();
                    foreach (BrowseNodeWithParent childNodeWithParent in nodeWithParent.Nodes)
                    {
                        Guid imageGuid = BrowseTypeDescriptions.ResetNodeImageGuid(childNodeWithParent);
                        if (imageGuid != Guid.Empty)
                            imageGuids.Add(imageGuid);
                    }

                    // If there were any unused images, clean them
                    if (imageGuids.Count > 0)
                    {
                        // The unused images are removed through a callback that runs for the
                        // requested node kinds, not here; it receives the released identifiers,
                        // the current activity identifier, and a fresh identifier so each cleanup
                        // request is distinct.
                        nodeWithParent.SetCallBack(
                            showNodeKinds,
                            Call,
                            new RemoveUnusedImagesCallBackParameters(imageGuids, _isActiveGuid, Guid.NewGuid())
                        );
                    }
                }
            }

            // The branch is browsed again after the flags are reset, so the collections are
            // re-checked rather than reused.
            BrowseChildrenFrom(treeNode, showNodeKinds, false, true, BrowseNodeKinds.None, true, true);
        }


        /// <summary>
        /// Event handler for the <c>Click</c> event on the "Remove" tool button.
        /// </summary>
        private void removeButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Removes the selected nodes.
        /// </summary>
        /// <param name="afterActiveControl">The control to set the <see cref="Control.ActiveControl"/> to, after the nodes are removed.</param>
        private void RemoveSelectedNodes([CanBeNull] Control afterActiveControl)
        {
            // The selected indices are copied into an array before removal, because removing items
            // changes the live selection collection while it would be enumerated.
            ListView.SelectedIndexCollection selectedIndices = selectedNodesListView.SelectedIndices;
            int count = selectedIndices.Count;
            // With nothing selected no removal happens, but focus is still moved below.
            if (count > 0)
            {
                int[] indexes = new int[selectedIndices.Count];
                selectedIndices.CopyTo(indexes, 0);
                RemoveSelectedByIndexes(indexes);
            }

            // A null control leaves focus where it is.
            if (afterActiveControl != null)
            {
                // Focus goes to the requested control only if it is visible and enabled; otherwise
                // the selected nodes list takes focus, and if that is also hidden or disabled
                // focus stays unchanged.
                if ((afterActiveControl.Visible) && (afterActiveControl.Enabled))
                {
                    // Assigning ActiveControl only when it differs avoids raising focus events for
                    // a control that already has focus.
                    if (!ReferenceEquals(ActiveControl, afterActiveControl))
                        ActiveControl = afterActiveControl;
                }
                else
                {
                    // Otherwise put the focus at the selectedNodesListView
                    if (selectedNodesListView.Visible && selectedNodesListView.Enabled)
                    {
                        if (!ReferenceEquals(ActiveControl, selectedNodesListView))
                            ActiveControl = selectedNodesListView;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the selected nodes by indexes.
        /// </summary>
        /// <param name="indexes">The indexes.</param>
        private void RemoveSelectedByIndexes([NotNull] int[] indexes)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(indexes, nameof(indexes));

            #endregion
        }

        /// <summary>
        /// Event handler for the <c>DoubleClick</c> event on the <c>selectedNodesListView</c> control.
        /// </summary>
        private void selectedNodesListView_DoubleClick([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Event handler for the <c>Enter</c> event on the <c>selectedNodesListView</c> viewer.
        /// </summary>
        private void selectedLeavesListView_Enter([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Called after <see cref="selectedLeavesListView_Enter"/> event handler is called.
        /// </summary>
        private void AfterSelectedLeavesListViewEnter()
        {
            #region Preconditions

            // Nothing is updated while the control is inactive.
            if (!_isActive)
                return;

            #endregion

            // The selected node is taken from the selected nodes list, and then the selection
            // change is announced with that list as its source.
            UpdateSelectedNode(selectedNodesListView, selectedNodesListView, true);
            SelectedNodeChanged(selectedNodesListView, true, false);
        }

        /// <summary>
        /// Event handler for the <c>KeyDown</c> event on the <c>selectedNodesListView</c> control.
        /// </summary>
        private void selectedNodesListView_KeyDown([NotNull] object sender, [NotNull] KeyEventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Event handler for the <c>SelectedIndexChanged</c> event of the <c>selectedNodesListView</c> control.
        /// </summary>
        private void selectedNodesListView_SelectedIndexChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Factored code of event handler for the <c>SelectedIndexChanged</c> event of the <c>selectedNodesListView</c> control.
        /// </summary>
        private void SelectedNodesListViewSelectedIndexChanged([NotNull] object sender, bool fromSelectedNodesListViewSelectedIndexChanged)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));

            #endregion
        }

        /// <summary>
        /// Event handler for the <c>Click</c> event on the "Up" tool button.
        /// </summary>
        private void upToolStripButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Called when "Up" is clicked.
        /// </summary>
        private void UpClick([NotNull] object sender)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));

            #endregion
        }

        /// <summary>
        /// Event handler for a <c>RichTextBox.LinkClicked</c> event.
        /// </summary>
        [SecurityCritical]
        private void richTextBox_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Event handler for the <c>Click</c> event on the "Back" tool button.
        /// </summary>
        private void backToolStripButton1_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Event handler for the <c>Click</c> event on the "Forward" tool button.
        /// </summary>
        private void forwardToolStripButton1_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Event handler for the <c>Click</c> event on the "Delete" menu item.
        /// </summary>
        private void deleteNodeToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Event handler for the <c>Click</c> event on the "Add..." menu item.
        /// </summary>
        private void addNewNodeToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Event handler for the <c>Click</c> event on the "Add new node" shortcut menu item.
        /// </summary>
        private void addNewNodeButtonShortcutToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Event handler for the <c>Click</c> event on the "Refresh" tool strip menu item.
        /// </summary>
        private void refreshToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Event handler for the <c>Click</c> event on the "Up" menu item.
        /// </summary>
        private void upToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }

        /// <summary>
        /// Event handler for the <c>Click</c> event on the "Refresh" menu item.
        /// </summary>
        private void refresh2ToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            #region Contracts

            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            #endregion
        }
        #endregion
    }
}
