/*
 * Part of a browse control that sets tree node captions from browse node data, optionally adding
 * how many viewed branch and leaf children a branch has. UpdateTreeNodeText finds the node's
 * BrowseNodeWithParent when the caller passes none, then uses
 * GetTreeNodeTextWithNumberOfChildrenThatAreViewed when the options ask for counts. It also turns
 * RTF into plain text, sets a list view to owner drawing, and disposes the designer components.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;
// ReSharper disable LocalizableElement

#pragma warning disable 419

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// User control for browsing. It hosts both a <see cref="TreeView"/> and a <see cref="ListView"/> control
    /// to simultaneously present hierarchical and content data in just one panel.
    /// </summary>
    public partial class BrowseNodesControl : UserControl, IBrowseErrorPresentation, IBrowseNodesControl, IBrowseErrorsProducer
    {
        private void UpdateTreeNodeText([CanBeNull] TreeNode treeNode,
            [CanBeNull] BrowseNodeWithParent nodeWithParent)
        {
            if (treeNode == null)
                return;

            // Callers may pass null so that the node data is looked up from the tree node itself.
            if (nodeWithParent == null)
                nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(treeNode);
            if (nodeWithParent == null)
                return;

            // A working node keeps its current caption, and this method leaves it unchanged.
            if (nodeWithParent.TreeNodeWorking)
                return; // Don't update while the node is working

            treeNode.Text = _options.ShowNumberOfChildrenInNodesTree
                ? GetTreeNodeTextWithNumberOfChildrenThatAreViewed(nodeWithParent)
                : nodeWithParent.TreeNodeText ?? "";
        }

        [NotNull]
        [LocalizationRequired(true)]
        private static string GetTreeNodeTextWithNumberOfChildrenThatAreViewed([NotNull] BrowseNodeWithParent nodeWithParent)
        {
            // Nodes without the Branch flag have no children to count, so they show only their
            // plain caption.
            if ((nodeWithParent.Kinds & BrowseNodeKinds.Branch) != BrowseNodeKinds.Branch)
                return nodeWithParent.TreeNodeText ?? "";

            int[] branchesAndLeaves = nodeWithParent.GetNumberOfChildrenThatAreViewed();
            int branches = branchesAndLeaves[0];
            int leaves = branchesAndLeaves[1];

            string format;
            // A negative count means that count is unknown. For example, branches -1 and leaves 3
            // pick the leaves-only format. All three arguments are always passed, and the chosen
            // format decides which of them appear.
            if (branches < 0)
                format = (leaves < 0)
                    ? BrowsingResource.TreeNodeNumberOfChildrenIsUnknownTextFormat
                    : BrowsingResource.TreeNodeNumberOfLeavesTextFormat;
            else
                format = (leaves < 0)
                    ? BrowsingResource.TreeNodeNumberOfBranchesTextFormat
                    : BrowsingResource.TreeNodeNumberOfBranchesAndLeavesTextFormat;

            return string.Format(CultureInfo.CurrentCulture, format, nodeWithParent.TreeNodeText ?? "", branches, leaves);
        }

        /// <summary>
        /// Converts a string containing Rtf to its version that has the formatting removed.
        /// </summary>
        /// <param name="text">Input text.</param>
        /// <returns>Converted text.</returns>
        [CanBeNull]
        [LocalizationRequired(true)]
        internal static string ConvertRtfToText([CanBeNull] string text)
        {
            string rtfText;
            // A temporary RichTextBox does the conversion: the input goes in through UpdateText,
            // and its Text is read back before the control is disposed.
            using (RichTextBox richTextBox = new RichTextBox())
            {
                richTextBox.UpdateText(text);
                rtfText = richTextBox.Text;
            }
            return rtfText;
        }

        private static void AddSupportForIBrowseContent([NotNull] ListView listView)
        {
            listView.OwnerDraw = true;
            // Headers and items keep the default rendering. Sub items set DrawDefault to false, so
            // the default drawing is skipped for them.
            listView.DrawSubItem += (sender, e) => e.DrawDefault = false;
            listView.DrawColumnHeader += (sender, e) => e.DrawDefault = true;
            listView.DrawItem += (sender, e) => e.DrawDefault = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
