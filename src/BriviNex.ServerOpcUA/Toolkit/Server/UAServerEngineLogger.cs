/*
 * Turns messages from the OPC UA server engine's logging into event source calls about
 * registration with the discovery server. Only formatted log values are examined, and they are
 * matched by their original message template. Only three templates are acted upon: one failure
 * template records the endpoint URL and message in thread-static fields, and the retry-failure
 * template later reports them together with its first value. Other templates are dropped, and no
 * text is written anywhere.
 */
namespace BriviNex.EasyOpc.UA.Toolkit.Server
{
    #region Using Directives

    using System;
    using System.Diagnostics;

    using JetBrains.Annotations;

    using Microsoft.Extensions.Logging;

    using BriviNex.EasyOpc.UA.Toolkit.Server.Diagnostics;

    using BriviNex.BaseLib.Extensions.Logging;
    using BriviNex.BaseLib.Internal;

	#endregion

	internal class UAServerEngineLogger : ILogger
    {
        #region Construction
        public UAServerEngineLogger([NotNull] UAServerEngineBase serverEngine)
        {
            _serverEngine = serverEngine;
        }
        #endregion

        #region Implementation of ILogger

        /// <summary>
        /// Level, event id, exception and formatter are all ignored. Only the state's type and its
        /// template decide what happens.
        /// </summary>
        public void Log<TState>(LogLevel logLevel, EventId eventId, [CanBeNull] TState state,
            [CanBeNull] Exception exception, [NotNull] Func<TState, Exception, string> formatter)
        {
            if (FormattedLogValuesUtilities.IsOfType(state))
            {
                ProcessFormattedLogValues(state);
            }
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            // Only Information and Warning are reported as enabled, but Log itself does not check
            // this.
            return logLevel == LogLevel.Information || logLevel == LogLevel.Warning;
        }

        [NotNull]
        public IDisposable BeginScope<TState>([CanBeNull] TState state)
        {
            // No scope is tracked; scope state is never stored.
            return ActionDefinedDisposable.Null;
        }

        #endregion

        #region Private Methods

        private void ProcessFormattedLogValues([NotNull] object formattedLogValues)
        {
            var originalMessage = FormattedLogValuesUtilities.GetOriginalMessage(formattedLogValues);
            // The values are extracted lazily, so unmatched templates never pay for parsing them.
            var lazyValues = new Lazy<object[]>(() => FormattedLogValuesUtilities.GetValues(formattedLogValues));
            switch (originalMessage)
            {
                case "Register server failed. Trying again in {0} ms":
                    var errorCountFailure = (int) lazyValues.Value[0];
                    // Pairs the retry count with the URL and message stored by an earlier
                    // "RegisterServer" entry on this same thread. If none is stored, empty strings
                    // are sent instead.
                    _serverEngine.EventSource?.LdsRegistrationFailure(_endpointUrl?.OriginalString ?? "", errorCountFailure, _message ?? "");
                    break;
                case "Register server succeeded. Registering again in {0} ms":
                    var errorCountSuccess = (int) lazyValues.Value[0];
                    _serverEngine.EventSource?.LdsRegistrationSuccess(errorCountSuccess);
                    break;
                case "RegisterServer{0} failed for at: {1}. Exception={2}":
                    // Only stored here. It is reported on the next failure entry from the same
                    // thread.
                    _endpointUrl = (Uri)lazyValues.Value[1];
                    _message = (string)lazyValues.Value[2];
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Private and Protected Fields

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly UAServerEngineBase _serverEngine;

        /// <summary>
        /// Thread-static, so the stored URL and message are shared by every logger instance on a
        /// thread but never across threads.
        /// </summary>
        [CanBeNull]
        [ThreadStatic]
        private static Uri _endpointUrl;

        [CanBeNull]
        [ThreadStatic]
        private static string _message;

        #endregion
 
    };
}
