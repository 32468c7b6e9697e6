namespace BriviNex.BaseLib.Security;

/// <summary>
/// The exception that is thrown when a password (e.g. for a private key) is missing, not needed, or incorrect.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("The exception that is thrown when a password is missing, not needed, or incorrect.")]
public class IncorrectPasswordException : Exception2
{
	/// <summary>
	/// Initializes a new instance with the default message.
	/// </summary>
	public IncorrectPasswordException()
	{
	}

	/// <summary>
	/// Initializes a new instance with the specified error message.
	/// </summary>
	/// <param name="message">The message that describes the error.</param>
	public IncorrectPasswordException([CanBeNull] string message)
		: base(message)
	{
	}

	/// <summary>
	/// Initializes a new instance with the specified error message and the exception that is the cause of this exception.
	/// </summary>
	/// <param name="message">The message that describes the error.</param>
	/// <param name="innerException">The exception that is the cause of the current exception.</param>
	public IncorrectPasswordException([CanBeNull] string message, [CanBeNull] Exception innerException)
		: base(message, innerException)
	{
	}

	/// <summary>
	/// Initializes a new instance with serialized data.
	/// </summary>
	protected IncorrectPasswordException([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
