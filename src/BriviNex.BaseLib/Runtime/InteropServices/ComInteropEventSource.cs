using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Runtime.InteropServices;

/// <summary>
/// The event source of the COM interop part of the base library (COM management, security and instantiation).
/// Components that log through it subscribe to its <see cref="NotifyingEventSource.LogEntry"/> event.
/// </summary>
[ComVisible(false)]
public sealed class ComInteropEventSource : NotifyingEventSource
{
	/// <summary>
	/// The name of the event source.
	/// </summary>
	public const string Name = "BriviNex-ComInterop";

	private ComInteropEventSource() : base(Name)
	{
	}

	/// <summary>
	/// Single shared instance for the whole process.
	/// </summary>
	[NotNull]
	public static ComInteropEventSource Log { get; } = new ComInteropEventSource();
}
