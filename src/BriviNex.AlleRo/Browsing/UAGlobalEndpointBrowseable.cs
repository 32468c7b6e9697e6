// Browses the applications registered in a global discovery server (GDS): the endpoint nodes treated as a GDS get the
// registered applications as branches. UAConnectivityCore.CreateEndpointBrowseable turns the application nodes into
// branches and has their endpoints browsed by UANetworkEndpointBrowseable.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Browsing;

/// <summary>
/// Browses the applications of given types registered in global discovery servers.
/// </summary>
[ComVisible(false)]
public class UAGlobalEndpointBrowseable : IBrowseable
{
	public UAGlobalEndpointBrowseable([NotNull] Func<IEasyUAClient> getClientFunction, UAApplicationTypes applicationTypes)
	{
		GetClientFunction = Always.PassThroughNonNull(getClientFunction, nameof(getClientFunction));
		ApplicationTypes = applicationTypes;
	}

	/// <summary>The function that provides the client to query the global discovery servers with.</summary>
	[NotNull]
	public Func<IEasyUAClient> GetClientFunction { get; }

	/// <summary>The types of the applications browsed.</summary>
	public UAApplicationTypes ApplicationTypes { get; }

	public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		branches = Enumerable.Empty<object>();
		exceptions = Enumerable.Empty<Exception>();
		if (!(parentNode is UAEndpointBrowseNode { TreatAs: UAEndpointTreatmentKind.Gds } gdsBrowseNode))
			return;

		var filter = new UAQueryApplicationsFilter { ApplicationTypes = ApplicationTypes };
		UADiscoveryElementCollection discoveryElementCollection;
		try
		{
			discoveryElementCollection = GetClientFunction().DiscoverGlobalApplications(gdsBrowseNode.EndpointDescriptor, filter, true);
		}
		catch (UAException uaException)
		{
			exceptions = new List<Exception> { new BrowseException("Problem discovering OPC-UA applications in the global discovery server.", uaException) };
			return;
		}
		branches = discoveryElementCollection
			.Select(discoveryElement => new UANetworkOrGlobalApplicationBrowseNode(discoveryElement)
			{
				GdsEndpointDescriptor = gdsBrowseNode.EndpointDescriptor,
				DiscoveryEndpointDisplay = gdsBrowseNode.Display
			})
			.ToList();
	}

	public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		leaves = Enumerable.Empty<object>();
		exceptions = Enumerable.Empty<Exception>();
	}

	public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
	{
		throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
			"Node of type '{0}' cannot be created by this UA global endpoint browseable.", type), nameof(type));
	}

	public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable) => Enumerable.Empty<Type>();

	public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable) => Enumerable.Empty<Type>();

	public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
	{
		parentHasBranches = parentNode is UAEndpointBrowseNode { TreatAs: UAEndpointTreatmentKind.Gds };
		parentHasLeaves = false;
		exceptions = Enumerable.Empty<Exception>();
	}

	public void InvalidateCache(object parentNode)
	{
	}

	public bool IsBranch(object parentNode, object node) => node is UANetworkOrGlobalApplicationBrowseNode;

	public bool IsLeaf(object parentNode, object node) => false;

	public bool IsMyNode(object parentNode, object node) => IsBranch(parentNode, node);

	public bool IsSelectable(object parentNode, object node) => true;

	public bool MatchNode(object parentNode, object nodeA, object nodeB) =>
		nodeA is UANetworkOrGlobalApplicationBrowseNode && Equals(nodeA, nodeB);

	public void NodeAdded(object parentNode, object node)
	{
	}
}
