using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// <summary>
/// Creates browseable from a hierarchy of nodes using a point "convention".
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[InterfaceCompositor(typeof(Composition.BrowsePointServiceCompositor))]
public interface IBrowsePointService : IPointService
{
    /// <summary>
    /// Creates a browseable from a hierarchy of nodes using a point "convention".
    /// </summary>
    /// <param name="rootNode">
    /// The root node.
    /// </param>
    /// <returns>
    /// A browseable object according to the specified node.
    /// </returns>
    [NotNull]
    IBrowseable CreatePointBrowseable([NotNull] object rootNode);

    /// <summary>
    /// Creates a new browseable based on an existing browseable. Node children that are supported as points
    /// get custom decoration and custom "capabilities" (ie. they are "extended").
    /// </summary>
    /// <param name="browseable">
    /// The existing browseable to be extended. Cannot be <see langword="null" />.
    /// </param>
    /// <returns>
    /// The extended browseable instance.
    /// </returns>
    [NotNull]
    [MustUseReturnValue]
    IBrowseable ExtendBrowseable([NotNull] IBrowseable browseable);

    /// <summary>
    /// Indicates if a node represents a point.
    /// </summary>
    /// <param name="node">
    /// The node.
    /// </param>
    /// <returns>
    /// True if the node is a point node.
    /// </returns>
    bool IsPointNode([NotNull] object node);

    /// <summary>
    /// Creates a node path from given point.
    /// </summary>
    /// <param name="point">
    /// The point.
    /// </param>
    /// <returns>
    /// Sequence representing the node path. Can be empty, but not null.
    /// </returns>
    [NotNull]
    IEnumerable<object> NodePathFromPoint([CanBeNull] object point);

    /// <summary>
    /// Creates a point from given sequence representing a node path.
    /// </summary>
    /// <param name="nodePath">
    /// Path in the address space of the server.
    /// </param>
    /// <returns>
    /// The point.
    /// </returns>
    [CanBeNull]
    object PointFromNodePath([NotNull] IEnumerable<object> nodePath);
}

}
