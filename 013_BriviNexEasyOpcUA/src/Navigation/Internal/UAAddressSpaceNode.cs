using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.Navigation.Internal
{
	/// <summary>
	/// A node of an OPC UA server's address space, as navigated (the OPC UA counterpart of the OPC-DA
	/// DAAddressSpaceNode).
	/// </summary>
	[ComVisible(false)]
	[Designable(false)]
	public class UAAddressSpaceNode : UAModelNodeDescriptor, INavigableNode
	{
		/// <summary>
		/// Initializes a new instance for the given node of the given endpoint.
		/// </summary>
		/// <param name="endpointDescriptor">The endpoint of the server.</param>
		/// <param name="nodeDescriptor">The node.</param>
		public UAAddressSpaceNode([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
			: base(endpointDescriptor.PassThroughNonNull(nameof(endpointDescriptor)),
				nodeDescriptor.PassThroughNonNull(nameof(nodeDescriptor)))
		{
		}

		/// <summary>
		/// A copy constructor.
		/// </summary>
		/// <param name="addressSpaceNode">The node to copy.</param>
		public UAAddressSpaceNode([NotNull] UAAddressSpaceNode addressSpaceNode)
			: base(addressSpaceNode.PassThroughNonNull(nameof(addressSpaceNode)))
		{
			DisplayName = addressSpaceNode.DisplayName;
			NodeClass = addressSpaceNode.NodeClass;
		}

		/// <summary>
		/// The display name of the node, when known.
		/// </summary>
		[CanBeNull]
		public string DisplayName { get; set; }

		/// <summary>
		/// The node class of the node, when known.
		/// </summary>
		public UANodeClass NodeClass { get; set; }

		public static bool operator ==([CanBeNull] UAAddressSpaceNode first, [CanBeNull] UAAddressSpaceNode second)
		{
			return Equals(first, second);
		}

		public static bool operator !=([CanBeNull] UAAddressSpaceNode first, [CanBeNull] UAAddressSpaceNode second)
		{
			return !Equals(first, second);
		}

		/// <summary>
		/// Nodes are equal when they stand for the same node of the same endpoint.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is null)
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			if (obj.GetType() != GetType())
				return false;
			return ToAbsolute().Equals(((UAAddressSpaceNode)obj).ToAbsolute());
		}

		public override int GetHashCode()
		{
			return ToAbsolute().GetHashCode();
		}

		public override string ToString()
		{
			return DisplayName ?? NodeDescriptor.ToString();
		}

		public override object Clone()
		{
			return new UAAddressSpaceNode(this);
		}
	}
}
