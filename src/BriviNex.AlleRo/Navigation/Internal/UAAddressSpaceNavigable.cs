// Navigation in the address space of OPC UA servers (what the connectivity's address space service creates): the forward
// references of a node (UAAddressSpaceReference) are the nodes browsed under it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Navigation.Internal;

/// <summary>
/// Navigates the address space of OPC UA servers.
/// </summary>
[ComVisible(false)]
public class UAAddressSpaceNavigable : INavigable
{
	public UAAddressSpaceNavigable([NotNull] Func<IEasyUAClient> getClientFunction)
	{
		GetClientFunction = Always.PassThroughNonNull(getClientFunction, nameof(getClientFunction));
	}

	/// <summary>The function that provides the client to browse with.</summary>
	[NotNull]
	public Func<IEasyUAClient> GetClientFunction { get; }

	public object CreateNodeReferenceFilter(INavigableNode node)
	{
		Always.RequiresNotNull(node, nameof(node));
		// The references are not filtered; the browse parameters decide which ones are followed.
		return UABrowseParameters.AllForwardReferences;
	}

	public ValueResult<IReadOnlyList<INavigableReference>> GetNodeReferences(INavigableNode node, NavigableReferenceDirections referenceDirection,
		object referenceFilter)
	{
		Always.RequiresNotNull(node, nameof(node));
		Always.RequiresNotNull(referenceFilter, nameof(referenceFilter));

		if (!(node is UAAddressSpaceNode uaNode))
			return null;
		var referenceList = new List<INavigableReference>();
		if (referenceDirection != NavigableReferenceDirections.Forward)
			return ValueResult.Success<IReadOnlyList<INavigableReference>>(referenceList);

		var browseParameters = referenceFilter as UABrowseParameters ?? UABrowseParameters.AllForwardReferences;
		UANodeElementCollection nodeElements;
		try
		{
			nodeElements = GetClientFunction().Browse(uaNode.EndpointDescriptor, uaNode.NodeDescriptor, browseParameters);
		}
		catch (UAException exception)
		{
			return ValueResult.Failure<IReadOnlyList<INavigableReference>>(exception.InnerException ?? exception);
		}
		referenceList.AddRange(nodeElements.Select(element => new UAAddressSpaceReference(uaNode.EndpointDescriptor, element)));
		return ValueResult.Success<IReadOnlyList<INavigableReference>>(referenceList);
	}

	public INavigableNode GetReferenceTargetNode(INavigableReference reference)
	{
		Always.RequiresNotNull(reference, nameof(reference));
		if (!(reference is UAAddressSpaceReference uaReference))
			return null;
		return new UAAddressSpaceNode(uaReference.EndpointDescriptor, uaReference.NodeDescriptor)
		{
			DisplayName = uaReference.NodeDisplayName,
			NodeClass = uaReference.NodeClass
		};
	}
}
