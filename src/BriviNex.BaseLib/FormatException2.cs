using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Internal;
using BriviNex.BaseLib.ComTypes;

namespace BriviNex.BaseLib;

/// <summary>
/// A portable replacement for <see cref="System.FormatException"/>: the base class of the library's format exceptions,
/// also exposed to COM through <see cref="_FormatException2"/>.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("5B0D7C2E-8E3A-4F61-9C1D-2A7E4B6F8D05")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_FormatException2))]
[Description("A portable replacement for System.FormatException.")]
public class FormatException2 : FormatException, _FormatException2
{
	/// <summary>
	/// Initializes a new instance with the default message.
	/// </summary>
	public FormatException2()
	{
	}

	/// <summary>
	/// Initializes a new instance with the specified error message.
	/// </summary>
	/// <param name="message">The message that describes the error.</param>
	public FormatException2([CanBeNull] string message)
		: base(message)
	{
	}

	/// <summary>
	/// Initializes a new instance with the specified error message and the exception that is the cause of this exception.
	/// </summary>
	/// <param name="message">The message that describes the error.</param>
	/// <param name="innerException">The exception that is the cause of the current exception.</param>
	public FormatException2([CanBeNull] string message, [CanBeNull] Exception innerException)
		: base(message, innerException)
	{
	}

	/// <summary>
	/// Initializes a new instance with serialized data.
	/// </summary>
	protected FormatException2([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}

	string _FormatException2.DisplayString => ToString();

	Type _FormatException2.GetType() => GetType();

	// Wraps the exception's own Data dictionary, so entries added through either view show in both.
	_Dictionary _FormatException2.Data => new DictionaryWrapper(Data);
}
