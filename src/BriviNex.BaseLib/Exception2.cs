using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Internal;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib;

/// <summary>
/// A portable replacement for <see cref="System.Exception"/>: the base class of the library's exceptions,
/// also exposed to COM through <see cref="_Exception2"/>.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("0F1C6E3B-2A6D-4E2B-8B8F-6C4A9D7E1F53")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_Exception2))]
[Description("A portable replacement for System.Exception.")]
public class Exception2 : Exception, _Exception2
{
	/// <summary>
	/// Initializes a new instance with the default message.
	/// </summary>
	public Exception2()
	{
	}

	/// <summary>
	/// Initializes a new instance with the specified error message.
	/// </summary>
	/// <param name="message">The message that describes the error.</param>
	public Exception2([CanBeNull] string message)
		: base(message)
	{
	}

	/// <summary>
	/// Initializes a new instance with the specified error message and the exception that is the cause of this exception.
	/// </summary>
	/// <param name="message">The message that describes the error.</param>
	/// <param name="innerException">The exception that is the cause of the current exception.</param>
	public Exception2([CanBeNull] string message, [CanBeNull] Exception innerException)
		: base(message, innerException)
	{
	}

	/// <summary>
	/// Initializes a new instance with serialized data.
	/// </summary>
	protected Exception2([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}

	string _Exception2.DisplayString => ToString();

	Type _Exception2.GetType() => GetType();

	// Wraps the exception's own Data dictionary, so entries added through either view show in both.
	_Dictionary _Exception2.Data => new DictionaryWrapper(Data);
}
