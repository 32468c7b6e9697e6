namespace BriviNex.EasyOpc.Forms.Browsing.Internal
{
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Browsing.Parts;

using BriviNex.EasyOpc.Browsing;

#endregion

/// <summary>
///
/// </summary>
[GeneratedTestCategory("OpcClassic")]
internal class OpcRootNodePresentation : INodePresentation
{
    #region INodePresentation members

    /// <summary>
    ///
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="type"></param>
    /// <param name="creationInfo"></param>
    /// <param name="browsePresentationHost"></param>
    /// <param name="nodeCreated"></param>
    /// <param name="shouldAutoExpand"></param>
    /// <returns></returns>
    public bool CreateNode(object parentNode, Type type, object creationInfo,
        IBrowsePresentationHost browsePresentationHost, out object nodeCreated, out bool shouldAutoExpand)
    {
        // The root presentation never creates nodes. The outputs are reset, and returning false
        // reports that no node was created.
        nodeCreated = null;
        shouldAutoExpand = false;
        return false;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="oldNodePath"></param>
    /// <param name="browsePresentationHost"></param>
    /// <param name="newNode"></param>
    /// <returns></returns>
    public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost,
        out object newNode)
    {
        var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
        newNode = null;
        return false;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="iconGuid"></param>
    /// <returns></returns>
    public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(Guid iconGuid)
    {
        // The root presentation declares no icon GUIDs of its own, so every request throws
        // ArgumentException tagged with an error id.
        throw new ArgumentException(Resource1.OpcRootNodePresentation_GetBrowseStateIcons_IconGuidUnknown,
            nameof(iconGuid)).SetErrorId("BriviNex.{910F6A13}");
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="columnGuid"></param>
    /// <returns></returns>
    public BrowseColumnParameters GetColumnParameters(Guid columnGuid)
    {
        return null;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="parentNode"></param>
    /// <returns></returns>
    public IEnumerable<Guid> GetColumnsForParent(object parentNode)
    {
        return Array.Empty<Guid>();
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="node"></param>
    /// <param name="columnGuid"></param>
    /// <returns></returns>
    public string GetContent(object node, Guid columnGuid)
    {
        return null;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="nodePath"></param>
    /// <param name="isManual"></param>
    /// <param name="view"></param>
    /// <param name="browsePresentationHost"></param>
    /// <returns></returns>
    public virtual IEnumerable<ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath, bool isManual,
        BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
    {
        // The path is materialized once, because it is both searched for its last node and
        // captured by the click handlers. A path that is already a list is reused as is.
        var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
        var result = new List<ToolStripItem>();

        // Commands are offered only when the view includes the tree flag. Other views get an empty
        // list.
        if (view.HasFlag(BrowseNodesFormViews.Tree))
        {
            // Only the last node of the path is examined. An empty path gives null, which fails
            // the type test and produces no items.
            var lastNode = nodePathList.LastOrDefault();
            if (lastNode is IOpcRootBrowseNode)
            {
                // Each item gets its own Bitmap built from the Add16 resource, with magenta
                // treated as transparent. The handler captures the host and the path list at the
                // moment the menu is built.
                var addComputer = new ToolStripMenuItem(Resource1.OpcRootNodePresentation_GetContextMenuItems_AddComputer, new System.Drawing.Bitmap(Resource1.Add16), (_, _) => OnAddComputerClick(browsePresentationHost, nodePathList)) {ImageTransparentColor = System.Drawing.Color.Magenta};
                result.Add(addComputer);

                // Same construction as the add-computer item, but the handler adds a server node.
                var addServer = new ToolStripMenuItem(Resource1.OpcRootNodePresentation_GetContextMenuItems_AddOpcServer, new System.Drawing.Bitmap(Resource1.Add16), (_, _) => OnAddServerClick(browsePresentationHost, nodePathList)) {ImageTransparentColor = System.Drawing.Color.Magenta};
                result.Add(addServer);
            }

            return result;
        }

        return result;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="parentNode"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public string GetCreateNodeNameHint(object parentNode, Type type)
    {
        return null;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="nodePaths"></param>
    /// <param name="view"></param>
    /// <param name="dataObject"></param>
    /// <returns></returns>
    public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths, BrowseNodesFormViews view,
        out IDataObject dataObject)
    {
        // No data object is offered for the root, so returning false reports that there is nothing
        // to drag or copy.
        dataObject = null;
        return false;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="parentNode"></param>
    /// <returns></returns>
    public object GetDefaultBranchFilter(object parentNode)
    {
        return null;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="parentNode"></param>
    /// <returns></returns>
    public object GetDefaultLeafFilter(object parentNode)
    {
        return null;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="nodePath"></param>
    /// <param name="view"></param>
    /// <returns></returns>
    public string GetDisplayName(IEnumerable<object> nodePath,
        BrowseNodesFormViews view)
    {
        var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
        return null;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="iconGuid"></param>
    /// <param name="category"></param>
    /// <param name="displayName"></param>
    /// <param name="description"></param>
    /// <returns></returns>
    public bool GetIconGuidLegend(Guid iconGuid, out string category, out string displayName, out string description)
    {
        // No legend entries exist because the root declares no icon GUIDs.
        category = null;
        displayName = null;
        description = null;
        return false;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="parentNodePath"></param>
    /// <param name="node"></param>
    /// <param name="type"></param>
    /// <param name="view"></param>
    /// <param name="text"></param>
    /// <param name="selectionStart"></param>
    /// <param name="selectionLength"></param>
    /// <param name="font"></param>
    /// <returns></returns>
    public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, Type type, BrowseNodesFormViews view,
        ref string text, ref int selectionStart, ref int selectionLength, ref System.Drawing.Font font)
    {
        var parentNodePathList = parentNodePath as IList<object> ?? parentNodePath.ToList();
        return false;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string GetTypeName(Type type)
    {
        return null;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    public string GetInfoText(object node)
    {
        return null;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="node"></param>
    /// <param name="isManual"></param>
    /// <returns></returns>
    public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
    {
        return Array.Empty<Guid?>();
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public IEnumerable<Guid> GetTypeColumns(Type type)
    {
        return Array.Empty<Guid>();
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public IEnumerable<Guid> GetTypeIconGuids(Type type)
    {
        return Array.Empty<Guid>();
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="node"></param>
    /// <param name="nodeStates"></param>
    /// <param name="nodeStyle"></param>
    /// <returns></returns>
    public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
    {
        // Returning false leaves the node style unchanged.
        return false;
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="node"></param>
    public void NodeCreated(object node)
    {
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="node"></param>
    /// <param name="oldNodePath"></param>
    /// <param name="browsePresentationHost"></param>
    public void NodeEdited(object node, IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost)
    {
        var oldNodePathList = oldNodePath as IList<object> ?? oldNodePath.ToList();
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="nodePath"></param>
    /// <returns></returns>
    public bool ShouldAutoExpand(IEnumerable<object> nodePath)
    {
        var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
        return false;
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="browsePresentationHost"></param>
    /// <param name="nodePath"></param>
    private static void OnAddServerClick([NotNull] IBrowsePresentationHost browsePresentationHost,
        [NotNull] IEnumerable<object> nodePath)
    {
        // Asks the host to add a ServerBrowseNode as a folder under the clicked path, with no
        // creation info.
        browsePresentationHost.UserAddNode(nodePath, typeof(ServerBrowseNode), null, BrowseNodeKinds.Branch);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="browsePresentationHost"></param>
    /// <param name="nodePath"></param>
    private static void OnAddComputerClick([NotNull] IBrowsePresentationHost browsePresentationHost,
        [NotNull] IEnumerable<object> nodePath)
    {
        // Asks the host to add a ComputerBrowseNode from the base library as a folder under the
        // clicked path, with no creation info.
        browsePresentationHost.UserAddNode(nodePath, typeof(BaseLib.Browsing.ComputerBrowseNode), null, BrowseNodeKinds.Branch);
    }
    #endregion
}
}
