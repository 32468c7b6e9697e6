namespace BriviNex.BaseLib.Utilities.Internal;

/// <summary>
/// Sizes of primitive types.
/// </summary>
[ComVisible(false)]
public static class TypeSizes
{
	/// <summary>
	/// The count of bits in a <see cref="long"/> (<see cref="Int64"/>) value.
	/// </summary>
	public const int Int64Bits = sizeof(long) * 8;
}
