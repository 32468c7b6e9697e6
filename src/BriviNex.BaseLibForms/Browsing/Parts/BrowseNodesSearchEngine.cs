using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
internal class BrowseNodesSearchEngine : SearchEngine
{
    [NotNull]
    private readonly IBrowseNodesControlCommunication _browseNodesControlCommunication;

    private const bool EvaluateOnRuntime = true;
    private const bool CanCycleViaStart = true;

    public Color HighlightColor { get; set; } = Color.Orange;

    [CanBeNull]
    public string MatchingNodesLabelText { get; set; } = BrowsingResource.MatchingNodesLabelText;

    [CanBeNull]
    private IBrowseNode _lastFirstNode;

    [CanBeNull]
    private IBrowseNode _lastSelectedNode;

    [NotNull, ItemNotNull]
    private readonly List<IBrowseNode> _visibleMatchingObjects = new List<IBrowseNode>();

    [NotNull, ItemNotNull]
    private readonly List<IBrowseNode> _invisibleMatchingObjects = new List<IBrowseNode>();

    private bool _visibleChangesSuspended;
    private bool? _resortRequest;

    //==================================================================================================================
    // initialization

    public BrowseNodesSearchEngine([NotNull] ISearchBoxControl searchBoxControl, [NotNull] IBrowseNodesControlCommunication browseNodesControlCommunication)
        : base(Check.PassThroughNonNull(searchBoxControl, nameof(searchBoxControl)))
    {
        _browseNodesControlCommunication = browseNodesControlCommunication;
        browseNodesControlCommunication.BrowseNodeViewChanged += BrowseNodesControlCommunication_BrowseNodeViewChanged;
        ImageList = browseNodesControlCommunication.ImageList;
        ReinitializeFilters(SearchFilterTypes.All, SearchFilterType.StartsWith);
    }

    //==================================================================================================================
    // properties

    public bool UseNodeBrowseNameInPathTextFormat { get; set; }

    //==================================================================================================================
    // filtering

    public bool IsHighlighted([NotNull] IBrowseNode browseNode)
    {
        if (IsValidSearchedValue && IsValidBrowseNode(browseNode))
        {
            bool match = Evaluate(browseNode);
            int invisibleIndex = _invisibleMatchingObjects.IndexOf(browseNode);
            int visibleIndex = invisibleIndex < 0 ? _visibleMatchingObjects.IndexOf(browseNode) : -1;
            IBrowseNode invisibleNode = invisibleIndex < 0 ? null : _invisibleMatchingObjects[invisibleIndex];
            IBrowseNode visibleNode = visibleIndex < 0 ? null : _visibleMatchingObjects[visibleIndex];

            if (match)
            {
                if (browseNode.Visible)
                {
                    if (invisibleNode != null)
                        _invisibleMatchingObjects.RemoveAt(invisibleIndex);

                    if (visibleNode == null)
                    {
                        _visibleMatchingObjects.Add(browseNode);

                        // re-sort the matching items
                        VisibleChanged(true);
                    }
                    else
                    {
                        _visibleMatchingObjects[visibleIndex] = browseNode;
                    }
                }
                else
                {
                    if (invisibleNode != null)
                        _invisibleMatchingObjects[invisibleIndex] = browseNode;
                    else
                    {
                        if (visibleNode != null)
                        {
                            _visibleMatchingObjects.RemoveAt(visibleIndex);
                            VisibleChanged(false);
                        }

                        _invisibleMatchingObjects.Add(browseNode);
                    }
                }
                return true;
            }

            // no match; remove it from the matching items

            if (invisibleNode != null)
                _invisibleMatchingObjects.RemoveAt(invisibleIndex);

            if (visibleNode != null)
            {
                if (Equals(browseNode, _lastFirstNode))
                    _lastFirstNode = null;
                _visibleMatchingObjects.RemoveAt(visibleIndex);
                VisibleChanged(false);
            }

            return false;
        }

        return _invisibleMatchingObjects.Contains(browseNode) || _visibleMatchingObjects.Contains(browseNode);
    }

    public void ModifyNodeStyle([NotNull] BrowseNodeStyle nodeStyle)
    {
        nodeStyle.BorderColor = HighlightColor;
    }

