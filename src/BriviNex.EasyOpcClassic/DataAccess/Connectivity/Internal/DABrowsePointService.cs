// The browse point service (IBrowsePointService) of DAConnectivityCore.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Navigation;
using BriviNex.BaseLib.Network;
using BriviNex.EasyOpc.Browsing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Browsing;
using BriviNex.BaseLib.Network.Management;

namespace BriviNex.EasyOpc.DataAccess.Connectivity.Internal
{
    /// <summary>
    /// Browses the network for OPC Data Access items and properties, and converts between the browse node paths and
    /// the OPC-DA points.
    /// </summary>
    [ComVisible(false)]
    public class DABrowsePointService : DAConnectivityInnerService, IBrowsePointService
    {
        public DABrowsePointService([NotNull] DAConnectivityCore connectivity)
            : base(Always.PassThroughNonNull(connectivity, nameof(connectivity)))
        {
        }

        public bool Supports(Type pointType)
        {
            return pointType == typeof(DAItemPoint) || pointType == typeof(DAPropertyPoint);
        }

        public IBrowseable CreatePointBrowseable(object rootNode)
        {
            Always.RequiresNotNull(rootNode, nameof(rootNode));

            // This browseable only allows browsing in the data access address space; data access branches (as
            // opposed to leaves) are obtained from it.
            var daBrowseable = new DANodeBrowseable(Connectivity.GetLicensedClient);
            var daBrowseableExtended = daBrowseable.LeavesToBranches(new[] { typeof(IDANodeBrowseNode) }, true, true);

            // This browseable only allows browsing the OPC data access servers.
            var serverBrowseable = new ServerBrowseable(ServerFamilies.OpcDataAccess, Connectivity.GetLicensedClient, null);
            var serverBrowseableExtended = serverBrowseable.LeavesToBranches(new[] { typeof(IServerBrowseNode) }, false, true);

            // This browseable only allows browsing the computers in the network; the "Local computer" node is added
            // to them.
            IBrowseable computerBrowseable = new ComputerBrowseable(NetworkManagementClient.SharedInstance);
            var extraComputerBrowseable = new AddAnyComputerBrowseable(computerBrowseable);
            var computerBrowseableExtended = extraComputerBrowseable.LeavesToBranches(new[] { typeof(ComputerBrowseNode) }, false, true);

            return new CompositeBrowseable()
                .Associate(typeof(IDANodeBrowseNode), new DAPropertyBrowseable(Connectivity.GetLicensedClient))
                .Associate(typeof(IServerBrowseNode), daBrowseableExtended)
                .Associate(typeof(IDANodeBrowseNode), daBrowseableExtended)
                .Associate(typeof(ComputerBrowseNode), serverBrowseableExtended)
                .Associate(typeof(NetworkDomainBrowseNode), computerBrowseableExtended)
                .Extend(rootNode, computerBrowseableExtended);
        }

        public IBrowseable ExtendBrowseable(IBrowseable browseable)
        {
            Always.RequiresNotNull(browseable, nameof(browseable));
            // OPC-DA needs nothing more from a browseable made elsewhere.
            return browseable;
        }

        public bool IsPointNode(object node)
        {
            return IsItemNode(node) || IsPropertyNode(node);
        }

        public IEnumerable<object> NodePathFromPoint(object point)
        {
            // A point that is not a DAPoint raises InvalidCastException; a null point yields the local computer path.
            var typedPoint = (DAPoint)point;
            var resultNodePath = new List<object>();

            ServerDescriptor serverDescriptor = typedPoint?.ServerDescriptor;
            if (serverDescriptor == null || serverDescriptor.IsNull)
            {
                // Empty server descriptor or null descriptor, add the "me" node
                resultNodePath.Add(new OpcComputerBrowseNode("", OpcTechnologies.All));
                return resultNodePath;
            }

            resultNodePath.Add(new OpcComputerBrowseNode(serverDescriptor));
            resultNodePath.Add(new ServerBrowseNode(serverDescriptor));

            if (point is DAItemPoint itemPoint)
            {
                DAItemDescriptor itemDescriptor = itemPoint.ItemDescriptor;
                if (itemDescriptor.IsNull)
                    return resultNodePath;
                AddNodePath(resultNodePath, serverDescriptor, itemDescriptor);
                return resultNodePath;
            }

            if (point is DAPropertyPoint propertyPoint)
            {
                DANodeDescriptor nodeDescriptor = propertyPoint.NodeDescriptor;
                if (nodeDescriptor.IsNull)
                    return resultNodePath;
                AddNodePath(resultNodePath, serverDescriptor, nodeDescriptor);
                DAPropertyDescriptor propertyDescriptor = propertyPoint.PropertyDescriptor;
                if (propertyDescriptor.IsNull)
                    return resultNodePath;
                resultNodePath.Add(new DAPropertyBrowseNode(serverDescriptor, nodeDescriptor, propertyDescriptor));
                return resultNodePath;
            }

            throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                "OPC-DA connectivity browse point service cannot create node path type for a point of type \"{0}\".",
                point.GetType()), nameof(point));
        }

        public object PointFromNodePath(IEnumerable<object> nodePath)
        {
            Always.RequiresNotNull(nodePath, nameof(nodePath));
            object[] nodes = nodePath.ToArray();
            // A property node wins over an item node; the last matching node in the path is used.
            if (nodes.LastOrDefault(IsPropertyNode) is IDAPropertyBrowseNode propertyBrowseNode)
                return new DAPropertyPoint(propertyBrowseNode.ServerDescriptor, propertyBrowseNode.NodeDescriptor,
                    propertyBrowseNode.PropertyDescriptor);
            return nodes.LastOrDefault(IsItemNode) is IDANodeBrowseNode daBrowseNode
                ? new DAItemPoint(daBrowseNode.ServerDescriptor, new DAItemDescriptor(daBrowseNode.NodeDescriptor))
                : null;
        }

        private static void AddNodePath([NotNull] List<object> nodePath, [NotNull] ServerDescriptor serverDescriptor,
            [NotNull] DANodeDescriptor nodeDescriptor)
        {
            BrowsePath browsePath = nodeDescriptor.BrowsePath;
            // With a browse path, one node per path element is added; without one, a single node is built from the
            // descriptor.
            if (browsePath != null)
                nodePath.AddRange(
                    from element in DANodeElement.MakePathElements(browsePath.BrowseNames)
                    select new DANodeBrowseNode(serverDescriptor, element, element));
            else
                nodePath.Add(new DANodeBrowseNode(serverDescriptor, nodeDescriptor));
        }

        private static bool IsItemNode([NotNull] object node) => node is IDANodeBrowseNode;

        private static bool IsPropertyNode([NotNull] object node) => node is IDAPropertyBrowseNode;
    }
}
