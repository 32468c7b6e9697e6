using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Represents a region of code that can be executed only by a single thread (process) at a given time, like a <see href="https://msdn.microsoft.com/en-us/library/system.threading.mutex.aspx">mutex</see>.
/// </summary>
/// <remarks>
/// <para/>
/// Technically, this class is a convenience wrapper around the <see href="https://msdn.microsoft.com/en-us/library/system.threading.mutex.aspx">mutex class</see>.
/// </remarks>
/// ------------------------------------------------------------------------------------------------
[ComVisible(false)]
[Designable(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ExclusiveExecutionRegion : Object2
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public ExclusiveExecutionRegion()
		: this(null, true)
	{ }

	/// <summary>
	/// Constructor.
	/// </summary>
	/// ------------------------------------------------------------------------
	public ExclusiveExecutionRegion([CanBeNull] string regionName, bool global)
	{
		// A null name is allowed; any other value must pass IsValidRegionName.
		Always.Requires(regionName == null || IsValidRegionName(regionName), "regionName is not a null reference or a valid region name.");

		_regionName = regionName;
		Global = global;
	}

	/// <summary>
	/// Determines whether the string is a valid region name.
	/// </summary>
	/// ------------------------------------------------------------------------
	[ContractAnnotation("null => false")]
	[MustUseReturnValue]
	[Pure]
	public static bool IsValidRegionName([CanBeNull] string regionName)
	{
		// An empty name is refused, and so is any name containing a backslash, since a backslash
		// separates a namespace prefix from the name in named mutex names.
		return !string.IsNullOrEmpty(regionName) && (!regionName.Contains(@"\"));
	}

	/// <summary>
	/// Gets a value specifying whether the mutex is a global one, visible in all sessions.
	/// </summary>
	/// ------------------------------------------------------------------------
	public bool Global { get; }

	/// <summary>
	/// Gets the region name.
	/// </summary>
	/// ------------------------------------------------------------------------
	[CanBeNull]
	public string RegionName { get => _regionName; }

	/// <summary>
	/// Waits until it is safe to enter the region, with infinite timeout. And then enters it.
	/// </summary>
	/// <returns>Disposable object designed to be used in a <b>using</b> statement.</returns>
	/// <exception cref="ArgumentException">
	/// There was unspecified error related to creation or opening of the underlying named mutex; possibly more details in the inner exception.
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// The region is named and by a code running in different process or session under insufficient privileges.
	/// </exception>
	/// ------------------------------------------------------------------------
	[NotNull]
	public IDisposable WaitBegin()
	{
		// A timeout of -1 means wait without limit.
		return WaitBegin(-1);
	}

	/// <summary>
	/// Waits until it is safe to enter the region, with the specified timeout. And then enters it.
	/// </summary>
	/// <param name="millisecondsLockTimeout">
	/// Number of milliseconds to wait, or <see cref="Timeout.Infinite"/>(-1) to wait indefinitely.
	/// </param>
	/// <returns>
	/// <para>
	/// <see cref="IDisposable"/> object designed to be used in a <b>using</b> statement, on successfully entering the region within the timeout.
	/// </para>
	/// <para>
	/// Null reference, if timeout elapses.
	/// </para>
	/// </returns>
	/// <exception cref="ArgumentException">
	/// <para>
	/// There was unspecified error related to creation or opening of the underlying named mutex; possibly more details in the inner exception.
	/// </para>
	/// </exception>
	/// <exception cref="InvalidOperationException">
	/// The region is named and by a code running in different process or session under insufficient privileges.
	/// </exception>
	/// ------------------------------------------------------------------------
	[NotNull]
	public IDisposable WaitBegin(int millisecondsLockTimeout)
	{
		// The annotation says the result is not null, but the documented contract returns null
		// when the timeout elapses.
		return ThreadingUtilities.WithExclusiveExecution(RegionName, Global, millisecondsLockTimeout);
	}

	/// <summary>
	/// Object invariant.
	/// </summary>
	/// ------------------------------------------------------------------------
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	/// <summary>
	/// The name of the region. Only for debugging purposes.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[CanBeNull]
	private readonly string _regionName;
}
