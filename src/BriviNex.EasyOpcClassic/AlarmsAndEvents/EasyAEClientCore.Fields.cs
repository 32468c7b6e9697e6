/*
 * Holds the instance and static state of the A&E client core. Most instance helpers are lazy: the
 * inner client, its settings, the license provider, the plug-in manager and the cache storage are
 * created on first use, and the settings and license provider are fetched from the inner client.
 * The static side holds the initial parameters bound from configuration, static data loaded from
 * storage, and per-backend flags for whether static parameters have been pushed. It also holds
 * locks that serialize client creation and static activation, and a COM warm-up that serves as the
 * component health check.
 */
using System;
using System.Diagnostics;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.Implementation;

namespace BriviNex.EasyOpc.AlarmsAndEvents
{
    partial class EasyAEClientCore
    {
        /// <summary>
        /// Assigned to every new instance's _aliasProvider; ShouldSerializeAliasProvider compares
        /// the current provider against it.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly IAliasProvider DefaultAliasProvider = AliasingManagement.Instance.AliasRepository;

        /// <summary>
        /// Makes Dispose release the inner client at most once, even when Dispose is called again.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disposed;

        /// <summary>
        /// Parameters read by the deserialization constructor are held here until
        /// OnDeserializedMethod passes them through the InstanceParameters setter and clears the
        /// field.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyAEInstanceParameters _deserializingInstanceParameters;

        /// <summary>
        /// True while CreateInnerClient runs. GetService then returns null for unmatched service
        /// types, because asking InnerClient would re-enter the lazy value that is still being
        /// created.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _inCreatingInnerClient;

        /// <summary>
        /// Built by CreateInnerClient on first InnerClient access; Dispose disposes it only if it
        /// was already created.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<IEasyAEClient> _lazyInnerClient;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<IStorageProvider> _lazyUserCacheStorageProvider;

        /// <summary>
        /// Set only by the private constructor. When true, the client factories skip pushing static
        /// parameters to the backend classes, as the warm-up client requires.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _noStaticInitialization;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isolated;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyAEAdaptableParameters _isolatedParameters;

        /// <summary>
        /// Resolved from the inner client, so the first read creates the inner client; the result
        /// can be null.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<IEasyAEClientSettings> _lazyClientSettings;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<ILicenseInfoProvider> _lazyClientLicenseInfoProvider;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<PluginManager> _lazyPluginManager;


        public const bool DefaultIsolated = false;

        /// <summary>
        /// The static constructor sets this from the default and then binds configuration onto it;
        /// Construct copies InitialInstanceParameters and InitialIsolatedParameters into each new
        /// instance.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly EasyAEAdaptableParameters InitialAdaptableParameters;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly EasyAEInstanceParameters InitialInstanceParameters;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly EasyAEAdaptableParameters InitialIsolatedParameters;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly EasyAESharedParameters InitialSharedParameters;

        /// <summary>
        /// Set under the Serialize lock when the first native client is created with static
        /// initialization allowed; static parameters are pushed only at that moment.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static bool _anyNativeClientCreated;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static bool _anyNetApiClientCreated;

        /// <summary>
        /// The warm-up client is isolated and skips static initialization, so it leaves shared
        /// state alone; the query result is discarded.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Once ComWarmUpOnce = new Once(delegate
        {
            using (var client = new EasyAEClientCore(noStaticInitialization: true))
            {
                // Must precede the first operation, because Isolated reaches the effective clients
                // only when the inner client is built.
                client.Isolated = true;
                ValueResult.PerformOperation(() => (client as IEasyAEClient).QueryEventCategories("dcom:"));
            }
        });

        /// <summary>
        /// GetService returns this object for IComponentHealth; running its action executes the COM
        /// warm-up.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly IComponentHealth ComponentHealth =
            new ActionDefinedComponentHealth(delegate { ComWarmUpOnce.Execute(); });

        /// <summary>
        /// LogOnLogEntry queues each log entry here, so LogEntry handlers run from queued callbacks
        /// instead of inside the event source call.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly FifoExecution FifoExecution = new FifoExecution();

        /// <summary>
        /// Held by both client factories, so each first-creation check and its static parameter
        /// push happen as one step.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly object Serialize = new object();

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly object SerializeStaticActivation = new object();

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Lazy<PluginManager> SharedLazyPluginManager;

        /// <summary>
        /// Set before StaticActivate runs, so activation is never retried, even if it fails.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static bool _staticActivated;

        /// <summary>
        /// Shared by the shared and the per-instance plug-in managers.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly StaticPluginResolveService SharedPluginResolveService = new StaticPluginResolveService();

        /// <summary>
        /// Replaced whenever StaticStorage raises Changed; it backs the static AdaptableParameters
        /// and SharedParameters.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static EasyAEClientStaticData _staticData;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IAliasProvider _aliasProvider = DefaultAliasProvider;

        /// <summary>
        /// Construct overwrites this initializer with a copy of InitialInstanceParameters.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyAEInstanceParameters _instanceParameters = EasyAEInstanceParameters.Default;

        /// <summary>
        /// CreateInnerClient appends segment factories here and CreatePipeline applies them in list
        /// order. GetService also exposes this list, so plug-ins can add segments while they are
        /// being activated.
        /// </summary>
        [NotNull, ItemNotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ArrangePipeline _arrangePipeline = new ArrangePipeline();
    }
}
