// The browse point service of UAConnectivityCore: the connectivity's endpoint browsing, with the address space of each
// endpoint under it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Extensions;

namespace BriviNex.EasyOpc.UA.Connectivity.Internal;

/// <summary>
/// Browses OPC UA servers for attribute points, and converts between browse node paths and the points.
/// </summary>
[ComVisible(false)]
public class UABrowsePointService : UAConnectivityInnerService, IBrowsePointService
{
	public UABrowsePointService([NotNull] UAConnectivityCore connectivity)
		: base(Always.PassThroughNonNull(connectivity, nameof(connectivity)))
	{
	}

	public bool Supports(Type pointType)
	{
		return pointType == typeof(UAAttributePoint);
	}

	public IBrowseable CreatePointBrowseable(object rootNode)
	{
		Always.RequiresNotNull(rootNode, nameof(rootNode));

		// One node browseable serves both endpoint nodes and UA nodes, so expanding an endpoint and expanding a node
		// give children filtered by the same branch and leaf predicates.
		var nodeBrowseable = new UANodeBrowseable(Connectivity.GetClient, DefaultBranchPredicate, DefaultLeafPredicate);
		return new CompositeBrowseable()
			.Associate(typeof(object), Connectivity.CreateEndpointBrowseable(rootNode))
			.Associate(typeof(IUAEndpointBrowseNode), nodeBrowseable)
			.Associate(typeof(IUANodeBrowseNode), nodeBrowseable);
	}

	public IBrowseable ExtendBrowseable(IBrowseable browseable)
	{
		Always.RequiresNotNull(browseable, nameof(browseable));
		// OPC UA needs nothing more from a browseable made elsewhere.
		return browseable;
	}

	public bool IsPointNode(object node)
	{
		return IsNodeNode(node) || IsAttributeNode(node);
	}

	public IEnumerable<object> NodePathFromPoint(object point)
	{
		// A non-null point that is not a UAPoint throws InvalidCastException here. A null point gives a path holding
		// only the local host.
		var typedPoint = (UAPoint)point;
		var nodePath = new List<object>();
		UAEndpointDescriptor endpointDescriptor = typedPoint?.EndpointDescriptor;
		// A point with no usable endpoint maps to the local host alone, so a newly created, empty point still gets a
		// valid browse position.
		if (endpointDescriptor == null || endpointDescriptor.IsNull)
		{
			nodePath.Add(HostBrowseNode.Local);
			return nodePath;
		}

		nodePath.Add(new HostBrowseNode(endpointDescriptor.Host ?? ""));
		nodePath.Add(new UAEndpointBrowseNode(endpointDescriptor));

		if (point is UAAttributePoint uaAttributePoint)
		{
			var nodeDescriptor = uaAttributePoint.NodeDescriptor;
			if (nodeDescriptor.IsNull)
				return nodePath;

			// With a browse path, one node per path element is added, so the tree can be opened step by step;
			// otherwise the single node descriptor is added as it stands.
			var browsePath = nodeDescriptor.BrowsePath;
			if (!browsePath.IsNull)
				nodePath.AddRange(from descriptor in UANodeDescriptor.MakePathDescriptors(browsePath)
					select new UANodeBrowseNode(endpointDescriptor, descriptor));
			else
				nodePath.Add(new UANodeBrowseNode(endpointDescriptor, nodeDescriptor));

			// The Value attribute is the default and is not shown as a separate node; the other attributes add a
			// trailing attribute node. PointFromNodePath reverses this by falling back to Value.
			if (uaAttributePoint.AttributeId != UAAttributeId.Value)
				nodePath.Add(new EnumMemberBrowseNode<UAAttributeId>(uaAttributePoint.AttributeId));
			return nodePath;
		}

		throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
			"OPC-UA connectivity browse point service cannot create node path type for a point of type \"{0}\".",
			point.GetType()), nameof(point));
	}

	public object PointFromNodePath(IEnumerable<object> nodePath)
	{
		Always.RequiresNotNull(nodePath, nameof(nodePath));
		var nodes = nodePath.ToArray();
		// The last matching node in the path wins, so the deepest node and attribute chosen in the tree decide the
		// point. With no node in the path, the result is null.
		if (!(nodes.LastOrDefault(IsNodeNode) is IUANodeBrowseNode nodeNode))
			return null;
		var attributeId = nodes.LastOrDefault(IsAttributeNode) is EnumMemberBrowseNode<UAAttributeId> attributeNode
			? attributeNode.Value
			: UAAttributeId.Value;
		return new UAAttributePoint(nodeNode.EndpointDescriptor, nodeNode.NodeDescriptor, attributeId, UAAttributePoint.DefaultIndexRangeList);
	}

	/// <summary>
	/// A node element is a suitable branch unless it is a property (which has no children).
	/// </summary>
	private static bool DefaultBranchPredicate([NotNull] UANodeElement nodeElement) => !nodeElement.IsProperty();

	/// <summary>
	/// Every variable browsed as a leaf is a suitable point.
	/// </summary>
	private static bool DefaultLeafPredicate([NotNull] UANodeElement nodeElement) => true;

	private static bool IsAttributeNode([NotNull] object node) => node is EnumMemberBrowseNode<UAAttributeId>;

	private static bool IsNodeNode([NotNull] object node) => node is IUANodeBrowseNode;
}
