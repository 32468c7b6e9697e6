/*
 * Exposes an item-level client for reading, writing, subscribing to and browsing OPC data items.
 * Every operation is handed to an inner client that is built on first use. That inner client is a
 * composite of native and/or .NET technology clients. It is wrapped in order by the pipeline
 * segments held in _arrangePipeline, some added here and some added by plugins, and then by a
 * notifying wrapper. Each instance keeps three settings: InstanceParameters, Isolated and
 * IsolatedParameters. These are copied from configuration-bound templates at construction and
 * handled alike by serialization, XML, cloning and value equality. Once the inner client exists,
 * changes to them are pushed to it through its settings service. Static state is prepared by the
 * type initializer, and shared plugins are activated on the first read of SharedServiceProvider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;
using System.Xml;
using JetBrains.Annotations;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel.Design.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Internal.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Diagnostics;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess.Plugins.Optimizer.Internal;
using BriviNex.EasyOpc.DataAccess.Plugins.Telemetry;
using BriviNex.EasyOpc.Engine;
using BriviNex.EasyOpc.Implementation;
using BriviNex.EasyOpc.Implementations.Native.DataAccess;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;
using BriviNex.EasyOpc.OperationModel;
using BriviNex.EasyOpc.DataAccess.Implementation;

namespace BriviNex.EasyOpc.DataAccess
{
    /// <summary>
    /// The core part of the EasyDAClient object.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [Description("The core part of the EasyDAClient object.")]
    [DisplayName("Easy OPC-DA Client Core")]
    public class EasyDAClientCore : NotifyingWidget, IEasyDAClientProvider, IEasyDAClient, IEasyDAClientSettings,
        ILicenseInfoProvider, IValueEquatable
    {
        /// <summary>
        /// The fallback for Isolated. A new instance starts with _isolated at false, which matches
        /// this constant. ResetIsolated restores it, ShouldSerializeIsolated compares against it,
        /// and ReadXmlElement and WriteXmlElement pass it as the default when the element is absent
        /// or unchanged.
        /// </summary>
        public const bool DefaultIsolated = false;

        /// <summary>
        /// Template for the static AdaptableParameters. The type initializer binds the
        /// "AdaptableParameters" configuration section into this object, then stores a copy in
        /// _staticData, so later static assignments never change the template itself.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal static readonly EasyDAAdaptableParameters InitialAdaptableParameters;

        /// <summary>
        /// Template for every instance's InstanceParameters. The type initializer binds the
        /// "InstanceParameters" configuration section into it, and Construct copies it, so each new
        /// instance starts from the configured values and not from the plain defaults.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal static readonly EasyDAInstanceParameters InitialInstanceParameters;

        /// <summary>
        /// Template for every instance's IsolatedParameters. It is bound from the
        /// "IsolatedParameters" configuration section and copied by Construct into
        /// _isolatedParameters.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal static readonly EasyDAAdaptableParameters InitialIsolatedParameters;

        /// <summary>
        /// Template for the static SharedParameters. It is bound from the "SharedParameters"
        /// configuration section and copied into _staticData by the type initializer.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal static readonly EasyDASharedParameters InitialSharedParameters;

        #region Instance fields

        #region Serializable fields

        #region Serializable fields - Preferences

        /// <summary>
        /// Backing field for Isolated. It is written by GetObjectData and WriteXmlElement, compared
        /// by ValueEquals, and handed to each technology client when the inner client is built.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _isolated;

        /// <summary>
        /// Per-instance block that the Isolated parameters setter replaces by reference. Construct
        /// fills it with a copy of InitialIsolatedParameters, so instances never share it through
        /// construction.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAAdaptableParameters _isolatedParameters;

        #endregion

        #region Serializable fields - Parameter blocks

        /// <summary>
        /// Read by CreateInnerClient2, CreatePluginManager and CreateUserCacheStorageProvider when
        /// those run for the first time. Replacing it later reaches the inner client only through
        /// ClientSettings; the plugin manager and cache storage keep what they read at creation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAInstanceParameters _instanceParameters;

        #endregion

        #endregion

        #region Non-serializable fields

        /// <summary>
        /// Starts from the same repository as DefaultAliasProvider. It is not serialized, not
        /// copied by the copy constructor and not compared by ValueEquals, so a clone always starts
        /// with the repository value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IAliasProvider _aliasProvider = AliasingManagement.Instance.AliasRepository;

        /// <summary>
        /// Ordered list of wrapper factories. CreateInnerClient fills it, and plugins reach it
        /// through GetService. The field is readonly, so the same list serves the whole life of the
        /// instance.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ItemNotNull]
        private readonly ArrangePipeline _arrangePipeline = new ArrangePipeline();

        /// <summary>
        /// Holds the deserialized instance parameters from the serialization constructor until
        /// OnDeserializedMethod assigns them through the property. It is null at every other time.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyDAInstanceParameters _deserializingInstanceParameters;

        /// <summary>
        /// Set on the first Dispose call, so the inner client's disposer runs only once. The
        /// operation methods check IsDisposed from the base class, not this field.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disposed;

        /// <summary>
        /// True only while CreateInnerClient runs. GetService uses it to stop forwarding requests
        /// into an inner client that is still being built.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _inCreatingInnerClient;

        /// <summary>
        /// Its Value runs CreateInnerClient. Most public members and events read it, so the first
        /// of them to run builds the full pipeline and activates this instance's plugins.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<IEasyDAClient> _lazyInnerClient;

        /// <summary>
        /// Runs CreateUserCacheStorageProvider once. If cache persistence is off at that moment,
        /// the cached result is null for the life of the instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<IStorageProvider> _lazyUserCacheStorageProvider;

        /// <summary>
        /// Set only by the private constructor. When true, CreateInnerClient2 asks the
        /// technology-client factories not to push the static parameter blocks.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _noStaticInitialization;

        /// <summary>
        /// Resolved from the inner client's services, so reading it builds the inner client. A null
        /// answer is cached like any other.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<ILicenseInfoProvider> _lazyClientLicenseInfoProvider;

        /// <summary>
        /// Same pattern as the license provider. The parameter setters consult it only after
        /// _lazyInnerClient has a value, so it never forces creation by itself.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<IEasyDAClientSettings> _lazyClientSettings;

        /// <summary>
        /// Built by CreatePluginManager from the instance parameters current at first access.
        /// GetService reaches it for IPluginHost and IPluginManagement, and CreateInnerClient
        /// reaches it during activation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private Lazy<PluginManager> _lazyPluginManager;

        #endregion

        #endregion

        #region Static fields

        #region Static fields - Basic MT synchronization

        /// <summary>
        /// Wraps the warm-up action defined in the type initializer. Only ComponentHealth runs it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Once ComWarmUpOnce;

        /// <summary>
        /// Shared by all instances and returned by GetService for IComponentHealth. Its action runs
        /// the warm-up through ComWarmUpOnce.Execute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly IComponentHealth ComponentHealth;

        /// <summary>
        /// Queue on which LogOnLogEntry places the raising of the static LogEntry event, so
        /// handlers are not called on the thread that logged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly FifoExecution FifoExecution;

        /// <summary>
        /// Lock object for CreateNativeClient and CreateNetApiClient. It guards the first-creation
        /// flags and the static parameter push that goes with them.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Object Serialize;

        #endregion

        #region Static fields - Automatic parameter activation

        /// <summary>
        /// Set when the first native client is created with static initialization allowed. After
        /// that, CreateNativeClient no longer copies AdaptableParameters or SharedParameters to the
        /// native client type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static bool _anyNativeClientCreated;

        /// <summary>
        /// Works like _anyNativeClientCreated, but for the .NET client type and CreateNetApiClient.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static bool _anyNetApiClientCreated;

        /// <summary>
        /// Lock object for EnsureStaticActivation only. It is separate from Serialize, so shared
        /// activation and technology-client creation do not block each other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly Object SerializeStaticActivation;

        #endregion

        #region Static fields - Data

        /// <summary>
        /// Reference that ResetAliasProvider restores and that ShouldSerializeAliasProvider
        /// compares against by reference.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly IAliasProvider DefaultAliasProvider;

        /// <summary>
        /// Lazily runs CreateSharedPluginManager, so the shared plugin setups are read from
        /// SharedParameters at first use and not in the type initializer.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Lazy<PluginManager> SharedLazyPluginManager;

        /// <summary>
        /// A single resolver shared by the per-instance plugin managers and the shared plugin
        /// manager.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly StaticPluginResolveService SharedPluginResolveService;

        /// <summary>
        /// Loaded from StaticStorage in the type initializer and replaced by
        /// StaticStorageOnChanged. The static parameter properties always read and write whichever
        /// object is current.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static EasyDAClientStaticData _staticData;

        #endregion

        #region Static fields - Miscellaneous

        /// <summary>
        /// Set once by EnsureStaticActivation under SerializeStaticActivation. It is never cleared.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static bool _staticActivated;

        #endregion

        #endregion

        #region Static constructor, initialization

        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        [SecuritySafeCritical]
        static EasyDAClientCore()
        {
            // Read once, so every instance's default alias provider and this reference are the
            // same object.
            DefaultAliasProvider = AliasingManagement.Instance.AliasRepository;
            // Created before any instance exists. StaticActivate adds the timing service to it,
            // and shared plugins receive it as their service container.
            SharedServiceContainer = new ServiceContainer().AsAutoAccumulating();

            // The four templates start from the defaults and are changed in place by the
            // configuration binding further down.
            InitialAdaptableParameters = EasyDAAdaptableParameters.Default;
            InitialInstanceParameters = EasyDAInstanceParameters.Default;
            InitialIsolatedParameters = EasyDAAdaptableParameters.Default;
            InitialSharedParameters = EasyDASharedParameters.Default;

            #region Warm-up

            // The warm-up client uses the private constructor with true. It therefore neither
            // pushes static parameters to the technology clients nor sets the first-creation
            // flags, and the using block disposes it at once.
            ComWarmUpOnce = new Once(() =>
            {
                using (var client = new EasyDAClientCore(true))
                {
                    // DCOM
                    client.Isolated = true;
                    // A single read at this location with DAItemDescriptor.Null makes the client
                    // build its inner pipeline and technology clients. The returned result is
                    // discarded.
                    client.ReadMultipleItems("dcom:", new[] { DAItemDescriptor.Null });
                }
            });

            // The health check's action is the warm-up itself. GetService returns this object to
            // any caller asking for IComponentHealth.
            ComponentHealth = new ActionDefinedComponentHealth(
                () =>
                {
                    ComWarmUpOnce.Execute();
                });

            #endregion

            #region MT synchronization

            // These synchronization objects are created after the warm-up delegate. That order is
            // harmless, because the delegate only runs later, through ComponentHealth.
            FifoExecution = new FifoExecution();
            Serialize = new object();
            SerializeStaticActivation = new Object();

            #endregion

            #region Plugins

            // Created before the static data and plugin managers that rely on it. Every
            // PluginManager built in this type receives this resolver.
            SharedPluginResolveService = new StaticPluginResolveService();

            #endregion

            #region Static data

            // Static data is taken from StaticStorage and not created here. StaticStorageOnChanged
            // swaps in a new object whenever that storage changes.
            _staticData = StaticStorage.Value<EasyDAClientStaticData>();

            // All four blocks come from one configuration section. Each SafeBind fills the
            // matching template object, and blocks with no configuration keep their defaults.
            var configurationSection = StaticHost.GetConfiguration().GetSectionNonNull("BriviNex.EasyOpc.DataAccess.EasyDAClient");
            configurationSection.SafeBind("AdaptableParameters",
                InitialAdaptableParameters);
            configurationSection.SafeBind("SharedParameters",
                InitialSharedParameters);
            configurationSection.SafeBind("InstanceParameters",
                InitialInstanceParameters);
            configurationSection.SafeBind("IsolatedParameters",
                InitialIsolatedParameters);
            // Copies are stored, so assigning to the static properties later cannot alter the
            // templates that Construct and the configuration binding use.
            _staticData.AdaptableParameters = new EasyDAAdaptableParameters(InitialAdaptableParameters);
            _staticData.SharedParameters = new EasyDASharedParameters(InitialSharedParameters);

            #endregion

            #region Shared plugin manager

            // Wrapped in Lazy, so the shared plugin manager reads SharedParameters at first use.
            // Any SharedParameters assigned before that point are what it sees.
            SharedLazyPluginManager = new Lazy<PluginManager>(CreateSharedPluginManager);

            #endregion

            #region Hook event handlers

            // Static event handlers are hooked here only; StaticActivate does not hook them again,
            // so each handler is added once.
            HookStaticEventHandlers();

            #endregion
        }

        /// <summary>
        /// Constructs the object with default parameters.
        /// </summary>
        [ThrowsNothing]
        public EasyDAClientCore()
        {
            // Parameter blocks come from the configuration-bound templates through Construct, and
            // the alias provider comes from the field initializer.
            Construct();
        }

        /// <summary>
        /// Constructs the object, copying all parameters from another object.
        /// </summary>
        /// <param name="client">Another EasyDAClient to copy parameters from.</param>
        [Throws(typeof(ArgumentNullException))]
        protected EasyDAClientCore([NotNull] EasyDAClientCore client) : base(Always.PassThroughNonNull(client, "client"))
        {
            // Construct runs first so the lazies exist. The setters below then see no inner client
            // and forward nothing. New parameter objects mean the copy and its source do not share
            // mutable blocks. The alias provider is not copied.
            Construct();
            InstanceParameters = new EasyDAInstanceParameters(client.InstanceParameters);
            IsolatedParameters = new EasyDAAdaptableParameters(client.IsolatedParameters);
            Isolated = client.Isolated;
        }

        /// <summary>
        /// Constructs the object with parameterization from provided configuration.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Values from the configuration are supplied using the default binding.
        /// </para>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [CLSCompliant(false)]
        protected EasyDAClientCore([NotNull] IConfiguration configuration)
        {
            // Checked before Construct, so a null configuration throws before any lazy or
            // parameter block is created.
            Always.RequiresNotNull(configuration, nameof(configuration));

            Construct();

            // Binds into the copies that Construct just made, so only this instance's blocks
            // change. Isolated is not read from configuration here.
            var clientSection = configuration.GetSectionNonNull("BriviNex.EasyOpc.DataAccess.EasyDAClient");
            clientSection.Bind(nameof(InstanceParameters), InstanceParameters);
            clientSection.Bind(nameof(IsolatedParameters), IsolatedParameters);
        }

        /// <summary>
        /// Constructs the object with the provided container and adds it to that container.
        /// </summary>
        /// <param name="container">The <see cref="IContainer"/> to add this object to.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        protected EasyDAClientCore([NotNull] IContainer container)
        {

            // Checked before Construct, so a null container throws before any lazy or parameter
            // block is created.
            Always.RequiresNotNull(container, "container");

            Construct();
            // The container receives the object only after Construct, so everything the container
            // may read is already set.
            container.Add(this);
        }

        /// <summary>
        /// Constructs the object from serialized data.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasyDAClientCore([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        {
            // Construct runs before the stored values are read, so the lazies and default blocks
            // exist even if a later read throws.
            Construct();

            #region Deserialize instance parameters

            // Kept aside and not assigned here. Objects obtained during deserialization may not be
            // fully deserialized until the whole graph is done, so OnDeserializedMethod assigns
            // this value.
            _deserializingInstanceParameters = info.GetObjectNotNull<EasyDAInstanceParameters>(
                "InstanceParameters");

            #endregion

            // Isolated and IsolatedParameters are assigned directly. The lazies are fresh from
            // Construct, so nothing is forwarded.
            Isolated = info.GetBoolean("Isolated");
            IsolatedParameters = info.GetObjectNotNull<EasyDAAdaptableParameters>("IsolatedParameters");
        }

        /// <summary>
        /// Constructs the object with overriding of static parameters usage.
        /// </summary>
        /// <param name="noStaticInitialization">Indicates whether the object is being created for an information
        /// purpose only, and therefore does not need to use static parameters.</param>
        [ThrowsNothing]
        private EasyDAClientCore(bool noStaticInitialization)
        {
            // Set before Construct, although Construct does not read it. It matters only when
            // CreateInnerClient2 later builds the technology clients.
            _noStaticInitialization = noStaticInitialization;
            Construct();
        }

        #endregion

        /// <summary>
        /// The alias provider to be used for resolving aliases by this component.
        /// </summary>
        [Description("The alias provider to be used for resolving aliases by this component.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Alias Provider")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [NotNull]
        public IAliasProvider AliasProvider
        {
            [ThrowsNothing]
            get
            {
                return _aliasProvider;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // A null value throws ArgumentNullException, so the getter never returns null.
                _aliasProvider = Always.PassThroughNonNull(value, "value");
            }
        }

        [ThrowsNothing]
        public void Reset()
        {
            // Each reset goes through a property setter, so the default values are also forwarded
            // to the inner client's settings once it exists. AliasProvider is left as it is.
            ResetInstanceParameters();
            ResetIsolated();
            ResetIsolatedParameters();
        }

        [NotNull, ThrowsNothing]
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider")]
        public override string ToString()
        {
            // Braces are doubled to print literally. For example, an isolated instance gives
            // "{Isolated=True}".
            return string.Format(CultureInfo.CurrentCulture, "{{Isolated={0}}}", Isolated);
        }

        [ThrowsNothing]
        public bool ValueEquals([CanBeNull] EasyDAClientCore other)
        {
            // Null is never equal. The same reference is equal without comparing anything.
            if (other == null)
            {
                return false;
            }

            if (other == this)
            {
                return true;
            }

            // The base comparison comes first, then the three per-instance settings. AliasProvider
            // and any inner-client state are not compared.
            return base.ValueEquals(other)
                && other.InstanceParameters == InstanceParameters
                && other.Isolated == Isolated
                && other.IsolatedParameters == IsolatedParameters;
        }

        /// <summary>
        /// Creates an exact copy of this object.
        /// </summary>
        /// <seealso cref="DeepClone()"/>
        [ThrowsNothing]
        public override object Clone()
        {
            // Delegates to DeepClone, which uses the copy constructor. The clone gets its own
            // lazies and builds its own inner client on first use.
            return DeepClone();
        }

        /// <summary>
        /// Fills in serialization information.
        /// </summary>
        /// <param name="info">Add serialization information to this object.</param>
        /// <param name="context">Streaming context of the serialization operation.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info throws before base.GetObjectData is called.
            Always.RequiresNotNull(info, "info");

            // The three keys must match the names the serialization constructor reads, or
            // deserialization of stored data throws.
            base.GetObjectData(info, context);
            info.AddValue("InstanceParameters", InstanceParameters);
            info.AddValue("Isolated", Isolated);
            info.AddValue("IsolatedParameters", IsolatedParameters);
        }

        [ThrowsNothing]
        [SuppressMessage("Microsoft.Usage", "CA2225:Provide an alternate for operator equals()", Justification = "OK")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public bool ValueEquals(object other)
        {
            // Null is never equal, and the same reference is always equal.
            if (other == null)
            {
                return false;
            }

            if (this == other)
            {
                return true;
            }

            // The runtime types must match exactly. Comparing a subclass instance with a plain
            // EasyDAClientCore returns false even when all the settings agree.
            if (other.GetType() != GetType())
            {
                return false;
            }

            return ValueEquals((EasyDAClientCore)other);
        }

        [ThrowsNothing]
        protected override void CallbackError(string name, Exception exception)
        {
            // A null name or exception is rejected before the base call.
            Always.RequiresNotNull(name, "name");
            Always.RequiresNotNull(exception, "exception");

            base.CallbackError(name, exception);
            // Logs the callback name, the exception type name, its Source (or "??" when Source is
            // null) and its description lines after the base handling.
            EasyDAClientEventSource.Log.CallbackError(
                name, exception.GetType().ToString(), exception.Source ?? "??", exception.GetDescendLines());
        }

        [ThrowsNothing]
        protected override void Dispose(bool disposing)
        {
            // Only the first call does the inner cleanup. base.Dispose still runs on every call.
            if (!_disposed)
            {
                if (disposing)
                {
                    // ValueOrDefault is used instead of Value, so disposing an instance that never
                    // built its inner client does not build one. The inner client is disposed only
                    // if it exposes an IDisposable service.
                    IEasyDAClient serviceProvider = _lazyInnerClient.ValueOrDefault();
                    IDisposable disposer = serviceProvider?.GetService<IDisposable>();
                    disposer?.Dispose();
                }

                // object is disposed:
                _disposed = true;
            }

            base.Dispose(disposing);
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        protected override void OnNotificationEnqueuerOverflow(
            [ValueLimits(1, int.MaxValue)] int boundedQueueCapacity)
        {
            // Zero or negative capacities throw ArgumentOutOfRangeException. Otherwise the base
            // handling runs and the overflow is logged.
            Always.Requires<ArgumentOutOfRangeException>(boundedQueueCapacity > 0, "boundedQueueCapacity");

            base.OnNotificationEnqueuerOverflow(boundedQueueCapacity);
            EasyDAClientEventSource.Log.CallbackEnqueuerOverflow(boundedQueueCapacity);
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        protected override void OnNotificationEnqueuerOverflowClearing(
            [ValueLimits(1, int.MaxValue)] long overflowCount)
        {
            // The count must be positive. Otherwise the base handling runs and the clearing is
            // logged with the count.
            Always.Requires<ArgumentOutOfRangeException>(overflowCount > 0, "overflowCount");

            base.OnNotificationEnqueuerOverflowClearing(overflowCount);
            EasyDAClientEventSource.Log.CallbackEnqueuerOverflowClearing(overflowCount);
        }

        /// <summary>
        /// Deserializes data from an XML element.
        /// </summary>
        /// <param name="reader">The XmlReader to deserialize from.</param>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, "reader");

            // XmlReader is forward-only, so the three elements must be read in the order
            // WriteXmlElement writes them. Assigning through the setters forwards the new values
            // to an existing inner client.
            base.ReadXmlElement(reader);
            InstanceParameters = reader.DeserializeWithDefault<EasyDAInstanceParameters>(
                "InstanceParameters", XmlNs, EasyDAInstanceParameters.Default);
            Isolated = reader.ReadElementContentAsBooleanWithDefault(
                "Isolated", XmlNs, DefaultIsolated);
            IsolatedParameters = reader.DeserializeWithDefault<EasyDAAdaptableParameters>(
                "IsolatedParameters", XmlNs, EasyDAAdaptableParameters.Default);
        }

        [ThrowsNothing]
        protected override void SendCallbackError(string name, Exception exception)
        {
            // A null name or exception is rejected before the base call.
            Always.RequiresNotNull(name, "name");
            Always.RequiresNotNull(exception, "exception");

            base.SendCallbackError(name, exception);
            // Logs the same fields as CallbackError, but through the SendCallbackError log event.
            EasyDAClientEventSource.Log.SendCallbackError(
                name, exception.GetType().ToString(), exception.Source ?? "??", exception.GetDescendLines());
        }

        /// <summary>
        /// Serializes object data to XML.
        /// </summary>
        /// <param name="writer">The XmlWriter where the XML output should be written to.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(System.Text.EncoderFallbackException))]
        [Throws(typeof(XmlException))]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, "writer");

            // Writes the base content, then the three settings, each with its default passed to
            // the helper. The order matches ReadXmlElement.
            base.WriteXmlElement(writer);
            writer.SerializeWithDefault("InstanceParameters", XmlNs,
                InstanceParameters, EasyDAInstanceParameters.Default);
            writer.WriteElementStringAsBooleanWithDefault("Isolated", XmlNs,
                Isolated, DefaultIsolated);
            writer.SerializeWithDefault("IsolatedParameters", XmlNs,
                IsolatedParameters, EasyDAAdaptableParameters.Default);
        }

        #region Private instance methods

        /// <summary>
        /// The first read runs CreateUserCacheStorageProvider. The browse-path segment reads it
        /// while the inner client is being built.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        [ThrowsNothing]
        private IStorageProvider CacheStorageProvider => _lazyUserCacheStorageProvider.Value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            // The namespace is worked out from this object each time it is read, and is used for
            // every element read or written.
            [ThrowsNothing] get => ObjectUtilities.DataContractStaticNamespace(this);
        }

        [CanBeNull]
        [ThrowsNothing]
        private IStorageProvider CreateUserCacheStorageProvider()
        {
            // When cache persistence is disabled at first use, null is returned and cached, so the
            // browse-path segment gets no sub-storage.
            if (!InstanceParameters.EnableCachePersistence)
            {
                return null;
            }

            // Storage is keyed by the type name plus InstanceParameters.PersistenceKey, so
            // instances with different keys use separate storage.
            return ApplicationInstance.Running.GetUserCacheStorageProvider(nameof(EasyDAClientCore), InstanceParameters.PersistenceKey);
        }

        [NotNull, ThrowsNothing, SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        private EasyDAClientCore DeepClone()
        {
            // Copies the settings through the protected copy constructor. No inner client, plugin
            // manager or cache storage is shared with the source.
            return new EasyDAClientCore(this);
        }

        [ThrowsNothing]
        private void Construct()
        {
            // Only lazies are created here; none of them runs yet. The license and settings lazies
            // read InnerClient, so evaluating either one builds the full pipeline.
            _lazyUserCacheStorageProvider = new Lazy<IStorageProvider>(CreateUserCacheStorageProvider);
            _lazyClientLicenseInfoProvider = new Lazy<ILicenseInfoProvider>(() => InnerClient.GetService<ILicenseInfoProvider>());
            _lazyClientSettings = new Lazy<IEasyDAClientSettings>(() => InnerClient.GetService<IEasyDAClientSettings>());
            _lazyInnerClient = new Lazy<IEasyDAClient>(CreateInnerClient);
            _lazyPluginManager = new Lazy<PluginManager>(CreatePluginManager);
            // Copies of the configuration-bound templates, so changing one instance's blocks in
            // place cannot affect other instances.
            _instanceParameters = new EasyDAInstanceParameters(InitialInstanceParameters);
            _isolatedParameters = new EasyDAAdaptableParameters(InitialIsolatedParameters);
        }

        [NotNull, ThrowsNothing]
        [SuppressMessage("Naming", "CA1716:Identifiers should not match keywords")]
        [SuppressMessage("Microsoft.Design", "CA1031:Do not catch general exception types")]
        private IEasyDAClient CreateInnerClient()
        {
            // While this flag is true, GetService answers only its fixed service types. Reading
            // InnerClient from inside this factory would re-enter _lazyInnerClient.Value, which a
            // Lazy<T> in its default mode rejects with InvalidOperationException. The finally
            // block clears the flag even if building fails.
            _inCreatingInnerClient = true;
            try
            {
                //
                // Create pipeline segments - some are pre-added hard-coded, some are added by external plug-ins.
                //

                _arrangePipeline.AddSegment(CreateErrorEnhancingClient);
                // Plugins are activated after the error-enhancing segment is added and before the
                // next four hard-coded segments. Any segments a plugin adds through
                // IArrangePipeline therefore land between them.
                PluginManager.ActivatePlugins(this, ServiceContainer);
                // Gets a sub-storage named after the wrapper type, or null when cache persistence
                // is off.
                _arrangePipeline.AddSegment(client => new BrowsePathOrItemIdResolvingEasyDAClient(client, CacheStorageProvider?.SubStorage(nameof(BrowsePathOrItemIdResolvingEasyDAClient))));
                _arrangePipeline.AddSegment(client => new LicensingEasyDAClient(client, this));
                _arrangePipeline.AddSegment(client => new TechnologyLicensingEasyDAClient(client, this));
                _arrangePipeline.AddSegment(CreateEnqueuingClient);

                // The false argument lets static parameters reach the technology clients, unless
                // this instance came from the private constructor with true.
                IEasyDAClient client2 = CreateInnerClient2(false);
                // CreatePipeline wraps in list order. For example: composite, then ErrorEnhancing,
                // then any plugin segments, then BrowsePath, Licensing, TechnologyLicensing and
                // Enqueuing. A call therefore enters at Enqueuing and reaches the composite last.
                client2 = CreatePipeline(client2);
                // The notifying wrapper is outermost. Event subscriptions forwarded by this class
                // attach to it.
                client2 = new NotifyingEasyDAClient(client2, this);
                return client2;
            }
            finally
            {
                _inCreatingInnerClient = false;
            }

            // Factory for the first pipeline segment, which wraps the technology composite
            // directly.
            ErrorEnhancingEasyDAClient CreateErrorEnhancingClient(IEasyDAClient client)
            {
                return new ErrorEnhancingEasyDAClient(client);
            }

            // Factory for the last pipeline segment, which sits just inside the notifying wrapper.
            EnqueuingEasyDAClient CreateEnqueuingClient(IEasyDAClient client)
            {
                return new EnqueuingEasyDAClient(client);
            }
        }

        [NotNull, ThrowsNothing]
        private IEasyDAClient CreateInnerClient2(bool onlyForInformation)
        {
            // Collects one wrapped client per enabled technology. Its length decides whether a
            // composite or an unsupported-technology client is returned.
            var componentClientsList = new List<IEasyDAClient>();

            #region Create native client

            if (InstanceParameters.EnableNativeClient)
            {
                // True for information-only builds, such as SupportedTechnologies, or for an
                // instance made by the private constructor with true. In those cases the static
                // parameter blocks are not pushed.
                var nativeClient = CreateNativeClient(_noStaticInitialization || onlyForInformation);

                // NOTE: Actually, the individual properties are being forwarded by EasyDAClient, but we want to be safe...
                nativeClient.InstanceParameters = InstanceParameters;
                nativeClient.Isolated = Isolated;
                nativeClient.IsolatedParameters = IsolatedParameters;

                IEasyDAClient client = nativeClient;
                // Wrappers apply from the inside out: optional boxing, then COM security
                // initialization on Windows, then error harmonizing, which is outermost.
                client = OptionalCreatePSBoxingClient(client);
                client = OptionalCreateComSecurityInitializingClient(client);
                client = new ErrorHarmonizingNativeEasyDAClient(client);
                componentClientsList.Add(client);
            }

            #endregion

            #region Create .NET client

            if (InstanceParameters.EnableNetApiClient)
            {
                var netApiClient = CreateNetApiClient(_noStaticInitialization || onlyForInformation);

                // NOTE: Actually, the individual properties are being forwarded by EasyDAClient, but we want to be safe...
                netApiClient.InstanceParameters = InstanceParameters;
                netApiClient.Isolated = Isolated;
                netApiClient.IsolatedParameters = IsolatedParameters;

                IEasyDAClient client = netApiClient;
                // Only the .NET client is wrapped with the timeout client, which uses the timeouts
                // from the current instance parameters. The native client gets no such wrapper
                // here.
                client = new TimeoutImposingEasyDAClient(client) { Timeouts = InstanceParameters.Timeouts };

                client = OptionalCreatePSBoxingClient(client);
                client = OptionalCreateComSecurityInitializingClient(client);
                client = new ErrorHarmonizingNetApiEasyDAClient(client);
                componentClientsList.Add(client);
            }

            #endregion

            // With both technologies disabled, every call goes to a client that reports the
            // technology as unsupported.
            if (componentClientsList.Count == 0)
            {
                return new TechnologyUnsupportedEasyDAClient();
            }

            // A composite is used even when only one technology is enabled, so the pipeline above
            // always sees the same shape.
            var compositeClient = new CompositeEasyDAClient();
            compositeClient.AddRange(componentClientsList);
            return compositeClient;
        }

        [NotNull, ThrowsNothing]
        private static IEasyDAClient OptionalCreateComSecurityInitializingClient([NotNull] IEasyDAClient client)
        {
            #region Supported runtime framework version

            // On any other operating system the client is returned unchanged, with no COM security
            // wrapper.
            if (!RuntimeInformationUtilities.OSPlatformIsWindows)
            {
                return client;
            }

            #endregion

            // Every wrapper built here receives the same ComManagement.Instance.
            return new ComSecurityInitializingEasyDAClient(client, ComManagement.Instance);
        }

        [NotNull, ThrowsNothing]
        private static IEasyDAClient OptionalCreatePSBoxingClient([NotNull] IEasyDAClient client)
        {
            // The proxy/stub boxing (Windows BoxedApp) is left out of this build: the client is returned unwrapped.
            return client;
        }

        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        [OnDeserialized]
        private void OnDeserializedMethod(StreamingContext context)
        {
            // Assigned through the property once the object graph is complete. The temporary is
            // then cleared, so it holds a value only while deserialization is in progress.
            InstanceParameters = _deserializingInstanceParameters;
            _deserializingInstanceParameters = null;
        }

        [ThrowsNothing]
        private void ResetAliasProvider()
        {
            // Follows the component-model Reset naming pattern. Assigning through the property
            // keeps its null check.
            AliasProvider = DefaultAliasProvider;
        }

        [ThrowsNothing]
        private bool ShouldSerializeAliasProvider()
        {
            // Compares references. Any provider other than the shared default counts as changed,
            // even one with the same aliases.
            return AliasProvider != DefaultAliasProvider;
        }

        #endregion

        [Throws(typeof(ArgumentNullException))]
        public override object GetService(Type serviceType)
        {
            // The fixed answers come first and never touch the inner client. Only the plugin types
            // build the plugin manager on demand.
            Always.RequiresNotNull(serviceType, "serviceType");

            if (serviceType == typeof(IAliasProvider))
            {
                return AliasProvider;
            }

            if (serviceType == typeof(IArrangePipeline<IEasyDAClient>))
            {
                return _arrangePipeline;
            }

            if (serviceType == typeof(IComponentHealth))
            {
                return ComponentHealth;
            }

            if (serviceType == typeof(IEasyDAClient))
            {
                return this;
            }

            if (serviceType == typeof(IEasyDAClientSettings))
            {
                // Settings are served by this object, not by the inner client, so callers see the
                // per-instance properties whose setters forward values.
                return this;
            }

            if (serviceType == typeof(ILicenseInfoProvider))
            {
                return this;
            }

            if (serviceType == typeof(IPluginHost))
            {
                return PluginManager;
            }

            if (serviceType == typeof(IPluginManagement))
            {
                return PluginManager;
            }

            // Any other type asked for while the inner client is being built gets null. This
            // protects _lazyInnerClient from re-entry by plugins or segments that query services.
            if (_inCreatingInnerClient)
            {
                // Prevent the inner client to access properties that are not fully initialized yet.
                return null;
            }

            // Forward the request to the client and add a respective COM interface, if any
            object innerClient = InnerClient.GetService(serviceType);
            // If the inner client does not provide the service, null is returned without any
            // COM-interface wrapping.
            if (innerClient == null)
            {
                return null;
            }

            // A non-null inner service is passed through WeakWithComInterfaceFor together with the
            // requested type, and its result is returned.
            return innerClient.WeakWithComInterfaceFor(serviceType);
        }

        /// <summary>
        /// Inner client to which the functionality is forwarded.
        /// </summary>
        [Browsable(false)]
        [Description("Inner client to which the functionality is forwarded.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        private IEasyDAClient InnerClient
        {
            // Each read goes through the lazy, so the first read builds the pipeline and activates
            // plugins for this instance.
            [ThrowsNothing]
            get { return _lazyInnerClient.Value; }
        }

        [Description("Capacity of the event pull queue for item changes.")]
        [DefaultValue(0)]
        [DisplayName("Pull Item Changed Queue Capacity")]
        [PropertyBehavior(true)]
        [ValueLimits(0, int.MaxValue)]
        public int PullItemChangedQueueCapacity
        {
            // Reading or writing goes to the inner client, so either one builds it.
            [ThrowsNothing]
            get { return InnerClient.PullItemChangedQueueCapacity; }

            [Throws(typeof(ArgumentOutOfRangeException))]
            set
            {
                // Zero is accepted. A negative value throws before the inner client is touched.
                Always.Requires<ArgumentOutOfRangeException>(value >= 0, "value");

                InnerClient.PullItemChangedQueueCapacity = value;
            }
        }

        [Description("Gets the OPC technologies supported.")]
        [DisplayName("Supported Technologies")]
        public OpcTechnologies SupportedTechnologies
        {
            // If the inner client already exists, it answers. Otherwise a throwaway technology
            // client is built in information-only mode and not cached, so no plugins or segments
            // are created.
            [ThrowsNothing]
            get { return (_lazyInnerClient.ValueOrDefault() ?? CreateInnerClient2(true)).SupportedTechnologies; }
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ObjectDisposedException))]
        public EasyDAItemSubscriptionArguments GetItemSubscriptionArguments(int handle)
        {
            // Forwarded directly with no local argument or disposal check. Any exception comes
            // from the inner client.
            return InnerClient.GetItemSubscriptionArguments(handle);
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Throws(typeof(ObjectDisposedException))]
        public bool IsKnownItemSubscriptionHandle(int handle)
        {
            // Forwarded directly with no local disposal check. Any exception comes from the inner
            // client.
            return InnerClient.IsKnownItemSubscriptionHandle(handle);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public DAVtqResult[] ReadMultipleItems(
            DAReadItemArguments[] argumentsArray)
        {
            // Arguments are checked before disposal, so a null array or element on a disposed
            // object gives ArgumentNullException, not ObjectDisposedException. The same order is
            // used by the operations below.
            Always.RequiresAllNotNull(argumentsArray, "argumentsArray");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerClient.ReadMultipleItems(argumentsArray);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public ValueResult[] GetMultiplePropertyValues(
            DAPropertyArguments[] argumentsArray)
        {
            // Same argument-then-disposal check as ReadMultipleItems, then forwarded to the inner
            // client.
            Always.RequiresAllNotNull(argumentsArray, "argumentsArray");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerClient.GetMultiplePropertyValues(argumentsArray);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public OperationResult[] WriteMultipleItems(
            DAItemVtqArguments[] argumentsArray)
        {
            // Same argument-then-disposal check as ReadMultipleItems, then forwarded to the inner
            // client.
            Always.RequiresAllNotNull(argumentsArray, "argumentsArray");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerClient.WriteMultipleItems(argumentsArray);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public OperationResult[] WriteMultipleItemValues(
            DAItemValueArguments[] argumentsArray)
        {
            // Same argument-then-disposal check as ReadMultipleItems, then forwarded to the inner
            // client.
            Always.RequiresAllNotNull(argumentsArray, "argumentsArray");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerClient.WriteMultipleItemValues(argumentsArray);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OpcException))]
        public ServerElementCollection BrowseServers(
            [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location,
            OpcTechnologies technologies)
        {
            // Only null is rejected here. Whether the location is valid is left to the inner
            // client.
            Always.RequiresNotNull(location, "location");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerClient.BrowseServers(location, technologies);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OpcException))]
        public DANodeElementCollection BrowseNodes(
            ServerDescriptor serverDescriptor,
            DANodeDescriptor parentNodeDescriptor,
            DABrowseParameters browseParameters)
        {
            // All three descriptors must be non-null. Their contents are not checked here.
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(parentNodeDescriptor, "parentNodeDescriptor");
            Always.RequiresNotNull(browseParameters, "browseParameters");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OpcException))]
        public string[] BrowseAccessPaths(
            ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerClient.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        [Throws(typeof(OpcException))]
        public DAPropertyElementCollection BrowseProperties(
            ServerDescriptor serverDescriptor,
            DANodeDescriptor nodeDescriptor)
        {
            Always.RequiresNotNull(serverDescriptor, "serverDescriptor");
            Always.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerClient.BrowseProperties(serverDescriptor, nodeDescriptor);
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public int[] SubscribeMultipleItems(
            EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
        {
            // Each subscription argument must be non-null. The handles returned come from the
            // inner client.
            Always.RequiresAllNotNull(itemSubscriptionArgumentsArray, "itemSubscriptionArgumentsArray");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerClient.SubscribeMultipleItems(itemSubscriptionArgumentsArray);
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public void ChangeMultipleItemSubscriptions(
            DAHandleGroupArguments[] argumentsArray)
        {
            Always.RequiresAllNotNull(argumentsArray, "argumentsArray");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerClient.ChangeMultipleItemSubscriptions(argumentsArray);
        }

        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribeMultipleItems(IEnumerable<int> handlesToUnsubscribe)
        {
            // Only the sequence itself is checked. Handles are value types and are validated by
            // the inner client.
            Always.RequiresNotNull(handlesToUnsubscribe, "handlesToUnsubscribe");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerClient.UnsubscribeMultipleItems(handlesToUnsubscribe);
        }

        [Throws(typeof(ObjectDisposedException))]
        public void UnsubscribeAllItems()
        {
            // Only the disposal check applies, because there are no arguments.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            InnerClient.UnsubscribeAllItems();
        }

        [Throws(typeof(ArgumentOutOfRangeException))]
        [Throws(typeof(ObjectDisposedException))]
        public EasyDAItemChangedEventArgs[] PullMultipleItemChanges(
            [ValueLimits(1, int.MaxValue)] int maximumCount,
            [ValueLimits(Timeout.Infinite, int.MaxValue)] int millisecondsTimeout)
        {
            // At least one change must be requested. The attribute declares a timeout range from
            // Timeout.Infinite (-1) to int.MaxValue, and IsValidTimeout does the check.
            Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1, "maximumCount");
            Always.Requires<ArgumentOutOfRangeException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout), "millisecondsTimeout");
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);

            return InnerClient.PullMultipleItemChanges(maximumCount, millisecondsTimeout);
        }

        [Description("Raised when a failure in the eventing infrastructure occurs.")]
        [DisplayName("Eventing Failure")]
        public event FailureEventHandler EventingFailure
        {
            // Handlers go straight to the inner client. Subscribing builds it, and the handler
            // attaches to the outermost, notifying wrapper.
            add { InnerClient.EventingFailure += value; }
            remove { InnerClient.EventingFailure -= value; }
        }

        [Description("Raised for every significant change in an OPC item subscribed to by the SubscribeItem method.")]
        [DisplayName("Item Changed")]
        public event EasyDAItemChangedEventHandler ItemChanged
        {
            // Handlers go straight to the inner client. Subscribing or unsubscribing builds it if
            // it does not exist yet.
            add { InnerClient.ItemChanged += value; }
            remove { InnerClient.ItemChanged -= value; }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of just this instance of the component.
        /// </summary>
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Instance Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDAInstanceParameters))]
        public EasyDAInstanceParameters InstanceParameters
        {
            [ThrowsNothing]
            get
            {
                return _instanceParameters;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // A null value throws, so _instanceParameters never becomes null.
                Always.RequiresNotNull(value, "value");

                _instanceParameters = value;

                // Forward to client settings, if exists
                if (_lazyInnerClient.IsValueCreated && ClientSettings != null)
                {
                    ClientSettings.InstanceParameters = _instanceParameters;
                }
            }
        }

        /// <summary>
        /// Specifies that you wish that the EasyDAClient object instance works with an "isolated" connection to the OPC server, i.e.
        /// one that is not shared with other instances.
        /// </summary>
        [Description("Specifies that you wish that the EasyDAClient object instance works with an \"isolated\" " +
            "connection to the OPC server, i.e. one that is not shared with other instances.")]
        [DisplayName("Isolated")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public bool Isolated
        {
            get { return _isolated; }
            set
            {
                // Stored first and forwarded only when the inner client exists, in the same way as
                // InstanceParameters.
                _isolated = value;

                // Forward to client settings, if exists
                if (_lazyInnerClient.IsValueCreated && ClientSettings != null)
                {
                    ClientSettings.Isolated = _isolated;
                }
            }
        }

        /// <summary>
        /// Contains parameters that influence the behavior of the component when it is isolated.
        /// </summary>
        [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Isolated Parameters")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDAAdaptableParameters))]
        public EasyDAAdaptableParameters IsolatedParameters
        {
            [ThrowsNothing]
            get
            {
                return _isolatedParameters;
            }
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // A null value throws, so _isolatedParameters never becomes null.
                Always.RequiresNotNull(value, "value");

                _isolatedParameters = value;

                // Forward to client settings, if exists
                if (_lazyInnerClient.IsValueCreated && ClientSettings != null)
                {
                    ClientSettings.IsolatedParameters = _isolatedParameters;
                }
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        [ThrowsNothing]
        private IEasyDAClientSettings ClientSettings
        {
            // The first read resolves IEasyDAClientSettings from the inner client. The setters
            // read it only after the inner client exists.
            get { return _lazyClientSettings.Value; }
        }

        [ThrowsNothing]
        private void ResetIsolated()
        {
            Isolated = DefaultIsolated;
        }

        [ThrowsNothing]
        private bool ShouldSerializeIsolated()
        {
            return Isolated != DefaultIsolated;
        }

        [ThrowsNothing]
        private void ResetInstanceParameters()
        {
            // Assigns the shared default through the setter, so an existing inner client receives
            // it too.
            InstanceParameters = EasyDAInstanceParameters.Default;
        }

        [ThrowsNothing]
        private bool ShouldSerializeInstanceParameters()
        {
            // Compares against EasyDAInstanceParameters.Default with the == operator, and reports
            // the property for serialization when they differ.
            return InstanceParameters != EasyDAInstanceParameters.Default;
        }

        [ThrowsNothing]
        private void ResetIsolatedParameters()
        {
            // Assigns the default block through the setter, so an existing inner client receives
            // it too.
            IsolatedParameters = EasyDAAdaptableParameters.Default;
        }

        [ThrowsNothing]
        private bool ShouldSerializeIsolatedParameters()
        {
            // Compares against EasyDAAdaptableParameters.Default with the == operator, in the same
            // way as ShouldSerializeInstanceParameters.
            return IsolatedParameters != EasyDAAdaptableParameters.Default;
        }

        [Description("Provides dictionary of license data fields and their values.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("License Info")]
        [Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public StringObjectDictionary LicenseInfo
        {
            [ThrowsNothing]
            get
            {
                // Builds the inner client through the lazy provider. When the provider is null, or
                // its LicenseInfo is null, an empty dictionary is returned.
                return ClientLicenseInfoProvider?.Order().LicenseInfo ?? new StringObjectDictionary();
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        [ThrowsNothing]
        private ILicenseInfoProvider ClientLicenseInfoProvider
        {
            // The first read builds the inner client and caches whatever ILicenseInfoProvider it
            // offers, including null.
            get { return _lazyClientLicenseInfoProvider.Value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private PluginManager PluginManager
        {
            // The first read runs CreatePluginManager with the instance parameters current at that
            // moment.
            [ThrowsNothing]
            get { return _lazyPluginManager.Value; }
        }

        [NotNull, ThrowsNothing]
        private IEasyDAClient CreatePipeline([NotNull] IEasyDAClient client)
        {
            // Each factory wraps the result of the previous one, so the first segment added ends
            // up innermost. An empty list returns the client unchanged.
            foreach (Func<IEasyDAClient, IEasyDAClient> createSegmentFunction in _arrangePipeline)
            {
                client = createSegmentFunction(client);
            }
            return client;
        }

        [NotNull, ThrowsNothing]
        private PluginManager CreatePluginManager()
        {
            // Uses the shared resolver but the plugin setups and configurations of this instance.
            // Replacing InstanceParameters later does not update an existing manager.
            var result = new PluginManager(SharedPluginResolveService);
            result.PluginSetups = _instanceParameters.PluginSetups;
            result.ConfigurationService.ConfigurationParts = _instanceParameters.PluginConfigurations;
            return result;
        }

        #region Public static properties and events

        /// <summary>
        /// Adaptable parameters for non-isolated client objects.
        /// </summary>
        [Description("Adaptable parameters for non-isolated client objects.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDAAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDAAdaptableParameters))]
        [NotNull]
        public static EasyDAAdaptableParameters AdaptableParameters
        {
            // Reads and writes whatever _staticData is current. After the first native or .NET
            // client creation with static initialization, CreateNativeClient and
            // CreateNetApiClient no longer copy new values to those client types.
            [ThrowsNothing] get { return _staticData.AdaptableParameters; }
            [Throws(typeof(ArgumentNullException))] set
            {
                Always.RequiresNotNull(value, "value");
                _staticData.AdaptableParameters = value;
            }
        }

        /// <summary>
        /// Endpoint descriptor for the Service thread.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.BaseLibFactory.EndpointDescriptorInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EndpointDescriptor))]
        [NotNull]
        public static EndpointDescriptor ServiceProviderEndpointDescriptor
        {
            // Stored in the current _staticData only. Nothing else in this type reads it.
            [ThrowsNothing] get { return _staticData.ServiceProviderEndpointDescriptor; }
            [Throws(typeof(ArgumentNullException))] set
            {
                Always.RequiresNotNull(value, "value");
                _staticData.ServiceProviderEndpointDescriptor = value;
            }
        }

        /// <summary>
        /// Parameters that are always shared by all instances of the component.
        /// </summary>
        /// <seealso cref="AdaptableParameters"/>
        [Description("Parameters that are always shared by all instances of the component.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.Engine.EasyDASharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyDASharedParameters))]
        [NotNull]
        public static EasyDASharedParameters SharedParameters
        {
            // Stored in the current _staticData. It is read by the first technology-client
            // creations and by the shared plugin manager when that is first built.
            [ThrowsNothing] get { return _staticData.SharedParameters; }
            [Throws(typeof(ArgumentNullException))] set
            {
                Always.RequiresNotNull(value, "value");
                _staticData.SharedParameters = value;
            }
        }

        /// <summary>
        /// Assigned once by the type initializer. Reading it directly skips EnsureStaticActivation,
        /// unlike SharedServiceProvider.
        /// </summary>
        [NotNull] [ThrowsNothing] public new static IServiceContainer SharedServiceContainer { get; }

        /// <summary>
        /// The shared service provider providing services for the purposes of all instances of the component.
        /// </summary>
        [NotNull]
        public new static IServiceProvider SharedServiceProvider
        {
            [ThrowsNothing]
            get
            {
                // Static activation runs before the container is returned, so callers see the
                // timing service and the services of the shared plugins.
                EnsureStaticActivation();
                return SharedServiceContainer;
            }
        }

        /// <summary>
        /// Raised when logging is enabled and an BriviNex EasyComponents entry was entered into the log.
        /// </summary>
        [field:NonSerialized]
        public new static event LogEntryEventHandler LogEntry;

        #endregion

        #region Private static methods

        [NotNull]
        private static NativeEasyDAClient CreateNativeClient(bool noStaticInitialization)
        {
            // Under the Serialize lock, only one thread can see the flag as false and push the
            // static parameters. A call with noStaticInitialization true never sets the flag.
            lock (Serialize)
            {
                if (!noStaticInitialization && !_anyNativeClientCreated)
                {
                    _anyNativeClientCreated = true;
                    NativeEasyDAClient.AdaptableParameters = AdaptableParameters;
                    NativeEasyDAClient.SharedParameters = SharedParameters;
                }

                return new NativeEasyDAClient();
            }
        }

        [NotNull]
        [ThrowsNothing]
        private static NetApiEasyDAClient CreateNetApiClient(bool noStaticInitialization)
        {
            lock (Serialize)
            {
                // Follows the same rule as CreateNativeClient, with its own flag, so each
                // technology gets the static blocks at most once.
                if (!noStaticInitialization && !_anyNetApiClientCreated)
                {
                    _anyNetApiClientCreated = true;
                    NetApiEasyDAClient.AdaptableParameters = AdaptableParameters;
                    NetApiEasyDAClient.SharedParameters = SharedParameters;
                }

                return new NetApiEasyDAClient();
            }
        }

        [NotNull]
        [ThrowsNothing]
        private static PluginManager CreateSharedPluginManager()
        {
            // Uses the same resolver as the per-instance managers, but SharedParameters for setups
            // and configurations, read when the lazy first runs.
            var result = new PluginManager(SharedPluginResolveService);
            result.PluginSetups = SharedParameters.PluginSetups;
            result.ConfigurationService.ConfigurationParts = SharedParameters.PluginConfigurations;
            return result;
        }

        [ThrowsNothing]
        private static void EnsureStaticActivation()
        {
            // The lock is held while StaticActivate runs, so other threads wait for activation to
            // finish instead of skipping it.
            lock (SerializeStaticActivation)
            {
                if (!_staticActivated)
                {
                    // The flag is set before StaticActivate runs. StaticActivate reads
                    // SharedServiceProvider, which comes back here on the same thread. The monitor
                    // allows that re-entry, and the flag stops a second activation.
                    _staticActivated = true;
                    StaticActivate();
                }
            }
        }

        [ThrowsNothing]
        private static void HookStaticEventHandlers()
        {
            // Listens for storage replacement and forwards log entries from three event sources
            // into the static LogEntry event.
            StaticStorage.Changed += StaticStorageOnChanged;
            BriviNexEventSource.Log.LogEntry += LogOnLogEntry;
            ComInteropEventSource.Log.LogEntry += LogOnLogEntry;
            EasyDAClientEventSource.Log.LogEntry += LogOnLogEntry;
        }

        [ThrowsNothing]
        private static void LogOnLogEntry([NotNull] Object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // Only the raise is queued. The event args are captured by the closure and passed on
            // unchanged.
            WaitCallback doQuickly = _ => RaiseLogEntry(logEntryEventArgs);
            FifoExecution.Queue(doQuickly);
        }

        [ThrowsNothing]
        private static void OnEnableServiceClientChanged()
        {
        }

        [ThrowsNothing]
        private static void RaiseLogEntry([NotNull] LogEntryEventArgs eventArgs)
        {
            // Handle the standard event
            LogEntryEventHandler handler = LogEntry;
            // LogEntry was copied to a local first, so a handler removed after the null check is
            // still the one invoked, and the delegate can never become null between check and
            // call.
            if (handler != null)
            {
                // The handler type name identifies the callback to SafeCriticalCallback. The event
                // is raised with a null sender.
                SafeCriticalCallback(handler.GetType().ToString(), () => handler(null, eventArgs));
            }
        }

        /// <summary>
        /// Registers system timing in the shared container before activating shared plugins, so
        /// they can find ITiming during activation.
        /// </summary>
        [ThrowsNothing]
        private static void StaticActivate()
        {
            // Static event handlers are already hooked by the type initializer.

            // Register time
            SharedServiceContainer.AddService(typeof(ITiming), SystemTiming.Instance);

            // Activate the shared plugins
            SharedPluginManager.ActivatePlugins(SharedServiceProvider, SharedServiceContainer);
        }

        [ThrowsNothing]
        private static void StaticStorageOnChanged([CanBeNull] Object sender, [NotNull] EventArgs eventArgs)
        {
            // Replaces the whole static data object. Later reads of AdaptableParameters,
            // SharedParameters and ServiceProviderEndpointDescriptor return the new values.
            _staticData = StaticStorage.Value<EasyDAClientStaticData>();
        }

        #endregion

        #region Private static properties

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        internal static PluginManager SharedPluginManager
        {
            // Each read goes through the lazy, so the first read builds the shared plugin manager.
            [ThrowsNothing] get => SharedLazyPluginManager.Value;
        }

        #endregion

        #region ArrangePipeline class

        /// <summary>
        /// A list of factories used in insertion order. Segments added by plugins during
        /// ActivatePlugins land between the hard-coded ones, in the order they were added.
        /// </summary>
        private class ArrangePipeline : List<Func<IEasyDAClient, IEasyDAClient>>, IArrangePipeline<IEasyDAClient>
        {
            public void AddSegment(Func<IEasyDAClient, IEasyDAClient> createSegmentFunction)
            {
                Add(createSegmentFunction);
            }
        }

        #endregion

        #region ObjectInvariant

        [ThrowsNothing]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        #endregion

        #region StaticPluginResolveService class

        private class StaticPluginResolveService : IPluginResolveService
        {
            /// <summary>
            /// Known URIs produce a plugin or a failure. Any other string returns null rather than
            /// a failure result.
            /// </summary>
            public ValueResult<IPlugin> ResolvePlugin([NotNull] string uriString)
            {
                Exception exception;
                Type pluginType;
                switch (uriString)
                {
                    case "http://brivinex.com/Plugins/EasyOpc/OpcWindowsFormsInteraction":
                        // The plugin type is looked up by assembly-qualified name. If the lookup
                        // fails, its exception is returned as a failure and nothing is
                        // instantiated.
                        exception = TypeUtilities.EnrichedTryGetType(
                            "BriviNex.EasyOpc.Forms.Plugins.WindowsFormsInteraction.OpcWindowsFormsInteractionPlugin, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", true,
                            out pluginType);
                        if (exception != null)
                        {
                            return ValueResult.Failure<IPlugin>(exception);
                        }
                        break;

                    case "http://brivinex.com/Plugins/EasyOpc/DataAccess/DAOptimizer":
                        // The optimizer and telemetry plugins are created directly, with no type
                        // lookup.
                        return ValueResult.Success<IPlugin>(new DAOptimizerPlugin());

                    case "http://brivinex.com/Plugins/EasyOpc/DataAccess/DATelemetry":
                        return ValueResult.Success<IPlugin>(new DATelemetryPlugin());

                    default:
                        // Null here means the URI is not known to this resolver.
                        return null;
                }

                // Only the forms-interaction case reaches this line. Its type is created with its
                // parameterless constructor and cast to IPlugin.
                return ValueResult.Success((IPlugin)Activator.CreateInstance(pluginType));
            }
        }

        #endregion
    }
}
