namespace BriviNex.BaseLib.Connectivity.Point
{

#region Using directives

using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

#endregion

/// <summary>
/// <see cref="IPointWriter"/> implementation for failing writes, for testing purposes.
/// </summary>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[InheritTesters(false)]
public class FailingPointWriter : PointActor, IPointWriter
{
	#region Public Constructor

	/// <summary>
	/// Initializes a new <see cref="FailingPointWriter"/> instance.
	/// </summary>
	/// <param name="failArgumentsAction">Action to execute on the arguments to implement failing on 'Write' operation.
	/// Must not be a null reference.</param>
	/// <exception cref="ArgumentNullException">
	///   <para>Parameter <paramref name="failArgumentsAction" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	public FailingPointWriter(
		[NotNull] Action<object> failArgumentsAction)
	{
		#region Requires

		// Checked here so that Write can call the action without a null test.
		Always.RequiresNotNull(failArgumentsAction, nameof(failArgumentsAction));

		#endregion

		_failArgumentsAction = failArgumentsAction;
	}


	#endregion

	#region Public Properties

	/// <summary>
	/// Action to execute on the arguments to implement failing on 'Write' operation. For testing purposes.
	/// Never a null reference.
	/// </summary>
	[NotNull]
	public Action<object> FailArgumentsAction
	{
		[Pure]
		get { return _failArgumentsAction; }
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Performs a 'Write' operation using a point specification that depends directly on the point type.
	/// </summary>
	/// <param name="point">Point specification. Must not be a null reference.</param>
	/// <param name="parameters">Parameters of the operation. Must not be a null reference.</param>
	/// <param name="arguments">Arguments of the operation. Must not be a null reference.</param>
	/// <exception cref="ArgumentNullException">
	///   <para>Parameter <paramref name="point" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>
	///   <para>- or -</para>
	///   <para>Parameter <paramref name="parameters" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>
	///   <para>- or -</para>
	///   <para>Parameter <paramref name="arguments" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>.
	/// </exception>
	public void Write([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
	{
		#region Requires

		Always.RequiresNotNull(point, nameof(point));
		Always.RequiresNotNull(parameters, nameof(parameters));
		Always.RequiresNotNull(arguments, nameof(arguments));

		#endregion

		// Nothing is written and IsFrozen is never consulted. The action alone decides the
		// outcome, and its exceptions propagate to the caller.
		FailArgumentsAction(arguments);
	}

	#endregion

	#region Private Fields

	[NotNull]
	private readonly Action<object> _failArgumentsAction;

	#endregion

	#region Object Invariant

	/// <summary>
	/// This method is required by the Microsoft Code Contracts for .NET.
	/// </summary>
	[UsedImplicitly]
	void ObjectInvariant()
	{
	}

	#endregion
}

}
