/*
 * Gives a browse point service that recognizes no point types and no point nodes, for use where no
 * real service is configured. Each method still checks its arguments and then returns a fixed
 * neutral answer. Support and node tests give false, a root gives a new empty browseable, and an
 * extend request returns the caller's browseable. A point gives an empty path, and a path gives a
 * null point.
 */
using System;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Connectivity.Point.Internal
{

/// This implementation of a point tag browse point service supports no point types and is normally only used as a default.
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Instances(
    "BriviNex.BaseLibFactory.Connectivity.Point.EmptyBrowsePointServiceInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"
)]
[Tester(
    "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(
    "BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(
    "BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(
    "BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(
    "BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester(
    "BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TestOption("UnequalTest", false)]
public class EmptyBrowsePointService : IBrowsePointService
{
    public bool Supports(Type pointType)
    {
        // Code Contracts
        Always.RequiresNotNull(pointType, nameof(pointType));

        return false;
    }

    public IBrowseable CreatePointBrowseable(object rootNode)
    {
        // Code Contracts
        Always.RequiresNotNull(rootNode, nameof(rootNode));

        // A new EmptyBrowseable is built on every call rather than one instance being reused.
        return new EmptyBrowseable();
    }

    public IBrowseable ExtendBrowseable(IBrowseable browseable)
    {
        // Nothing is added: the browseable only goes through the null check before being returned.
        return browseable.PassThroughNonNull(nameof(browseable));
    }

    public bool IsPointNode(object node)
    {
        // Code Contracts
        Always.RequiresNotNull(node, nameof(node));

        return false;
    }

    public System.Collections.Generic.IEnumerable<object> NodePathFromPoint(object point)
    {
        // The point is not inspected or checked, so every input, null included, yields an empty
        // path.
        return System.Linq.Enumerable.Empty<object>();
    }

    public object PointFromNodePath(System.Collections.Generic.IEnumerable<object> nodePath)
    {
        // Code Contracts
        Always.RequiresAllNotNull(nodePath, nameof(nodePath));

        return null;
    }
}

} // namespace BriviNex.BaseLib.Connectivity.Point.Internal
