namespace BriviNex.BaseLib.Connectivity.Point;

/// <summary>
///    An interface for services that enable browsing of points themselves.
/// </summary>
[System.Diagnostics.Contracts.ContractClass(typeof(BrowsePointServiceContract))]
[BaseLib.Composition.InterfaceCompositor(typeof(Composition.BrowsePointServiceCompositor))]
[System.Runtime.InteropServices.ComVisible(false)]
[System.CLSCompliant(true)]
public interface IBrowsePointService : IPointService
{
    /// <summary>
    ///    Creates a browseable entity over the underlying hierarchy.
    /// </summary>
    /// <param name="rootNode">
    ///    Root node of the hierarchy.
    /// </param>
    /// <returns>
    ///    The browseable object.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    Browsing.IBrowseable CreateBrowseable([JetBrains.Annotations.NotNull] object rootNode);

    /// <summary>
    ///    Determines whether a given node can be used as a point.
    /// </summary>
    /// <param name="node">
    ///    The node to examine.
    /// </param>
    /// <returns>
    ///    true if the <paramref name="node"/> can be used as a point; false otherwise.
    /// </returns>
    bool IsPointNode([JetBrains.Annotations.NotNull] object node);

    /// <summary>
    ///    Gets a path of nodes from a given point.
    /// </summary>
    /// <param name="point">
    ///    The point to get a node path from.
    /// </param>
    /// <returns>
    ///    Path of nodes, from root-most to most child-most.
    /// </returns>
    /// <seealso cref="PointFromNodePath"/>
    [JetBrains.Annotations.NotNull]
    System.Collections.Generic.IEnumerable<object> NodePathFromPoint([JetBrains.Annotations.CanBeNull] object point);

    /// <summary>
    ///    Gets a point from a given path of nodes.
    /// </summary>
    /// <param name="nodePath">
    ///    Path of nodes, from root-most to most child-most.
    /// </param>
    /// <returns>
    ///    Point corresponding to the <paramref name="nodePath"/>;
    ///    null if the path of nodes could not be interpreted as a point.
    /// </returns>
    /// <seealso cref="NodePathFromPoint"/>
    [JetBrains.Annotations.CanBeNull]
    object PointFromNodePath([JetBrains.Annotations.NotNull] System.Collections.Generic.IEnumerable<object> nodePath);
}
