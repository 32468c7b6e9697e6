using Microsoft.Extensions.Logging;

namespace BriviNex.BaseLib.Extensions.Logging;

/// <summary>
/// A logger that writes the log entries to a trace source, with the log level turned into the trace event type.
/// </summary>
[ComVisible(false)]
public sealed class TraceSourceLogger : ILogger
{
	/// <summary>
	/// Creates a logger that writes to the given trace source.
	/// </summary>
	/// <param name="traceSource">The trace source.</param>
	public TraceSourceLogger([NotNull] TraceSource traceSource)
	{
		Always.RequiresNotNull(traceSource, nameof(traceSource));
		_traceSource = traceSource;
	}

	/// <inheritdoc/>
	public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception,
		Func<TState, Exception, string> formatter)
	{
		if (!IsEnabled(logLevel))
			return;
		string message = (formatter != null) ? formatter(state, exception) : state?.ToString();
		if (exception != null)
			message = (string.IsNullOrEmpty(message) ? "" : message + " ") + exception;
		_traceSource.TraceEvent(ToTraceEventType(logLevel), eventId.Id, message ?? "");
	}

	/// <inheritdoc/>
	public bool IsEnabled(LogLevel logLevel) =>
		logLevel != LogLevel.None && _traceSource.Switch.ShouldTrace(ToTraceEventType(logLevel));

	/// <inheritdoc/>
	public IDisposable BeginScope<TState>(TState state) => null;

	private static TraceEventType ToTraceEventType(LogLevel logLevel) => logLevel switch
	{
		LogLevel.Trace => TraceEventType.Verbose,
		LogLevel.Debug => TraceEventType.Verbose,
		LogLevel.Information => TraceEventType.Information,
		LogLevel.Warning => TraceEventType.Warning,
		LogLevel.Error => TraceEventType.Error,
		_ => TraceEventType.Critical,
	};

	[NotNull]
	private readonly TraceSource _traceSource;
}
