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
/// <see cref="IPointReader"/> implementation for failing reads, for testing purposes.
/// </summary>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[InheritTesters(false)]
public class FailingPointReader : PointActor, IPointReader
{
	#region Public Constructor

	/// <summary>
	/// Initializes a new <see cref="FailingPointReader"/> instance.
	/// </summary>
	/// <param name="failArgumentsAction">Action to execute on the arguments to implement failing on 'Read' operation.
	/// Must not be a null reference.</param>
	/// <exception cref="ArgumentNullException">
	///   <para>Parameter <paramref name="failArgumentsAction" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	public FailingPointReader(
		[NotNull] Action<object> failArgumentsAction)
	{
		#region Requires

		// Checked here so that Read can call the action without a null test.
		Always.RequiresNotNull(failArgumentsAction, nameof(failArgumentsAction));

		#endregion

		// Fixed for the lifetime of the instance. There is no setter.
		_failArgumentsAction = failArgumentsAction;
	}


	#endregion

	#region Public Properties

	/// <summary>
	/// Action to execute on the arguments to implement failing on 'Read' operation. For testing purposes.
	/// Never a null reference.
	/// </summary>
	[NotNull]
	public Action<object> FailArgumentsAction
	{
		// Always returns the instance passed to the constructor.
		[Pure]
		get { return _failArgumentsAction; }
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Performs a 'Read' operation using a point specification that depends directly on the point type.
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
	public void Read([NotNull] object point, [NotNull] object parameters, [NotNull] object arguments)
	{
		#region Requires

		// The arguments are validated as for a real reader, so null input throws rather than
		// reaching the action.
		Always.RequiresNotNull(point, nameof(point));
		Always.RequiresNotNull(parameters, nameof(parameters));
		Always.RequiresNotNull(arguments, nameof(arguments));

		#endregion

		// Nothing is read and IsFrozen is never consulted, so freezing has no effect. Whatever the
		// action does to the arguments is the whole outcome, and an exception from it propagates
		// to the caller.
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
