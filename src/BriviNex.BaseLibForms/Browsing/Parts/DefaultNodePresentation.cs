/*
 * Implements INodePresentation with do-nothing answers, through the shared Instance. Creating,
 * editing, data objects, legends, text editing and style changes report false and set every out
 * value to null. Collection queries return empty arrays, and the remaining lookups return null.
 * Three members answer differently: GetDisplayName returns the last node's ToString, GetTypeName
 * returns the type's Name, and GetBrowseStateIcons throws for every GUID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using System.Windows.Forms;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{

/// <summary>
/// Default no-op implementation of browsing node (part) presentation.
/// </summary>
/// <overview>
/// <para>
/// <i>Type Description</i>
/// </para>
/// <para>
/// Default objects have default no-op behavior. They are sometimes used in the place of references that would
/// otherwise be nulls. This design is also an application of the <i>Null Object</i> pattern.
/// </para>
/// </overview>
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class DefaultNodePresentation : INodePresentation
{

#region Public Methods

    /// <summary>
    /// The false return together with a null nodeCreated tells the caller that no node was created.
    /// </summary>
    public bool CreateNode(object parentNode, Type type, object creationInfo, IBrowsePresentationHost browsePresentationHost,
        out object nodeCreated, out bool shouldAutoExpand)
    {
        nodeCreated = null;
        shouldAutoExpand = false;
        return false;
    }

    public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost, out object newNode)
    {
        var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
        newNode = null;
        return false;
    }

    public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        // This presentation reports no icon GUIDs, so no GUID is known to it. Every call throws an
        // ArgumentException tagged with an error id through SetErrorId.
        throw new ArgumentException(BrowsingResource.GetBrowseStateIcon_UnknownIconGuid, nameof(iconGuid)).SetErrorId("BriviNex.{1286F018}");
    }

    public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
    {
        // A null result means no parameters. When this instance is the true branch of
        // ConditionalNodePresentation, that null makes the false branch answer instead.
        return null;
    }

    public IEnumerable<Guid> GetColumnsForParent(object parentNode)
    {
        return Array.Empty<Guid>();
    }

    public string GetContent(object node, Guid columnGuid)
    {
        return null;
    }

    public IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual, BrowseNodesFormViews view,
        IBrowsePresentationHost browsePresentationHost)
    {
        return Array.Empty<ToolStripItem>();
    }

    public string GetCreateNodeNameHint(object parentNode, Type type)
    {
        return null;
    }

    public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view, out IDataObject dataObject)
    {
        dataObject = null;
        return false;
    }

    public object GetDefaultBranchFilter(object parentNode)
    {
        return null;
    }

    public object GetDefaultLeafFilter(object parentNode)
    {
        return null;
    }

    public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
    {
        var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
        var node = nodePathList.LastOrDefault();
        // An empty path or a null last node yields an empty string; for example, a path ending in
        // the integer 42 yields "42".
        return node?.ToString() ?? "";
    }

    public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
    {
        category = null;
        displayName = null;
        description = null;
        return false;
    }

    public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type, BrowseNodesFormViews view,
        ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
    {
        var parentNodePathList = parentNodePath as IList<object> ?? parentNodePath.ToList();
        return false;
    }

    public string GetTypeName(Type type)
    {
        // Name has no namespace and, for generics, keeps the arity suffix; for example, List<int>
        // gives "List`1".
        return type.Name;
    }

    public string GetInfoText(object node)
    {
        return null;
    }

    public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
    {
        // An empty result is what lets ConditionalNodePresentation fall back to its false branch
        // when this instance is its true branch. The same holds for GetTypeIconGuids.
        return Array.Empty<Guid?>();
    }

    public IEnumerable<Guid> GetTypeColumns(Type type)
    {
        return Array.Empty<Guid>();
    }

    public IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        return Array.Empty<Guid>();
    }

    public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
    {
        return false;
    }

    public void NodeCreated(object node)
    {
    }

    public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
    {
        var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
    }

    public bool ShouldAutoExpand(IEnumerable<object> nodePath)
    {
        var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
        return false;
    }

#endregion

#region Object Invariant

    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }

#endregion

#region Public Fields

    /// <summary>
    /// Read-only singleton instance.
    /// </summary>
    [NotNull]
    public static readonly INodePresentation Instance = new DefaultNodePresentation();

#endregion
}

}
