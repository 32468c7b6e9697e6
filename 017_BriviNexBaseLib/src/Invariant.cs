namespace BriviNex.BaseLib;

/// <summary>
/// Checks object invariants (conditions on the state of an object that its members maintain).
/// </summary>
[ComVisible(false)]
public static class Invariant
{
	/// <summary>
	/// Requires that an object invariant holds.
	/// </summary>
	/// <param name="condition">The invariant condition.</param>
	/// <exception cref="InvalidOperationException">The condition is <c>false</c>: the object is in a broken state.</exception>
	[ContractAnnotation("condition:false => halt")]
	public static void Require(bool condition)
	{
		if (!condition)
			throw new InvalidOperationException("An object invariant has been violated; the object is in an inconsistent state.");
	}
}
