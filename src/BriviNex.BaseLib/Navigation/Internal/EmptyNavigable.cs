using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Navigation.Internal
{

/// <summary>
/// Represents a navigable object which has no navigable nodes to navigate.
/// </summary>

[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class EmptyNavigable : INavigable
{
    // ============================================================================
    // INavigable INTERFACE IMPLEMENTATION
    // ============================================================================

    /// <summary>
    /// Creates an opaque sort of filter specification which can be used by the <see cref="GetNodeReferences"/> method.
    /// </summary>
    /// <param name="node">The node to create the filter for.</param>
    /// <returns>
    /// An opaque object which can be passed to the reference filter parameter
    /// of the <see cref="GetNodeReferences" /> method.
    /// </returns>
    /// <exception cref="ArgumentNullException">node</exception>
    public object CreateNodeReferenceFilter(INavigableNode node)
    {
        // The node is still validated even though no filter is produced; the returned default is
        // null.
        Always.RequiresNotNull(node, nameof(node));

        return default!;
    }

    /// <summary>
    /// Gets the references of the specified navigable node.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="referenceDirection">The reference direction.</param>
    /// <param name="referenceFilter">Filter for the references being retrieved.</param>
    /// <returns>A collection of references.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// node
    /// or
    /// referenceFilter
    /// </exception>
    public ValueResult<IReadOnlyList<INavigableReference>> GetNodeReferences(INavigableNode node, NavigableReferenceDirections referenceDirection, object referenceFilter)
    {
        // Both arguments are checked before the default (empty) result is returned. Passing the
        // null filter from CreateNodeReferenceFilter back in therefore throws.
        Always.RequiresNotNull(node, nameof(node));
        Always.RequiresNotNull(referenceFilter, nameof(referenceFilter));

        return default!;
    }

    /// <summary>
    /// Gets the reference target node.
    /// </summary>
    /// <param name="reference">The reference.</param>
    /// <returns>A navigable node.</returns>
    public INavigableNode GetReferenceTargetNode(INavigableReference reference)
    {
        // No reference ever leads anywhere here, so after validation the result is always the
        // default, which is null.
        Always.RequiresNotNull(reference, nameof(reference));

        return default!;
    }
}

}
