namespace BriviNex.BaseLib.Connectivity.Point
{

#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Licensing;

#endregion

/// <summary>
/// Base class for point services that wrap another service.
/// </summary>
/// <seealso cref="BriviNex.BaseLib.Connectivity.Point.IBrowsePointService" />
[System.Runtime.InteropServices.ComVisible(false)]
// ReSharper disable once ClassNeverInstantiated.Global
public class DelegatingBrowsePointService : IBrowsePointService
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DelegatingBrowsePointService" /> class.
	/// </summary>
	/// <param name="innerBrowsePointService">The browse point service to wrap (decorate).</param>
	[Throws(typeof(ArgumentNullException))]
	public DelegatingBrowsePointService([NotNull] IBrowsePointService innerBrowsePointService)
	{
		#region Preconditions

		// Validated once here, so every forwarding member can use the inner service without a null
		// test.
		Always.RequiresNotNull(innerBrowsePointService, nameof(innerBrowsePointService));

		#endregion

		// Remember
		InnerBrowsePointService = innerBrowsePointService;
	}

	/// <summary>
	/// Gets the <see cref="IBrowsePointService" /> which is wrapped by this instance.
	/// </summary>
	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[NotNull]
	private IBrowsePointService InnerBrowsePointService { get; }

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
	[Throws(typeof(ArgumentNullException), typeof(LicensingException))]
	public bool Supports([NotNull] Type pointType)
	{
		#region Preconditions
		// Each forwarding member repeats the argument check, so a null argument fails here under
		// this method's parameter name before the inner service is reached.
		Always.RequiresNotNull(pointType, nameof(pointType));
		#endregion

		return InnerBrowsePointService.Supports(pointType);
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
		Always.RequiresNotNull(rootNode, nameof(rootNode));
		#endregion

		return InnerBrowsePointService.CreatePointBrowseable(rootNode);
	}

	/// <summary>
	/// Extends the capabilities of the browseable object to browse this service, so that it can be used
	/// as the root node of another browseable object.
	/// </summary>
	/// <param name="browseable">Browseable to extend. Must not be a null reference.</param>
	/// <returns>
	/// Extended browseable, or <paramref name="browseable" /> if the service has no capabilities
	/// to contribute to the browseable object. Never a null reference.
	/// </returns>
	/// <exception cref="T:System.ArgumentNullException">
	///   <para>Parameter <paramref name="browseable" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	public IBrowseable ExtendBrowseable(IBrowseable browseable)
	{
		// The check and the forward happen in one expression, so a null browseable never reaches
		// the inner service.
		return InnerBrowsePointService.ExtendBrowseable(Always.PassThroughNonNull(browseable, nameof(browseable)));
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
	public bool IsPointNode([NotNull] object node)
	{
		#region Preconditions
		Always.RequiresNotNull(node, nameof(node));
		#endregion

		return InnerBrowsePointService.IsPointNode(node);
	}

	/// <summary>
	/// Returns node path from point specification.
	/// </summary>
	/// <param name="point">The point. Can be null reference (<b>Nothing</b> in Visual Basic).</param>
	/// <returns>Node path. Never a null reference.
	/// Can be an empty 1-D array if the service does not support node paths, or if path cannot be determined.</returns>
	/// <exception cref="ObjectDisposedException">The object has been disposed.</exception>
	[Throws(typeof(ObjectDisposedException))]
	[NotNull]
	[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
		Justification = HelpMicrosoftDesignCA1062.Text)]
	public IEnumerable<object> NodePathFromPoint(object point)
	{
		// Forwarded unchecked, because a null point is allowed by this method's contract.
		return InnerBrowsePointService.NodePathFromPoint(point);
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
	public object PointFromNodePath([CanBeNull] [ElementsCanBeNull] IEnumerable<object> nodePath)
	{
		// The sequence is materialized once, so a single-pass sequence is not used up by the check
		// and the same elements are both checked and forwarded. An existing IList is used as it
		// is, without a copy. Null stays null so the precondition reports it.
		var nodePathList = (nodePath == null) ? null : nodePath as IList<object> ?? nodePath.ToList();

		#region Preconditions
		// Rejects a null list and any null element before the inner service is called.
		Always.RequiresAllNotNull(nodePathList, nameof(nodePath));
		#endregion

		return InnerBrowsePointService.PointFromNodePath(nodePathList);
	}
}

}
