/*
 * Supplies the browse tree's presentation data for NetworkDomainBrowseNode: display names,
 * tooltips, type names and icon GUIDs, plus the images and legend entries behind those GUIDs. Two
 * private static GUIDs link the parts. GetNodeIconGuids and GetTypeIconGuids hand them out,
 * GetBrowseStateIcons maps each back to a resource icon, and GetIconGuidLegend maps each to a
 * legend label. Node-level methods branch on IsNetwork to tell the network root apart from a
 * domain or workgroup. Creation, editing, filters, columns, context menus and drag data are
 * declined with empty, null or false results after the arguments are checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Permissions;
using System.Drawing;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    /// <summary>
    /// Node presentation for network domain browse node.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    [System.Runtime.InteropServices.ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class NetworkDomainNodePresentation : INodePresentation
    {
        #region public Methods

        public bool CreateNode(object parentNode, Type type, object creationInfo, IBrowsePresentationHost browsePresentationHost,
            out object nodeCreated, out bool shouldAutoExpand)
        {
            // The arguments are checked before the fixed false result, so a null argument still
            // fails even though this presentation never creates a node.
            Always.RequiresNotNull(parentNode, "parentNode");
            Always.RequiresNotNull(type, "type");
            Always.RequiresNotNull(browsePresentationHost, "browsePresentationHost");

            // Out parameters must be assigned on every path; null and false tell the caller that
            // creation was declined.
            nodeCreated = null;
            shouldAutoExpand = false;
            return false;
        }

        public bool EditNode(IEnumerable<object> oldNodePath, IBrowsePresentationHost browsePresentationHost,
            out object newNode)
        {
            Always.RequiresNotNull(oldNodePath, "oldNodePath");
            // The path is copied to a list only when it is not already an IList, so a lazy
            // sequence is enumerated once; every element must be non-null.
            Always.Requires(Check.ForAll(oldNodePath as IList<object> ?? oldNodePath.ToList(), o => o != null), "oldNodePath");
            Always.RequiresNotNull(browsePresentationHost, "browsePresentationHost");

            newNode = null;
            return false;
        }

        public IEnumerable<BrowseStateIcon> GetBrowseStateIcons(System.Guid iconGuid)
        {
            // Each known GUID maps to a one-entry list: the network image for the network root and
            // the group image for domain nodes.
            if (iconGuid == NetworkIconGuid)
                return new List<BrowseStateIcon>()
                {
                    Resource1.Network
                };
            if (iconGuid == GroupIconGuid)
                return new List<BrowseStateIcon>()
                {
                    Resource1.group
                };
            // Any GUID other than the two private ones throws, so every GUID handed out by
            // GetNodeIconGuids or GetTypeIconGuids must have a branch here.
            throw new System.ArgumentException(Resource1.GetBrowseStateIcon_UnknownIconGuid, "iconGuid").SetErrorId("BriviNex.{25758E31}");
        }

        public BrowseColumnParameters GetColumnParameters(System.Guid columnGuid)
        {
            return null;
        }

        public IEnumerable<System.Guid> GetColumnsForParent(object parentNode)
        {
            Always.RequiresNotNull(parentNode, "parentNode");
            // ReSharper disable once ReturnTypeCanBeEnumerable.Local
            return new System.Guid[] { };
        }

        public string GetContent(object node, System.Guid columnGuid)
        {
            Always.RequiresNotNull(node, "node");
            // Only the tooltip column gets text; for any other column the result is null, even for
            // a domain node.
            if (columnGuid != ColumnGuids.Tooltip)
                return null;
            // The `as` cast accepts NetworkDomainBrowseNode or a subclass; any other node falls
            // through to null.
            var networkDomainBrowseNode = node as NetworkDomainBrowseNode;
            if (networkDomainBrowseNode != null)
            {
                return networkDomainBrowseNode.IsNetwork
                    ? Resource1.NetworkDomainNodePresentation_GetContent_Tooltip_Network
                    : Resource1.NetworkDomainNodePresentation_GetContent_Tooltip_NetworkDomain;
            }
            return null;
        }

        public IEnumerable<System.Windows.Forms.ToolStripItem> GetContextMenuItems(IEnumerable<object> nodePath,
            bool isManual, BrowseNodesFormViews view, IBrowsePresentationHost browsePresentationHost)
        {
            // No context menu items are offered; an empty array is returned once the path and host
            // are checked.
            Always.RequiresAllNotNull(nodePath, "nodePath");
            Always.RequiresNotNull(browsePresentationHost, "browsePresentationHost");
            // ReSharper disable once ReturnTypeCanBeEnumerable.Local
            return new System.Windows.Forms.ToolStripItem[] {};
        }

        public string GetCreateNodeNameHint(object parentNode, Type type)
        {
            Always.RequiresNotNull(parentNode, "parentNode");
            Always.RequiresNotNull(type, "type");
            return null;
        }

        public bool GetDataObject(IEnumerable<IEnumerable<object>> nodePaths,
            BrowseNodesFormViews view, out System.Windows.Forms.IDataObject dataObject)
        {
            Always.RequiresNotNull(nodePaths, "nodePaths");
            dataObject = null;
            return false;
        }

        public object GetDefaultBranchFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, "parentNode");
            return null;
        }

        public object GetDefaultLeafFilter(object parentNode)
        {
            Always.RequiresNotNull(parentNode, "parentNode");
            return null;
        }

        public string GetDisplayName(IEnumerable<object> nodePath, BrowseNodesFormViews view)
        {
            Always.RequiresNotNull(nodePath, "nodePath");

            // The path is materialized once, so the non-null check and LastOrDefault read the same
            // list.
            var nodePathList = nodePath as IList<object> ?? nodePath.ToList();
            Always.Requires(Check.ForAll(nodePathList, o => o != null), "nodePath");

            // The last element of the path is the node being named. For example, a path of [root,
            // domainNode] with IsNetwork false shows domainNode.DomainName. An empty path yields
            // null here, and the method returns null.
            var networkDomainBrowseNode = nodePathList.LastOrDefault() as NetworkDomainBrowseNode;
            if (networkDomainBrowseNode != null)
            {
                return networkDomainBrowseNode.IsNetwork
                    ? Resource1.NetworkDomainNodePresentation_GetDisplayName_WindowsNetwork
                    : networkDomainBrowseNode.DomainName;
            }
            return null;
        }

        public bool GetIconGuidLegend(System.Guid iconGuid, out string category, out string displayName, out string description)
        {
            string name = null;
            // This mirrors GetBrowseStateIcons: the same two GUIDs are recognised, and both fall
            // under the "Networking" category with an empty description.
            if (iconGuid == NetworkIconGuid)
            {
                name = "Network";
            }
            else if (iconGuid == GroupIconGuid)
            {
                name = "Domain or Workgroup";
            }
            if (name != null)
            {
                category = "Networking";
                displayName = name;
                description = "";
                return true;
            }
            // For an unrecognised GUID, all outputs are null and the method returns false.
            category = null;
            displayName = null;
            description = null;
            return false;
        }

        public bool GetTextForEditing(IEnumerable<object> parentNodePath, object node, System.Type type, BrowseNodesFormViews view,
            ref string text, ref int selectionStart, ref int selectionLength, ref Font font)
        {
            Always.RequiresNotNull(parentNodePath, "parentNodePath");
            Always.Requires(Check.ForAll(parentNodePath as IList<object> ?? parentNodePath.ToList(), o => o != null), "parentNodePath");
            Always.RequiresNotNull(type, "type");

            return false;
        }

        public string GetTypeName(System.Type type)
        {
            Always.RequiresNotNull(type, "type");
            // This is an exact type comparison, unlike GetTypeIconGuids, which uses
            // IsSameOrSubclassOf. A subclass of NetworkDomainBrowseNode therefore gets the group
            // icon but no type name from here.
            if (type == typeof(NetworkDomainBrowseNode))
                return Resource1.NetworkDomainNodePresentation_GetTypeName_Network_Domain;
            return null;
        }

        public string GetInfoText(object node)
        {
            Always.RequiresNotNull(node, "node");
            return null;
        }

        public IEnumerable<Guid?> GetNodeIconGuids(object node, bool isManual)
        {
            Always.RequiresNotNull(node, "node");
            // Only a node whose IsNetwork is true gets a per-node icon (NetworkIconGuid). Domain
            // nodes and objects of other types get an empty array.
            var domainNode = node as NetworkDomainBrowseNode;
            if (domainNode != null)
            {
                if (domainNode.IsNetwork)
                {
                    return new System.Guid?[] { NetworkIconGuid };
                }
            }
            // ReSharper disable once ReturnTypeCanBeEnumerable.Global
            return new System.Guid?[] { };
        }

        public IEnumerable<System.Guid> GetTypeColumns(System.Type type)
        {
            Always.RequiresNotNull(type, "type");
            // ReSharper disable once ReturnTypeCanBeEnumerable.Local
            return new System.Guid[] { };
        }

        public IEnumerable<System.Guid> GetTypeIconGuids(System.Type type)
        {
            Always.RequiresNotNull(type, "type");

            // Any NetworkDomainBrowseNode type or subclass gets GroupIconGuid; every other type
            // gets an empty array.
            if (type.IsSameOrSubclassOf(typeof(NetworkDomainBrowseNode)))
            {
                return new System.Guid[] { GroupIconGuid };
            }
            
            // ReSharper disable once ReturnTypeCanBeEnumerable.Local
            return new Guid[] { };
        }

        /// <summary>
        /// The style object is left unchanged and false is returned for every node.
        /// </summary>
        public bool ModifyNodeStyle(object node, BrowseIconStates nodeStates, BrowseNodeStyle nodeStyle)
        {
            Always.RequiresNotNull(node, "node");
            Always.RequiresNotNull(nodeStyle, "nodeStyle");
            return false;
        }

        public void NodeCreated(object node)
        {
            // This hook only validates its argument and takes no action after creation.
            Always.RequiresNotNull(node, "node");
        }

        public void NodeEdited(object node, IEnumerable<object> oldNodePath,
            IBrowsePresentationHost browsePresentationHost)
        {
            Always.RequiresNotNull(node, "node");
            Always.RequiresNotNull(oldNodePath, "oldNodePath");
            Always.Requires(Check.ForAll(oldNodePath as IList<object> ?? oldNodePath.ToList(), o => o != null), "oldNodePath");
            // This hook only validates its arguments; no state is updated after an edit.
            Always.RequiresNotNull(browsePresentationHost, "browsePresentationHost");
        }

        public bool ShouldAutoExpand(IEnumerable<object> nodePath)
        {
            Always.RequiresNotNull(nodePath, "nodePath");
            // Nodes of this presentation are never auto-expanded, whatever the path contains.
            Always.Requires(Check.ForAll(nodePath as IList<object> ?? nodePath.ToList(), o => o != null), "nodePath");
            return false;
        }

        #endregion public Methods
        #region Private Fields

        /// <summary>
        /// These GUIDs are compared by value in GetBrowseStateIcons and GetIconGuidLegend. They
        /// must stay distinct, because both methods test NetworkIconGuid first and the group branch
        /// would otherwise never be reached.
        /// </summary>
        private static readonly System.Guid NetworkIconGuid = new System.Guid(0x65F0A125, 0x9551, 0x4369, 0xB2, 0x19, 0xEA, 0xDD, 0xAC, 0x7A, 0xF9, 0x4E);
        private static readonly System.Guid GroupIconGuid = new System.Guid(0x4078B4F0, 0xC578, 0x41B5, 0x9E, 0xA4, 0x9E, 0x07, 0xB1, 0xF4, 0x86, 0x4B);

        #endregion Private Fields
    }
}
