using System.Diagnostics;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.Pcap;

/// <summary>
/// Checks that run in debug builds only (the channels' object invariants).
/// </summary>
internal static class Debug
{
	/// <summary>The compilation symbol of debug builds, for <see cref="ConditionalAttribute"/>.</summary>
	public const string ConditionString = "DEBUG";

	/// <summary>Checks an invariant condition, in debug builds.</summary>
	[Conditional(ConditionString)]
	public static void Invariant([AssertionCondition(AssertionConditionType.IS_TRUE)] bool condition)
	{
		Check.Invariant(condition);
	}
}
