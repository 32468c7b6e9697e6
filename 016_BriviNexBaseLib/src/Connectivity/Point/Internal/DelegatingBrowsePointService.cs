/*
 * Wraps another browse point service and passes every call on to it, checking arguments for null
 * at this layer first. The inner service is fixed at construction and is never replaced. Apart
 * from the argument checks, the only work done here is turning a node path into a list once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// A browse service that delegates to another service.
[ComVisible(false)]
public class DelegatingBrowsePointService : IBrowsePointService
{
    /// Initializes a new instance of
    /// The contained .
    public DelegatingBrowsePointService([NotNull] IBrowsePointService innerBrowsePointService)
    {
        // Code Contracts
        Always.RequiresNotNull(innerBrowsePointService, nameof(innerBrowsePointService));

        // Assign properties
        InnerBrowsePointService = innerBrowsePointService;
    }

    /// The inner .
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IBrowsePointService InnerBrowsePointService { get; }

    public bool Supports(Type pointType)
    {
        // Code Contracts
        Always.RequiresNotNull(pointType, nameof(pointType));

        return InnerBrowsePointService.Supports(pointType);
    }

    public IBrowseable CreatePointBrowseable(object rootNode)
    {
        // Code Contracts
        Always.RequiresNotNull(rootNode, nameof(rootNode));

        return InnerBrowsePointService.CreatePointBrowseable(rootNode);
    }

    public IBrowseable ExtendBrowseable(IBrowseable browseable)
    {
        return InnerBrowsePointService.ExtendBrowseable(browseable.PassThroughNonNull(nameof(browseable)));
    }

    public bool IsPointNode(object node)
    {
        // Code Contracts
        Always.RequiresNotNull(node, nameof(node));
        return InnerBrowsePointService.IsPointNode(node);
    }

    public IEnumerable<object> NodePathFromPoint(object point)
    {
        // No null check is made on point here; whatever is given reaches the inner service as is.
        return InnerBrowsePointService.NodePathFromPoint(point);
    }

    public object PointFromNodePath(IEnumerable<object> nodePath)
    {
        // The path is materialized once: a list is reused as is, any other sequence is copied with
        // ToList, and null stays null. The element check and the inner service therefore see the
        // same elements, and a lazy query is enumerated only once here.
        IList<object> nodePathList = nodePath == null ? null : nodePath as IList<object> ?? nodePath.ToList();

        Always.RequiresAllNotNull(nodePathList, nameof(nodePath));

        return InnerBrowsePointService.PointFromNodePath(nodePathList);
    }
    
}

} // namespace BriviNex.BaseLib.Connectivity.Point.Internal
