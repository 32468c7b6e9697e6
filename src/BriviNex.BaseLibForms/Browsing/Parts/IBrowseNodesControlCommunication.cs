/*
 * Declares what the parts of a browse-nodes view get from their host: shared texts, an image list,
 * node presentation, optional type descriptions and navigation over nodes. The Get*Node methods
 * may return null, so callers must check the result. Most of them take an optional isValid
 * predicate that tests a node's object and lets the search skip nodes.
 */
using System;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    internal interface IBrowseNodesControlCommunication
    {
        [NotNull]
        BrowseNodesTexts BrowseNodesTexts { get; }
        [NotNull]
        ImageList ImageList { get; }
        [NotNull]
        INodePresentation NodePresentation { get; }
        [CanBeNull]
        BrowseTypeDescriptions TypeDescriptions { get; }
        void FocusLastSelectedNodeControl();
        /// <summary>
        /// view chooses which of the form's views the search runs in; GetFirstNode and
        /// GetLastChildNode take it the same way.
        /// </summary>
        [CanBeNull]
        IBrowseNode GetFirstChildNode([NotNull] IBrowseNode browseNode, BrowseNodesFormViews view, [CanBeNull] Func<object, bool> isValid);
        [CanBeNull]
        IBrowseNode GetFirstNode(BrowseNodesFormViews view, [CanBeNull] Func<object, bool> isValid);
        [CanBeNull]
        IBrowseNode GetFocusedNode();
        [CanBeNull]
        IBrowseNode GetLastChildNode([NotNull] IBrowseNode browseNode, BrowseNodesFormViews view, [CanBeNull] Func<object, bool> isValid);
        int GetListViewIndex([NotNull] IBrowseNode browseNode);
        [CanBeNull]
        IBrowseNode GetNextNode([NotNull] IBrowseNode browseNode, [CanBeNull] Func<object, bool> isValid);
        [CanBeNull]
        IBrowseNode GetParentNode([NotNull] IBrowseNode browseNode, [CanBeNull] Func<object, bool> isValid);
        [CanBeNull]
        IBrowseNode GetPreviousNode([NotNull] IBrowseNode browseNode, [CanBeNull] Func<object, bool> isValid);
        /// <summary>
        /// It accepts null and returns a bool, so callers can pass a lookup result straight in and
        /// then check whether the selection happened.
        /// </summary>
        bool SelectNodeAndFocusNode([CanBeNull] IBrowseNode browseNode);
        void SetHighlightedNode([NotNull] IBrowseNode browseNode, bool highlight);
        event EventHandler<BrowseNodeViewEventArgs> BrowseNodeViewChanged;
    }
}
