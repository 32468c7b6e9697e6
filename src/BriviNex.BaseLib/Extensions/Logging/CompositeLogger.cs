using Microsoft.Extensions.Logging;

namespace BriviNex.BaseLib.Extensions.Logging;

/// <summary>
/// A logger that passes each log entry on to all the loggers added to it.
/// </summary>
/// <remarks>
/// Loggers can be added and removed at any time, from any thread; each call works on the loggers present when it starts.
/// </remarks>
[ComVisible(false)]
public sealed class CompositeLogger : ILogger
{
	/// <summary>
	/// Adds a logger.
	/// </summary>
	/// <param name="logger">The logger to add.</param>
	public void Add([NotNull] ILogger logger)
	{
		Always.RequiresNotNull(logger, nameof(logger));
		lock (_serialize)
			_loggers = _loggers.Concat(new[] { logger }).ToArray();
	}

	/// <summary>
	/// Removes a logger that was added before. Does nothing when it is not present.
	/// </summary>
	/// <param name="logger">The logger to remove.</param>
	public void Remove([CanBeNull] ILogger logger)
	{
		lock (_serialize)
			_loggers = _loggers.Where(l => !ReferenceEquals(l, logger)).ToArray();
	}

	/// <inheritdoc/>
	public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception,
		Func<TState, Exception, string> formatter)
	{
		foreach (var logger in _loggers)
			if (logger.IsEnabled(logLevel))
				logger.Log(logLevel, eventId, state, exception, formatter);
	}

	/// <inheritdoc/>
	public bool IsEnabled(LogLevel logLevel) => _loggers.Any(logger => logger.IsEnabled(logLevel));

	/// <inheritdoc/>
	public IDisposable BeginScope<TState>(TState state)
	{
		var scopes = _loggers.Select(logger => logger.BeginScope(state)).Where(scope => scope != null).ToArray();
		return new Scope(scopes);
	}

	private sealed class Scope : IDisposable
	{
		public Scope([NotNull, ItemNotNull] IDisposable[] scopes) => _scopes = scopes;

		public void Dispose()
		{
			foreach (var scope in _scopes)
				scope.Dispose();
		}

		[NotNull, ItemNotNull]
		private readonly IDisposable[] _scopes;
	}

	[NotNull]
	private readonly object _serialize = new();

	[NotNull, ItemNotNull]
	private volatile ILogger[] _loggers = Array.Empty<ILogger>();
}
