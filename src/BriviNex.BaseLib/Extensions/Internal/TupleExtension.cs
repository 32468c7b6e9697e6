/*
 * Copies both items of a two-item tuple into out parameters, after passing the tuple to a not-null
 * check.
 */
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Extensions.Internal
{

[ComVisible(false)]
public static class TupleExtension
{

#region Public Extension Methods

public static void Expand<T1,T2>([NotNull] this System.Tuple<T1, T2> tuple, [CanBeNull] out T1 item1, [CanBeNull] out T2 item2)
{
	Diagnostics.Always.RequiresNotNull(tuple, nameof(tuple));

	// Items are copied as they are, so either may be null.
	item1 = tuple.Item1;
	item2 = tuple.Item2;
}

#endregion

}

}
