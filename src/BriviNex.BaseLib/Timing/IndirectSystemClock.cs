using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Timing;

/// <summary>
/// Time measuring abstraction that is a wrapper of other time measuring abstraction, which it gets from a property.
/// </summary>
/// <remarks>
/// Useful for replacing time in other places, e.g. for testing. The actual time measuring abstraction is then specified via <see cref="Target"/>.
/// </remarks>
/// ------------------------------------------------------------------------------------------------
/// <seealso cref="ISystemClock"/>
[CLSCompliant(true)]
[ComVisible(false)]
public class IndirectSystemClock : ISystemClock
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="target">Time measuring abstraction.  Cannot be a null reference.</param>
	/// ------------------------------------------------------------------------
	public IndirectSystemClock([NotNull] ISystemClock target)
	{
		// A null target is rejected up front, so UtcNow can dereference the target without a
		// check.
		Always.RequiresNotNull(target, nameof(target));

		_target = target;
	}

	/// <summary>
	/// Current target.
	/// </summary>
	/// <exception cref="ArgumentNullException">
	/// Requested value is a null reference.
	/// </exception>
	/// ------------------------------------------------------------------------
	[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	public ISystemClock Target
	{
		// Each read of UtcNow goes through whichever target is current at that moment, so swapping
		// the target takes effect immediately for existing users.
		get => _target;
		// Redirecting to null is rejected, so every later read of UtcNow has a clock to delegate
		// to.
		set => _target = Always.PassThroughNonNull<ISystemClock>(value, nameof(value));
	}

	/// <summary>
	/// Current UTC time.
	/// </summary>
	/// ------------------------------------------------------------------------
	public DateTimeOffset UtcNow { get => _target.UtcNow; }

	/// <summary>
	/// Object invariant.
	/// </summary>
	/// ------------------------------------------------------------------------
	[UsedImplicitly]
	private void ObjectInvariant()
	{
		// Both the constructor and the setter refuse null, so this assertion holds for the whole
		// lifetime of the object.
		Debug.Assert(_target != null);
	}

	/// <summary>
	/// Stores the value of <see cref="Target"/> property.
	/// </summary>
	/// ------------------------------------------------------------------------
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private ISystemClock _target;
}
