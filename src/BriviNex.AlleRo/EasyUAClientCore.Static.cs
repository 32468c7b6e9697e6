using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Threading;
using JetBrains.Annotations;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.EasyOpc.UA.Diagnostics;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Internal;
using BriviNex.EasyOpc.UA.Plugins.ComplexData.Implementation;
using BriviNex.EasyOpc.UA.Plugins.ConsoleInteraction.Internal;
using BriviNex.EasyOpc.UA.Plugins.OpcBinaryDts.Implementation;
using BriviNex.EasyOpc.UA.Plugins.Optimizer.Implementation;
using BriviNex.EasyOpc.UA.Plugins.ServerDtmp.Implementation;
using BriviNex.EasyOpc.UA.Plugins.Telemetry;
using BriviNex.EasyOpc.UA.Plugins.XmlSchemaDts.Implementation;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.Client;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.ComponentModel.Design.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets;

namespace BriviNex.EasyOpc.UA
{
    public partial class EasyUAClientCore
    {
        #region Nested type: ArrangePipeline

        /// <summary>
        /// An ordered list of segment factories. The order in which they are added is the order in
        /// which CreatePipeline wraps them, starting from the engine.
        /// </summary>
        private class ArrangePipeline : List<Func<IEasyUAClient, IEasyUAClient>>, IArrangePipeline<IEasyUAClient>
        {
            public void AddSegment(Func<IEasyUAClient, IEasyUAClient> createSegmentFunction)
            {
                // Duplicates are not filtered, so adding a factory twice wraps twice.
                Add(createSegmentFunction);
            }
        }

        #endregion

        #region Nested type: StaticPluginResolveService

        /// <summary>
        /// Maps plugin URI strings to plugin instances. An unrecognized URI returns null rather
        /// than a failure result.
        /// </summary>
        private class StaticPluginResolveService : IPluginResolveService
        {
            public ValueResult<IPlugin> ResolvePlugin(string uriString)
            {
                switch (uriString)
                {
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAComplexDataClient":
                        return ValueResult.Success((IPlugin)new UAComplexDataClientPlugin());
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAConsoleInteraction":
                        return ValueResult.Success((IPlugin)new UAConsoleInteractionPlugin());
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAOpcBinaryDts":
                        return ValueResult.Success((IPlugin)new UAOpcBinaryDtsPlugin());
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAOptimizer":
                        return ValueResult.Success((IPlugin)new UAOptimizerPlugin());
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAServerDtmp":
                        return ValueResult.Success((IPlugin)new UAServerDtmpPlugin());
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UATelemetry":
                        return ValueResult.Success((IPlugin)new UATelemetryPlugin());
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAXmlSchemaDts":
                        return ValueResult.Success((IPlugin)new UAXmlSchemaDtsPlugin());
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAWindowsFormsInteraction":
                        // This plugin type is loaded by name at run time, so the forms assembly is
                        // optional. A load error and a missing type are both reported as failure
                        // results instead of exceptions.
                        Exception exception = TypeUtilities.EnrichedTryGetType(
                            "BriviNex.EasyOpc.UA.Forms.Plugins.WindowsFormsInteraction.UAWindowsFormsInteractionPlugin, BriviNex.EasyOpcForms", false, out Type pluginType);
                        if (exception != null)
                            return ValueResult.Failure<IPlugin>(exception);
                        if (pluginType == null)
                            return ValueResult.Failure<IPlugin>(
                                new CustomException("EasyOpcForms assembly (for UAWindowsFormsInteractionPlugin type) was not found (client usage). This is normal unless Windows user interaction is needed.").SetErrorId("BriviNex.{CE5CB284}"));
                        // Activator.CreateInstance requires a public parameterless constructor on
                        // the plugin type.
                        return ValueResult.Success((IPlugin)Activator.CreateInstance(pluginType));
                    default:
                        return null;
                }
            }
        }

        #endregion

        // -- Fields --

        /// <summary>
        /// Alias provider.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IAliasProvider _aliasProvider = AliasingManagement.Instance.AliasRepository;

        /// <summary>
        /// Per-instance list of segment factories. It is filled during CreateInnerClient and can be
        /// extended by plugins through GetService.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        private readonly ArrangePipeline _arrangePipeline = new ArrangePipeline();

        #region Static

        #region Initialization and destruction of static

