using System;
using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Represents a region of code that can be executed only by a single thread at a given time, using interlocked access mechanism.
/// </summary>
/// <remarks>
/// <para>
/// This is a not a general mechanism that can be called in a safe manner with different resource objects.
/// It is meant exclusively for the handling of resource objects that are not thread-safe, and using an instance of this pool
/// to handle multiple different thread-unsafe resource objects is not recommended. The usage pattern is to have a dedicated instance
/// of this pool just for each object that is thread-unsafe. 
/// </para>
/// </remarks>
/// ------------------------------------------------------------------------------------------------
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class InterlockedExecutionRegion
{
	/// <summary>
	/// Represents the current nesting level of <see cref="Enter"/> method calls.
	/// </summary>
	/// <remarks>
	/// Defined as <see cref="int"/> because that is what is used by the <see cref="Interlocked"/> class.
	/// </remarks>
	internal int Level;

	/// <summary>
	/// Enters a region for the resource represented by this instance of the <see cref="InterlockedExecutionRegion"/> class.
	/// </summary>
	/// <returns>
	/// Disposable object designed to be used in a <b>using</b> statement, or a null reference if
	/// the call was nested (i.e. a call was already made to the <b>Enter</b> method for the resource represented by this instance
	/// of the <b>InterlockedExecutionRegion</b> class.
	/// </returns>
	/// <remarks>
	/// This method is designed for exclusive execution access mechanism that is resource-specific, i.e. each resource
	/// gets its own instance of this class. The object received as a return value from this method automatically leaves the region
	/// when it is disposed.
	/// <para/>
	/// If it is called consecutively for a given resource, each subsequent call returns a null reference (until the first region
	/// is exited).
	/// <para/>
	/// Special attention has to be paid if exceptions can be generated from within the region, so that the nesting counter is
	/// decreased accordingly.
	/// </remarks>
	/// ------------------------------------------------------------------------
	[CanBeNull]
	public IDisposable Enter()
	{
		// This increment is interlocked.
		if (Interlocked.Increment(ref Level) > 1)
		{
			// Reverted back (otherwise, would cause deadlock later).
			Interlocked.Decrement(ref Level);
			// This call did not get the region, and the counter has already been restored, so the
			// caller must not dispose anything.
			return null;
		}

		// Only the first call from nesting gets here. Create appropriate object to signal that we're done.
		return ThreadingUtilities.WithInterlockedExecution(this);
	}

	/// <summary>
	/// Object invariant.
	/// </summary>
	/// ------------------------------------------------------------------------
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}
}
