using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Connectivity.Point.Internal;

/// <summary>
/// Browse point service that does nothing and has no childen.
/// </summary>
/// <threadsafety
/// static="true"
/// instance="true"
/// />
[CLSCompliant(true)]
[ComVisible(false)]
[Testing.Instances("BriviNex.BaseLibFactory.Connectivity.Point.EmptyBrowsePointServiceInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Testing.TestOption("UnequalTest", false)]
[Serializable]
public class EmptyBrowsePointService : IBrowsePointService
{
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
        // No point type is supported, but a null type still throws, so callers get the same
        // argument contract as from a real service.
        Always.RequiresNotNull(pointType, nameof(pointType));
        return false;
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
        // A new empty browseable is returned for any non-null root node, so callers never receive
        // null.
        return new EmptyBrowseable();
    }

    /// <summary>
    /// Extends an instance of <see cref="IBrowseable"/> by functionality that allows using points in place of nodes (e.g. PointNodePath instead of NodePath).
    /// </summary>
    /// <param name="browseable">The browseable to be extended.</param>
    /// <returns>The point browseable.</returns>
    /// <threadsafety static="true" instance="false" />
    public IBrowseable ExtendBrowseable(IBrowseable browseable)
    {
        // The browseable is returned unchanged, because there are no point nodes to add on top of
        // it.
        return Always.PassThroughNonNull(browseable, nameof(browseable));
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
        // No node is ever a point node here; a null node still throws.
        return false;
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
        // An empty path is returned for any point, including null, because nothing is checked
        // before returning.
        return Array.Empty<object>();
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
        // A null path or a null element still throws, even though the result is always null.
        Always.RequiresAllNotNull(nodePath, nameof(nodePath));
        return null;
    }

#endregion
}