        /// <summary>
        /// Adaptable parameters for non-isolated client objects.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        [Description("Adaptable parameters for non-isolated client objects.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyUAClientAdaptableParameters))]
        public static EasyUAClientAdaptableParameters AdaptableParameters
        {
            [ThrowsNothing]
            get { return _staticData.AdaptableParameters; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // The engine is notified only when a different object is assigned. Changing the
                // current object in place and assigning it again does not propagate.
                var previousValue = _staticData.AdaptableParameters;
                _staticData.AdaptableParameters = value;
                if (!ReferenceEquals(value, previousValue))
                    OnAdaptableParametersChanged();
            }
        }

        /// <summary>
        /// Parameters that are always shared by all instances of the component.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        [Description("Parameters that are always shared by all instances of the component.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientSharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyUAClientSharedParameters))]
        public static EasyUAClientSharedParameters SharedParameters
        {
            [ThrowsNothing]
            get { return _staticData.SharedParameters; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // The engine is notified only when a different object is assigned. Changing the
                // current object in place and assigning it again does not propagate.
                var previousValue = _staticData.SharedParameters;
                _staticData.SharedParameters = value;
                if (!ReferenceEquals(value, previousValue))
                    OnSharedParametersChanged();
            }
        }

        #endregion

        #region Implementation

        // -- Events --

        /// <summary>
        /// Occurs when the component needs to report an informational message about its operation.
        /// </summary>
        [field: NonSerialized]
        public static event LogEntryEventHandler LogEntry;

        // -- Fields --

        /// <summary>
        /// The default (initial) client-specific value used for "design-time".
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasyUAClientAdaptableParameters InitialAdaptableParameters
            = EasyUAClientAdaptableParameters.Default;

        /// <summary>
        /// The default (initial) instance-specific value used for "design-time".
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasyUAClientInstanceParameters InitialInstanceParameters
            = EasyUAClientInstanceParameters.Default;

        /// <summary>
        /// The default (initial) value of the <see cref="IsolatedParameters"/> property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasyUAClientAdaptableParameters InitialIsolatedParameters
            = EasyUAClientAdaptableParameters.Default;

        /// <summary>
        /// The default (initial) server-specific value used for "design-time".
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly EasyUAClientSharedParameters InitialSharedParameters
            = EasyUAClientSharedParameters.Default;

        /// <summary>
        /// The FifoExecution object used for sending log entries asynchronously.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly FifoExecution
            FifoExecution = new FifoExecution();

        /// <summary>
        /// Serializes static operations so that the class does not need to implement locking in each method.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly object Serialize = new object();

        /// <summary>
        /// Serializes static activations purposes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly object SerializeStaticActivation = new object();

        /// <summary>
        /// Gets the service container that is static and shared by all instances of components of this type in this
        /// process.
        /// </summary>                
        [NotNull]
        [ThrowsNothing]
        public static IServiceContainer SharedServiceContainer { get; }
            = new ServiceContainer().AsAutoAccumulating();

        /// <summary>
        /// Gets the service provider that is static and shared by all instances of components of this type in this
        /// process, making sure the static activation has been performed.
        /// </summary>
        [NotNull]
        public static IServiceProvider SharedServiceProvider
        {
            // Activation runs before the container is returned, so services added by
            // StaticActivate are present.
            [ThrowsNothing]
            get
            {
                EnsureStaticActivation();
                return SharedServiceContainer;
            }
        }

        /// <summary>
        /// Plugin manager for the static shared settings of the client library.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Lazy<PluginManager>
            SharedLazyPluginManager = new Lazy<PluginManager>(CreateSharedPluginManager);

        /// <summary>
        /// Resolve service for plugins.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly StaticPluginResolveService SharedPluginResolveService
            = new StaticPluginResolveService();
        /// <summary>
        /// Flag to indicate whether the static activation has been performed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static bool _staticActivated;

        /// <summary>
        /// Static data.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static EasyUAClientStaticData _staticData;

        #region Warm-up

        /// <summary>
        /// A 'once' instance used exclusively for warming up.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Once WarmUpOnce = new Once(() =>
        {
            // Warm-up: builds a throwaway isolated client with the OpcCompliance settings and
            // issues one read of the null node. The result is ignored; the call only exercises the
            // client code paths. Once guarantees this runs at most once per process.
            using (var client = new EasyUAClientCore())
            {
                // Switch to a setting that simulates "OPC-Compliance" operation.
                client.InstanceParameters = EasyUAClientInstanceParameters.OpcCompliance;
                client.Isolated = true;
                client.IsolatedParameters = EasyUAClientAdaptableParameters.OpcCompliance;

                const string noHost = "[100::]";
                client.ReadMultiple(
                    new UAEndpointDescriptor { EndpointSelectionPolicy = UAEndpointSelectionPolicy.FullySecured, UrlString = $"opc.tcp://{noHost}/warmup" },
                    new UANodeDescriptor[] { UANodeDescriptor.Null});
            }
        });

