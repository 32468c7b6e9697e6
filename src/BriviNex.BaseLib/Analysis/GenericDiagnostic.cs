using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Analysis;

/// <summary>
/// A diagnostic found by an analyzer: an instance of a <see cref="GenericDiagnosticDescriptor"/> with the arguments
/// of its message.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
public class GenericDiagnostic : Object2
{
	/// <summary>
	/// Initializes a new instance with the descriptor and the message arguments.
	/// </summary>
	/// <param name="descriptor">The descriptor of the diagnostic.</param>
	/// <param name="messageArgs">The arguments for the message format of the descriptor.</param>
	public GenericDiagnostic([NotNull] GenericDiagnosticDescriptor descriptor, [CanBeNull] object[] messageArgs)
	{
		Always.RequiresNotNull(descriptor, nameof(descriptor));
		Descriptor = descriptor;
		MessageArgs = messageArgs;
	}

	/// <summary>
	/// Creates a new diagnostic with the descriptor and the message arguments.
	/// </summary>
	/// <param name="descriptor">The descriptor of the diagnostic.</param>
	/// <param name="messageArgs">The arguments for the message format of the descriptor.</param>
	/// <returns>The new diagnostic.</returns>
	[NotNull]
	public static GenericDiagnostic Create([NotNull] GenericDiagnosticDescriptor descriptor, [CanBeNull] params object[] messageArgs)
	{
		return new GenericDiagnostic(descriptor, messageArgs);
	}

	/// <summary>
	/// The descriptor of the diagnostic.
	/// </summary>
	[NotNull]
	public GenericDiagnosticDescriptor Descriptor { get; }

	/// <summary>
	/// The arguments for the message format of the descriptor, or <b>null</b> if there are none.
	/// </summary>
	[CanBeNull]
	public object[] MessageArgs { get; }

	/// <summary>
	/// The message of the diagnostic: the message format of the descriptor with the arguments filled in.
	/// </summary>
	[NotNull]
	public string Message => string.Format(CultureInfo.CurrentCulture, Descriptor.MessageFormat, MessageArgs ?? Array.Empty<object>());

	/// <summary>
	/// The severity of the diagnostic (the default severity of its descriptor).
	/// </summary>
	public GenericDiagnosticSeverity Severity => Descriptor.DefaultSeverity;

	/// <inheritdoc />
	public override string ToString() => $"{Descriptor.Id}: {Message}";
}
