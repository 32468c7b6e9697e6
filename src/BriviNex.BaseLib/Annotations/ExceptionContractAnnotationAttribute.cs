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
	/// <param name="artificial">Whether the marked element is artificial (e.g. generated), not written by hand.</param>
	/// <param name="allowSerializationException">Whether a serialization exception is allowed beyond the contract.</param>
	/// <param name="isExact">Whether the exception contract lists exactly the exceptions thrown.</param>
	/// <param name="isPureMethod">Whether the marked methods are pure (without side effects).</param>
	/// <param name="concrete">Whether the exception contract applies to the concrete implementations.</param>
	public ExceptionContractAnnotationAttribute(bool throws = true, bool exceptionContractVerification = false, bool mustNotThrow = false,
		bool artificial = false, bool allowSerializationException = false, bool isExact = false, bool isPureMethod = false,
		bool concrete = false)
	{
		Artificial = artificial;
		AllowSerializationException = allowSerializationException;
		IsExact = isExact;
		IsPureMethod = isPureMethod;
		Concrete = concrete;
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
	/// Whether the marked element is artificial (e.g. generated), not written by hand.
	/// </summary>
	public bool Artificial { get; }

	/// <summary>
	/// Whether a serialization exception is allowed beyond the contract.
	/// </summary>
	public bool AllowSerializationException { get; }

	/// <summary>
	/// Whether the exception contract lists exactly the exceptions thrown.
	/// </summary>
	public bool IsExact { get; }

	/// <summary>
	/// Whether the marked methods are pure (without side effects).
	/// </summary>
	public bool IsPureMethod { get; }

	/// <summary>
	/// Whether the exception contract applies to the concrete implementations.
	/// </summary>
	public bool Concrete { get; }

	/// <summary>
	/// Whether the exceptions for invalid event member modification are thrown.
	/// </summary>
	public bool InvalidEventMemberModificationExceptionsThrown { get; set; }
}