    //------------------------------------------------------------------------------------------------------------------
    // Resetting

    protected override void ResetAll()
    {
        base.ResetAll();

        ResetMatchingObjects();
    }

    //------------------------------------------------------------------------------------------------------------------
    // Searching

    protected override SearchEngineResult SearchAll()
    {
        base.SearchAll();

        SearchAllNodes();
        if (_visibleMatchingObjects.Any())
        {
            HighlightAll(_visibleMatchingObjects, true);
            VisibleChanged(true);
            return SearchEngineResult.Found;
        }

        return SearchEngineResult.NotFound;
    }

    //------------------------------------------------------------------------------------------------------------------
    // Cycling 

    protected override SearchEngineResult SelectNextMatching()
    {
        base.SelectNextMatching();
        if (SelectNextMatchingNode())
            return SearchEngineResult.Found;

        return _visibleMatchingObjects.Any() ? SearchEngineResult.NoNext : SearchEngineResult.NotFound;
    }

    protected override SearchEngineResult SelectPreviousMatching()
    {
        base.SelectPreviousMatching();
        if (SelectPreviousMatchingNode())
            return SearchEngineResult.Found;

        return _visibleMatchingObjects.Any() ? SearchEngineResult.NoPrevious : SearchEngineResult.NotFound;
    }

    //==================================================================================================================
    // Implementation

    [CanBeNull]
    private IBrowseNode GetNextNode([NotNull] IBrowseNode browseNode, bool traverseChildren, bool canCycleFromStart, out bool wasViaStart)
    {
        wasViaStart = false;
        if (traverseChildren)
        {
            IBrowseNode node = _browseNodesControlCommunication.GetFirstChildNode(browseNode, BrowseNodesFormViews.List, IsValidNode);
            if (node != null)
                return node;

            node = _browseNodesControlCommunication.GetFirstChildNode(browseNode, BrowseNodesFormViews.Tree, IsValidNode);
            if (node != null)
                return node;
        }

        IBrowseNode result = _browseNodesControlCommunication.GetNextNode(browseNode, IsValidNode);
        if (result != null)
            return result;

        var parentNode = _browseNodesControlCommunication.GetParentNode(browseNode, IsValidNode);

        if (parentNode != null)
        {
            result = GetNextNode(parentNode, false, canCycleFromStart, out wasViaStart);

            // stop cycling if we got all the way around to the original node
            if (Equals(result, browseNode))
                return null;

            if (result != null)
                return result;
        }

        if (canCycleFromStart)
        {
            wasViaStart = true;

            result = _browseNodesControlCommunication.GetFirstNode(BrowseNodesFormViews.Tree | BrowseNodesFormViews.List, IsValidNode);

            // stop cycling if we got all the way around to the original node
            if (Equals(result, browseNode))
                return null;

            if (result != null)
                return result;
        }

        // end of cycling
        return null;
    }

    [CanBeNull]
    private IBrowseNode GetPreviousNode([NotNull] IBrowseNode browseNode, bool traverseChildren, bool canCycleFromStart, out bool wasViaStart)
    {
        wasViaStart = false;
        var result = _browseNodesControlCommunication.GetPreviousNode(browseNode, IsValidNode);
        if ((result != null) && traverseChildren)
        {
            // return the deepest child of this node
            IBrowseNode node = result;
            for (;;)
            {
                IBrowseNode previousNode = node;
                node = _browseNodesControlCommunication.GetLastChildNode(node, BrowseNodesFormViews.Tree, IsValidNode);
                if (node == null)
                    node = _browseNodesControlCommunication.GetLastChildNode(previousNode, BrowseNodesFormViews.List, IsValidNode);
                if (node == null)
                    return previousNode;
            }
        }

        if (result != null)
            return result;

        IBrowseNode parentNode = _browseNodesControlCommunication.GetParentNode(browseNode, IsValidNode);
        if (parentNode != null)
            return parentNode;

        if (canCycleFromStart)
        {
            wasViaStart = true;
            // return the deepest child of the last node
            IBrowseNode node = browseNode;
            for (IBrowseNode nextNode = _browseNodesControlCommunication.GetNextNode(node, IsValidNode); nextNode != null; nextNode = _browseNodesControlCommunication.GetNextNode(nextNode, IsValidNode))
                node = nextNode;
            for (;;)
            {
                IBrowseNode previousNode = node;
                node = _browseNodesControlCommunication.GetLastChildNode(previousNode, BrowseNodesFormViews.Tree, IsValidNode);
                if (node == null)
                    node = _browseNodesControlCommunication.GetLastChildNode(previousNode, BrowseNodesFormViews.List, IsValidNode);
                if (node == null)
                {
                    // stop cycling if we got all the way around to the original node
                    if (!Equals(previousNode, browseNode))
                    {
                        return previousNode;
                    }
                    break;
                }
            }
        }

        return null;
    }

