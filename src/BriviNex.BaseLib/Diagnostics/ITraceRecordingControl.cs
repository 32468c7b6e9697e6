namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
/// A control of trace recording.
/// </summary>
[ComVisible(false)]
[SuppressMessage("ReSharper", "UnusedMember.Global")]
public interface ITraceRecordingControl
{
	/// <summary>
	/// Maximum number of trace entries to record.
	/// </summary>
	/// <remarks>
	/// Once that number entries are created, the oldest one will be deleted upon creation on every new trace entry.
	/// </remarks>
	/// <exception cref="ArgumentException">Cannot change the value.</exception>
	int MaximumTraceEntryCount { get; set; }

	/// <summary>
	/// Current number of trace entries recorded.
	/// </summary>
	int CurrentEntryCount { get; }

	/// <summary>
	/// Clears the trace record of all entries.
	/// </summary>
	void ClearTraceEntries();

	/// <summary>
	/// Gets a sequential collection of trace entries.
	/// </summary>
	[NotNull]
	IEnumerable<TraceEntry> GetTraceEntries();
}
