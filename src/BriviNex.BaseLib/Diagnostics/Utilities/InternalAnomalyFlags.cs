namespace BriviNex.BaseLib.Diagnostics.Utilities;

/// <summary>
///    Specifies the flags which control the handling of an internal anomaly.
/// </summary>
[Flags]
internal enum InternalAnomalyFlags
{
	/// <summary>
	/// No flags.
	/// </summary>
	None = 0,

	/// <summary>
	/// DebuggerBreak if a debugger is attached.
	/// </summary>
	DebuggerBreakIfAttached = 0x00000004,

	/// <summary>
	/// DebuggerLaunchIfNotAttached if a debugger is NOT attached.
	/// </summary>
	DebuggerLaunchIfNotAttached = 0x00000008,

	/// <summary>
	/// Write entry into the Event Log.
	/// </summary>
	EventLog = 0x00000010,

	/// <summary>
	/// Call the Beep method.
	/// </summary>
	Beep = 0x00000020,
}
