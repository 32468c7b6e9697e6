using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

namespace BriviNex.BaseLib;

/// <summary>
/// Marks values that are deliberately not used, e.g. a caught exception that is swallowed on purpose.
/// </summary>
[ComVisible(false)]
public static class Unused
{
	/// <summary>
	/// Takes a value and does nothing with it, stating that the value is intentionally left unused.
	/// </summary>
	/// <typeparam name="T">The type of the value.</typeparam>
	/// <param name="value">The value that is not used.</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void TakeExpression<T>([CanBeNull] T value)
	{
	}
}
