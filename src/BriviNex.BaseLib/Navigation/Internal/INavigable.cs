using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Navigation.Internal;

/// <summary>
/// Navigable Interface.
/// </summary>

[CLSCompliant(true)]
[ComVisible(false)]
[Composition.InterfaceCompositor(typeof(NavigableCompositor))]
public interface INavigable
{
    /// <summary>
    /// Reference filter combining a default criterion (such as the type of references that the node exposes), and a possible criterion provided by the client code.
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    [CanBeNull]
    object CreateNodeReferenceFilter([NotNull] INavigableNode node);

    /// <summary>
    /// Gets references of a navigable node, in specified direction.
    /// </summary>
    /// <param name="node">Source node.</param>
    /// <param name="referenceDirection">Sought reference direction.</param>
    /// <param name="referenceFilter">Sought reference filter.</param>
    /// <returns>Node references.</returns>
    /// <exception cref="ArgumentNullException"><i>node</i> is <c>null</c>.</exception>
    [CanBeNull]
    ValueResult<IReadOnlyList<INavigableReference>> GetNodeReferences([NotNull] INavigableNode node, NavigableReferenceDirections referenceDirection, [NotNull] object referenceFilter);

    /// <summary>
    /// Gets the target node of a given node reference.
    /// </summary>
    /// <param name="reference">Node reference.</param>
    /// <returns>Reference target node.</returns>
    /// <exception cref="ArgumentNullException"><i>reference</i> is <c>null</c>.</exception>
    [CanBeNull]
    INavigableNode GetReferenceTargetNode([NotNull] INavigableReference reference);
}
