using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Examination;

/// <summary>
/// Utilities for examinations.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
public static class ExaminationUtilities
{
	/// <summary>
	/// Summarizes examination entries. The severity is the maximum severity of the entries (<see cref="ExaminationSeverity.Unknown"/>
	/// when there are none); the brief text is the message (or the element) of the first entry with that severity; the
	/// instruction joins the messages of all entries with that severity, one per line.
	/// </summary>
	/// <param name="examinationEntries">The examination entries.</param>
	/// <returns>The examination summary.</returns>
	[NotNull]
	public static ExaminationSummary<TElement> Summarize<TElement>(
		[NotNull, ItemNotNull] this IEnumerable<ExaminationEntry<TElement>> examinationEntries)
	{
		Always.RequiresNotNull(examinationEntries, nameof(examinationEntries));

		List<ExaminationEntry<TElement>> entryList = examinationEntries.ToList();
		var elementSet = new HashSet<TElement>(entryList.Select(entry => entry.Element));
		Exception exception = ExceptionUtilities.NoneOrSingleOrAggregate(
			entryList.Select(entry => entry.Exception).Where(entryException => entryException is not null));
		if (entryList.Count == 0)
			return new ExaminationSummary<TElement>("Not examined", ExaminationSeverity.Unknown, null, elementSet, exception);

		ExaminationSeverity severity = entryList.Max(entry => entry.Severity);
		List<ExaminationEntry<TElement>> mostSevereEntries = entryList.Where(entry => entry.Severity == severity).ToList();
		ExaminationEntry<TElement> firstEntry = mostSevereEntries[0];
		string brief = (firstEntry.Message.Length == 0) ? (firstEntry.Element?.ToString() ?? "") : firstEntry.Message;
		List<string> messages = mostSevereEntries.Select(entry => entry.Message).Where(message => message.Length != 0).ToList();
		string instruction = (messages.Count == 0) ? null : string.Join("\n", messages);
		return new ExaminationSummary<TElement>(brief, severity, instruction, elementSet, exception);
	}
}
