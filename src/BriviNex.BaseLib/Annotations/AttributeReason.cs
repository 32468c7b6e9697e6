namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// Standard reasons (justifications) given in code analysis attributes.
/// </summary>
[ComVisible(false)]
public static class AttributeReason
{
	/// <summary>
	/// The suppression has not been checked yet.
	/// </summary>
	public const string NotYetChecked = "Not yet checked.";
}
