namespace BriviNex.BaseLib.Diagnostics;

/// <summary>
///    Specifies the event type of the trace data.
/// </summary>
[ComVisible(false)]
public enum TraceEntryType
{
	/// <summary>
	/// No data.
	/// </summary>
	None = 0,

	/// <summary>
	///    Fail message.
	/// </summary>
	Fail = 1,

	/// <summary>
	///    Trace data message.
	/// </summary>
	TraceData = 2,

	/// <summary>
	///    Trace event message.
	/// </summary>
	TraceEvent = 3,

	/// <summary>
	///    Trace transfer message.
	/// </summary>
	TraceTransfer = 4,

	/// <summary>
	///    Write message.
	/// </summary>
	Write = 5,

	/// <summary>
	///    WriteLine message.
	/// </summary>
	WriteLine = 6
}
