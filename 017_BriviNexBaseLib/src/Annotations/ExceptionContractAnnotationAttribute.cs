namespace BriviNex.BaseLib.Annotations;

/// <summary>
/// States whether the exceptions that the marked member throws are documented by its exception contract.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
[ComVisible(false)]
public sealed class ExceptionContractAnnotationAttribute : Attribute
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="throws">Whether the member is annotated with the exceptions it throws.</param>
	/// <param name="exceptionContractVerification">Whether the exception contract has been verified.</param>
	/// <param name="mustNotThrow">Whether implementations of the member must not throw.</param>
	public ExceptionContractAnnotationAttribute(bool throws = true, bool exceptionContractVerification = false, bool mustNotThrow = false)
	{
		MustNotThrow = mustNotThrow;
		Throws = throws;
		ExceptionContractVerification = exceptionContractVerification;
	}

	/// <summary>
	/// Whether the member is annotated with the exceptions it throws.
	/// </summary>
	public bool Throws { get; }

	/// <summary>
	/// Whether the exception contract has been verified.
	/// </summary>
	public bool ExceptionContractVerification { get; }

	/// <summary>
	/// Whether implementations of the member must not throw.
	/// </summary>
	public bool MustNotThrow { get; }

	/// <summary>
	/// Whether the exceptions for invalid event member modification are thrown.
	/// </summary>
	public bool InvalidEventMemberModificationExceptionsThrown { get; set; }
}