    private static bool IsValidNode([CanBeNull] object obj)
    {
        BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(obj);
        return BrowseNodeWithParent.NodeIsValid(nodeWithParent?.Node) && (nodeWithParent?.CanBeSearched == true);
    }

    private static bool IsValidBrowseNode([CanBeNull] IBrowseNode browseNode)
    {
        return IsValidNode(browseNode?.GetNodeWithParent());
    }

    private void BrowseNodesControlCommunication_BrowseNodeViewChanged([NotNull] object sender, [NotNull] BrowseNodeViewEventArgs e)
    {
        switch (e.Event)
        {
            case BrowseNodeViewEventArgs.BrowseNodeEvent.BeginUpdate:
                _visibleChangesSuspended = true;
                break;

            case BrowseNodeViewEventArgs.BrowseNodeEvent.EndUpdate:
                _visibleChangesSuspended = false;
                if (_resortRequest != null)
                    VisibleChanged(_resortRequest.Value);
                break;

            case BrowseNodeViewEventArgs.BrowseNodeEvent.FocusedNodeChanged:
                VisibleChanged(false);
                break;

            case BrowseNodeViewEventArgs.BrowseNodeEvent.OrderChanged:
                VisibleChanged(true);
                break;

            case BrowseNodeViewEventArgs.BrowseNodeEvent.AddedNode:
            case BrowseNodeViewEventArgs.BrowseNodeEvent.RemovedNode:
                if (e.BrowseNode == null)
                    break;

                if (e.BrowseNode.Visible)
                {
                    // visible

                    // if it was there, as invisible, remove it from here
                    int invisibleIdx = _invisibleMatchingObjects.IndexOf(e.BrowseNode);
                    if (invisibleIdx >= 0)
                        _invisibleMatchingObjects.RemoveAt(invisibleIdx);

                    int idx = _visibleMatchingObjects.IndexOf(e.BrowseNode);
                    if (idx >= 0)
                        _visibleMatchingObjects[idx] = e.BrowseNode;
                    else if (invisibleIdx >= 0)
                    {
                        _visibleMatchingObjects.Add(e.BrowseNode);
                        VisibleChanged(true);
                        break;
                    }
                }
                else
                {
                    // invisible

                    int idx = IndexOf(_invisibleMatchingObjects, e);
                    if (idx >= 0)
                    {
                        _invisibleMatchingObjects.RemoveAt(idx);
                        break;
                    }

                    idx = IndexOf(_visibleMatchingObjects, e);
                    if (idx >= 0)
                    {
                        if (Equals(e.BrowseNode, _lastFirstNode))
                            _lastFirstNode = null;

                        _visibleMatchingObjects.RemoveAt(idx);
                        VisibleChanged(false);
                    }
                }
                break;
        }
    }

    private static int IndexOf([NotNull] [ItemNotNull] List<IBrowseNode> objects, [NotNull] BrowseNodeViewEventArgs e)
    {
        if (e.BrowseNode == null)
            return -1;

        // nodes which are not group nodes, and ChildNodeInList nodes

        int index = objects.IndexOf(e.BrowseNode);
        if (index >= 0)
            return index;

        if (e.Event != BrowseNodeViewEventArgs.BrowseNodeEvent.RemovedNode)
            return -1;

        if (!(e.BrowseNode is BrowseNodeVisualLink childInListNode))
            return -1;

        if (childInListNode.ChildNodeInList == null)
            return -1;

        for (int i = 0; i < objects.Count; i++)
        {
            var item = objects[i] as BrowseNodeVisualLink;
            if (item?.ChildNodeInList != null)
            {
                if (ReferenceEquals(item.ChildNodeInList, childInListNode.ChildNodeInList))
                    return i;
            }
        }
        return -1;
    }

