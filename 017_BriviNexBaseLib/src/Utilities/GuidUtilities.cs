namespace BriviNex.BaseLib.Utilities;

/// <summary>
/// Helpers for GUIDs used as optional uniquifiers (where <see cref="Guid.Empty"/> stands for "none").
/// </summary>
[ComVisible(false)]
public static class GuidUtilities
{
	/// <summary>
	/// Determines whether two uniquifiers match: they are equal, or either of them is <see cref="Guid.Empty"/> (no
	/// uniquifier, which matches any).
	/// </summary>
	public static bool Match(Guid first, Guid second) => first == second || first == Guid.Empty || second == Guid.Empty;
}
