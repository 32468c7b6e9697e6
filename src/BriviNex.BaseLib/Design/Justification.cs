namespace BriviNex.BaseLib.Design;

/// <summary>
/// Standard justifications given in code analysis suppressions.
/// </summary>
[ComVisible(false)]
public static class Justification
{
	/// <summary>
	/// The argument is validated as not null by an assertion.
	/// </summary>
	public const string NotNullValidatedByAssert = "The argument is validated as not null by an assertion.";
}
