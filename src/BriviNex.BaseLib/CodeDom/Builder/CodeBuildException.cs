namespace BriviNex.BaseLib.CodeDom.Builder;

/// <summary>
/// The exception that is thrown when the code builder cannot build code for an object.
/// </summary>
[Serializable]
[ComVisible(false)]
public class CodeBuildException : Exception2
{
	/// <summary>
	/// Initializes a new instance with the default message.
	/// </summary>
	public CodeBuildException()
		: this("The code builder could not build the code.")
	{
	}

	/// <summary>
	/// Initializes a new instance with the specified error message.
	/// </summary>
	/// <param name="message">The message that describes the error.</param>
	public CodeBuildException([CanBeNull] string message)
		: base(message)
	{
	}

	/// <summary>
	/// Initializes a new instance with the specified error message and the exception that is the cause of this exception.
	/// </summary>
	/// <param name="message">The message that describes the error.</param>
	/// <param name="innerException">The exception that is the cause of the current exception.</param>
	public CodeBuildException([CanBeNull] string message, [CanBeNull] Exception innerException)
		: base(message, innerException)
	{
	}

	/// <summary>
	/// Initializes a new instance with serialized data.
	/// </summary>
	protected CodeBuildException([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