    private bool Evaluate([NotNull] IBrowseNode browseNode)
    {
        return Evaluate(browseNode.GetText(_browseNodesControlCommunication.BrowseNodesTexts, _browseNodesControlCommunication.NodePresentation));
    }

    //------------------------------------------------------------------------------------------------------------------
    // Popup menu

    protected override void FillPopupMenu(PopupMenu popupMenu)
    {
        base.FillPopupMenu(popupMenu);

        if (MatchingNodesLabelText != null)
        {
            bool addedHeader = false;
            var currentNode = _browseNodesControlCommunication.GetFocusedNode();

            foreach (IBrowseNode child in _visibleMatchingObjects)
            {
                if (child.Visible)
                {
                    var nodeWithParent = child.GetNodeWithParent();
                    var nodePath = nodeWithParent?.NodePath;
                    if (nodePath != null)
                    {
                        var menuItem = new System.Windows.Forms.ToolStripMenuItem(child.GetText(_browseNodesControlCommunication.BrowseNodesTexts, _browseNodesControlCommunication.NodePresentation))
                        {
                            ToolTipText = BrowseNodeWithParent.ConvertToDisplayString(_browseNodesControlCommunication.BrowseNodesTexts, _browseNodesControlCommunication.NodePresentation, nodePath, UseNodeBrowseNameInPathTextFormat, nodeWithParent),
                            Checked = Equals(child, currentNode),
                            Tag = child
                        };

                        if (_browseNodesControlCommunication.TypeDescriptions != null)
                        {
                            menuItem.ImageKey = _browseNodesControlCommunication.TypeDescriptions.GetNodeImageKey(nodeWithParent, BrowseNodesFormView.ToolsMenu);
                            menuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
                        }

                        if (!addedHeader)
                        {
                            if (popupMenu.Items.Count > 0)
                                popupMenu.Items.Add(new System.Windows.Forms.ToolStripSeparator());
                            popupMenu.Items.Add(CreateLabel(MatchingNodesLabelText));
                            addedHeader = true;
                        }

                        popupMenu.Items.Add(menuItem);
                    }
                }
            }
        }
    }

