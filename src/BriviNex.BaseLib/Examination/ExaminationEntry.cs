using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Examination;

/// <summary>
/// One finding of an examination: an examination element (what was found), its severity, and optionally a message
/// or the exception that was encountered.
/// </summary>
/// <typeparam name="TElement">The type of the examination element (usually an enumeration).</typeparam>
[ComVisible(false)]
[CLSCompliant(true)]
public sealed class ExaminationEntry<TElement>
{
	/// <summary>
	/// Creates an examination entry without a message.
	/// </summary>
	public ExaminationEntry(TElement element, ExaminationSeverity severity)
		: this(element, severity, "")
	{
	}

	/// <summary>
	/// Creates an examination entry with a message.
	/// </summary>
	public ExaminationEntry(TElement element, ExaminationSeverity severity, [NotNull] string message)
	{
		Always.RequiresNotNull(message, nameof(message));

		Element = element;
		Severity = severity;
		Message = message;
	}

	/// <summary>
	/// Creates an examination entry for an exception that was encountered; the message is the exception message.
	/// </summary>
	public ExaminationEntry(TElement element, ExaminationSeverity severity, [NotNull] Exception exception)
		: this(element, severity, Always.PassThroughNonNull(exception, nameof(exception)).Message)
	{
		Exception = exception;
	}

	/// <summary>
	/// The examination element: what was found.
	/// </summary>
	public TElement Element { get; }

	/// <summary>
	/// The severity of the finding.
	/// </summary>
	public ExaminationSeverity Severity { get; }

	/// <summary>
	/// The message that describes the finding; empty if there is none.
	/// </summary>
	[NotNull]
	public string Message { get; }

	/// <summary>
	/// The exception that was encountered, or <c>null</c> if none.
	/// </summary>
	[CanBeNull]
	public Exception Exception { get; }

	/// <summary>
	/// Returns the severity, the element, and the message, if any.
	/// </summary>
	public override string ToString() =>
		(Message.Length == 0) ? $"{Severity}: {Element}" : $"{Severity}: {Element}: {Message}";
}
