namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// States whether the exception contract of the marked member has been verified.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ExceptionContractVerificationAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="verified">Whether the exception contract has been verified.</param>
	public ExceptionContractVerificationAttribute(bool verified = true)
	{
		Verified = verified;
	}

	/// <summary>
	/// Whether the exception contract has been verified.
	/// </summary>
	public bool Verified { get; }
}