        #endregion

        #region Health check

        /// <summary>
        /// Component health object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly IComponentHealth ComponentHealth = new ActionDefinedComponentHealth(() =>
        {
            // A health check runs the warm-up, at most once per process.
            WarmUpOnce.Execute();
        });

        #endregion

        #region Implementation

        /// <summary>
        /// Static constructor.
        /// </summary>
        static EasyUAClientCore()
        {
            // Establish link to a static shared data store.
            _staticData = StaticStorage.Value<EasyUAClientStaticData>();

            // Apply appsettings.json file.
            IConfigurationSection configuration = StaticHost.GetConfiguration().GetSectionNonNull("BriviNex.EasyOpc.UA.EasyUAClient");
            // Configuration is bound into the Initial objects. Bind must come before the copies
            // below so that the configured values become the starting values.
            configuration.SafeBind("AdaptableParameters", InitialAdaptableParameters);
            configuration.SafeBind("SharedParameters", InitialSharedParameters);
            configuration.SafeBind("InstanceParameters", InitialInstanceParameters);
            configuration.SafeBind("IsolatedParameters", InitialIsolatedParameters);

            // Set the current values as the (would-be) static ones.
            _staticData.AdaptableParameters = new EasyUAClientAdaptableParameters(InitialAdaptableParameters);
            // The static data gets copies, so runtime changes to the shared parameters leave the
            // Initial objects unchanged.
            _staticData.SharedParameters = new EasyUAClientSharedParameters(InitialSharedParameters);
        }

        /// <summary>
        /// Creates the shared plugin manager.
        /// </summary>
        /// <returns>The shared plugin manager.</returns>
        [NotNull]
        [ThrowsNothing]
        private static PluginManager CreateSharedPluginManager()
        {
            // Setups and configurations are read from SharedParameters at first use. Later
            // reassignments do not reach this manager.
            PluginManager pluginManager = new PluginManager(SharedPluginResolveService)
            {
                PluginSetups = SharedParameters.PluginSetups,
                ConfigurationService = {ConfigurationParts = SharedParameters.PluginConfigurations},
            };
            return pluginManager;
        }

        // -- Operations --

        /// <summary>
        /// Clears all server certificates for which validation on the client side was passed previously.
        /// </summary>
        [ThrowsNothing]
        public static void ClearValidatedCertificates()
        {
            EnsureStaticActivation();

            // Activation runs first so the engine already has its parameters and service provider.
            NetSdkEasyUAClient.ClearValidatedCertificates();
        }

        /// <summary>
        /// Closes all pending server connections associated with the component type.
        /// </summary>
        [ThrowsNothing]
        public static void CloseAll()
        {
            EnsureStaticActivation();

            NetSdkEasyUAClient.CloseAll();
        }

        /// <summary>
        /// Initializes the OPC-UA stack.
        /// </summary>
        [ThrowsNothing]
        public static void Install()
        {
            EnsureStaticActivation();

            NetSdkEasyUAClient.Install();
        }

        /// <summary>
        /// Resets all subscriptions of the client stack.
        /// </summary>
        [ThrowsNothing]
        public static void RetryAll()
        {
            EnsureStaticActivation();

            NetSdkEasyUAClient.RetryAll();
        }

        /// <summary>
        /// Returns the OPC-UA stack to the non-initialized state.
        /// </summary>
        /// <remarks>
        /// Intended for development purposes. Use with care! There can be some OPC objects, and using static methods
        /// may eventually cause the stack to reinitialize. No 2 threads should use static methods concurrently.
        /// </remarks>
        [ThrowsNothing]
        public static void Uninstall()
        {
            EnsureStaticActivation();

            NetSdkEasyUAClient.Uninstall();
        }

        // -- Internals --

        /// <summary>
        /// Class invariant.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        /// <summary>
        /// Performs a static activation in case it was not done before.
        /// </summary>
        [ThrowsNothing]
        private static void EnsureStaticActivation()
        {
            // The flag is set before StaticActivate runs. Monitor locks are reentrant, so when
            // StaticActivate reaches SharedServiceProvider on the same thread, this method returns
            // immediately instead of recursing. If activation throws, the flag stays set and
            // activation is not retried.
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
        /// Does what is necessary to hook up the event handlers for static data.
        /// </summary>
        [ThrowsNothing]
        private static void HookStaticEventHandlers()
        {
            // Hooked first, so log entries produced during the rest of the activation are already
            // dispatched.
            StaticStorage.Changed += StaticStorageOnChanged;
            BriviNexEventSource.Log.LogEntry += LogOnLogEntry;
            NetSdkEasyUAClient.LogEntry += LogOnLogEntry;
            EasyUAClientEventSource.Log.LogEntry += LogOnLogEntry;
        }

        /// <summary>
        /// Static log entry event dispatcher.
        /// </summary>
        [ThrowsNothing]
        private static void LogOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // Log entries are queued to a single FIFO executor. Handlers therefore run off the
            // logging thread, in the order the entries arrived.
            WaitCallback workItemCallback = _ => RaiseLogEntry(logEntryEventArgs);
            FifoExecution.Queue(workItemCallback);
        }

        /// <summary>
        /// Assigns the appropriate parameters to the NET SDK library, in response to change of client-level
        /// adaptable parameters in any instance of the component.
        /// </summary>
        [ThrowsNothing]
        private static void OnAdaptableParametersChanged()
        {
            EnsureStaticActivation();

            // Activation must come first; otherwise StaticActivate would later overwrite the
            // engine with the same values anyway, after a window in which the engine was
            // unconfigured.
            NetSdkEasyUAClient.AdaptableParameters = AdaptableParameters;
        }

        /// <summary>
        /// Assigns the appropriate parameters to the NET SDK library, in response to change of server-level parameters
        /// in any instance of the component.
        /// </summary>
        [ThrowsNothing]
        private static void OnSharedParametersChanged()
        {
            EnsureStaticActivation();

            NetSdkEasyUAClient.SharedParameters = SharedParameters;
        }

        /// <summary>
        /// Raises the <see cref="LogEntry"/> event.
        /// </summary>
        /// <param name="eventArgs">A <see cref="LogEntryEventArgs"/> that contains the event data.</param>
        [ThrowsNothing]
        private static void RaiseLogEntry([NotNull] LogEntryEventArgs eventArgs)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot cause a null invocation. Handler exceptions go through
            // SafeCriticalCallback.
            LogEntryEventHandler handler = LogEntry;
            if (handler != null)
                SafeCriticalCallback(handler.GetType().ToString(), () => handler(null, eventArgs));
        }

        /// <summary>
        /// Activates the singleton.
        /// </summary>
        [ThrowsNothing]
        private static void StaticActivate()
        {
            // Order matters. Handlers are hooked first; timing is registered before plugins
            // activate so that they can resolve it; the engine receives its service provider and
            // parameters last.
            HookStaticEventHandlers();

            // Create the singleton environment.
            SharedServiceContainer.AddService(typeof(ITiming), SystemTiming.Instance);

            // Activate all plugins associated with the object.
            SharedPluginManager.ActivatePlugins(SharedServiceProvider, SharedServiceContainer);

            // Create the singleton logging invoker.
            SharedServiceContainer.AddService(typeof(ILoggingInvoker),
                new ActionDefinedLoggingInvoker(args => BriviNexEventSource.Log.ExternalLogEntry(args)));

            // Set the client stack's singleton static service provider.
            UAEasyClientEngine.StaticServiceProvider = SharedServiceContainer;

            // Initialize the client stack's parameters.
            NetSdkEasyUAClient.AdaptableParameters = AdaptableParameters;
            // The current static values are pushed once here. Later reassignments reach the engine
            // through the On...Changed methods.
            NetSdkEasyUAClient.SharedParameters = SharedParameters;
        }

        /// <summary>
        /// Gets the plugin manager for the static shared settings of the client library.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal static PluginManager SharedPluginManager
        {
            [ThrowsNothing]
            get { return SharedLazyPluginManager.Value; }
        }

        // -- Handling of events --

        /// <summary>
        /// Handles the static storage <see cref="StaticStorage.Changed"/> event.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="eventArgs">A <see cref="EventArgs"/> that contains the event data.</param>
        [ThrowsNothing]
        private static void StaticStorageOnChanged(
            [CanBeNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // The static data reference is fetched again when the static storage changes, so the
            // properties always read the current store.
            _staticData = StaticStorage.Value<EasyUAClientStaticData>();
        }

        #endregion

        #endregion

        #endregion
    }
}
