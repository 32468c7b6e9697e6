using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Connectivity.Point.Internal;

/// <summary>
/// A browse point service that delegates most calls to inner browse point service.
/// </summary>
/// <threadsafety
/// static="true"
/// instance="true"
/// />
[ComVisible(false)]
public class DelegatingBrowsePointService : IBrowsePointService
{
#region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="DelegatingBrowsePointService" /> class.
    /// </summary>
    /// <param name="innerBrowsePointService">Inner browse point service.</param>
    public DelegatingBrowsePointService([NotNull] IBrowsePointService innerBrowsePointService)
    {
        // Every forwarding call assumes the inner service exists, so this is the only null check
        // it needs.
        Always.RequiresNotNull(innerBrowsePointService, nameof(innerBrowsePointService));
        InnerBrowsePointService = innerBrowsePointService;
    }

#endregion

#region Private Properties

    /// <summary>
    /// Gets the inner browse point service.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IBrowsePointService InnerBrowsePointService { get; }

#endregion

#region IBrowsePointService Members

    /// <summary>
    /// Determines whether the browse point service supports the specified point type.
    /// </summary>
    /// <param name="pointType">The type of the point.</param>
    /// <returns>
    ///   <c>true</c> if the browse point service supports the specified point type; otherwise, <c>false</c>.
    /// </returns>
    /// <threadsafety static="true" instance="false" />
    public bool Supports(Type pointType)
    {
        // The argument is checked here, so a null fails with this service's own message instead of
        // whatever the inner service would do.
        Always.RequiresNotNull(pointType, nameof(pointType));
        return InnerBrowsePointService.Supports(pointType);
    }

    /// <summary>
    /// Creates an instance of <see cref="IBrowseable" /> that provides access to the specified point node type.
    /// </summary>
    /// <param name="rootNode">An opaque node that determines the type of subtree to be browsed. It is service-specific.</param>
    /// <returns>The browseable service.</returns>
    /// <remarks>
    /// For instance, in OPC browsing, it determines whether to browse from objects root or from views root.
    /// </remarks>
    /// <threadsafety static="true" instance="false" />
    public IBrowseable CreatePointBrowseable([NotNull] object rootNode)
    {
        Always.RequiresNotNull(rootNode, nameof(rootNode));
        return InnerBrowsePointService.CreatePointBrowseable(rootNode);
    }

    /// <summary>
    /// Extends an instance of <see cref="IBrowseable"/> by functionality that allows using points in place of nodes (e.g. PointNodePath instead of NodePath).
    /// </summary>
    /// <param name="browseable">The browseable to be extended.</param>
    /// <returns>The point browseable.</returns>
    /// <threadsafety static="true" instance="false" />
    public IBrowseable ExtendBrowseable(IBrowseable browseable)
    {
        // The browseable is checked inline before it is passed on, and the inner result is
        // returned unchanged.
        return InnerBrowsePointService.ExtendBrowseable(Always.PassThroughNonNull(browseable, nameof(browseable)));
    }

    /// <summary>
    /// Determines whether the specified node is a point node, as well as a node that can be returned from the
    /// <see cref="IBrowseableObject.GetChildren" /> method.
    /// </summary>
    /// <param name="node">The node object.</param>
    /// <returns>
    /// <b>True</b> if the specified node is (browsable point) node object; otherwise, <b>false</b>.
    /// </returns>
    /// <threadsafety static="true" instance="false" />
    public bool IsPointNode(object node)
    {
        Always.RequiresNotNull(node);
        return InnerBrowsePointService.IsPointNode(node);
    }

    /// <summary>
    /// Returns the node path corresponding to the specified point.
    /// Performs an operation that is inverse to <see cref="PointFromNodePath" />.
    /// </summary>
    /// <param name="point">The point.</param>
    /// <returns>Node path of same point node type.</returns>
    /// <threadsafety static="true" instance="false" />
    public IEnumerable<object> NodePathFromPoint(object point)
    {
        // There is no null check here, so a null point is passed straight through to the inner
        // service.
        return InnerBrowsePointService.NodePathFromPoint(point);
    }

    /// <summary>
    /// Returns a point corresponding to the specified node path.
    /// This operation is compatible with node paths returned from (cached) browsing nodes
    /// using <see cref="IBrowseable.GetChildren" />.
    /// If the node path does not refer to an already cached node object,
    /// it causes all the nodes in the path to be cached.
    /// (This is a reason why the return type is not simply a collection.)
    /// Performs an operation that is inverse to <see cref="NodePathFromPoint" />.
    /// </summary>
    /// <remarks>
    /// In DA 2.05 address spacec, looking for branch node 1/2/3/4 will return an enumerator that
    /// will collection objects "1", "2", "3", "4".
    /// However, <b>the node "4" is located under different branches</b>, so actually the node path
    /// is ambiguous. The current behavior is that "4" will be written as a node path because of
    /// ease of implementation.
    /// See also the note on <see cref="IBrowseable" /> regarding the node path.
    /// </remarks>
    /// <param name="nodePath">The node path.</param>
    /// <returns>The point.</returns>
    /// <threadsafety static="true" instance="false" />
    public object? PointFromNodePath(IEnumerable<object> nodePath)
    {
        // A list is used as it is. Any other sequence is materialized once, so the element check
        // below and the inner call see the same items, even when the sequence can only be
        // enumerated once. A null path leaves the list null for the check to reject.
        IList<object>? nodePathList = (nodePath as IList<object>) ?? nodePath?.ToList();
        Always.RequiresAllNotNull(nodePathList, nameof(nodePath));
        // The materialized list is passed instead of the original sequence, so the inner service
        // does not enumerate it a second time.
        return InnerBrowsePointService.PointFromNodePath(nodePathList!);
    }

    #endregion
}