    protected override bool OnItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e,
        out bool canClose)
    {
        if (base.OnItemClicked(sender, e, out canClose))
            return true;

        if (e.ClickedItem?.Tag is IBrowseNode node)
        {
            SelectNode(node);
            return true;
        }

        return false;
    }

    private bool SelectNode([NotNull] IBrowseNode browseNode)
    {
        return _browseNodesControlCommunication.SelectNodeAndFocusNode(browseNode);
    }

    private bool SelectNextMatchingNode()
    {
        var currentNode = _browseNodesControlCommunication.GetFocusedNode();
        bool wasViaStart = false;
        IBrowseNode firstNode = null;
        if (currentNode != null)
        {
            if (_lastSelectedNode == null)
                firstNode = currentNode;
            else
                firstNode = GetNextNode(currentNode, true, !wasViaStart, out wasViaStart);
        }

        if (firstNode == null)
        {
            firstNode = _browseNodesControlCommunication.GetFirstNode(BrowseNodesFormViews.Tree | BrowseNodesFormViews.List, IsValidNode);
            wasViaStart = true;
        }

        if ((_lastSelectedNode != null) && Equals(_lastSelectedNode, firstNode))
        {
            _lastSelectedNode = null;
            _lastFirstNode = null;
        }

        if (_lastFirstNode == null)
        {
            _lastFirstNode = firstNode;
        }

        for (IBrowseNode node = firstNode; node != null;)
        {
            if (_visibleMatchingObjects.Contains(node) && SelectNode(node))
            {
                _lastSelectedNode = node;
                return true;
            }
            node = GetNextNode(node, true, !wasViaStart, out bool wasViaStartOfThisCycle);
            if (wasViaStartOfThisCycle)
                wasViaStart = true;
        }

        return false;
    }

    private bool SelectPreviousMatchingNode()
    {
        var currentNode = _browseNodesControlCommunication.GetFocusedNode();
        bool wasViaStart = false;
        IBrowseNode firstNode = null;
        if (currentNode != null)
        {
            if (_lastSelectedNode == null)
                firstNode = currentNode;
            else
                firstNode = GetPreviousNode(currentNode, true, !wasViaStart, out wasViaStart);
        }

        if ((_lastSelectedNode != null) && Equals(_lastSelectedNode, firstNode))
        {
            _lastSelectedNode = null;
            _lastFirstNode = null;
        }

        if (firstNode == null)
        {
            firstNode = _browseNodesControlCommunication.GetFirstNode(BrowseNodesFormViews.Tree | BrowseNodesFormViews.List, IsValidNode);
            if (firstNode != null)
                firstNode = GetPreviousNode(firstNode, true, true, out _);
            wasViaStart = true;
        }

        if (_lastFirstNode == null)
        {
            _lastFirstNode = firstNode;
        }

        for (IBrowseNode node = firstNode; node != null;)
        {
            if (_visibleMatchingObjects.Contains(node) && SelectNode(node))
            {
                _lastSelectedNode = node;
                return true;
            }
            node = GetPreviousNode(node, true, !wasViaStart, out bool wasViaStartOfThisCycle);
            if (wasViaStartOfThisCycle)
                wasViaStart = true;
        }

        return false;
    }

    private void ResetMatchingObjects()
    {
        var visibleObjectsCopy = _visibleMatchingObjects.ToList();
        var invisibleObjectsCopy = _invisibleMatchingObjects.ToList();
        _lastFirstNode = null;
        _lastSelectedNode = null;
        _visibleMatchingObjects.Clear();
        _invisibleMatchingObjects.Clear();
        HighlightAll(visibleObjectsCopy, false);
        HighlightAll(invisibleObjectsCopy, false);
        VisibleChanged(false);
    }

    private void HighlightAll([NotNull] [ItemNotNull] List<IBrowseNode> objects, bool highLight)
    {
        foreach (IBrowseNode item in objects.ToArray())
        {
            Highlight(item, highLight);
        }
    }

    private void Highlight([NotNull] IBrowseNode browseNode, bool highLight)
    {
        _browseNodesControlCommunication.SetHighlightedNode(browseNode, highLight);
    }

    private void SearchAllNodes()
    {
        if (!IsValidSearchedValue)
            return;

        IBrowseNode node = _browseNodesControlCommunication.GetFirstNode(BrowseNodesFormViews.Tree | BrowseNodesFormViews.List, IsValidNode);
        while (node != null)
        {
            if (Evaluate(node))
            {
                int idx = _invisibleMatchingObjects.IndexOf(node);
                if (idx >= 0)
                    _invisibleMatchingObjects.RemoveAt(idx);
                if (!_visibleMatchingObjects.Contains(node))
                    _visibleMatchingObjects.Add(node);
            }
            node = GetNextNode(node, true, false, out _);
        }
    }

    //------------------------------------------------------------------------------------------------------------------
    // internal data

    private void VisibleChanged(bool resort)
    {
        if (_visibleChangesSuspended)
        {
            if (resort)
                _resortRequest = true;
            return;
        }

        if (resort)
        {
            foreach (IBrowseNode visibleObject in _visibleMatchingObjects)
            {
                if (visibleObject is BrowseNodeVisualLink childInListNode)
                {
                    childInListNode.IndexInList = childInListNode.ChildNodeInList == null
                        ? -1
                        : _browseNodesControlCommunication.GetListViewIndex(childInListNode);
                }
            }

            _visibleMatchingObjects.Sort();
        }

        Count = _visibleMatchingObjects.Count;
        var currentNode = _browseNodesControlCommunication.GetFocusedNode();
        int idx = _visibleMatchingObjects.IndexOf(currentNode);
        if (idx >= 0)
        {
            _lastSelectedNode = currentNode;
        }

        Current = idx + 1;
    }

    //==================================================================================================================
#if !BRIVINEX_NO_OBJECT_INVARIANT
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
#endif
}

}
