using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Navigation.Internal
{
	/// <summary>
	/// Navigates the address space of OPC UA servers: the references of a node are those that browsing it returns (the
	/// OPC UA counterpart of the OPC-DA DAAddressSpaceNavigable).
	/// </summary>
	[Facet("BriviNex.EasyOpc.UA.Forms.Navigation.UAAddressSpaceNavigablePresentation, BriviNex.EasyOpcForms", "BriviNex.BaseLib.Forms.Navigation.INavigablePresentation, BriviNex.BaseLibForms", "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
	[ComVisible(false)]
	public class UAAddressSpaceNavigable : INavigable
	{
		/// <summary>
		/// Initializes a new instance that browses with the clients the given function provides.
		/// </summary>
		/// <param name="getClientFunction">Provides the client to browse with.</param>
		public UAAddressSpaceNavigable([NotNull] Func<IEasyUAClient> getClientFunction)
		{
			Always.RequiresNotNull(getClientFunction, nameof(getClientFunction));
			GetClientFunction = getClientFunction;
		}

		/// <summary>
		/// Provides the client to browse with.
		/// </summary>
		[NotNull]
		public Func<IEasyUAClient> GetClientFunction { get; }

		public object CreateNodeReferenceFilter(INavigableNode node)
		{
			Always.RequiresNotNull(node, nameof(node));
			return ObjectUtilities.Dummy;
		}

		public ValueResult<IReadOnlyList<INavigableReference>> GetNodeReferences(INavigableNode node,
			NavigableReferenceDirections referenceDirection, object referenceFilter)
		{
			Always.RequiresNotNull(node, nameof(node));
			Always.RequiresNotNull(referenceFilter, nameof(referenceFilter));

			if (!(node is UAAddressSpaceNode uaNode))
			{
				return null;
			}

			UABrowseParameters browseParameters;
			switch (referenceDirection & NavigableReferenceDirections.Both)
			{
				case NavigableReferenceDirections.Forward:
					browseParameters = UABrowseParameters.AllForwardReferences;
					break;
				case NavigableReferenceDirections.Inverse:
					browseParameters = UABrowseParameters.AllInverseReferences;
					break;
				case NavigableReferenceDirections.Both:
					browseParameters = UABrowseParameters.AllReferences;
					break;
				default:
					return ValueResult.Success<IReadOnlyList<INavigableReference>>(new List<INavigableReference>());
			}

			UANodeElementCollection nodeElements;
			try
			{
				nodeElements = GetClientFunction().Browse(uaNode.EndpointDescriptor, uaNode.NodeDescriptor, browseParameters);
			}
			catch (UAException exception)
			{
				return ValueResult.Failure<IReadOnlyList<INavigableReference>>(exception.InnerException ?? exception);
			}

			IReadOnlyList<INavigableReference> references = nodeElements
				.Select(element => (INavigableReference)new UAAddressSpaceReference(uaNode.EndpointDescriptor, element))
				.ToList();
			return ValueResult.Success(references);
		}

		public INavigableNode GetReferenceTargetNode(INavigableReference reference)
		{
			Always.RequiresNotNull(reference, nameof(reference));

			if (!(reference is UAAddressSpaceReference uaReference))
			{
				return null;
			}

			return new UAAddressSpaceNode(uaReference.EndpointDescriptor, new UANodeDescriptor((IUANodeElement)uaReference.NodeElement))
			{
				DisplayName = uaReference.NodeElement.DisplayName,
				NodeClass = uaReference.NodeElement.NodeClass
			};
		}
	}
}
