using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Timing;

/// <summary>
/// Manual version of time measuring abstraction based on system clock.
/// </summary>
/// <remarks>
/// The application specifically sets the time on this object. It does not change unless the application sets it again.
/// </remarks>
/// ------------------------------------------------------------------------------------------------
/// <seealso cref="ISystemClock"/>
[CLSCompliant(true)]
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ManualSystemClock : ISystemClock
{
	/// <summary>
	/// Current time.
	/// </summary>
	/// ------------------------------------------------------------------------
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private DateTimeOffset _utcNow;

	/// <summary>
	/// Constructor.
	/// </summary>
	/// ------------------------------------------------------------------------
	public ManualSystemClock()
	{
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="utcNow">Initial time.</param>
	/// ------------------------------------------------------------------------
	public ManualSystemClock(DateTimeOffset utcNow)
	{
		// With the parameterless constructor the clock starts at default(DateTimeOffset), that is
		// year 1 at offset zero, until it is set.
		_utcNow = utcNow;
	}

	/// <summary>
	/// Current time.
	/// </summary>
	/// ------------------------------------------------------------------------
	public DateTimeOffset UtcNow { get => _utcNow; set => _utcNow = value; }
}
