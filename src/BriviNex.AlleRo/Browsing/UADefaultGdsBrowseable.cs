// Offers the global discovery server (GDS) configured for the client (the GDS endpoint of the client engine parameters)
// under the root of endpoint browsing, treated as a GDS. UAConnectivityCore.CreateEndpointBrowseable associates it with the
// root browse nodes and turns its endpoint nodes into branches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.EasyOpc.UA.Browsing;

/// <summary>
/// Offers the endpoint of the global discovery server configured for the client.
/// </summary>
[ComVisible(false)]
public class UADefaultGdsBrowseable : IBrowseable
{
	public UADefaultGdsBrowseable([NotNull] Func<IEasyUAClient> getClientFunction)
	{
		GetClientFunction = Always.PassThroughNonNull(getClientFunction, nameof(getClientFunction));
	}

	/// <summary>The function that provides the client whose configured GDS is offered.</summary>
	[NotNull]
	public Func<IEasyUAClient> GetClientFunction { get; }

	public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		branches = Enumerable.Empty<object>();
		exceptions = Enumerable.Empty<Exception>();
	}

	public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		exceptions = Enumerable.Empty<Exception>();
		var gdsEndpointDescriptor = GdsEndpointDescriptor;
		leaves = gdsEndpointDescriptor is null
			? Enumerable.Empty<object>()
			: new object[]
			{
				new UAEndpointBrowseNode(gdsEndpointDescriptor)
				{
					DefaultTreatAsChoice = UAEndpointBrowseNode.TreatAsGdsChoice,
					ServerCapabilitySet = new HashSet<string> { @"GDS" },
					TreatAsChoice = UAEndpointBrowseNode.TreatAsGdsChoice
				}
			};
	}

	public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
	{
		throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
			"Node of type '{0}' cannot be created by this UA default GDS browseable.", type), nameof(type));
	}

	public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable) => Enumerable.Empty<Type>();

	public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable) => Enumerable.Empty<Type>();

	public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
	{
		parentHasBranches = false;
		parentHasLeaves = GdsEndpointDescriptor is not null;
		exceptions = Enumerable.Empty<Exception>();
	}

	public void InvalidateCache(object parentNode)
	{
	}

	public bool IsBranch(object parentNode, object node) => false;

	public bool IsLeaf(object parentNode, object node) =>
		node is UAEndpointBrowseNode endpointBrowseNode && GdsEndpointDescriptor is { } descriptor && endpointBrowseNode.EndpointDescriptor == descriptor;

	public bool IsMyNode(object parentNode, object node) => IsLeaf(parentNode, node);

	public bool IsSelectable(object parentNode, object node) => true;

	public bool MatchNode(object parentNode, object nodeA, object nodeB) =>
		nodeA is UAEndpointBrowseNode a && nodeB is UAEndpointBrowseNode b && a.EndpointDescriptor == b.EndpointDescriptor;

	public void NodeAdded(object parentNode, object node)
	{
	}

	/// <summary>The GDS endpoint configured for the clients, or <see langword="null"/> when none is.</summary>
	[CanBeNull]
	private static UAEndpointDescriptor GdsEndpointDescriptor
	{
		get
		{
			var descriptor = EasyUAClientCore.SharedParameters.EngineParameters.GdsEndpointDescriptor;
			return descriptor is null || descriptor.IsNull ? null : descriptor;
		}
	}
}
