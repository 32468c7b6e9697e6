namespace BriviNex.BaseLib.Connectivity.Point
{

#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;

#endregion

/// <summary>
/// Dummy class implementing the browsing services that the derived class'es author did not implement.
/// Can also be used as a base class for browsing providers that implement <see cref="IBrowsePointService"/>
/// but are not prepared for browsing.
/// </summary>
/// <seealso cref="IBrowsePointService" />
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[Instances("BriviNex.BaseLibFactory.Connectivity.Point.EmptyBrowsePointServiceInstances, BriviNex.BaseLibFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TestOption("UnequalTest", false)] // Two instances are not equal, in-line. Must compare by reference, for example.
[Serializable]
// ReSharper disable once ClassNeverInstantiated.Global
public class EmptyBrowsePointService : IBrowsePointService
{
	/// <summary>
	/// Gets a value indicating whether this service supports a point of the specified type.
	/// </summary>
	/// <param name="pointType">Type of the point. Must not be a null reference.</param>
	/// <returns>
	///   <c>true</c> if this service supports point of the specified type; otherwise, <c>false</c>.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <para>Parameter <paramref name="pointType" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>.
	/// </exception>
	/// <exception cref="LicensingException">
	/// Composite might be needed to initialize the licensing scheme but it is not available.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	[Throws(typeof(LicensingException))]
	public bool Supports([NotNull] Type pointType)
	{
		#region Preconditions
		// Null is rejected first, so a null argument throws instead of returning false.
		Always.RequiresNotNull(pointType, nameof(pointType));
		#endregion

		// No point type is ever supported.
		return false;
	}

	/// <summary>
	/// Creates a browsable object that represents a single point.
	/// </summary>
	/// <param name="rootNode">Root node specification. Must not be a null reference.</param>
	/// <returns>
	/// Browsable instance with properties corresponding to the point. Never a null reference.
	/// </returns>
	/// <exception cref="T:System.ArgumentNullException">
	///   <para>Parameter <paramref name="rootNode" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	public IBrowseable CreatePointBrowseable([NotNull] object rootNode)
	{
		#region Preconditions

		// Null is rejected even though the root node is not otherwise used.
		Always.RequiresNotNull(rootNode, nameof(rootNode));

		#endregion

		// A new instance is returned on each call, never null and never shared between callers.
		return new EmptyBrowseable();
	}

	/// <summary>
	/// Extends the capabilities of the browseable object to browse this service, so that it can be used
	/// as the root node of another browseable object.
	/// </summary>
	/// <param name="browseable">Browseable to extend. Must not be a null reference.</param>
	/// <returns>
	/// Extended browseable, or <paramref name="browseable"/> if the service has no capabilities
	/// to contribute to the browseable object. Never a null reference.
	/// </returns>
	/// <exception cref="T:System.ArgumentNullException">
	///   <para>Parameter <paramref name="browseable" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	public IBrowseable ExtendBrowseable(IBrowseable browseable)
	{
		// The input is returned unchanged after the null check, because this service adds no
		// capabilities.
		return Always.PassThroughNonNull(browseable, nameof(browseable));
	}

	/// <summary>
	/// Gets a value indicating whether the specified node represents a point.
	/// </summary>
	/// <param name="node">The node. Must not be a null reference.</param>
	/// <returns>
	///   <c>true</c> if the node represents a point; otherwise, <c>false</c>.
	/// </returns>
	/// <exception cref="T:System.ArgumentNullException">
	///   <para>Parameter <paramref name="node" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>.
	/// </exception>
	[Throws(typeof(ArgumentNullException), typeof(ObjectDisposedException))]
	[UsedImplicitly]
	public bool IsPointNode([NotNull] object node)
	{
		#region Preconditions

		// Null is rejected first, so a null node throws instead of returning false.
		Always.RequiresNotNull(node, nameof(node));

		#endregion

		// No node is ever reported as a point.
		return false;
	}

	/// <summary>
	/// Returns node path from point specification, if possible.
	/// </summary>
	/// <param name="point">The point. Can be null reference (<b>Nothing</b> in Visual Basic).</param>
	/// <returns>Node path. Never a null reference; always an empty sequence, because this
	/// service does not support node paths.</returns>
	/// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
	[Throws(typeof(ObjectDisposedException))]
	[UsedImplicitly]
	[NotNull]
	[ElementsCanBeNull]
	public IEnumerable<object> NodePathFromPoint([CanBeNull] object point)
	{
		// The point is ignored and may be null. The result is always empty, never null.
		return Enumerable.Empty<object>();
	}

	/// <summary>
	/// Returns point specification from node path.
	/// </summary>
	/// <param name="nodePath">The node path. Must not be a null reference.</param>
	/// <returns>Point specification. Can be a null reference (<b>Nothing</b> in Visual Basic).</returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="nodePath" /> is a null reference (<b>Nothing</b> in Visual Basic) or
	/// contains a null instances.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	// ReSharper disable once UnusedMember.Global
	[CanBeNull]
	public object PointFromNodePath([CanBeNull] [ElementsCanBeNull] IEnumerable<object> nodePath)
	{
		#region Preconditions

		// A null sequence or a null element throws, even though the result is always null. The
		// sequence is enumerated by this check, so a single-pass sequence is consumed.
		Always.RequiresAllNotNull(nodePath, nameof(nodePath));

		#endregion

		// Null here means no point corresponds to the path.
		return null;
	}
}

}
