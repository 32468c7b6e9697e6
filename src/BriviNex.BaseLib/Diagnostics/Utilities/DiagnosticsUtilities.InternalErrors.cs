using System.Collections.Concurrent;
using System.Security.Principal;

using BriviNex.BaseLib.Security.Principal;

namespace BriviNex.BaseLib.Diagnostics.Utilities;

// The internal error and warning reporting, and the helpers of CollectApplicationInfo, of the DiagnosticsUtilities
// class.
public static partial class DiagnosticsUtilities
{
	/// <summary>
	/// The count of internal errors reported (by <see cref="InternalError"/>) since the process started.
	/// </summary>
	public static long TotalInternalErrorCount => Interlocked.Read(ref _totalInternalErrorCount);

	/// <summary>
	/// The count of internal warnings reported (by <see cref="InternalWarning"/>) since the process started.
	/// </summary>
	public static long TotalInternalWarningCount => Interlocked.Read(ref _totalInternalWarningCount);

	/// <summary>
	/// Reports an internal error (an unexpected condition in the software itself): counts it, and traces it to the
	/// given trace source (if any) and to the <see cref="Trace"/> listeners.
	/// </summary>
	/// <param name="source">The name of the source of the error, e.g. a component name.</param>
	/// <param name="message">The error message.</param>
	/// <param name="traceSource">The trace source to trace the error to; <see langword="null"/> if none.</param>
	/// <param name="eventKey">
	/// Identifies a kind of error: the error is traced only the first time it is reported with a given key (it is
	/// still counted every time); <see langword="null"/> to always trace it.
	/// </param>
	public static void InternalError([NotNull] string source, [NotNull] string message,
		[CanBeNull] TraceSource? traceSource, [CanBeNull] object? eventKey)
	{
		Always.RequiresNotNull(source, nameof(source));
		Always.RequiresNotNull(message, nameof(message));

		Interlocked.Increment(ref _totalInternalErrorCount);
		Report(TraceEventType.Error, source, message, traceSource, eventKey);
	}

	/// <summary>
	/// Reports an internal warning: counts it, and traces it to the given trace source (if any) and to the
	/// <see cref="Trace"/> listeners.
	/// </summary>
	/// <param name="source">The name of the source of the warning, e.g. a component name.</param>
	/// <param name="message">The warning message.</param>
	/// <param name="traceSource">The trace source to trace the warning to; <see langword="null"/> if none.</param>
	/// <param name="eventKey">
	/// Identifies a kind of warning: the warning is traced only the first time it is reported with a given key (it
	/// is still counted every time); <see langword="null"/> to always trace it.
	/// </param>
	public static void InternalWarning([NotNull] string source, [NotNull] string message,
		[CanBeNull] TraceSource? traceSource, [CanBeNull] object? eventKey)
	{
		Always.RequiresNotNull(source, nameof(source));
		Always.RequiresNotNull(message, nameof(message));

		Interlocked.Increment(ref _totalInternalWarningCount);
		Report(TraceEventType.Warning, source, message, traceSource, eventKey);
	}

	private static void Report(TraceEventType eventType, [NotNull] string source, [NotNull] string message,
		[CanBeNull] TraceSource? traceSource, [CanBeNull] object? eventKey)
	{
		if (eventKey != null && !ReportedEventKeys.TryAdd((eventType, eventKey), true))
			return;

		string text = $"{source}: internal {(eventType == TraceEventType.Error ? "error" : "warning")}: {message}";
		traceSource?.TraceEvent(eventType, 0, text);
		if (eventType == TraceEventType.Error)
			Trace.TraceError(text);
		else
			Trace.TraceWarning(text);
	}

	/// <summary>
	/// The name and security identifier of the user the process runs as; empty if they cannot be determined.
	/// </summary>
	[NotNull]
	private static string CurrentUserNameAndSid()
	{
		try
		{
			using WindowsIdentity? identity = WindowsIdentityUtilities.SafeGetCurrent();
			return identity is null ? "" : $"{identity.Name} ({identity.User})";
		}
		catch (Exception exception) when (exception is SystemException)
		{
			// Platforms without Windows identities.
			return "";
		}
	}

	/// <summary>
	/// The file version of the core library (mscorlib), which identifies the version of the runtime; empty if it
	/// cannot be determined.
	/// </summary>
	[NotNull]
	private static string MscorlibFileVersion() =>
		FileVersionInfoUtilities.SafeGetVersionInfo(typeof(object).Assembly.Location)?.FileVersion ?? "";

	private static long _totalInternalErrorCount;

	private static long _totalInternalWarningCount;

	[NotNull]
	private static readonly ConcurrentDictionary<(TraceEventType, object), bool> ReportedEventKeys =
		new ConcurrentDictionary<(TraceEventType, object), bool>();
}
