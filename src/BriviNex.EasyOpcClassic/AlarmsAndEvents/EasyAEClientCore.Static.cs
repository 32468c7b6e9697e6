/*
 * Covers the type-wide side of the client: static parameters backed by storage, the static
 * LogEntry event, a shared service container and plug-in manager, and factories for native and
 * NetApi backend clients. Log entries from three event sources go to LogOnLogEntry, which queues
 * them, and RaiseLogEntry later invokes the handlers. Static activation runs on the first read of
 * SharedServiceProvider, under a lock. It registers the timing service and activates the shared
 * plug-ins. Each factory pushes the static parameters into its backend class the first time a
 * client of that kind is created, unless asked not to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Threading;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.ComponentModel.Design.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.Diagnostics;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.Plugins.Optimizer.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.Plugins.Telemetry;
using BriviNex.EasyOpc.Implementations.Native.AlarmsAndEvents;
using BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    /// <summary>
    /// The core part of the EasyAEClient object.
    /// </summary>
    public partial class EasyAEClientCore
    {
        /// <summary>
        /// The field target marks the event's generated backing field as not serialized; handlers
        /// receive a null sender.
        /// </summary>
        [field: NonSerialized]
        public static event LogEntryEventHandler LogEntry;

        /// <summary>
        /// Adaptable parameters for non-isolated client objects.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), Description("Adaptable parameters for non-isolated client objects."), InvalidValue(null, typeof(ArgumentNullException)), NotNull, PropertyBehavior(hasDeclarativeDefault: true), ValidValues(typeof(EasyAEAdaptableParameters))]
        public static EasyAEAdaptableParameters AdaptableParameters
        {
            // Reads the current _staticData, which is swapped out when StaticStorage changes.
            [ThrowsNothing]
            get { return _staticData.AdaptableParameters; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Change callbacks run only when a different instance is assigned; modifying the
                // current instance in place and assigning it again pushes nothing.
                Always.RequiresNotNull(value, nameof(value));

                // Store a copy of the old value.
                var oldValue = _staticData.AdaptableParameters;
                // Replace the instance value
                _staticData.AdaptableParameters = value;
                // If changed, perform callbacks
                if (!ReferenceEquals(value, oldValue))
                    OnAdaptableParametersChanged();
            }
        }

        /// <summary>
        /// Parameters that are always shared by all instances of the component.
        /// </summary>
        [Description("Parameters that are always shared by all instances of the component."), InvalidValue(null, typeof(ArgumentNullException)), NotNull, PropertyBehavior(hasDeclarativeDefault: true), ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAESharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff"), ValidValues(typeof(EasyAESharedParameters))]
        public static EasyAESharedParameters SharedParameters
        {
            [ThrowsNothing]
            get { return _staticData.SharedParameters; }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // Same rule as AdaptableParameters: only assigning a different instance triggers
                // OnSharedParametersChanged.
                Always.RequiresNotNull(value, nameof(value));

                // Store a copy of the old value.
                var oldValue = _staticData.SharedParameters;
                // Replace the instance value
                _staticData.SharedParameters = value;
                // If changed, perform callbacks
                if (!ReferenceEquals(value, oldValue))
                    OnSharedParametersChanged();
            }
        }

        /// <summary>
        /// Reading this property directly does not trigger static activation, unlike reading
        /// SharedServiceProvider.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public static IServiceContainer SharedServiceContainer { get; } = new ServiceContainer().AsAutoAccumulating();

        [NotNull]
        public static IServiceProvider SharedServiceProvider
        {
            [ThrowsNothing]
            get
            {
                // StaticActivate itself reads SharedServiceProvider. That nested call re-acquires
                // the monitor on the same thread, finds _staticActivated already true, and returns
                // without recursing.
                EnsureStaticActivation();
                return SharedServiceContainer;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        internal static PluginManager SharedPluginManager
        {
            // The first access builds the manager through CreateSharedPluginManager from the
            // SharedParameters current at that time.
            [ThrowsNothing]
            get { return SharedLazyPluginManager.Value; }
        }


        [ThrowsNothing, UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        [NotNull]
        private static NativeEasyAEClient CreateNativeClient(bool noStaticInitialization)
        {
            // The lock covers the flag check, the static push and the construction, so two threads
            // creating their first native client push the parameters once.
            lock (Serialize)
            {
                // True for the warm-up client and for informational clients, because
                // CreateInnerClient2 passes _noStaticInitialization or onlyForInformation.
                if (!noStaticInitialization)
                {
                    if (!_anyNativeClientCreated)
                    {
                        _anyNativeClientCreated = true;

                        // Set the static parameters to match the instance parameters.
                        NativeEasyAEClient.AdaptableParameters = AdaptableParameters;
                        NativeEasyAEClient.SharedParameters = SharedParameters;
                    }
                }
                // Create the instance of the client
                return new NativeEasyAEClient();
            }
        }

        [NotNull]
        [ThrowsNothing]
        private static NetApiEasyAEClient CreateNetApiClient(bool noStaticInitialization)
        {
            // Same sequence as CreateNativeClient, with its own flag for the NetApi backend.
            lock (Serialize)
            {
                if (!noStaticInitialization)
                {
                    if (!_anyNetApiClientCreated)
                    {
                        _anyNetApiClientCreated = true;

                        // Set the static parameters to match the instance parameters.
                        NetApiEasyAEClient.AdaptableParameters = AdaptableParameters;
                        NetApiEasyAEClient.SharedParameters = SharedParameters;
                    }
                }
                // Create the instance of the client
                return new NetApiEasyAEClient();
            }
        }

        [NotNull]
        [ThrowsNothing]
        private static PluginManager CreateSharedPluginManager()
        {
            PluginManager pluginManager = new PluginManager(SharedPluginResolveService);
            pluginManager.PluginSetups = SharedParameters.PluginSetups;
            pluginManager.ConfigurationService.ConfigurationParts = SharedParameters.PluginConfigurations;
            return pluginManager;
        }

        [ThrowsNothing]
        private static void EnsureStaticActivation()
        {
            // This lock is taken separately from Serialize, so static activation does not block
            // client creation.
            lock (SerializeStaticActivation)
            {
                if (!_staticActivated)
                {
                    _staticActivated = true;
                    StaticActivate();
                }
            }
        }

        [ThrowsNothing]
        private static void HookStaticEventHandlers()
        {
            // Hook-up handlers for static events; this runs once, at type initialization
            // (EasyAEClientCore.StaticConstructor.cs), so each handler is added only once.
            StaticStorage.Changed += StaticStorageOnChanged;
            // All three event sources feed the same handler, so subscribers to LogEntry see
            // entries from each of them.
            BriviNexEventSource.Log.LogEntry += LogOnLogEntry;
            ComInteropEventSource.Log.LogEntry += LogOnLogEntry;
            EasyAEClientEventSource.Log.LogEntry += LogOnLogEntry;
        }

        [ThrowsNothing]
        private static void LogOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // The event args are captured now and raised later from the FIFO queue, not on the
            // thread that logged the entry.
            WaitCallback waitCallback = delegate { RaiseLogEntry(logEntryEventArgs); };
            FifoExecution.Queue(waitCallback);
        }

        /// <summary>
        /// Pushes the new static adaptable parameters into NativeEasyAEClient's static property.
        /// </summary>
        [ThrowsNothing]
        private static void OnAdaptableParametersChanged()
        {
            // Update static state of the native client.
            NativeEasyAEClient.AdaptableParameters = AdaptableParameters;
        }

        [ThrowsNothing]
        private static void OnSharedParametersChanged()
        {
            // Update static state of the native client.
            NativeEasyAEClient.SharedParameters = SharedParameters;
        }

        [ThrowsNothing]
        private static void RaiseLogEntry([NotNull] LogEntryEventArgs eventArgs)
        {
            // Copying the delegate to a local keeps an unsubscribe between the null check and the
            // call from causing a null invocation.
            LogEntryEventHandler handler = LogEntry;
            if (handler != null)
            {
                // The type name of the handler delegate is passed as the callback name.
                SafeCriticalCallback(handler.GetType().ToString(),
                    delegate { handler(null, eventArgs); });
            }
        }

        [ThrowsNothing]
        private static void StaticActivate()
        {
            // Event handlers are already hooked up by the type initializer.

            // Process plug-ins
            SharedServiceContainer.AddService(typeof (ITiming), SystemTiming.Instance);
            // Registering ITiming first makes the timing service available in the container while
            // the plug-ins activate.
            SharedPluginManager.ActivatePlugins(SharedServiceProvider, SharedServiceContainer);
        }


        /// <summary>
        /// The list keeps segments in the order AddSegment receives them, and CreatePipeline
        /// applies them in that order.
        /// </summary>
        private class ArrangePipeline : List<Func<IEasyAEClient, IEasyAEClient>>, IArrangePipeline<IEasyAEClient>
        {
            public void AddSegment(Func<IEasyAEClient, IEasyAEClient> createSegmentFunction)
            {
                Add(createSegmentFunction);
            }
        }

        private class StaticPluginResolveService : IPluginResolveService
        {
            /// <summary>
            /// Two URIs create their plug-in directly. One loads a plug-in type by its
            /// assembly-qualified name and falls through to create it with Activator. Any other URI
            /// gets null instead of a failure result.
            /// </summary>
            public ValueResult<IPlugin> ResolvePlugin(string uriString)
            {
                Type type;
                switch (uriString)
                {
                    case "http://brivinex.com/Plugins/EasyOpc/OpcWindowsFormsInteraction":
                        {
                            // mustFind is true, so a type that cannot be loaded becomes a failure
                            // result instead of a null type reaching Activator.
                            Exception exception = TypeUtilities.EnrichedTryGetType("BriviNex.EasyOpc.Forms.Plugins.WindowsFormsInteraction.OpcWindowsFormsInteractionPlugin, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", mustFind: true, type: out type);
                            if (exception != null)
                                return ValueResult.Failure<IPlugin>(exception);
                        }
                        break;
                    case "http://brivinex.com/Plugins/EasyOpc/AlarmsAndEvents/AEOptimizer":
                        return ValueResult.Success<IPlugin>(new AEOptimizerPlugin());
                    case "http://brivinex.com/Plugins/EasyOpc/AlarmsAndEvents/AETelemetry":
                        return ValueResult.Success<IPlugin>(new AETelemetryPlugin());
                    default:
                        return null;
                }
                // We resolved a type above. Use it to instantiate the plug-in.
                return ValueResult.Success<IPlugin>((IPlugin)Activator.CreateInstance(type));
            }
        }
    }
}
