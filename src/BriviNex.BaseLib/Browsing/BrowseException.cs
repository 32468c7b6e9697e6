namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// The exception that is reported when a browsing operation fails.
/// </summary>
[Serializable]
[ComVisible(false)]
public class BrowseException : Exception
{
	/// <summary>
	/// Initializes a new instance of the <see cref="BrowseException"/> class.
	/// </summary>
	public BrowseException()
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="BrowseException"/> class with a message.
	/// </summary>
	/// <param name="message">The message that describes the error.</param>
	public BrowseException([CanBeNull] string? message)
		: base(message)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="BrowseException"/> class with a message and the exception that
	/// is the cause of this exception.
	/// </summary>
	/// <param name="message">The message that describes the error.</param>
	/// <param name="innerException">The exception that is the cause of this exception.</param>
	public BrowseException([CanBeNull] string? message, [CanBeNull] Exception? innerException)
		: base(message, innerException)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="BrowseException"/> class with serialized data.
	/// </summary>
	protected BrowseException([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}
}
