namespace BriviNex.BaseLib.Connectivity.Point
{

#region Using directives

using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Testing;

#endregion

/// <summary>
/// Abstract base class for implementations of <see cref="IPointActor" />.
/// Exposes <see cref="Freeze" /> and <see cref="Thaw" /> methods and an
/// overridable <see cref="OnFreeze" /> and <see cref="OnThaw" /> methods
/// doing a job.
/// </summary>
/// <remarks>
/// This implementation is not multithread-safe per se, so actual
/// producer objects that inherit from this one still have
/// to synchronize <see cref="Freeze" />, <see cref="Thaw" /> and
/// <see cref="IPointActor" /> method calls against other calls of
/// the same class, with an eye on <see cref="IsFrozen" />. However the class
/// also exposes the <see cref="Serialize"/> object (of a reference type) to
/// synchronize against, and optionally to lock itself. This locking
/// shall be implemented by derived classes. Implementations of
/// <see cref="IPointActor" /> by derived classes must properly lock <see cref="Serialize"/>
/// in their own code.
/// </remarks>
[CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class PointActor : IPointActor
{
	#region Public Properties

	/// <summary>
	/// Gets the frozen state of the actor. If the actor is frozen, operations and
	/// subscriptions are queued for later "bulk execution" rather than executed
	/// at once.
	/// Use <see cref="Freeze" /> and <see cref="Thaw" /> methods to change the value.
	/// </summary>
	/// <value>true if the object is frozen; otherwise false.</value>
	public bool IsFrozen
	{
		get { return _frozen; }
		// _frozen is updated before the hook runs, so IsFrozen already reports the new state
		// inside OnFreeze and OnThaw. Setting the same value returns early, so a second Freeze
		// does not discard queued requests and a second Thaw does not run them again. Freezes are
		// not counted, so one Thaw ends any number of Freezes.
		private set
		{
			// Shortcut
			if (value == _frozen)
				return;
			// Update the value
			_frozen = value;
			// Apply "freeze" or "thaw" logic
			if (_frozen)
				OnFreeze();
			else
				OnThaw();
		}
	}

	#endregion

	#region Public Methods

	/// <summary>
	/// Freezes the object. If the object is frozen, operations and
	/// subscriptions are queued for later "bulk execution" rather than executed
	/// at once.
	/// </summary>
	public void Freeze()
	{
		// OnFreeze runs while this lock is held. Derived hooks may lock Serialize again because
		// Monitor locks are reentrant.
		lock (_serialize)
			IsFrozen = true;
	}

	/// <summary>
	/// Thaws the object. If the object is not frozen, operations and
	/// subscriptions are performed at once (rather than queued).
	/// The thawing triggers the "bulk execution" immediately.
	/// </summary>
	public void Thaw()
	{
		// The bulk execution in OnThaw runs entirely inside this lock, so other callers locking
		// Serialize wait until it finishes.
		lock (_serialize)
			IsFrozen = false;
	}

	#endregion

	#region Protected Properties and Methods

	/// <summary>
	/// Gets the object for serialization of actor operations.
	/// Implementations of <see cref="IPointActor"/> by derived classes must properly serialize their own code.
	/// </summary>
	/// <value>The object for serialization.
	/// This property never returns a null reference.</value>
	[NotNull]
	protected object Serialize
	{
		// The same object on every call, which makes it a stable lock target for derived classes.
		get { return _serialize; }
	}

	/// <summary>
	/// Called when the object is being frozen.
	/// </summary>
	protected virtual void OnFreeze()
	{
	}

	/// <summary>
	/// Called when the object is being thawed.
	/// This typically implies a "bulk execution" of queued requests.
	/// </summary>
	protected virtual void OnThaw()
	{
	}

	#endregion

	#region Private Fields

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	[NotNull]
	private readonly object _serialize = new object();

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool _frozen;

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
