using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Examination;

/// <summary>
/// A summary of an examination: the overall severity, a brief text, an instruction, the set of examination elements
/// found, and the exception encountered, if any.
/// </summary>
/// <typeparam name="TElement">The type of the examination element (usually an enumeration).</typeparam>
[ComVisible(false)]
[CLSCompliant(true)]
public sealed class ExaminationSummary<TElement>
{
	/// <summary>
	/// Creates an examination summary.
	/// </summary>
	/// <param name="brief">A brief text describing the outcome.</param>
	/// <param name="severity">The overall (maximum) severity.</param>
	/// <param name="instruction">A text describing what to do, or <c>null</c> if none.</param>
	/// <param name="elementSet">The set of examination elements found.</param>
	/// <param name="inspectableException">The exception encountered, or <c>null</c> if none.</param>
	public ExaminationSummary([NotNull] string brief, ExaminationSeverity severity, [CanBeNull] string instruction,
		[NotNull] ISet<TElement> elementSet, [CanBeNull] Exception inspectableException)
	{
		Always.RequiresNotNull(brief, nameof(brief));
		Always.RequiresNotNull(elementSet, nameof(elementSet));

		Brief = brief;
		Severity = severity;
		Instruction = instruction;
		ElementSet = elementSet;
		InspectableException = inspectableException;
	}

	/// <summary>
	/// A brief text describing the outcome.
	/// </summary>
	[NotNull]
	public string Brief { get; }

	/// <summary>
	/// The overall (maximum) severity.
	/// </summary>
	public ExaminationSeverity Severity { get; }

	/// <summary>
	/// A text describing what to do, or <c>null</c> if none.
	/// </summary>
	[CanBeNull]
	public string Instruction { get; }

	/// <summary>
	/// The set of examination elements found.
	/// </summary>
	[NotNull]
	public ISet<TElement> ElementSet { get; }

	/// <summary>
	/// The exception encountered during the examination, or <c>null</c> if none.
	/// </summary>
	[CanBeNull]
	public Exception InspectableException { get; }

	/// <summary>
	/// Returns the severity and the brief text.
	/// </summary>
	public override string ToString() => $"{Severity}: {Brief}";
}
