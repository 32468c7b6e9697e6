using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Internal;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using BriviNex.EasyOpc.UA.Toolkit.Server;
using JetBrains.Annotations;
using System;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Implementation.NetSdk.Server
{
    /// <summary>
    ///     Provides the shared state, engine and diagnostic events for the OPC .NET API server.
    /// </summary>
    /// <remarks>
    ///     <para>
    ///         Important: to allow installing and configuring PKI before it is actually used by the application (which, on non-Windows platforms,
    ///         frequently requires the application or service to be stopped), this class will <i>not</i> call
    ///         <see cref="UASmartServerEngine.EnsureApplication">EnsureApplication</see>. This context must be ensured manually.
    ///     </para>
    /// </remarks>
    internal static class NetSdkEasyUAServer
    {
        // The package has been statically activated.
        private static bool _staticActivated;

        // --- Static properties ---

        /// <summary>
        ///     Gets or sets the set of parameters shared among all named servers.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        ///     The set is null. Please make sure it is not null when setting this property.
        /// </exception>
        /// <remarks>
        ///     <para>
        ///         By default, this property references a singleton object, <c>BriviNex.EasyOpc.UA.Engine.EasyUAServerSharedParameters.Default</c>.
        ///         This default object is never null.
        ///     </para>
        ///     <para>
        ///         Every client of this package should assign its own instance where needed.
        ///         By doing so, its client hides the default singleton from the package internals.
        ///     </para>
        /// </remarks>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public static EasyUAServerSharedParameters SharedParameters
        {
            // Delegates to the main engine, so reading this property creates the engine on first
            // use.
            get => UAEasyServerEngine.MainEngine.SharedParameters;
            set => UAEasyServerEngine.MainEngine.SharedParameters = value;
        }

        // --- Static methods ---

        /// <summary>
        ///     Removes all validated certificates from cache. This means that the application will no longer be able to reconnect to servers which certificates were
        ///     previously validated.
        /// </summary>
        // The main reason this method is here is to have a convenient method that can internally guarantee
        // same overloads published on the relevant classes.
        public static void ClearValidatedCertificates()
        {
            // Every public entry point activates first, so the SDK is prepared and log hooks are
            // in place before the engine does any work.
            EnsureStaticActivation();
            UAEasyServerEngine.MainEngine.ClearValidatedCertificates();
        }

        /// <summary>
        ///     Ensures the static activation of the package, if needed.
        /// </summary>
        public static void EnsureStaticActivation()
        {
            // Under the lock the flag is set before StaticActivate runs. If activation throws, it
            // is not retried later.
            lock (SerializeStaticActivation)
            {
                if (!_staticActivated)
                {
                    _staticActivated = true;
                    StaticActivate();
                }
            }
        }

        /// <summary>
        /// Installs the server in the PKI store.
        /// </summary>
        /// <exception cref="UAException">Error while installing the application.</exception>
        // We use the UAException wrapper, since the .NET SDK would otherwise throw
        // its own exceptions which would be hard to catch.
        public static void Install()
        {
            EnsureStaticActivation();

            // When installing, servers are mostly unavailable.
            // When we would throw an exception with a bad hostname, it would prevent the installation (and client configuration).
            var exception = UAEasyServerEngine.MainEngine.InstallApplication();
            // Installation errors come back as a value and are rethrown here wrapped in
            // UAException.
            if (exception != null)
            {
                throw UAException.Create(exception);
            }
        }

        /// <summary>
        /// Uninstalls the server from the PKI store, including its configuration file.
        /// </summary>
        public static void Uninstall()
        {
            EnsureStaticActivation();
            UAEasyServerEngine.MainEngine.UninstallApplication();
        }

        /// <summary>
        ///     Fires when a log entry event occurs.
        /// </summary>
        [field: NonSerialized]
        public static event LogEntryEventHandler LogEntry;

        /// <summary>
        ///     Hooks the static event handlers, to start getting events.
        /// </summary>
        private static void HookStaticEventHandlers()
        {
            // Hooked once, from the one-time activation only; hooking again would deliver each log
            // entry twice.
            BriviNexEventSource.Log.LogEntry += LogOnLogEntry;
            UAServerEngineBase.StaticEventSource.LogEntry += LogOnLogEntry;
        }

        /// <summary>
        ///     Called when a log event occurs.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="logEntryEventArgs">Event arguments.</param>
        private static void LogOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // The sender is always this type, not the original source, so subscribers cannot tell
            // the origin from the sender.
            LogEntry?.Invoke(typeof(NetSdkEasyUAServer), logEntryEventArgs);
        }

        /// <summary>
        ///     Performs initial, static activation of the package.
        /// </summary>
        private static void StaticActivate()
        {
            GlobalUtilities.PrepareSdk();
            HookStaticEventHandlers();
        }

        // --- Private static fields ---

        [NotNull]
        private static readonly object SerializeStaticActivation = new object();
    }
}
