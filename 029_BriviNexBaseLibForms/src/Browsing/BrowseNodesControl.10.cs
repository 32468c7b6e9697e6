/*
 * Shows "working" placeholders in a browse tree and node list while their content is updating, and
 * restores plain node text afterwards. Each working display first checks that the control is
 * active and that the caller's Guid matches the current `_isActiveGuid`, so a call from an older
 * browse pass changes nothing. The list variant also saves the focused node, top node and top
 * index before it clears the list. Small static helpers read and set the list's scroll position,
 * build tree node captions with child counts, and turn RTF into plain text.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Control that represents an OPC browse.
    /// </summary>
    /// <seealso cref="IBrowseNodesControl" />
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        #region Private Methods

        // ------------------------------------------------------------------------
        private void ShowStatusTextWait([NotNull] object parameters)
        {
            ContractUtils.RequiresNotNull(parameters, nameof(parameters));
        }

        // ------------------------------------------------------------------------
        private void ResetWorkingTextInTree([NotNull] TreeNode parentTreeNode, [NotNull] BrowseNodeWithParent parentNode)
        {
            ContractUtils.RequiresNotNull(parentTreeNode, nameof(parentTreeNode));
            ContractUtils.RequiresNotNull(parentNode, nameof(parentNode));
        }

        // ------------------------------------------------------------------------
        private void ShowWorkingMessageWait([NotNull] object parameters)
        {
            ContractUtils.RequiresNotNull(parameters, nameof(parameters));
        }

        // ------------------------------------------------------------------------
        private void ShowWorkingMessage([CanBeNull] ListViewItem item, Guid isActiveGuid)
        {
            // Stale or inactive calls are ignored: the Guid must equal the one the control
            // currently holds.
            if (!_isActive || !(isActiveGuid.Equals(_isActiveGuid)))
                return;
            if (item != null)
            {
                // The format's placeholder is filled with an empty string, so only the surrounding
                // working text appears.
                item.Text = string.Format(CultureInfo.CurrentCulture, _listItemWorkingTextFormat, "");
                // The font comes from the owning ListView, or is null when the item is not yet
                // attached to one.
                var style = new BrowseNodeStyle(item, item.ListView == null ? null : item.ListView.Font);
                style.SetStyle(_options.ListWorkingNodeAddFontStyle, FontStyle.Regular,
                    _options.ListWorkingNodeForeColor, _options.ListWorkingNodeBackColor);
                style.SetStyleOf(item, false);
            }
        }

        // ------------------------------------------------------------------------
        private void ShowWorkingMessage([CanBeNull] TreeNode treeNode, Guid isActiveGuid)
        {
            if (!_isActive || !(isActiveGuid.Equals(_isActiveGuid)))
                return;
            var nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
            // Only a node that is updating and not already showing the working text is changed, so
            // repeated calls leave it alone.
            if ((treeNode == null) || (nodeWithParent == null) || (!nodeWithParent.IsUpdating || nodeWithParent.TreeNodeWorking))
                return;
            // While this flag is set, UpdateTreeNodeText returns without touching the text, so the
            // working caption is not overwritten.
            nodeWithParent.TreeNodeWorking = true;
            // The node's current look is captured before restyling and kept on the node, so the
            // original style stays available.
            var backupStyle = new BrowseNodeStyle(treeNode, null);
            nodeWithParent.TreeNodeStyleBackup = backupStyle;
            // The node's own caption is inserted into the working format, so the user still sees
            // which node is busy.
            treeNode.Text = string.Format(CultureInfo.CurrentCulture, _treeNodeWorkingTextFormat, nodeWithParent.TreeNodeText);
            var style = new BrowseNodeStyle(treeNode, (treeNode.TreeView == null) ? null : treeNode.TreeView.Font);
            style.SetStyle(_options.TreeWorkingNodeAddFontStyle, FontStyle.Regular, _options.TreeWorkingNodeForeColor, _options.TreeWorkingNodeBackColor);
            style.SetStyleOf(treeNode, false);
        }

        // ------------------------------------------------------------------------
        [CanBeNull]
        private static BrowseNodeWithParent GetTopNode([NotNull] ListView listView)
        {
            ContractUtils.RequiresNotNull(listView, nameof(listView));
            try
            {
                // If reading TopItem or its tag throws, null is returned instead of the exception.
                var topItem = listView.TopItem;
                var nodeWithParentTag = BrowseNodeWithParent.GetNodeWithParent(topItem);
                return nodeWithParentTag;
            }
            catch (Exception)
            {
                return null;
            }
        }

        // ------------------------------------------------------------------------
        private static int GetTopIndex([NotNull] ListView listView)
        {
            ContractUtils.RequiresNotNull(listView, nameof(listView));
            try
            {
                // An empty list has no TopItem; the resulting exception is caught and the method
                // returns -1.
                var topItem = listView.TopItem;
                // ReSharper disable PossibleNullReferenceException
                return topItem.Index;
                // ReSharper restore PossibleNullReferenceException
            }
            catch (Exception)
            {
                return -1;
            }
        }

        // ------------------------------------------------------------------------
        private static void SetTopIndex([NotNull] ListView listView, int index)
        {
            ContractUtils.RequiresNotNull(listView, nameof(listView));
            try
            {
                // An index outside the item range throws, and the catch swallows it, so the scroll
                // position stays unchanged.
                listView.TopItem = listView.Items[index];
            }
            catch (Exception)
            {
            }
        }

        // ------------------------------------------------------------------------
        private void ShowWorkingMessage([CanBeNull] Thread thread, Guid isActiveGuid)
        {
            // Only the thread most recently recorded for the list may show the message; the field
            // is cleared next, so a second call with the same thread returns early.
            if (!ReferenceEquals(_lastListViewThread, thread))
                return;
            _lastListViewThread = null;
            if (!_isActive || !(isActiveGuid.Equals(_isActiveGuid)))
                return;
            // Saved values win over live ones; the live focus, top node and index are read before
            // Clear removes the items.
            var lastFocusedNode = _lastFocusedNode ?? BrowseNodeWithParent.GetNodeWithParent(nodesListView.FocusedItem);
            var lastTopNode = _lastTopNode ?? GetTopNode(nodesListView);
            var lastTopIndex = _lastTopIndex >= 0 ? _lastTopIndex : GetTopIndex(nodesListView);
            // The real items are removed and replaced by a single working item, then selection
            // handling runs for the emptied list.
            nodesListView.Items.Clear();
            NodesListViewSelectedIndexChanged(nodesListView, true);
            // The item text is the working format string itself, with an empty image key.
            var item = nodesListView.Items.Add(_listItemWorkingTextFormat, "");
            var backupStyle = new BrowseNodeStyle(item, nodesListView.Font);
            backupStyle.SetStyle(_options.ListWorkingNodeAddFontStyle, FontStyle.Regular, _options.ListWorkingNodeForeColor, _options.ListWorkingNodeBackColor);
            backupStyle.SetStyleOf(item, false);
            // The captured position is stored only while no focused node is saved yet, so an
            // earlier capture is not replaced by the placeholder state.
            if (_lastFocusedNode == null)
            {
                _lastFocusedNode = lastFocusedNode;
                _lastTopNode = lastTopNode;
                _lastTopIndex = lastTopIndex;
            }
        }

        // ------------------------------------------------------------------------
        private void UpdateTreeNodeText([CanBeNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            if (treeNode == null)
                return;
            if (nodeWithParent == null)
                nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
            if (nodeWithParent == null)
                return;
            if (nodeWithParent.TreeNodeWorking)
                return;
            // With child counts enabled the caption includes them; otherwise a null caption
            // becomes an empty string.
            treeNode.Text = _options.ShowNumberOfChildrenInNodesTree
                ? GetTreeNodeTextWithNumberOfChildrenThatAreViewed(_browsePresentation, nodeWithParent)
                : (nodeWithParent.TreeNodeText ?? "");
        }

        // ------------------------------------------------------------------------
        [NotNull]
        [LocalizationRequired(true)]
        private static string GetTreeNodeTextWithNumberOfChildrenThatAreViewed(
            [NotNull] IBrowsePresentation browsePresentation, [NotNull] BrowseNodeWithParent nodeWithParent)
        {
            ContractUtils.RequiresNotNull(browsePresentation, nameof(browsePresentation));
            ContractUtils.RequiresNotNull(nodeWithParent, nameof(nodeWithParent));
            ContractUtils.EnsuresNotNullResult<string>();
            // Example: caption "Folder", 3 viewed children and 5 child nodes gives "Folder(3/5)";
            // when invisible nodes are shown the total is omitted, giving "Folder(3)".
            return nodeWithParent.TreeNodeText + "(" + browsePresentation.GetNodesViewedCount(nodeWithParent, false)
                + (browsePresentation.ShowsInvisibleNodes ? "" : "/" + nodeWithParent.Nodes.Count.ToString()) + ")";
        }

        // ------------------------------------------------------------------------
        [CanBeNull]
        [LocalizationRequired(true)]
        internal static string ConvertRtfToText([CanBeNull] string text)
        {
            // A temporary RichTextBox is loaded with the input, and its Text property is read back
            // as the result.
            RichTextBox richTextBox = null;
            try
            {
                richTextBox = new RichTextBox();
                richTextBox.UpdateText(text);
                var resultText = richTextBox.Text;
                return resultText;
            }
            finally
            {
                // The finally block disposes the box even if loading the text throws.
                if (richTextBox != null)
                    richTextBox.Dispose();
            }
        }

        // ------------------------------------------------------------------------
        private static void AddSupportForIBrowseContent([NotNull] ListView listView)
        {
            ContractUtils.RequiresNotNull(listView, nameof(listView));
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="System.Windows.Forms.UserControl"/> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        // ReSharper disable once FlagArgument
        protected override void Dispose(bool disposing)
        {
            // Owned components are disposed only on the disposing path, not when the call comes
            // from finalization.
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion
    }
}
