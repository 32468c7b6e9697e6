using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Navigation.Internal;

/// <summary>
/// A navigable that combines the navigables added to it.
/// </summary>
/// <remarks>
/// Each member answers only for the nodes and references it recognizes (and gives <c>null</c> for others), so the
/// compositor returns the first non-null answer, asking the members in the order they were added.
/// The reference filter of the compositor holds the filters of all members, in member order.
/// </remarks>
[CLSCompliant(true)]
[ComVisible(false)]
public class NavigableCompositor : InterfaceCompositorBase<INavigable>, INavigable
{
	#region INavigable Members

	/// <inheritdoc />
	[NotNull]
	public object CreateNodeReferenceFilter(INavigableNode node)
	{
		Always.RequiresNotNull(node, nameof(node));

		return Interfaces.Select(navigable => navigable.CreateNodeReferenceFilter(node)).ToArray();
	}

	/// <inheritdoc />
	public ValueResult<IReadOnlyList<INavigableReference>> GetNodeReferences(INavigableNode node,
		NavigableReferenceDirections referenceDirection, object referenceFilter)
	{
		Always.RequiresNotNull(node, nameof(node));
		Always.RequiresNotNull(referenceFilter, nameof(referenceFilter));

		INavigable[] navigables = Interfaces.ToArray();
		// A filter made by this compositor holds one filter per member; any other filter is given to all members.
		var memberFilters = referenceFilter as object[];
		bool perMember = memberFilters is not null && memberFilters.Length == navigables.Length;
		for (int index = 0; index < navigables.Length; index++)
		{
			object memberFilter = perMember ? memberFilters[index] : referenceFilter;
			if (memberFilter is null)
				continue;

			ValueResult<IReadOnlyList<INavigableReference>> result =
				navigables[index].GetNodeReferences(node, referenceDirection, memberFilter);
			if (result is not null)
				return result;
		}

		return null;
	}

	/// <inheritdoc />
	public INavigableNode GetReferenceTargetNode(INavigableReference reference)
	{
		Always.RequiresNotNull(reference, nameof(reference));

		foreach (INavigable navigable in Interfaces)
		{
			INavigableNode node = navigable.GetReferenceTargetNode(reference);
			if (node is not null)
				return node;
		}

		return null;
	}

	#endregion
}
