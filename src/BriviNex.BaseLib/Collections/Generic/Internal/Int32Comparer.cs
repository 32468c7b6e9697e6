using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Collections.Generic.Internal;

/// <summary>
/// Compares 32-bit integers by their numerical value.
/// </summary>
[ComVisible(false)]
public sealed class Int32Comparer : IComparer<int>
{
	/// <summary>
	/// The instance of the comparer.
	/// </summary>
	[NotNull]
	public static readonly Int32Comparer Instance = new();

	/// <summary>
	/// Compares two integers: less than zero if <paramref name="x"/> is smaller, zero if they are equal, greater than
	/// zero if <paramref name="x"/> is greater.
	/// </summary>
	public int Compare(int x, int y) => x.CompareTo(y);
}
