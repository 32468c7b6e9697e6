// An OPC UA application found on the network or registered in a global discovery server, as the connectivity's endpoint
// browsing (UAConnectivityCore.CreateEndpointBrowseable) associates it with the network endpoint browseable.
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Browsing;

/// <summary>
/// An OPC UA application found on the network or registered in a global discovery server; its endpoints are browsed from
/// its discovery element.
/// </summary>
[ComVisible(false)]
public class UANetworkOrGlobalApplicationBrowseNode : UANetworkApplicationBrowseNode
{
	public UANetworkOrGlobalApplicationBrowseNode([NotNull] UADiscoveryElement discoveryElement)
		: base(Always.PassThroughNonNull(discoveryElement, nameof(discoveryElement)))
	{
	}

	public UANetworkOrGlobalApplicationBrowseNode([NotNull] UANetworkOrGlobalApplicationBrowseNode applicationBrowseNode)
		: base(Always.PassThroughNonNull(applicationBrowseNode, nameof(applicationBrowseNode)))
	{
	}

	/// <summary>The endpoint of the global discovery server the application is registered in, or <see langword="null"/>
	/// for an application found on the network.</summary>
	[CanBeNull]
	public UAEndpointDescriptor GdsEndpointDescriptor { get; set; }
}
