using JetBrains.Annotations;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Navigation.Internal
{
	/// <summary>
	/// A reference from a node of an OPC UA server's address space to another node, as navigated.
	/// </summary>
	internal class UAAddressSpaceReference : INavigableReference
	{
		public UAAddressSpaceReference([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeElement nodeElement)
		{
			EndpointDescriptor = endpointDescriptor;
			NodeElement = nodeElement;
		}

		/// <summary>
		/// The endpoint of the server.
		/// </summary>
		[NotNull]
		public UAEndpointDescriptor EndpointDescriptor { get; }

		/// <summary>
		/// The target node of the reference, as browsed.
		/// </summary>
		[NotNull]
		public UANodeElement NodeElement { get; }

		public override string ToString()
		{
			return NodeElement.IsForward ? "references" : "is referenced by";
		}
	}
}
