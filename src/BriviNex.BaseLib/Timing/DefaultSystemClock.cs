using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Timing;

/// <summary>
/// Time measuring abstraction based on system clock.
/// </summary>
/// <remarks>
/// This class is a <see href="http://en.wikipedia.org/wiki/Singleton_pattern">singleton</see>.
/// </remarks>
/// ------------------------------------------------------------------------------------------------
/// <seealso cref="ISystemClock"/>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class DefaultSystemClock : ISystemClock
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// ------------------------------------------------------------------------
	private DefaultSystemClock()
	{
	}

	/// <summary>
	/// Singleton instance of this class.
	/// </summary>
	/// ------------------------------------------------------------------------
	[NotNull]
	public static readonly DefaultSystemClock Instance = new DefaultSystemClock();

	/// <summary>
	/// Current UTC time.
	/// </summary>
	/// ------------------------------------------------------------------------
	public DateTimeOffset UtcNow { get => DateTimeOffset.UtcNow; }
}
