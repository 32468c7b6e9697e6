using System.Runtime.InteropServices;
using System.Threading;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions.Internal
{

[ComVisible(false)]
public static class TimeSpanExtension
{

#region Public Extension Methods

/// <summary>
/// Converts the value of this instance to its equivalent string representation, but interprets <see cref="Timeout.InfiniteTimeSpan">Timeout.InfiniteTimeSpan</see> as "Infinite".
/// </summary>
[NotNull]
public static string ToStringWithInfinite(this System.TimeSpan timeSpan)
{
	// Timeout.InfiniteTimeSpan is minus one millisecond, so plain ToString would print a negative
	// duration instead of a readable word.
	return (timeSpan == Timeout.InfiniteTimeSpan ? "Infinite" : timeSpan.ToString());
}

/// <summary>
/// Returns a new TimeSpan object whose value is the same as the specified TimeSpan, truncated at the seconds resolution level.
/// </summary>
public static System.TimeSpan TruncateToSeconds(this System.TimeSpan timeSpan)
{
	// Truncation goes toward zero, so 2.9 seconds becomes 2 seconds and -1.7 seconds becomes -1
	// second, not -2.
	return System.TimeSpan.FromSeconds(System.Math.Truncate(timeSpan.TotalSeconds));
}

#endregion

}

}
