/*
 * Forwards every INodePresentation call to one of two presentations, chosen by a predicate over a
 * Type. The predicate is applied to the requested Type for creation, name hints, type names, type
 * columns, type icons and text editing. For the other calls it is applied to the runtime type of
 * the node, the parent node, or the last node of a path. Icon GUIDs carry no type, so GUIDs that
 * the true presentation returns from GetNodeIconGuids or GetTypeIconGuids are recorded.
 * GetBrowseStateIcons and GetIconGuidLegend then go to the true presentation only for recorded
 * GUIDs, so they depend on those icon queries having run first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{

internal class ConditionalNodePresentation : INodePresentation
{

#region Construction

    /// <summary>
    /// Constructor.
    /// </summary>
    public ConditionalNodePresentation([NotNull] Predicate<Type> typeCondition,
        [NotNull] INodePresentation trueNodePresentation,
        [NotNull] INodePresentation falseNodePresentation)
    {
        _typeCondition = typeCondition;
        TrueNodePresentation = trueNodePresentation;
        FalseNodePresentation = falseNodePresentation;
    }

#endregion

#region Public Properties

    /// <summary>
    /// <see cref="INodePresentation"/> to use if <see cref="_typeCondition"/> resolves to true.
    /// </summary>
    [NotNull]
    public INodePresentation TrueNodePresentation { get; }

    /// <summary>
    /// <see cref="INodePresentation"/> to use if <see cref="_typeCondition"/> resolves to false.
    /// </summary>
    [NotNull]
    public INodePresentation FalseNodePresentation { get; }

#endregion

#region Public Methods

    /// <summary>
    /// The branch is chosen from the type to be created, not from the parent node. The out values
    /// come entirely from the chosen presentation.
    /// </summary>
    public bool CreateNode(object parentNode, Type type, object creationInfo,
        IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
    {
        return _typeCondition(type)
            ? TrueNodePresentation.CreateNode(parentNode, type, creationInfo, browsePresentationHost, out nodeCreated, out shouldAutoExpand)
            : FalseNodePresentation.CreateNode(parentNode, type, creationInfo, browsePresentationHost, out nodeCreated, out shouldAutoExpand);
    }

    public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost, out object newNode)
    {
        // The path is turned into a list at most once, so its last element can be read and the
        // same list handed on without enumerating the sequence again.
        var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
        var oldNode = oldNodePathList.LastOrDefault();
        // An empty path, or a path whose last element is null, goes to the false presentation.
        return (oldNode != null) && _typeCondition(oldNode.GetType())
            ? TrueNodePresentation.EditNode(oldNodePathList, browsePresentationHost, out newNode)
            : FalseNodePresentation.EditNode(oldNodePathList, browsePresentationHost, out newNode);
    }

    public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        // Only GUIDs that the true presentation has already reported through an icon query go to
        // it. Every other GUID goes to the false presentation.
        return (_iconGuidTrueNodePresentationDictionary.ContainsKey(iconGuid))
            ? TrueNodePresentation.GetBrowseStateIcons(iconGuid)
            : FalseNodePresentation.GetBrowseStateIcons(iconGuid);
    }

    public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
    {
        // The true presentation is asked first, and the false one only when the answer is null. A
        // column known to both therefore gets the true presentation's parameters.
        return TrueNodePresentation.GetColumnParameters(columnGuid)
               ?? FalseNodePresentation.GetColumnParameters(columnGuid);
    }

    public IEnumerable<Guid> GetColumnsForParent(object parentNode)
    {
        // parentNode must not be null, because its runtime type is read to pick the branch. The
        // same holds for node in GetContent, GetInfoText, GetNodeIconGuids, ModifyNodeStyle and
        // NodeCreated.
        return _typeCondition(parentNode.GetType())
            ? TrueNodePresentation.GetColumnsForParent(parentNode)
            : FalseNodePresentation.GetColumnsForParent(parentNode);
    }

    public string GetContent(object node, Guid columnGuid)
    {
        return _typeCondition(node.GetType())
            ? TrueNodePresentation.GetContent(node, columnGuid)
            : FalseNodePresentation.GetContent(node, columnGuid);
    }

    public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
        BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
    {
        var nodes = nodePath as IList<object> ?? nodePath.ToList();
        var node = nodes.LastOrDefault();
        return (node != null) && _typeCondition(node.GetType())
            ? TrueNodePresentation.GetContextMenuItems(nodes, isManual, view, browsePresentationHost)
            : FalseNodePresentation.GetContextMenuItems(nodes, isManual, view, browsePresentationHost);
    }

    public string GetCreateNodeNameHint(object parentNode, Type type)
    {
        return _typeCondition(type)
            ? TrueNodePresentation.GetCreateNodeNameHint(parentNode, type)
            : FalseNodePresentation.GetCreateNodeNameHint(parentNode, type);
    }

    public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out IDataObject dataObject)
    {
        var nodePathList = nodePaths as IList<IEnumerable<object>> ?? nodePaths.ToList();
        // If any path ends in a node matching the condition, the whole list goes to the true
        // presentation, including paths of other types. For example, with two paths where only the
        // second matches, both paths go to the true presentation. An empty list, or one where no
        // path matches, goes to the false presentation.
        foreach (var nodePath in nodePathList)
        {
            var node = nodePath.LastOrDefault();
            if ((node != null) && _typeCondition(node.GetType()))
                return TrueNodePresentation.GetDataObject(nodePathList, view, out dataObject);
        }
        return FalseNodePresentation.GetDataObject(nodePathList, view, out dataObject);
    }

    public object GetDefaultBranchFilter(object parentNode)
    {
        return _typeCondition(parentNode.GetType())
            ? TrueNodePresentation.GetDefaultBranchFilter(parentNode)
            : FalseNodePresentation.GetDefaultBranchFilter(parentNode);
    }

    public object GetDefaultLeafFilter(object parentNode)
    {
        return _typeCondition(parentNode.GetType())
            ? TrueNodePresentation.GetDefaultLeafFilter(parentNode)
            : FalseNodePresentation.GetDefaultLeafFilter(parentNode);
    }

    public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
    {
        var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
        var node = nodePathList.LastOrDefault();
        return (node != null) && _typeCondition(node.GetType())
            ? TrueNodePresentation.GetDisplayName(nodePathList, view)
            : FalseNodePresentation.GetDisplayName(nodePathList, view);
    }

    public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
    {
        // Routed like GetBrowseStateIcons: an unrecorded GUID goes to the false presentation even
        // if the true one could describe it.
        return (_iconGuidTrueNodePresentationDictionary.ContainsKey(iconGuid))
            ? TrueNodePresentation.GetIconGuidLegend(iconGuid, out category, out displayName, out description)
            : FalseNodePresentation.GetIconGuidLegend(iconGuid, out category, out displayName, out description);
    }

    public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type, BrowseNodesFormViews view,
        ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
    {
        var parentNodePathList = parentNodePath as IList<object> ?? parentNodePath.ToList();
        // The branch is chosen from the type argument, not from the node being edited.
        return _typeCondition(type)
            ? TrueNodePresentation.GetTextForEditing(parentNodePathList, node, type, view, ref text, ref selectionStart, ref selectionLength, ref font)
            : FalseNodePresentation.GetTextForEditing(parentNodePathList, node, type, view, ref text, ref selectionStart, ref selectionLength, ref font);
    }

    public string GetTypeName(Type type)
    {
        return _typeCondition(type)
            ? TrueNodePresentation.GetTypeName(type)
            : FalseNodePresentation.GetTypeName(type);
    }

    public string GetInfoText(object node)
    {
        return _typeCondition(node.GetType())
            ? TrueNodePresentation.GetInfoText(node)
            : FalseNodePresentation.GetInfoText(node);
    }

    public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
    {
        if (_typeCondition(node.GetType()))
        {
            IEnumerable<Guid?> result = TrueNodePresentation.GetNodeIconGuids(node, isManual);
            IList<Guid?> resultList = result as IList<Guid?> ?? result.ToList();
            // If the true presentation returns no GUIDs for a matching node, the false
            // presentation answers instead. Null and Guid.Empty entries are passed back but not
            // recorded.
            if (resultList.Any())
            {
                foreach (var iconGuid in resultList)
                {
                    // Each usable GUID is recorded so that later legend and state-icon lookups for
                    // it reach the true presentation.
                    if ((iconGuid != null) && (iconGuid.Value != Guid.Empty))
                        RecordIconGuid(iconGuid.Value, TrueNodePresentation);
                }
                return resultList;
            }
        }
        return FalseNodePresentation.GetNodeIconGuids(node, isManual);
    }

    public IEnumerable<Guid> GetTypeColumns(Type type)
    {
        return _typeCondition(type)
            ? TrueNodePresentation.GetTypeColumns(type)
            : FalseNodePresentation.GetTypeColumns(type);
    }

    public IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        if (_typeCondition(type))
        {
            IEnumerable<Guid> result = TrueNodePresentation.GetTypeIconGuids(type);
            IList<Guid> resultList = result as IList<Guid> ?? result.ToList();
            // As for node icons, an empty answer from the true presentation falls back to the
            // false presentation, and Guid.Empty is passed back but not recorded.
            if (resultList.Any())
            {
                foreach (var iconGuid in resultList)
                {
                    if (iconGuid != Guid.Empty)
                        RecordIconGuid(iconGuid, TrueNodePresentation);
                }
                return resultList;
            }
        }
        return FalseNodePresentation.GetTypeIconGuids(type);
    }

    public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
    {
        return _typeCondition(node.GetType())
            ? TrueNodePresentation.ModifyNodeStyle(node, nodeStates, nodeStyle)
            : FalseNodePresentation.ModifyNodeStyle(node, nodeStates, nodeStyle);
    }

    public void NodeCreated(object node)
    {
        if (_typeCondition(node.GetType()))
            TrueNodePresentation.NodeCreated(node);
        else
            FalseNodePresentation.NodeCreated(node);
    }

    public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
    {
        var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
        // The branch is chosen from the edited node's type; the old path is only passed through.
        if (_typeCondition(node.GetType()))
            TrueNodePresentation.NodeEdited(node, oldNodePathList, browsePresentationHost);
        else
            FalseNodePresentation.NodeEdited(node, oldNodePathList, browsePresentationHost);
    }

    public bool ShouldAutoExpand(IEnumerable<object> nodePath)
    {
        var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
        var node = nodePathList.LastOrDefault();
        return (node != null) && _typeCondition(node.GetType())
            ? TrueNodePresentation.ShouldAutoExpand(nodePathList)
            : FalseNodePresentation.ShouldAutoExpand(nodePathList);
    }

#endregion

#region Private Methods

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    private void RecordIconGuid(Guid iconGuid, [NotNull] INodePresentation nodePresentation)
    {
        // The indexer overwrites an existing entry, so a GUID reported many times keeps a single
        // entry.
        _iconGuidTrueNodePresentationDictionary[iconGuid] = nodePresentation;
    }

#endregion

#region Private Fields

    /// <summary>
    /// Condition over node type. If it resolves to true, use the <see cref="TrueNodePresentation"/>.
    /// </summary>
    [NotNull]
    private readonly Predicate<Type> _typeCondition;

    /// <summary>
    /// Keys are the icon GUIDs reported by the true presentation. Entries are only ever added, so
    /// the set grows for the lifetime of the instance.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<Guid, INodePresentation> _iconGuidTrueNodePresentationDictionary =
        new Dictionary<Guid, INodePresentation>();

#endregion
}

}
