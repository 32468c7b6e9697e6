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
/// <see cref="IPointSubscriber"/> implementation for failing subscribes, for testing purposes.
/// </summary>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[InheritTesters(false)]
public class FailingPointSubscriber : PointActor, IPointSubscriber
{
	#region Public Constructor

	/// <summary>
	/// Initializes a new <see cref="FailingPointSubscriber"/> instance.
	/// </summary>
	/// <param name="failArgumentsAction">Action to execute on the arguments to implement failing on 'Subscribe' operation.
	/// Must not be a null reference.</param>
	/// <exception cref="ArgumentNullException">
	///   <para>Parameter <paramref name="failArgumentsAction" /> is a null reference (<b>Nothing</b> in Visual Basic)</para>.
	/// </exception>
	[Throws(typeof(ArgumentNullException))]
	public FailingPointSubscriber(
		[NotNull] Action<object> failArgumentsAction)
	{
		#region Requires

		// Checked here so that Subscribe can call the action without a null test.
		Always.RequiresNotNull(failArgumentsAction, nameof(failArgumentsAction));

		#endregion

		_failArgumentsAction = failArgumentsAction;
	}


	#endregion

	#region Public Properties

	/// <summary>
	/// Action to execute on the arguments to implement failing on 'Subscribe' operation. For testing purposes.
	/// Never a null reference.
	/// </summary>
	[NotNull]
	public Action<object> FailArgumentsAction
	{
		[Pure]
		get { return _failArgumentsAction; }
	}

	#endregion

	#region Implementation of IPointSubscriber

	/// <summary>
	/// Nothing is subscribed and no server handle exists. Freezing has no effect on this method.
	/// </summary>
	public object Subscribe(object state, object point, object parameters, object arguments)
	{
		#region Requires

		Always.RequiresNotNull(point, nameof(point));
		Always.RequiresNotNull(parameters, nameof(parameters));
		Always.RequiresNotNull(arguments, nameof(arguments));

		#endregion

		// An exception from the action leaves Subscribe before PointChanged is raised.
		FailArgumentsAction(arguments);

		// Raised synchronously on the calling thread, before the caller has received a handle.
		PointChanged?.Invoke(this, new PointChangedEventArgs(state, point, parameters, arguments));

		// The handle is always null. Unsubscribe ignores its argument, so passing this null back
		// is accepted.
		return null;
	}

	/// <summary>
	/// Does nothing, so any handle, including null or an unknown one, is accepted without error.
	/// </summary>
	public void Unsubscribe(object handle)
	{
	}

	#endregion

	#region Event Producers

	/// <summary>
	/// Occurs when the value changes.
	/// </summary>
	/// <exception cref="ArgumentException">
	///   <para>The specified event handler is not serializable.</para>
	///   <para>-or-</para>
	///   <para><paramref name="value" /> is not a delegate.</para>
	/// </exception>
	/// <exception cref="ArgumentNullException">
	///   <para>The specified event handler is a null reference (<b>Nothing</b> in Visual Basic).</para>
	///   <para>- or -</para>
	///   <para>The target of the specified event handler cannot be serialized.</para>
	/// </exception>
	[field: NonSerialized]
	public event EventHandler<PointChangedEventArgs> PointChanged;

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
