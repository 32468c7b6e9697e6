// A node of the OPC UA address space for navigation, as the browse node converters and the address space navigable make it.
using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Navigation.Internal;

/// <summary>
/// A node in the address space of an OPC UA server.
/// </summary>
[ComVisible(false)]
public class UAAddressSpaceNode : INavigableNode
{
	public UAAddressSpaceNode([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
	{
		EndpointDescriptor = Always.PassThroughNonNull(endpointDescriptor, nameof(endpointDescriptor));
		NodeDescriptor = Always.PassThroughNonNull(nodeDescriptor, nameof(nodeDescriptor));
	}

	/// <summary>The endpoint of the server.</summary>
	[NotNull]
	public UAEndpointDescriptor EndpointDescriptor { get; }

	/// <summary>The node in the server.</summary>
	[NotNull]
	public UANodeDescriptor NodeDescriptor { get; }

	/// <summary>The display name of the node, when known (<see langword="null"/> when the node was not found).</summary>
	[CanBeNull]
	public string DisplayName { get; set; }

	/// <summary>The class of the node, when known.</summary>
	public UANodeClass NodeClass { get; set; }

	public override bool Equals([CanBeNull] object obj) =>
		obj is UAAddressSpaceNode other && obj.GetType() == GetType() &&
		EndpointDescriptor == other.EndpointDescriptor && NodeDescriptor == other.NodeDescriptor;

	public override int GetHashCode() => EndpointDescriptor.GetHashCode() ^ NodeDescriptor.GetHashCode();

	public override string ToString() => DisplayName ?? NodeDescriptor.ToString();
}
