/*
 * Runs an OPC UA server component. It holds endpoint, security, host-name and namespace settings,
 * plus two node trees: the user Objects tree and a built-in predefined tree. Start requests the
 * shared back ends and an engine, builds a host from the effective settings, then attaches the
 * host to the engine, and Stop undoes these steps in reverse order. While a host exists, its
 * events are relayed to this component's events, and the user managers act as fallback for user
 * verification and role lookup. Read, write and subscription requests from the server pass through
 * the generic provider members to the data variables, and their events reach subscribers through
 * the component callback wrapper. Process-wide state (shared parameters, the shared service
 * container and the shared plugin manager) is activated once per process, before any instance does
 * work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;
using JetBrains.Annotations;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Collections.Specialized.Extensions;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Design.Extensions;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Extensions;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Internal.Extensions;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.OperationModel;
using BriviNex.BaseLib.Security.Subject;
using BriviNex.BaseLib.Security.User;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets;
using BriviNex.EasyOpc.UA.AddressSpace.Standard;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Internal;
using BriviNex.EasyOpc.UA.Diagnostics;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Implementation;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.Server;
using BriviNex.EasyOpc.UA.NodeSpace;
using BriviNex.EasyOpc.UA.NodeSpace.Implementation;
using BriviNex.EasyOpc.UA.OperationModel;
using BriviNex.EasyOpc.UA.Plugins.ConsoleInteraction.Internal;
using BriviNex.EasyOpc.UA.Security.OperationModel;
using BriviNex.EasyOpc.UA.Security.Subject;
using BriviNex.EasyOpc.UA.Services;
using BriviNex.EasyOpc.UA.Services.Implementation;
using BriviNex.EasyOpc.UA.Services.Internal;

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Serialization is custom. The protected SerializationInfo constructor and GetObjectData must
    /// use the same keys, so any new persisted member needs an entry in both places. This one
    /// object implements all the listed interfaces, and GetService hands out this instance for most
    /// of them.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [Description("The core part of the EasyUAServer object.")]
    [DisplayName("AlleRo Server Core")]
    [ExceptionContractAnnotation(true)]
    public class EasyUAServerCore : NotifyingWidget,
        IEnumerable<UAServerNode>,
        IEnumerable,
        IEasyUAServer,
        IServiceProvider,
        IEasyUAServerEndpointMonitoring,
        IReadOnlyStartable,
        IUAGenericServerEvents,
        IStartableEvents,
        IEasyUAServerConnectionMonitoring,
        IEasyUAServerSubscriptionMonitoring,
        IEasyUAServerSettings,
        ILicenseInfoProvider,
        IUAGenericServerModel,
        IUAGenericServerProvider
    {
        /// <summary>
        /// Namespace for the built-in tree. RaiseStart registers it with everyone-full-access, and
        /// OnPredefinedObjectsChanged applies it to the predefined back end. No property exposes
        /// it, so it is the same for every instance.
        /// </summary>
        private const string PredefinedObjectsNamespaceUriString = "http://brivinex.com/OpcUA/Predefined";

        /// <summary>
        /// The same name keys the lookup in the static constructor and the Switch, SwitchDefault
        /// and TraceSource attributes on TraceSource, so all of these must stay in step if it
        /// changes.
        /// </summary>
        private const string TraceSourceName = "BriviNex.EasyOpc.UA.EasyUAServerCore";

        /// <summary>
        /// Used by Reset, by several DefaultValue attributes and by
        /// ShouldSerializeEffectiveEndpointDescriptor. Changing it moves what counts as default in
        /// all of those places together.
        /// </summary>
        public const UAMessageSecurityModes DefaultMessageSecurityModes = UAMessageSecurityModes.All;

        /// <summary>
        /// Reset and ResetEndpointUrlStrings write this URL into the first endpoint slot.
        /// ShouldSerializeEndpointUrlStrings treats a list holding just this one entry as the
        /// default state.
        /// </summary>
        public const string DefaultEndpointUrlString = "opc.tcp://localhost:48040/";

        /// <summary>
        /// Starting value of the Objects namespace. ShouldSerializeObjectsNamespaceUri compares
        /// against it and ResetObjectsNamespaceUri restores it.
        /// </summary>
        public const string DefaultObjectsNamespaceUriString = "http://brivinex.com/OpcUA/Custom/Objects";

        /// <summary>
        /// This is only the requested default. The host receives it masked by the shared engine
        /// parameters, as computed in EffectiveUserIdentityTokenTypes.
        /// </summary>
        public const UserIdentityTokenTypes DefaultUserIdentityTokenTypes = UserIdentityTokenTypes.All;

        public const string StandardEndpointUrlString = "opc.tcp://localhost:4840/";

        /// <summary>
        /// Counts AddressSpaceError events from the host. RaiseStart zeroes it,
        /// EasyServerHostOnAddressSpaceError increments it, and the AddressSpaceErrorCount
        /// diagnostic variable reads it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _addressSpaceErrorCount;

        /// <summary>
        /// Reference count for the two back ends. It is changed only under _serializeBackEnd, by
        /// RequestBackEnd and ReleaseBackEnd, and the back ends run while it is above zero.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _backEndUsageCount;

        /// <summary>
        /// Kept as 64 bits and touched only through Interlocked. The provider's ConversionError
        /// member increments it, and the ConversionErrorCount diagnostic variable reads it with
        /// Interlocked.Read.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _conversionErrorCount;

        /// <summary>
        /// Value served by the Counter variable. Each read increments it through Interlocked and
        /// returns the new value, so the first read gives 1. Past int.MaxValue the increment wraps
        /// to int.MinValue.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _counter;

        /// <summary>
        /// Keeps the teardown block in Dispose to a single run, while base.Dispose is still called
        /// on each call.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disposed;

        /// <summary>
        /// Set in RaiseStart from RequestServerEngine and cleared in RaiseStop after
        /// ReleaseServerEngine. It is therefore non-null only between a start and the next stop.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAEasyServerEngine _easyServerEngine;

        /// <summary>
        /// Backing field for EasyServerHost. Assign through the property, not this field, so that
        /// host events are hooked and unhooked and the monitoring views are switched to match.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAEasyServerHost _easyServerHost;

        /// <summary>
        /// Created in Construct. The application service is looked up from the shared client
        /// component only when ClientServerApplication is first read.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<IEasyUAClientServerApplication> _lazyClientServerApplication;

        /// <summary>
        /// Holds the tracing and licensing provider chain built by CreateGenericServerProvider. One
        /// chain per instance is reused by every start and also serves as the source of the license
        /// info provider.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<IUAGenericServerProvider> _lazyGenericServerProvider;

        /// <summary>
        /// Serial number embedded in the version string of the predefined tree. GetSerialNumber
        /// runs only when that string is first built, which is on the first client read of the
        /// version variable.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<long> _lazySerialNumber;

        /// <summary>
        /// Counts rejections reported by the Objects back end. Unlike the other two diagnostic
        /// counters, RaiseStart does not reset it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _nodeRejectedErrorCount;

        /// <summary>
        /// Backing delegate for the explicit ClientSessionConnected event. Subscriptions are stored
        /// on this object, not on the host, so they carry over when a new host is created at the
        /// next start.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyUAClientSessionConnectionEventHandler _clientSessionConnected;

        /// <summary>
        /// Backing delegate for ClientSessionDisconnected. RaiseClientSessionDisconnected copies it
        /// to a local before dispatching.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyUAClientSessionConnectionEventHandler _clientSessionDisconnected;

        /// <summary>
        /// Points either to the running host or to the stopped placeholder. It is set only by
        /// UpdateInnerServerConnectionMonitoring, which Construct and each host change call.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEasyUAServerConnectionMonitoring _innerServerConnectionMonitoring;

        /// <summary>
        /// Reset assigns the plain defaults, and Construct then replaces them with a copy of
        /// InitialInstanceParameters. RaiseStart passes the current value to the host, and the
        /// predefined tree and the plugin manager read it when they are built.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyUAServerInstanceParameters _instanceParameters;

        /// <summary>
        /// This and the next two delegates back the explicit subscription lifecycle events. Each
        /// Raise method copies its delegate to a local before dispatching, so a concurrent
        /// unsubscribe cannot null it mid-call.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyUAClientSubscriptionLifecycleEventHandler _clientSubscriptionChanged;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyUAClientSubscriptionLifecycleEventHandler _clientSubscriptionCreated;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EasyUAClientSubscriptionLifecycleEventHandler _clientSubscriptionDeleted;

        /// <summary>
        /// Host or stopped placeholder for subscription counts. The same callers as for
        /// _innerServerConnectionMonitoring keep the two in step.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEasyUAServerSubscriptionMonitoring _innerServerSubscriptionMonitoring;

        /// <summary>
        /// The factory asks the generic provider chain for ILicenseInfoProvider, so the resolved
        /// value may be null. LicenseInfo handles that case with an empty dictionary.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<ILicenseInfoProvider> _lazyServerLicenseInfoProvider;

        /// <summary>
        /// Per-instance plugin manager. CreatePluginManager reads the instance parameters current
        /// at the moment of first access.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Lazy<PluginManager> _lazyPluginManager;

        /// <summary>
        /// Registry of instances. Construct adds each new object, and Dispose removes it when
        /// called with disposing set to true.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly WeakReferenceSet<EasyUAServerCore> InstanceSet;

        /// <summary>
        /// Defaults bound from configuration once in the static constructor. Construct gives each
        /// instance its own copy, so edits on one instance do not reach this object.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected internal static readonly EasyUAServerInstanceParameters InitialInstanceParameters;

        /// <summary>
        /// Configuration-bound source for the live shared parameters. The static constructor copies
        /// it into _staticData, and later assignments to SharedParameters leave it untouched.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected internal static readonly EasyUAServerSharedParameters InitialSharedParameters;

        /// <summary>
        /// Single queue that delivers LogEntry one entry at a time. It is shared by all log sources
        /// hooked in HookStaticEventHandlers.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly FifoExecution FifoExecution;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly object Serialize;

        /// <summary>
        /// Lock that guards _staticActivated in EnsureStaticActivation.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly object SerializeStaticActivation;

        /// <summary>
        /// Process-wide plugin manager. It is created from SharedParameters on first access, and
        /// StaticActivate is the step that reads it during activation.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly Lazy<PluginManager> SharedLazyPluginManager;

        /// <summary>
        /// One resolver shared by the process-wide plugin manager and every per-instance plugin
        /// manager.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly StaticPluginResolveService SharedPluginResolveService;

        /// <summary>
        /// Set once, inside the activation lock, and never cleared.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static bool _staticActivated;

        /// <summary>
        /// Holds the live shared parameters. StaticStorageOnChanged replaces the whole object, and
        /// the SharedParameters getter reads through it each time, so it follows the current
        /// storage.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static EasyUAServerStaticData _staticData;

        /// <summary>
        /// Each instance gets a fresh set from DefaultUserManagers: anonymous users mapped to the
        /// Operator role, and an in-memory name-and-password manager. VerifyUser and the role
        /// lookup fall back to these when no event handler handles the request.
        /// </summary>
        [Category("Access Control")]
        [Description("User managers for authentication and authorization for the OPC UA server.")]
        [DisplayName("User Managers")]
        [NotNull]
        [ThrowsNothing]
        public UserManagers UserManagers { get; } = DefaultUserManagers;

        /// <summary>
        /// Per-instance lock for the back-end reference count and the matching Start and Stop
        /// calls.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly object _serializeBackEnd = new object();

        /// <summary>
        /// Placeholder until Reset, run from Construct, assigns the tree built by
        /// CreatePredefinedObjects.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAFolder _predefinedObjects = new UAFolder();

        /// <summary>
        /// Same collection that HostNamesString formats and parses. It is hidden from designer and
        /// data-contract output, but GetObjectData still writes it and RaiseStart passes it to the
        /// host.
        /// </summary>
        [Category("Application")]
        [Description("A collection of host names for the application instance.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Display(AutoGenerateField = false)]
        [DisplayName("Host Names")]
        [IgnoreDataMember]
        [ThrowsNothing]
        [XmlIgnore]
        public StringCollection HostNames { get; } = new StringCollection();

        /// <summary>
        /// Read only in RaiseStart, so a change made while started applies from the next start.
        /// </summary>
        [Category("Application")]
        [DefaultValue(true)]
        [DisplayName("Register With LDS")]
        [Description("Specifies whether this server should register itself with OPC UA Local Discovery Server (LDS).")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool RegisterWithLds { get; set; } = true;

        /// <summary>
        /// The host receives EffectiveUserIdentityTokenTypes, which is this value masked by the
        /// shared engine parameters.
        /// </summary>
        [Category("Access Control")]
        [DefaultValue(DefaultUserIdentityTokenTypes)]
        [Description("The user identity token types the server exposes and the clients can use.")]
        [DisplayName("User Identity Token Types")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public UserIdentityTokenTypes UserIdentityTokenTypes { get; set; } = DefaultUserIdentityTokenTypes;

        /// <summary>
        /// Passed to the host unchanged in RaiseStart. The public setter replaces the whole
        /// collection and rejects null entries.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StringCollection _alternateEndpointUrlStrings = new StringCollection();

        /// <summary>
        /// Ordered list of endpoint URLs. Index 0 is the primary endpoint that EndpointUrlString,
        /// EndpointUrl and EffectiveEndpointDescriptor read.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private StringCollection _endpointUrlStrings = new StringCollection();

        /// <summary>
        /// Starts at All, and the MessageSecurityModes setter lets through only values within
        /// UAMessageSecurityModes.All.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAMessageSecurityModes _messageSecurityModes = DefaultMessageSecurityModes;

        /// <summary>
        /// Placeholder until Reset assigns the root from CreateObjects. That root carries the back
        /// end which ObjectsBackEnd casts to UAServerRootBackEnd.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAFolder _objects = new UAFolder();

        /// <summary>
        /// Mirrored to the Objects back end, and while running to the host's namespace metadata, by
        /// OnObjectsNamespaceDefaultPermissionAssignmentChanged.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAPermissionAssignment _objectsNamespaceDefaultPermissionAssignment = DefaultObjectsNamespaceDefaultPermissionAssignment;

        /// <summary>
        /// Registered as the second namespace in RaiseStart, and pushed to the Objects back end
        /// whenever it changes.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _objectsNamespaceUriString = DefaultObjectsNamespaceUriString;

        /// <summary>
        /// Every constructor goes through Construct, which registers the instance, activates static
        /// state and applies Reset.
        /// </summary>
        [ThrowsNothing]
        public EasyUAServerCore()
        {
            Construct();
        }

        /// <summary>
        /// DeepClone, and so Clone, creates copies through this constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAServerCore([NotNull] EasyUAServerCore server)
            : base(Always.PassThroughNonNull(server, "server"))
        {
            Construct();
            // The copy starts from the defaults set by Construct and then takes only a copy of the
            // source's instance parameters. Endpoints, folders and other settings stay at their
            // defaults unless the base constructor copies them.
            InstanceParameters = new EasyUAServerInstanceParameters(server.InstanceParameters);
        }

        /// <summary>
        /// Once in the container, the component is disposed when the container is disposed, as with
        /// any IContainer component.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAServerCore([NotNull] IContainer container)
        {
            Always.RequiresNotNull(container, "container");
            // The component joins the container before Construct runs.
            container.Add(this);
            Construct();
        }

        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected EasyUAServerCore([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        {
            // Construct first establishes defaults and back ends. The stored values then override
            // them. Assigning Objects triggers OnObjectsChanged, which applies the namespace
            // settings to the restored folder's back end.
            Construct();
            // The keys read here must match those written in GetObjectData.
            AlternateEndpointUrlStrings = info.GetObjectNotNull<StringCollection>("AlternateEndpointUrlStrings");
            EndpointUrlStrings = info.GetObjectNotNull<StringCollection>("EndpointUrlStrings");
            // HostNames is get-only, so this constructor and the field initializer are the only
            // places that can replace the collection object.
            HostNames = info.GetObjectNotNull<StringCollection>("HostNames");
            InstanceParameters = info.GetObjectNotNull<EasyUAServerInstanceParameters>("InstanceParameters");
            // The value goes through the property setter, so a stored value with bits outside All
            // fails with InvalidEnumArgumentException.
            MessageSecurityModes = info.GetObject<UAMessageSecurityModes>("MessageSecurityModes");
            // The private setter runs OnObjectsChanged for the restored tree, which applies the
            // namespace and permission settings to its back end if it has one.
            Objects = info.GetObjectNotNull<UAServerRoot>("Objects");
            ObjectsNamespaceUriString = info.GetStringNotNull("ObjectsNamespaceUriString");
            RegisterWithLds = info.GetBoolean("RegisterWithLds");
            SecureLdsRegistration = info.GetBoolean("SecureLdsRegistration");
        }

        /// <summary>
        /// Runs once per process, before the type is first used. It prepares the static fields but
        /// leaves the shared container empty, and StaticActivate fills it later.
        /// </summary>
        static EasyUAServerCore()
        {
            TraceSource = TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);
            // The container is created empty here. StaticActivate adds the timing, plugin and
            // logging services, and reading through SharedServiceProvider triggers that activation
            // first.
            SharedServiceContainer = new ServiceContainer().AsAutoAccumulating();
            InstanceSet = new WeakReferenceSet<EasyUAServerCore>();
            InitialInstanceParameters = EasyUAServerInstanceParameters.Default;
            InitialSharedParameters = EasyUAServerSharedParameters.Default;
            FifoExecution = new FifoExecution();
            Serialize = new object();
            SerializeStaticActivation = new object();
            SharedPluginResolveService = new StaticPluginResolveService();
            // Static data comes from StaticStorage, which can be replaced later.
            // StaticStorageOnChanged then re-reads it.
            _staticData = StaticStorage.Value<EasyUAServerStaticData>();
            // Configuration is bound into the initial parameter objects once, in the static
            // constructor. Later configuration changes do not affect instances already created.
            IConfigurationSection configurationSection = StaticHost.GetConfiguration().GetSectionNonNull("BriviNex.EasyOpc.UA.EasyUAServer");
            // Both sections live under one configuration section keyed by the component's full
            // name.
            configurationSection.SafeBind("SharedParameters", InitialSharedParameters);
            configurationSection.SafeBind("InstanceParameters", InitialInstanceParameters);
            // The live shared parameters are a copy of the bound initial set, so assigning through
            // SharedParameters never alters InitialSharedParameters.
            _staticData.SharedParameters = new EasyUAServerSharedParameters(InitialSharedParameters);
            // Only the factory is stored here. The plugin manager itself is built when
            // SharedPluginManager is first read.
            SharedLazyPluginManager = new Lazy<PluginManager>(CreateSharedPluginManager);
        }

        /// <summary>
        /// Returns a new descriptor on each read, so a caller can modify it without affecting
        /// anyone else.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        public static UAEndpointDescriptor DefaultEndpointDescriptor => new UAEndpointDescriptor(DefaultEndpointUrlString);

        /// <summary>
        /// New instances use role-based permissions for user nodes. ShouldSerialize and Reset for
        /// the permission property compare against this value.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        public static UAPermissionAssignment DefaultObjectsNamespaceDefaultPermissionAssignment => UAPermissionAssignment.RoleBasis;

        /// <summary>
        /// Lets a server be passed wherever an endpoint descriptor is expected. A null server
        /// throws ArgumentNullException from PassThroughNonNull.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public static implicit operator UAEndpointDescriptor([NotNull] EasyUAServerCore serverCore)
        {
            return Always.PassThroughNonNull(serverCore, "serverCore").EffectiveEndpointDescriptor;
        }

        /// <summary>
        /// Builds a new empty root named after the standard Objects folder on each read, with no
        /// back end. CreateObjects attaches one, and ShouldSerializeObjects compares against a
        /// fresh copy.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private static UAServerRoot DefaultObjects => new UAServerRoot(UABrowseNames.ObjectsFolder.Name);

        /// <summary>
        /// Applied both to the predefined namespace metadata in RaiseStart and to the predefined
        /// back end in OnPredefinedObjectsChanged.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private static UAPermissionAssignment PredefinedObjectsNamespaceDefaultPermissionAssignment => UAPermissionAssignment.EveryoneFullAccess;

        /// <summary>
        /// The switch defaults to Error, so the information traces from the engine event handlers
        /// appear only when the switch level is raised.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Switch(TraceSourceName, typeof(SourceSwitch), SwitchDescription = "AlleRo server core.")]
        [SwitchDefault(TraceSourceName, "Error")]
        [ThrowsNothing]
        [TraceSourceAttribute(TraceSourceName)]
        internal static TraceSource TraceSource { get; }

        /// <summary>
        /// Returns a new object each time, so instances never share user managers and
        /// ShouldSerializeUserManagers compares against a fresh default.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private static UserManagers DefaultUserManagers => new UserManagers
        {
            Anonymous = new MemoryAnonymousUserManager(new[] { (string)UASecurityRoles.Operator }),
            NameAndPassword = new MemoryNameAndPasswordUserManager(),
        };

        /// <summary>
        /// Process-wide: one value for every instance. It is stored in static data and pushed to
        /// the engine whenever it changes.
        /// </summary>
        [Description("Parameters that are always shared by all instances of the component.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAServerSharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyUAServerSharedParameters))]
        public static EasyUAServerSharedParameters SharedParameters
        {
            [ThrowsNothing]
            get => _staticData.SharedParameters;
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, "value");
                EasyUAServerSharedParameters oldValue = _staticData.SharedParameters;
                _staticData.SharedParameters = value;
                // Listeners are notified only when the value differs from the previous one.
                // Assigning an equal value leaves the engine parameters as they were.
                if (value != oldValue)
                    OnSharedParametersChanged();
            }
        }

        /// <summary>
        /// Reading this does not trigger static activation. Code that needs the populated container
        /// should use SharedServiceProvider.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        public static IServiceContainer SharedServiceContainer { get; }

        /// <summary>
        /// Ensures the shared container has been populated before returning it.
        /// </summary>
        [NotNull]
        public static IServiceProvider SharedServiceProvider
        {
            [ThrowsNothing]
            get
            {
                EnsureStaticActivation();
                return SharedServiceContainer;
            }
        }

        /// <summary>
        /// The first access creates the manager and fixes the SharedParameters values in use at
        /// that moment.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        internal static PluginManager SharedPluginManager => SharedLazyPluginManager.Value;

        /// <summary>
        /// Fed by every log source hooked in HookStaticEventHandlers. It is raised from the FIFO
        /// queue, not on the thread that produced the entry.
        /// </summary>
        [field: NonSerialized]
        public static event LogEntryEventHandler LogEntry;

        /// <summary>
        /// Static activation runs before the call is delegated, so the engine already has the
        /// shared parameters set in StaticActivate.
        /// </summary>
        [ThrowsNothing]
        public static void ClearValidatedCertificates()
        {
            EnsureStaticActivation();
            NetSdkEasyUAServer.ClearValidatedCertificates();
        }

        /// <summary>
        /// Same activate-then-delegate pattern as ClearValidatedCertificates.
        /// </summary>
        [ThrowsNothing]
        public static void Install()
        {
            EnsureStaticActivation();
            NetSdkEasyUAServer.Install();
        }

        /// <summary>
        /// Same activate-then-delegate pattern as Install.
        /// </summary>
        [ThrowsNothing]
        public static void Uninstall()
        {
            EnsureStaticActivation();
            NetSdkEasyUAServer.Uninstall();
        }

        /// <summary>
        /// Recomputed on every read, so changes to EndpointUrlStrings or to either set of security
        /// modes show up at once.
        /// </summary>
        [Category("Communication")]
        [Description("An OPC UA endpoint descriptor (of this server component) for client connections.")]
        [DisplayName("Effective Endpoint Descriptor")]
        [NotNull]
        [ThrowsNothing]
        public UAEndpointDescriptor EffectiveEndpointDescriptor
        {
            get
            {
                // Only the first endpoint URL feeds the descriptor. With an empty list, a default
                // descriptor is used. The selection policy always carries the effective, not the
                // requested, security modes.
                string endpointUrlString = EndpointUrlStrings.FirstOrDefault();
                // Example: with two URLs in EndpointUrlStrings, only the first becomes the
                // descriptor's URL. The second plays no part here, although the host still
                // receives both.
                UAEndpointDescriptor endpointDescriptor = (endpointUrlString != null)
                    ? (UAEndpointDescriptor)endpointUrlString
                    : new UAEndpointDescriptor();
                endpointDescriptor.EndpointSelectionPolicy = new UAEndpointSelectionPolicy(EffectiveMessageSecurityModes);
                return endpointDescriptor;
            }
        }

        /// <summary>
        /// A mode counts only when both sides allow it. If the instance keeps the default (all
        /// modes) and the shared engine parameters allow a subset, the result is that subset. If
        /// the instance sets no modes, the result is none, whatever the shared side allows.
        /// </summary>
        [Category("Communication")]
        [DefaultValue(DefaultMessageSecurityModes)]
        [Description("The effective message security modes the server can use.")]
        [DisplayName("Effective Message Security Modes")]
        [ThrowsNothing]
        public UAMessageSecurityModes EffectiveMessageSecurityModes =>
            MessageSecurityModes & SharedParameters.EngineParameters.AllowedMessageSecurityModes;

        /// <summary>
        /// Same masking as the security modes: a token type is offered only when it is requested
        /// here and also allowed by the shared engine parameters.
        /// </summary>
        [Category("Communication")]
        [DefaultValue(DefaultUserIdentityTokenTypes)]
        [Description("The effective user identity token types the server exposes and the clients can use.")]
        [DisplayName("Effective User Identity Token Types")]
        [ThrowsNothing]
        public UserIdentityTokenTypes EffectiveUserIdentityTokenTypes =>
            UserIdentityTokenTypes & SharedParameters.EngineParameters.AllowedUserIdentityTokenTypes;

        /// <summary>
        /// Derived from EndpointUrlString on each read, so it follows the first entry of
        /// EndpointUrlStrings.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [Category("Communication")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [PropertyBehavior(false)]
        [RefreshProperties(RefreshProperties.All)]
        public Uri EndpointUrl
        {
            [ThrowsNothing]
            get => UriUtilities.SafeCreate(EndpointUrlString);
            [ThrowsNothing]
            set
            {
                // A null Uri is ignored rather than rejected, so the string property is only set
                // with a real value.
                if (value != null)
                    EndpointUrlString = value.OriginalString;
            }
        }

        /// <summary>
        /// Hidden from designer and data serialization. EndpointUrlStrings is the persisted form of
        /// the same data.
        /// </summary>
        [Category("Communication")]
        [DefaultValue(DefaultEndpointUrlString)]
        [Description("The URL string of the server's primary endpoint.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Endpoint URL String")]
        [IgnoreDataMember]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [XmlIgnore]
        public string EndpointUrlString
        {
            // An empty endpoint list yields "", never null, so callers need no null check.
            [ThrowsNothing]
            get => EndpointUrlStrings.ElementAtOrDefault(0) ?? "";
            // Only index 0 is written. Example: with [a, b], setting c gives [c, b]; with an empty
            // list, setting c gives [c].
            [Throws(typeof(ArgumentNullException))]
            set => EndpointUrlStrings.SetAtOrAdd(0, Always.PassThroughNonNull(value, "value"));
        }

        /// <summary>
        /// String view of HostNames, and the form used in data-contract output. Reading formats the
        /// current list, and writing parses into that same collection.
        /// </summary>
        [Category("Application")]
        [DataMember]
        [DefaultValue("")]
        [Description("A comma-separated list of host names for the application instance.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Display(AutoGenerateField = true)]
        [DisplayName("Host Names String")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public string HostNamesString
        {
            [ThrowsNothing]
            get => HostNames.FormatList();
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, "value");
                // The parsed names go into the existing HostNames collection, which is also the
                // one RaiseStart hands to the host.
                HostNames.ParseList(value);
            }
        }

        /// <summary>
        /// Null-tolerant view of ObjectsNamespaceUriString. The string property is the persisted
        /// form.
        /// </summary>
        [Browsable(false)]
        [CanBeNull]
        [Category("Contents")]
        [Description("The namespace (URI) of the nodes under the Objects folder.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("Objects Namespace URI")]
        [IgnoreDataMember]
        [PropertyBehavior(false)]
        [ThrowsNothing]
        [XmlIgnore]
        public Uri ObjectsNamespaceUri
        {
            // SafeNew is used so an unparsable namespace string yields null instead of throwing
            // from a getter.
            get => UriUtilities.SafeNew(_objectsNamespaceUriString);
            set
            {
                // Null is ignored here for the same reason. The string property, which rejects
                // null, is the one that clears or changes the namespace.
                if (value == null)
                    return;
                ObjectsNamespaceUriString = value.OriginalString;
            }
        }

        /// <summary>
        /// Passed to the host in RaiseStart together with RegisterWithLds, so a change applies from
        /// the next start.
        /// </summary>
        [Category("Application")]
        [Description("Specifies whether the registration with the LDS, when in effect, will be using security.")]
        [DisplayName("Secure LDS Registration")]
        [DefaultValue(false)]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        public bool SecureLdsRegistration { get; set; }

        /// <summary>
        /// Redeclared only to attach designer metadata. Construct sets it to true for every
        /// instance.
        /// </summary>
        [DefaultValue(true)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Determines whether the component will deliver all notifications in a queued manner.")]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        [ValidValue(false)]
        [ValidValue(true)]
        public new bool QueueNotifications
        {
            get => base.QueueNotifications;
            set => base.QueueNotifications = value;
        }

        /// <summary>
        /// Becomes true in RaiseStart before the host exists, and false in RaiseStop after the
        /// Stopped handlers ran. It can therefore briefly differ from IReadOnlyStartable.IsStarted,
        /// which follows the monitoring view.
        /// </summary>
        [Category("Runtime")]
        [DefaultValue(false)]
        [Description("Determines whether the component is currently started.")]
        [Display(AutoGenerateField = true, ShortName = "Is\nStarted")]
        [DisplayName("Is Started")]
        [ThrowsNothing]
        public bool IsStarted { get; private set; }

        /// <summary>
        /// The setter replaces the collection as a whole and rejects null or any null entry.
        /// ShouldSerializeAlternateEndpointUrlStrings treats an empty list as the default.
        /// </summary>
        [Category("Communication")]
        [Description("The alternate URL strings of server endpoints.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Alternate Endpoint URL Strings")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public StringCollection AlternateEndpointUrlStrings
        {
            [ThrowsNothing]
            get => _alternateEndpointUrlStrings;
            [Throws(typeof(ArgumentNullException))]
            set => _alternateEndpointUrlStrings = Always.PassThroughAllNonNull(value, "value");
        }

        /// <summary>
        /// Replacing the collection also changes what EndpointUrlString, EndpointUrl and
        /// EffectiveEndpointDescriptor read, because all of them look at the current list.
        /// </summary>
        [Category("Communication")]
        [Description("The URL strings of server endpoints.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DisplayName("Endpoint URL Strings")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public StringCollection EndpointUrlStrings
        {
            [ThrowsNothing]
            get => _endpointUrlStrings;
            [Throws(typeof(ArgumentNullException))]
            set => _endpointUrlStrings = Always.PassThroughAllNonNull(value, "value");
        }

        /// <summary>
        /// These are the requested modes. The host receives EffectiveMessageSecurityModes, which
        /// also depends on the shared engine parameters.
        /// </summary>
        [Category("Communication")]
        [DefaultValue(DefaultMessageSecurityModes)]
        [Description("Specifies which message security modes to use.")]
        [DisplayName("Message Security Modes")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        public UAMessageSecurityModes MessageSecurityModes
        {
            [ThrowsNothing]
            get => _messageSecurityModes;
            [Throws(typeof(InvalidEnumArgumentException))]
            set
            {
                // Any bit outside UAMessageSecurityModes.All is rejected with
                // InvalidEnumArgumentException. Zero (no modes) is accepted.
                Always.Requires<InvalidEnumArgumentException>((value & ~UAMessageSecurityModes.All) == 0, "value");
                _messageSecurityModes = value;
            }
        }

        /// <summary>
        /// The setter is private, so only Reset and the deserialization constructor replace the
        /// folder. Each replacement runs OnObjectsChanged to configure the new back end.
        /// </summary>
        [Category("Contents")]
        [Description("The OPC UA Objects folder of the server, and the nodes it contains (folders and data variables).")]
        [DisplayName("Objects")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ThrowsNothing]
        public UAFolder Objects
        {
            get => _objects;
            private set
            {
                UAFolder oldValue = _objects;
                _objects = value;
                if (_objects != oldValue)
                    OnObjectsChanged(oldValue);
            }
        }

        /// <summary>
        /// A change applies at once to the Objects back end and, while running, to the host's
        /// metadata entry for the current Objects namespace.
        /// </summary>
        [Category("Access Control")]
        [Description("The default permission assignment for custom nodes in the Objects namespace.")]
        [DisplayName("Objects Namespace Default Permission Assignment")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAPermissionAssignment ObjectsNamespaceDefaultPermissionAssignment
        {
            [ThrowsNothing]
            get => _objectsNamespaceDefaultPermissionAssignment;
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresAllNotNull(value, "value");
                UAPermissionAssignment oldValue = _objectsNamespaceDefaultPermissionAssignment;
                _objectsNamespaceDefaultPermissionAssignment = value;
                if (_objectsNamespaceDefaultPermissionAssignment != oldValue)
                    OnObjectsNamespaceDefaultPermissionAssignmentChanged(oldValue);
            }
        }

        /// <summary>
        /// A change updates the Objects back end at once. The host receives the URI only when
        /// RaiseStart builds the namespace metadata.
        /// </summary>
        [Category("Contents")]
        [DefaultValue(DefaultObjectsNamespaceUriString)]
        [DisplayName("Objects Namespace URI String")]
        [Description("The namespace (URI string) of the nodes under the Objects folder.")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public string ObjectsNamespaceUriString
        {
            [ThrowsNothing]
            get => _objectsNamespaceUriString;
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, "value");
                string oldValue = _objectsNamespaceUriString;
                _objectsNamespaceUriString = value;
                if (_objectsNamespaceUriString != oldValue)
                    OnObjectsNamespaceUriStringChanged(oldValue);
            }
        }

        /// <summary>
        /// Nothing is notified on change. The new value is used at the next start, the next rebuild
        /// of the predefined tree, or the first plugin manager access, whichever comes first.
        /// </summary>
        [Description("Contains parameters that influence the behavior of just this instance of the component.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Instance Parameters")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.Engine.EasyUAClientInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(EasyUAServerInstanceParameters))]
        public EasyUAServerInstanceParameters InstanceParameters
        {
            [Pure]
            [ThrowsNothing]
            get => _instanceParameters;
            [Throws(typeof(ArgumentNullException))]
            set
            {
                Always.RequiresNotNull(value, "value");
                _instanceParameters = value;
            }
        }

        /// <summary>
        /// Resolved through the lazily built license provider, which comes from the generic
        /// provider chain. A missing provider is not an error here.
        /// </summary>
        [Description("Provides dictionary of license data fields and their values.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DisplayName("License Info")]
        [Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public StringObjectDictionary LicenseInfo
        {
            [ThrowsNothing]
            get
            {
                ILicenseInfoProvider licenseInfoProvider = ServerLicenseInfoProvider;
                // When no provider can be resolved, or it returns no data, an empty dictionary is
                // returned instead of null.
                StringObjectDictionary licenseInfo = licenseInfoProvider?.Order().LicenseInfo;
                return licenseInfo ?? new StringObjectDictionary();
            }
        }

        /// <summary>
        /// Invoked directly from RaiseAddressSpaceError, without the callback wrapper, after the
        /// address-space error count has been incremented.
        /// </summary>
        [Category("Management")]
        [Description("Raised when a failure occurs during creation of the address space.")]
        [DisplayName("Address Space Error")]
        [field: NonSerialized]
        public event EventHandler<FailureEventArgs> AddressSpaceError;

        /// <summary>
        /// Subscribers run one at a time until one sets Handled. If none does, the user managers
        /// are asked for the roles.
        /// </summary>
        [Description("Raised to determine the security role IDs for a given user identity context.")]
        [DisplayName("Get Identity Context Security Role IDs")]
        [field: NonSerialized]
        public event Security.UAGetIdentityContextSecurityRoleIdsEventHandler GetIdentityContextSecurityRoleIds;

        /// <summary>
        /// Raised only for rejections from the Objects back end, after the rejection count has been
        /// incremented.
        /// </summary>
        [Category("Management")]
        [Description("Raised when a node is rejected by the server.")]
        [DisplayName("Node Rejected Error")]
        [field: NonSerialized]
        public event EventHandler<NodeRejectedErrorEventArgs> NodeRejectedError;

        /// <summary>
        /// A subscriber that sets Handled decides the outcome. Otherwise the user managers verify
        /// the token.
        /// </summary>
        [Description("Raised to verify and authenticate a user's identity token.")]
        [DisplayName("Verify User")]
        [field: NonSerialized]
        public event VerifyUserEventHandler VerifyUser;

        /// <summary>
        /// The provider member counts each conversion error. This event reaches subscribers through
        /// IUAGenericServerModel.RaiseConversionError and OnConversionError.
        /// </summary>
        [Category("Management")]
        [Description("Raised when data cannot be converted from Read, for Write, or in IUADataSubscription.OnNext.")]
        [DisplayName("Conversion Error")]
        [field: NonSerialized]
        public event UADataVariableConversionErrorEventHandler ConversionError;

        /// <summary>
        /// RaiseDataSubscriptionChanged returns the Handled flag of the args to its caller after
        /// the subscribers have run.
        /// </summary>
        [Category("Management")]
        [Description("Raised when data subscription has been added, removed, or modified.")]
        [DisplayName("Data Subscription Changed")]
        [field: NonSerialized]
        public event UADataSubscriptionChangedEventHandler DataSubscriptionChanged;

        /// <summary>
        /// Read subscribers run in order until one sets Handled. Each call is wrapped by
        /// CallbackAction.
        /// </summary>
        [Category("Contents")]
        [Description("Raised to obtain the data for OPC UA read.")]
        [DisplayName("Read")]
        [field: NonSerialized]
        public event UADataVariableReadEventHandler Read;

        /// <summary>
        /// Subscribers run until one sets Handled, each call wrapped by CallbackAction.
        /// </summary>
        [Category("Management")]
        [Description("Raised when the sampling interval of a data variable has changed.")]
        [DisplayName("Sampling Interval Changed")]
        [field: NonSerialized]
        public event UADataVariableProcessedEventHandler SamplingIntervalChanged;

        /// <summary>
        /// Raised synchronously from Start, before IsStarted turns true and before the back ends
        /// and host exist.
        /// </summary>
        [Category("State")]
        [Description("Raised when the component is starting.")]
        [DisplayName("Starting")]
        [field: NonSerialized]
        public event EventHandler Starting;

        /// <summary>
        /// Raised after the host, engine and back ends have been released, while IsStarted is still
        /// true.
        /// </summary>
        [Category("State")]
        [Description("Raised when the component has stopped.")]
        [DisplayName("Stopped")]
        [field: NonSerialized]
        public event EventHandler Stopped;

        /// <summary>
        /// Write subscribers run in order until one sets Handled, each wrapped by CallbackAction.
        /// </summary>
        [Category("Contents")]
        [Description("Raised to supply the OPC UA write data.")]
        [DisplayName("Write")]
        [field: NonSerialized]
        public event UADataVariableWriteEventHandler Write;

        /// <summary>
        /// Relayed from the current host. Subscriptions stay on this component across restarts.
        /// </summary>
        [Description("Raised when the state of the server endpoint has changed.")]
        [DisplayName("Endpoint State Changed")]
        [field: NonSerialized]
        public event EasyUAServerEndpointStateChangedEventHandler EndpointStateChanged;

        /// <summary>
        /// Nodes go into the user Objects tree only. The predefined tree cannot be reached through
        /// this method.
        /// </summary>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        public void Add([NotNull] UAServerNode serverNode)
        {
            Always.RequiresNotNull(serverNode, "serverNode");
            ((Node)Objects).Add(serverNode);
        }

        /// <summary>
        /// Only the first endpoint slot, the security modes, the instance parameters and both trees
        /// are reset. Alternate endpoints, host names, namespace settings and user managers keep
        /// their values. The predefined tree is rebuilt after the parameters are reset, so whether
        /// it gets a Diagnostics folder follows the Default parameters.
        /// </summary>
        [ThrowsNothing]
        public void Reset()
        {
            MessageSecurityModes = DefaultMessageSecurityModes;
            EndpointUrlString = DefaultEndpointUrlString;
            ResetInstanceParameters();
            // Replacing Objects drops every node that was added with Add.
            ResetObjects();
            PredefinedObjects = CreatePredefinedObjects();
        }

        /// <summary>
        /// Returns a new instance created by the copy constructor, through DeepClone.
        /// </summary>
        public override object Clone()
        {
            return DeepClone();
        }

        /// <summary>
        /// Enumerates the direct children of Objects. Cast throws InvalidCastException during
        /// enumeration if a child is not a UAServerNode.
        /// </summary>
        [ThrowsNothing]
        public IEnumerator<UAServerNode> GetEnumerator()
        {
            return Objects.Cast<UAServerNode>().GetEnumerator();
        }

        /// <summary>
        /// The non-generic form returns the same children without the cast.
        /// </summary>
        [ThrowsNothing]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((Node)Objects).GetEnumerator();
        }

        /// <summary>
        /// UserManagers, UserIdentityTokenTypes and ObjectsNamespaceDefaultPermissionAssignment are
        /// not among the keys written here.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, "info");
            base.GetObjectData(info, context);
            info.AddValue("AlternateEndpointUrlStrings", AlternateEndpointUrlStrings);
            info.AddValue("EndpointUrlStrings", EndpointUrlStrings);
            info.AddValue("HostNames", HostNames);
            info.AddValue("InstanceParameters", InstanceParameters);
            info.AddValue("MessageSecurityModes", MessageSecurityModes);
            info.AddValue("Objects", Objects);
            info.AddValue("ObjectsNamespaceUriString", ObjectsNamespaceUriString);
            info.AddValue("RegisterWithLds", RegisterWithLds);
            info.AddValue("SecureLdsRegistration", SecureLdsRegistration);
        }

        /// <summary>
        /// Matching is by exact type equality, so a derived or unrelated interface type yields
        /// null.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        public override object GetService(Type serviceType)
        {
            Always.RequiresNotNull(serviceType, "serviceType");
            // Only the client/server application is a separate object. The other known service
            // types are served by this instance itself, and anything else yields null.
            if (serviceType == typeof(IEasyUAClientServerApplication))
                return ClientServerApplication;
            if (serviceType == typeof(IEasyUAServer))
                return this;
            if (serviceType == typeof(IEasyUAServerConnectionMonitoring))
                return this;
            if (serviceType == typeof(IEasyUAServerEndpointMonitoring))
                return this;
            if (serviceType == typeof(IEasyUAServerSettings))
                return this;
            if (serviceType == typeof(IEasyUAServerSubscriptionMonitoring))
                return this;
            if (serviceType == typeof(ILicenseInfoProvider))
                return this;
            return null;
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. Starting handlers and host construction are
        /// complete when it returns.
        /// </summary>
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        public void Start()
        {
            // Disposed is checked before started state, so a disposed instance reports
            // ObjectDisposedException rather than a state error.
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            Always.RequiresState(!IsStarted, "Cannot start an OPC UA server that is already started.");
            ((IUAGenericServerModel)this).RaiseStart();
        }

        /// <summary>
        /// Dispose also calls this when the instance is still started.
        /// </summary>
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ObjectDisposedException))]
        public void Stop()
        {
            Always.RequiresState<ObjectDisposedException>(!IsDisposed);
            Always.RequiresState(IsStarted, "Cannot stop an OPC UA server that is not started.");
            ((IUAGenericServerModel)this).RaiseStop();
        }

        #region IUAGenericServerModel

        /// <summary>
        /// Each Raise member of this interface forwards to the matching private On method, which
        /// adds the callback wrapper.
        /// </summary>
        void IUAGenericServerModel.RaiseConversionError(UADataVariableConversionErrorEventArgs dataVariableConversionErrorEventArgs)
        {
            OnConversionError(dataVariableConversionErrorEventArgs);
        }

        bool IUAGenericServerModel.RaiseDataSubscriptionChanged(UADataSubscriptionChangedEventArgs dataSubscriptionChangedEventArgs)
        {
            OnDataSubscriptionChanged(dataSubscriptionChangedEventArgs);
            // The return value tells the caller whether any subscriber marked the change as
            // handled.
            return dataSubscriptionChangedEventArgs.Handled;
        }

        void IUAGenericServerModel.RaiseRead(UADataVariableReadEventArgs dataVariableReadEventArgs)
        {
            OnRead(dataVariableReadEventArgs);
        }

        void IUAGenericServerModel.RaiseSamplingIntervalChanged(UADataVariableProcessedEventArgs dataVariableProcessedEventArgs)
        {
            OnSamplingIntervalChanged(dataVariableProcessedEventArgs);
        }

        /// <summary>
        /// Start checks disposal and started state before calling this. The method performs no such
        /// checks itself.
        /// </summary>
        void IUAGenericServerModel.RaiseStart()
        {
            // The engine's own static activation is ensured before any back-end or engine work.
            NetSdkEasyUAServer.EnsureStaticActivation();
            // Diagnostic counters are cleared on every start, so they describe only the current
            // run. The node-rejected count is not cleared here and accumulates across runs.
            _addressSpaceErrorCount = 0;
            _conversionErrorCount = 0;
            // Starting is raised while IsStarted is still false. Handlers can still adjust
            // settings that are read below when the host is built.
            OnStarting(EventArgs.Empty);
            IsStarted = true;
            // Back ends must be running before the host is created, because the host is handed
            // both back ends.
            RequestBackEnd();
            _easyServerEngine = RequestServerEngine();

            // Two namespaces are registered. One is fixed and holds the built-in OpcWizard and
            // Diagnostics nodes with everyone-full-access. The other holds user nodes with the
            // configurable permission assignment.
            var namespaceMetadataCollection = new UANamespaceMetadataKeyedCollection
            {
                new UANamespaceMetadata(PredefinedObjectsNamespaceUriString)
                {
                    DefaultPermissionAssignment = PredefinedObjectsNamespaceDefaultPermissionAssignment,
                },
                new UANamespaceMetadata(ObjectsNamespaceUriString)
                {
                    DefaultPermissionAssignment = ObjectsNamespaceDefaultPermissionAssignment,
                },
            };

            // The Effective* values are passed, not the raw settings. The host therefore only
            // offers modes and token types that the shared engine parameters also allow.
            EasyServerHost = new UAEasyServerHost(
                _easyServerEngine,
                EndpointUrlStrings,
                AlternateEndpointUrlStrings,
                HostNames,
                EffectiveMessageSecurityModes,
                EffectiveUserIdentityTokenTypes,
                RegisterWithLds,
                SecureLdsRegistration,
                namespaceMetadataCollection,
                GenericServerProvider,
                new UAFolderBackEnd[] { PredefinedObjectsBackEnd, ObjectsBackEnd },
                InstanceParameters);
            // The host is attached to the engine only after EasyServerHost is set. Setting that
            // property already hooked the host events and switched the monitoring views.
            _easyServerEngine.AddServerHost(EasyServerHost);
        }

        /// <summary>
        /// Relies on a prior RaiseStart: the engine and host fields are used without null checks.
        /// </summary>
        void IUAGenericServerModel.RaiseStop()
        {
            // Stop reverses Start: detach the host, clear it (which unhooks events and restores
            // the stopped monitoring views), release the engine, then the back ends.
            _easyServerEngine.RemoveServerHost(EasyServerHost);
            EasyServerHost = null;
            ReleaseServerEngine(_easyServerEngine);
            _easyServerEngine = null;
            ReleaseBackEnd();
            // Stopped is raised while IsStarted is still true. IsStarted becomes false only after
            // handlers have run.
            OnStopped(EventArgs.Empty);
            IsStarted = false;
        }

        void IUAGenericServerModel.RaiseWrite(UADataVariableWriteEventArgs dataVariableWriteEventArgs)
        {
            OnWrite(dataVariableWriteEventArgs);
        }

        #endregion

        #region IUAGenericServerProvider

        /// <summary>
        /// Provider members forward each server request to the data variable involved. Only
        /// ConversionError adds its own work, the counter increment.
        /// </summary>
        bool IUAGenericServerProvider.AddDataSubscription(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable, IUADataSubscription dataSubscription)
        {
            // The variable's boolean result is passed back to the server unchanged.
            return dataVariable.PerformAddDataSubscription(serverOperationContext, dataSubscription);
        }

        void IUAGenericServerProvider.ConversionError(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable, UADataVariableConversionAction action, UAServiceResult serviceResult)
        {
            // Conversion errors may come from concurrent server threads. The 64-bit counter is
            // updated with Interlocked and read with Interlocked.Read, so reads are never torn.
            Interlocked.Increment(ref _conversionErrorCount);
            dataVariable.PerformConversionError(serverOperationContext, action, serviceResult);
        }

        void IUAGenericServerProvider.ModifyDataSubscription(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable, IUADataSubscription dataSubscription)
        {
            dataVariable.PerformModifyDataSubscription(serverOperationContext, dataSubscription);
        }

        void IUAGenericServerProvider.Read(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable, out UAAttributeData attributeData)
        {
            dataVariable.PerformRead(serverOperationContext, out attributeData);
        }

        void IUAGenericServerProvider.RemoveDataSubscription(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable, IUADataSubscription dataSubscription)
        {
            dataVariable.PerformRemoveDataSubscription(serverOperationContext, dataSubscription);
        }

        /// <summary>
        /// The variable's status code becomes the write result.
        /// </summary>
        UAStatusCode IUAGenericServerProvider.Write(UAServerOperationContext serverOperationContext,
            UADataVariable dataVariable, UAAttributeData attributeData)
        {
            return dataVariable.PerformWrite(serverOperationContext, attributeData);
        }

        #endregion

        #region IEasyUAServerConnectionMonitoring

        /// <summary>
        /// Reads from the host while running, or from the stopped placeholder otherwise.
        /// </summary>
        int IEasyUAServerConnectionMonitoring.ClientSessionCount => _innerServerConnectionMonitoring.ClientSessionCount;

        /// <summary>
        /// Reports the monitoring view's state, not the IsStarted property of this class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool IReadOnlyStartable.IsStarted => _innerServerConnectionMonitoring.IsStarted;

        /// <summary>
        /// Add and remove touch only the local delegate, so subscribing works before the first
        /// start and survives host replacement.
        /// </summary>
        event EasyUAClientSessionConnectionEventHandler IEasyUAServerConnectionMonitoring.ClientSessionConnected
        {
            add => _clientSessionConnected += value;
            remove => _clientSessionConnected -= value;
        }

        event EasyUAClientSessionConnectionEventHandler IEasyUAServerConnectionMonitoring.ClientSessionDisconnected
        {
            add => _clientSessionDisconnected += value;
            remove => _clientSessionDisconnected -= value;
        }

        #endregion

        #region IEasyUAServerSubscriptionMonitoring

        /// <summary>
        /// Comes from the same host-or-placeholder source as ClientSessionCount.
        /// </summary>
        int IEasyUAServerSubscriptionMonitoring.ClientSubscriptionCount => _innerServerSubscriptionMonitoring.ClientSubscriptionCount;

        [Description("Raised when a client subscription is changed in the server.")]
        [DisplayName("Client Subscription Changed")]
        event EasyUAClientSubscriptionLifecycleEventHandler IEasyUAServerSubscriptionMonitoring.ClientSubscriptionChanged
        {
            add => _clientSubscriptionChanged += value;
            remove => _clientSubscriptionChanged -= value;
        }

        [Description("Raised when a client subscription is created in the server.")]
        [DisplayName("Client Subscription Created")]
        event EasyUAClientSubscriptionLifecycleEventHandler IEasyUAServerSubscriptionMonitoring.ClientSubscriptionCreated
        {
            add => _clientSubscriptionCreated += value;
            remove => _clientSubscriptionCreated -= value;
        }

        [Description("Raised when a client subscription is deleted from the server.")]
        [DisplayName("Client Subscription Deleted")]
        event EasyUAClientSubscriptionLifecycleEventHandler IEasyUAServerSubscriptionMonitoring.ClientSubscriptionDeleted
        {
            add => _clientSubscriptionDeleted += value;
            remove => _clientSubscriptionDeleted -= value;
        }

        #endregion

        /// <summary>
        /// Base handling runs first. The event source then records the callback name, the exception
        /// type, its source and the exception's lines.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected override void CallbackError(string name, Exception exception)
        {
            Always.RequiresNotNull(name, "name");
            Always.RequiresNotNull(exception, "exception");
            base.CallbackError(name, exception);
            // The exception is also written to the server event source. "??" stands in when the
            // exception has no Source.
            EasyUAServerEventSource.Log.CallbackError(name, exception.GetType().ToString(), exception.Source ?? "??",
                exception.GetDescendLines());
        }

        [ThrowsNothing]
        protected override void Dispose(bool disposing)
        {
            // Teardown runs once. A started server is stopped before it leaves InstanceSet, so the
            // engine and back-end references are released. The base Dispose still runs on every
            // call.
            if (!_disposed)
            {
                if (disposing)
                {
                    // Stop requires IsDisposed to be false, so it has to run here, before the base
                    // Dispose.
                    if (IsStarted)
                        Stop();
                    InstanceSet.Remove(this);
                }
                _disposed = true;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Overrides should call this base implementation so that the count and NodeRejectedError
        /// are kept.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected virtual void OnServerRootBackEndNodeRejectedError([NotNull] NodeRejectedErrorEventArgs e)
        {
            Always.RequiresNotNull(e, "e");
            // This is a plain increment, not Interlocked, unlike the conversion error counter.
            _nodeRejectedErrorCount++;
            RaiseNodeRejectedError(e);
        }

        /// <summary>
        /// Mirrors CallbackError for the send path: base handling first, then the event source
        /// record.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        protected override void SendCallbackError(string name, Exception exception)
        {
            Always.RequiresNotNull(name, "name");
            Always.RequiresNotNull(exception, "exception");
            base.SendCallbackError(name, exception);
            EasyUAServerEventSource.Log.SendCallbackError(name, exception.GetType().ToString(), exception.Source ?? "??",
                exception.GetDescendLines());
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        internal bool IncludeInApplication => true;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private string ApplicationKey => "";

        /// <summary>
        /// GetService returns this for IEasyUAClientServerApplication.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private IEasyUAClientServerApplication ClientServerApplication => _lazyClientServerApplication.Value;

        /// <summary>
        /// The setter is the single place where hosts are swapped. RaiseStart and RaiseStop both
        /// assign through it.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [PropertyBehavior(true)]
        [ThrowsNothing]
        private UAEasyServerHost EasyServerHost
        {
            get => _easyServerHost;
            set
            {
                // Assigning the same host again is a no-op. Handlers are never attached twice.
                if (value == _easyServerHost)
                    return;
                UAEasyServerHost oldValue = _easyServerHost;
                _easyServerHost = value;
                OnEasyServerHostChanged(oldValue);
            }
        }

        /// <summary>
        /// Passed to the host at each start. The same lazily built chain serves every start.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private IUAGenericServerProvider GenericServerProvider => _lazyGenericServerProvider.Value;

        /// <summary>
        /// The cast holds because CreateObjects installs a UAServerRootBackEnd. A tree whose back
        /// end has another type would throw InvalidCastException here.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private UAServerRootBackEnd ObjectsBackEnd => (UAServerRootBackEnd)Objects.NodeBackEnd;

        /// <summary>
        /// Follows the same pattern as Objects: each replacement runs OnPredefinedObjectsChanged.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAFolder PredefinedObjects
        {
            [ThrowsNothing]
            get => _predefinedObjects;
            [ThrowsNothing]
            set
            {
                UAFolder oldValue = _predefinedObjects;
                _predefinedObjects = value;
                if (_predefinedObjects != oldValue)
                    OnPredefinedObjectsChanged(oldValue);
            }
        }

        /// <summary>
        /// Same cast as ObjectsBackEnd, valid for the tree built by CreatePredefinedObjects.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private UAServerRootBackEnd PredefinedObjectsBackEnd => (UAServerRootBackEnd)PredefinedObjects.NodeBackEnd;

        /// <summary>
        /// Can yield null when the provider chain does not offer ILicenseInfoProvider.
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        private ILicenseInfoProvider ServerLicenseInfoProvider => _lazyServerLicenseInfoProvider.Value;

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PluginManager PluginManager
        {
            [ThrowsNothing]
            get => _lazyPluginManager.Value;
        }

        [ThrowsNothing]
        private void Construct()
        {
            // Registration happens first, so the instance is in InstanceSet even if later steps
            // run callbacks. Dispose removes it again.
            InstanceSet.Add(this);
            // Only the factories are stored here. None of them runs until its property is first
            // read.
            _lazyClientServerApplication = new Lazy<IEasyUAClientServerApplication>(CreateClientServerApplication);
            _lazyGenericServerProvider = new Lazy<IUAGenericServerProvider>(CreateGenericServerProvider);
            _lazyPluginManager = new Lazy<PluginManager>(CreatePluginManager);
            _lazySerialNumber = new Lazy<long>(GetSerialNumber);
            // The license provider is resolved lazily from the wrapped generic server provider.
            // LicenseInfo and the serial number pay for that only when first read.
            _lazyServerLicenseInfoProvider = new Lazy<ILicenseInfoProvider>(() =>
                ((IServiceProvider)GenericServerProvider).GetService<ILicenseInfoProvider>());
            // Static activation must happen before Reset. Building the default folders and back
            // ends relies on the shared service container being populated.
            EnsureStaticActivation();
            QueueNotifications = true;
            // Reset runs here, so every constructor starts from the default endpoint, security
            // modes, Objects folder and predefined folder before it applies its own values. Reset
            // also assigns the plain default instance parameters.
            Reset();
            // This replaces what Reset assigned with a private copy of the configuration-bound
            // initial parameters. Changes to this instance never leak into
            // InitialInstanceParameters.
            _instanceParameters = new EasyUAServerInstanceParameters(InitialInstanceParameters);
            // Before any start there is no host, so both monitoring views point at the stopped
            // placeholders. The monitoring properties and interface members therefore never see
            // null.
            UpdateInnerServerConnectionMonitoring();
            UpdateInnerServerSubscriptionMonitoring();
        }

        /// <summary>
        /// Resolved from the shared client component the first time ClientServerApplication is
        /// read.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private IEasyUAClientServerApplication CreateClientServerApplication()
        {
            IEasyUAClientServerApplication clientServerApplication =
                ((IServiceProvider)EasyUAClient.SharedInstance).GetService<IEasyUAClientServerApplication>();
            // When the shared client offers no application service, a placeholder is returned that
            // throws this exception only when it is used, so resolving the service never fails.
            return clientServerApplication ?? new FailingEasyUAClientServerApplication(() =>
                new CustomException("Could not obtain OPC UA client/server application service from the shared OPC UA client component.")
                    .SetErrorId("BriviNex.{95BBC0B2}"));
        }

        /// <summary>
        /// The licensing layer receives this instance for both of its constructor arguments.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private IUAGenericServerProvider CreateGenericServerProvider()
        {
            // The provider chain checks instance licensing first, then wraps it with tracing.
            return new TracingUAGenericServerProvider(new InstanceLicensingUAGenericServerProvider(this, this));
        }

        /// <summary>
        /// ResetObjects assigns the returned root to Objects, and the setter then applies the
        /// namespace settings to this back end.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private UAServerRoot CreateObjects()
        {
            UAServerRoot objects = DefaultObjects;
            // The user Objects back end passes this component as callback target and server model,
            // so reads, writes and errors surface as this component's events.
            var backEnd = new UAServerRootBackEnd(this, this, objects);
            objects.NodeBackEnd = backEnd;
            return objects;
        }

        /// <summary>
        /// Builds the built-in tree: a read-only version variable with a Counter child and, when
        /// allowed, a Diagnostics folder of read-only counters. The read functions capture this
        /// instance, so each client read sees live values.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private UAServerRoot CreatePredefinedObjects()
        {
            var predefinedObjects = new UAServerRoot(UABrowseNames.ObjectsFolder.Name);

            var lazyOpcWizardString = new Lazy<string>(() =>
            {
                string version = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version ?? "";
                long serialNumber = _lazySerialNumber.Value;
                return FormattableString.Invariant($"Version={version}, SerialNumber={serialNumber}");
            });

            UADataVariable opcWizard = UADataVariable.CreateIn(predefinedObjects, "OpcWizard")
                .ReadValueFunction(() => lazyOpcWizardString.Value)
                .Writable(false);
            // Each read returns the next counter value, so two clients reading in turn see
            // consecutive numbers.
            UADataVariable.CreateIn(opcWizard, "Counter")
                .SetMinimumSamplingInterval(1000)
                .ReadValueFunction(() => Interlocked.Increment(ref _counter))
                .Writable(false);

            // The Diagnostics folder exists only when RestrictDiagnosticsVisibility is false at
            // the moment the predefined folder is built.
            if (!InstanceParameters.RestrictDiagnosticsVisibility)
            {
                UAFolder diagnostics = UAFolder.CreateIn(predefinedObjects, "Diagnostics");
                // A plain read of the int counter that the host event handler increments.
                UADataVariable.CreateIn(diagnostics, "AddressSpaceErrorCount")
                    .ReadValueFunction(() => _addressSpaceErrorCount)
                    .Writable(false);
                UADataVariable.CreateIn(diagnostics, "ConversionErrorCount")
                    .ReadValueFunction(() => Interlocked.Read(ref _conversionErrorCount))
                    .Writable(false);
                // Reads the rejection count, which keeps accumulating across restarts.
                UADataVariable.CreateIn(diagnostics, "NodeRejectedErrorCount")
                    .ReadValueFunction(() => _nodeRejectedErrorCount)
                    .Writable(false);
                // The polling statistics read 0 when no host exists, that is, while stopped.
                UADataVariable.CreateIn(diagnostics, "PollingDroppedCount")
                    .ReadValueFunction(() => EasyServerHost?.NodeManagerStatistics.PollingStatistics.DroppedCount ?? 0L)
                    .Writable(false);
                UADataVariable.CreateIn(diagnostics, "PollingLaggedCount")
                    .ReadValueFunction(() => EasyServerHost?.NodeManagerStatistics.PollingStatistics.LaggedCount ?? 0L)
                    .Writable(false);
                UADataVariable.CreateIn(diagnostics, "PollingOverrunCount")
                    .ReadValueFunction(() => EasyServerHost?.NodeManagerStatistics.PollingStatistics.OverrunCount ?? 0L)
                    .Writable(false);
            }

            // The predefined back end uses DirectComponentCallback instead of this component, so
            // its callbacks are not routed through this component's callback handling.
            var backEnd = new UAServerRootBackEnd(DirectComponentCallback.Instance, this, predefinedObjects);
            predefinedObjects.NodeBackEnd = backEnd;
            return predefinedObjects;
        }

        /// <summary>
        /// The plugin configurations come from the same instance parameters as the plugin setups.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        private PluginManager CreatePluginManager()
        {
            // The plugin setups are taken from the instance parameters current when PluginManager
            // is first read.
            return new PluginManager(SharedPluginResolveService)
            {
                PluginSetups = _instanceParameters.PluginSetups,
                ConfigurationService = { ConfigurationParts = _instanceParameters.PluginConfigurations },
            };
        }

        [NotNull]
        [ThrowsNothing]
        private EasyUAServerCore DeepClone()
        {
            return new EasyUAServerCore(this);
        }

        /// <summary>
        /// Trace-only handler that changes no state. The sender is cast to UAEasyServerEngine, the
        /// only type this handler is attached to in RequestServerEngine.
        /// </summary>
        [ThrowsNothing]
        private static void EasyServerEngineOnConnectedChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            var easyServerEngine = (UAEasyServerEngine)sender;
            TraceSource.SafeTraceInformation("{0} connected changed: {1}",
                new object[] { "NetSdkEasyUAServer", easyServerEngine.Connected });
        }

        /// <summary>
        /// Traces success as true exactly when the engine reports no exception.
        /// </summary>
        [ThrowsNothing]
        private static void EasyServerEngineOnEngineExceptionChanged([NotNull] object sender, [NotNull] EventArgs eventArgs)
        {
            var easyServerEngine = (UAEasyServerEngine)sender;
            TraceSource.SafeTraceInformation("{0} engine exception changed, success: {1}",
                new object[] { "NetSdkEasyUAServer", easyServerEngine.EngineException == null });
        }

        /// <summary>
        /// Plain increment. RaiseStart zeroes the count at each start.
        /// </summary>
        [ThrowsNothing]
        private void EasyServerHostOnAddressSpaceError([NotNull] object sender, [NotNull] FailureEventArgs e)
        {
            _addressSpaceErrorCount++;
            RaiseAddressSpaceError(e);
        }

        [ThrowsNothing]
        private void EasyServerHostOnGetIdentityContextSecurityRoleIds([NotNull] object sender,
            [NotNull] UAGetIdentityContextSecurityRoleIdsEventArgs e)
        {
            RaiseGetIdentityContextSecurityRoleIds(e);
            // A handler that sets Handled wins. Only otherwise are the user managers asked. Their
            // answer is applied only when they report roles; if not, the event stays unhandled.
            if (e.Handled)
                return;

            // With no identity context, or no user identity in it, there is nothing to map to
            // roles, so the event is left unhandled.
            IUserIdentity userIdentity = e.IdentityContext?.UserIdentity;
            if (userIdentity == null)
                return;

            // When no manager returns roles for the identity, the event stays unhandled.
            if (UserManagers.GetSecurityRoleIds(userIdentity, out IReadOnlyList<string> securityRoleIds))
                e.HandleAndReturn(securityRoleIds);
        }

        [ThrowsNothing]
        private void EasyServerHostOnVerifyUser([NotNull] object sender, [NotNull] VerifyUserEventArgs e)
        {
            IUserIdentityToken userIdentityToken = e.UserIdentityToken;
            // The token is read before the VerifyUser handlers run, so the user managers check the
            // token exactly as the host delivered it.
            RaiseVerifyUser(e);
            // A handled result from any subscriber takes precedence over the built-in user
            // managers.
            if (e.Handled)
                return;

            // Verification uses this instance's user managers, with the token captured before the
            // handlers ran.
            UserVerificationOutcome outcome = UserManagers.VerifyUserIdentityToken(userIdentityToken, out IUserIdentity userIdentity);
            // UnknownSource means no configured user manager recognises the token. The event is
            // then left unhandled rather than answered with a rejection, so the host decides what
            // to do with it.
            if (outcome != UserVerificationOutcome.UnknownSource)
                e.HandleAndReturn(outcome, userIdentity);
        }

        /// <summary>
        /// This and the host handlers below only relay to the matching Raise method, so subscribers
        /// see this component as the sender.
        /// </summary>
        [ThrowsNothing]
        private void EasyServerHostOnClientSessionConnected([NotNull] object sender, [NotNull] EasyUAClientSessionConnectionEventArgs e)
        {
            RaiseClientSessionConnected(e);
        }

        [ThrowsNothing]
        private void EasyServerHostOnClientSessionDisconnected([NotNull] object sender, [NotNull] EasyUAClientSessionConnectionEventArgs e)
        {
            RaiseClientSessionDisconnected(e);
        }

        [ThrowsNothing]
        private void EasyServerHostOnClientSubscriptionChanged([NotNull] object sender, [NotNull] EasyUAClientSubscriptionLifecycleEventArgs e)
        {
            RaiseClientSubscriptionChanged(e);
        }

        [ThrowsNothing]
        private void EasyServerHostOnClientSubscriptionCreated([NotNull] object sender, [NotNull] EasyUAClientSubscriptionLifecycleEventArgs e)
        {
            RaiseClientSubscriptionCreated(e);
        }

        [ThrowsNothing]
        private void EasyServerHostOnClientSubscriptionDeleted([NotNull] object sender, [NotNull] EasyUAClientSubscriptionLifecycleEventArgs e)
        {
            RaiseClientSubscriptionDeleted(e);
        }

        [ThrowsNothing]
        private void EasyServerHostOnEndpointStateChanged([NotNull] object sender, [NotNull] EasyUAServerEndpointStateChangedEventArgs e)
        {
            RaiseEndpointStateChanged(e);
        }

        [ThrowsNothing]
        private long GetSerialNumber()
        {
            // The license value is unboxed as uint, so the entry must hold a uint. Any other boxed
            // type throws InvalidCastException. The result is widened to long, so for example
            // 4000000000 stays positive.
            return (uint)LicenseInfo["Multipurpose.SerialNumber"];
        }

        [UsedImplicitly]
        [ThrowsNothing]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Called from the EasyServerHost setter after the field has changed. oldValue is the
        /// previous host, which is null at the first start.
        /// </summary>
        [ThrowsNothing]
        private void OnEasyServerHostChanged([CanBeNull] UAEasyServerHost oldValue)
        {
            // Handlers are removed from the previous host first, so a stopped host can no longer
            // raise events through this component.
            if (oldValue != null)
            {
                oldValue.AddressSpaceError -= EasyServerHostOnAddressSpaceError;
                oldValue.ClientSessionConnected -= EasyServerHostOnClientSessionConnected;
                oldValue.ClientSessionDisconnected -= EasyServerHostOnClientSessionDisconnected;
                oldValue.ClientSubscriptionChanged -= EasyServerHostOnClientSubscriptionChanged;
                oldValue.ClientSubscriptionCreated -= EasyServerHostOnClientSubscriptionCreated;
                oldValue.ClientSubscriptionDeleted -= EasyServerHostOnClientSubscriptionDeleted;
                oldValue.EndpointStateChanged -= EasyServerHostOnEndpointStateChanged;
                oldValue.GetIdentityContextSecurityRoleIds -= EasyServerHostOnGetIdentityContextSecurityRoleIds;
                oldValue.VerifyUser -= EasyServerHostOnVerifyUser;
            }

            // The monitoring views are switched before the new host is hooked. Client session and
            // subscription counts already come from the new host when its first event arrives.
            UpdateInnerServerConnectionMonitoring();
            UpdateInnerServerSubscriptionMonitoring();

            // EasyServerHost is null after RaiseStop, so nothing is hooked in that case.
            if (EasyServerHost != null)
            {
                EasyServerHost.AddressSpaceError += EasyServerHostOnAddressSpaceError;
                EasyServerHost.ClientSessionConnected += EasyServerHostOnClientSessionConnected;
                EasyServerHost.ClientSessionDisconnected += EasyServerHostOnClientSessionDisconnected;
                EasyServerHost.ClientSubscriptionChanged += EasyServerHostOnClientSubscriptionChanged;
                EasyServerHost.ClientSubscriptionCreated += EasyServerHostOnClientSubscriptionCreated;
                EasyServerHost.ClientSubscriptionDeleted += EasyServerHostOnClientSubscriptionDeleted;
                EasyServerHost.EndpointStateChanged += EasyServerHostOnEndpointStateChanged;
                EasyServerHost.GetIdentityContextSecurityRoleIds += EasyServerHostOnGetIdentityContextSecurityRoleIds;
                EasyServerHost.VerifyUser += EasyServerHostOnVerifyUser;
            }
        }

        /// <summary>
        /// Applies the fixed namespace and everyone-full-access to the new tree's back end. A tree
        /// without a back end is left untouched.
        /// </summary>
        [ThrowsNothing]
        private void OnPredefinedObjectsChanged([NotNull] UAFolder oldValue)
        {
            UAServerNodeBackEnd backEnd = PredefinedObjects.NodeBackEnd;
            if (backEnd != null)
            {
                backEnd.MainNamespaceDefaultPermissionAssignment = PredefinedObjectsNamespaceDefaultPermissionAssignment;
                backEnd.MainNamespaceUriString = PredefinedObjectsNamespaceUriString;
                // The attached handler discards its arguments, so predefined rejections reach
                // neither the count nor NodeRejectedError.
                backEnd.NodeRejectedError += (_, _) => { };
            }
        }

        /// <summary>
        /// Runs for each new Objects tree. A tree without a back end gets no settings and no
        /// rejection relay.
        /// </summary>
        [ThrowsNothing]
        private void OnObjectsChanged([NotNull] UAFolder oldValue)
        {
            UAServerNodeBackEnd backEnd = Objects.NodeBackEnd;
            if (backEnd != null)
            {
                backEnd.MainNamespaceDefaultPermissionAssignment = ObjectsNamespaceDefaultPermissionAssignment;
                backEnd.MainNamespaceUriString = ObjectsNamespaceUriString;
                // Rejections from the user Objects back end are counted and re-raised as
                // NodeRejectedError. The predefined back end's rejections are not routed here.
                backEnd.NodeRejectedError += (_, args) => OnServerRootBackEndNodeRejectedError(args);
            }
        }

        [ThrowsNothing]
        private void OnObjectsNamespaceDefaultPermissionAssignmentChanged([NotNull] UAPermissionAssignment oldValue)
        {
            UANamespaceMetadata namespaceMetadata = null;
            // The host's namespace metadata is updated only while running. TryGetValue keys on the
            // current Objects namespace URI. When stopped, the new value is picked up on the next
            // start.
            if (EasyServerHost?.NamespaceMetadataKeyedCollection.TryGetValue(ObjectsNamespaceUriString, out namespaceMetadata) ?? false)
                namespaceMetadata.DefaultPermissionAssignment = ObjectsNamespaceDefaultPermissionAssignment;

            UAServerNodeBackEnd backEnd = Objects.NodeBackEnd;
            if (backEnd != null)
                backEnd.MainNamespaceDefaultPermissionAssignment = ObjectsNamespaceDefaultPermissionAssignment;
        }

        /// <summary>
        /// Only the back end is updated here. ObjectsNamespaceUriString describes when the host
        /// picks up the value.
        /// </summary>
        [ThrowsNothing]
        private void OnObjectsNamespaceUriStringChanged([NotNull] string oldValue)
        {
            UAServerNodeBackEnd backEnd = Objects.NodeBackEnd;
            if (backEnd != null)
                backEnd.MainNamespaceUriString = ObjectsNamespaceUriString;
        }

        /// <summary>
        /// Direct invoke. An exception from a subscriber is not caught in this method.
        /// </summary>
        [ThrowsNothing]
        private void RaiseAddressSpaceError([NotNull] FailureEventArgs e)
        {
            AddressSpaceError?.Invoke(this, e);
        }

        /// <summary>
        /// SafeDynamicInvokeUntilHandled stops at the first subscriber that sets Handled.
        /// </summary>
        [ThrowsNothing]
        private void RaiseGetIdentityContextSecurityRoleIds([NotNull] UAGetIdentityContextSecurityRoleIdsEventArgs e)
        {
            Security.UAGetIdentityContextSecurityRoleIdsEventHandler handler = GetIdentityContextSecurityRoleIds;
            if (handler != null)
                handler.SafeDynamicInvokeUntilHandled(this, e);
        }

        /// <summary>
        /// Direct invoke, like RaiseAddressSpaceError.
        /// </summary>
        [ThrowsNothing]
        private void RaiseNodeRejectedError([NotNull] NodeRejectedErrorEventArgs e)
        {
            NodeRejectedError?.Invoke(this, e);
        }

        /// <summary>
        /// Uses the same until-handled dispatch as the role lookup.
        /// </summary>
        [ThrowsNothing]
        private void RaiseVerifyUser([NotNull] VerifyUserEventArgs e)
        {
            VerifyUserEventHandler handler = VerifyUser;
            if (handler != null)
                handler.SafeDynamicInvokeUntilHandled(this, e);
        }

        [ThrowsNothing]
        private void ReleaseBackEnd()
        {
            lock (_serializeBackEnd)
            {
                // Back ends are reference counted. Only the release that brings the count from 1
                // to 0 stops them. Objects is stopped before predefined objects, the reverse of
                // the start order.
                if (--_backEndUsageCount == 0)
                {
                    ObjectsBackEnd.Stop();
                    PredefinedObjectsBackEnd.Stop();
                }
            }
        }

        /// <summary>
        /// Unhooks the two handlers added in RequestServerEngine before handing the engine back.
        /// </summary>
        [ThrowsNothing]
        private void ReleaseServerEngine([NotNull] UAEasyServerEngine easyServerEngine)
        {
            easyServerEngine.ConnectedChanged -= EasyServerEngineOnConnectedChanged;
            easyServerEngine.EngineExceptionChanged -= EasyServerEngineOnEngineExceptionChanged;
            UAEasyServerEngine.ReleaseEngine(easyServerEngine);
        }

        /// <summary>
        /// Example: two requests move the count 0 to 1 (back ends start) and 1 to 2 (nothing else).
        /// The matching releases go 2 to 1 and 1 to 0, and only the last one stops them.
        /// </summary>
        [ThrowsNothing]
        private void RequestBackEnd()
        {
            lock (_serializeBackEnd)
            {
                // Only the first request (0 to 1) starts the back ends. Later requests just add a
                // reference. The lock keeps the count and the start/stop calls consistent when
                // they run concurrently.
                if (++_backEndUsageCount == 1)
                {
                    PredefinedObjectsBackEnd.Start();
                    ObjectsBackEnd.Start();
                }
            }
        }

        [NotNull]
        [ThrowsNothing]
        private UAEasyServerEngine RequestServerEngine()
        {
            // Engines are obtained by key and handed back through ReleaseEngine. Every
            // RequestServerEngine must be paired with ReleaseServerEngine, which also unhooks the
            // two handlers added here.
            UAEasyServerEngine easyServerEngine = UAEasyServerEngine.RequestEngine(ApplicationKey);
            easyServerEngine.ConnectedChanged += EasyServerEngineOnConnectedChanged;
            easyServerEngine.EngineExceptionChanged += EasyServerEngineOnEngineExceptionChanged;
            return easyServerEngine;
        }

        [ThrowsNothing]
        private void OnConversionError([NotNull] UADataVariableConversionErrorEventArgs e)
        {
            UADataVariableConversionErrorEventHandler eventHandler = ConversionError;
            if (eventHandler == null)
                return;
            // Subscribers run one by one until one sets Handled. Each call goes through
            // CallbackAction under the name "ConversionError", so a throwing subscriber is
            // reported via the callback error path.
            eventHandler.InvokeUntilHandled(e, handler =>
                ((IComponentCallback)this).CallbackAction("ConversionError",
                    () => ((UADataVariableConversionErrorEventHandler)handler)(this, e)));
        }

        /// <summary>
        /// The Handled flag of the args, read afterwards by RaiseDataSubscriptionChanged, shows
        /// whether any subscriber handled the change.
        /// </summary>
        [ThrowsNothing]
        private void OnDataSubscriptionChanged([NotNull] UADataSubscriptionChangedEventArgs e)
        {
            UADataSubscriptionChangedEventHandler eventHandler = DataSubscriptionChanged;
            if (eventHandler == null)
                return;
            eventHandler.InvokeUntilHandled(e, handler =>
                ((IComponentCallback)this).CallbackAction("DataSubscriptionChanged",
                    () => ((UADataSubscriptionChangedEventHandler)handler)(this, e)));
        }

        [ThrowsNothing]
        private void OnRead([NotNull] UADataVariableReadEventArgs e)
        {
            UADataVariableReadEventHandler eventHandler = Read;
            if (eventHandler == null)
                return;
            // The first subscriber that handles the read stops the chain. Later subscribers do not
            // run.
            eventHandler.InvokeUntilHandled(e, handler =>
                ((IComponentCallback)this).CallbackAction("Read",
                    () => ((UADataVariableReadEventHandler)handler)(this, e)));
        }

        /// <summary>
        /// Same until-handled dispatch as OnRead, under the callback name SamplingIntervalChanged.
        /// </summary>
        [ThrowsNothing]
        private void OnSamplingIntervalChanged([NotNull] UADataVariableProcessedEventArgs e)
        {
            UADataVariableProcessedEventHandler eventHandler = SamplingIntervalChanged;
            if (eventHandler == null)
                return;
            eventHandler.InvokeUntilHandled(e, handler =>
                ((IComponentCallback)this).CallbackAction("SamplingIntervalChanged",
                    () => ((UADataVariableProcessedEventHandler)handler)(this, e)));
        }

        [ThrowsNothing]
        private void OnStarting([NotNull] EventArgs e)
        {
            EventHandler eventHandler = Starting;
            if (eventHandler == null)
                return;
            // Every Starting subscriber runs. There is no handled flag for lifecycle events.
            eventHandler.InvokeAll(handler =>
                ((IComponentCallback)this).CallbackAction("Starting",
                    () => ((EventHandler)handler)(this, e)), null);
        }

        /// <summary>
        /// Every Stopped subscriber runs, each one wrapped by CallbackAction.
        /// </summary>
        [ThrowsNothing]
        private void OnStopped([NotNull] EventArgs e)
        {
            EventHandler eventHandler = Stopped;
            if (eventHandler == null)
                return;
            eventHandler.InvokeAll(handler =>
                ((IComponentCallback)this).CallbackAction("Stopped",
                    () => ((EventHandler)handler)(this, e)), null);
        }

        /// <summary>
        /// A write stops at the first subscriber that sets Handled.
        /// </summary>
        [ThrowsNothing]
        private void OnWrite([NotNull] UADataVariableWriteEventArgs e)
        {
            UADataVariableWriteEventHandler eventHandler = Write;
            if (eventHandler == null)
                return;
            eventHandler.InvokeUntilHandled(e, handler =>
                ((IComponentCallback)this).CallbackAction("Write",
                    () => ((UADataVariableWriteEventHandler)handler)(this, e)));
        }

        [ThrowsNothing]
        private void RaiseClientSessionConnected([NotNull] EasyUAClientSessionConnectionEventArgs eventArgs)
        {
            EasyUAClientSessionConnectionEventHandler eventHandler = _clientSessionConnected;
            if (eventHandler == null)
                return;
            // Session and subscription notifications go to all subscribers. Each one is wrapped,
            // so one failure does not skip the rest.
            eventHandler.InvokeAll(handler =>
                ((IComponentCallback)this).CallbackAction("ClientSessionConnected",
                    () => ((EasyUAClientSessionConnectionEventHandler)handler)(this, eventArgs)), null);
        }

        /// <summary>
        /// Same all-subscribers dispatch as RaiseClientSessionConnected.
        /// </summary>
        [ThrowsNothing]
        private void RaiseClientSessionDisconnected([NotNull] EasyUAClientSessionConnectionEventArgs eventArgs)
        {
            EasyUAClientSessionConnectionEventHandler eventHandler = _clientSessionDisconnected;
            if (eventHandler == null)
                return;
            eventHandler.InvokeAll(handler =>
                ((IComponentCallback)this).CallbackAction("ClientSessionDisconnected",
                    () => ((EasyUAClientSessionConnectionEventHandler)handler)(this, eventArgs)), null);
        }

        /// <summary>
        /// All subscribers run, each one wrapped, so one failing handler does not stop the others.
        /// </summary>
        [ThrowsNothing]
        private void RaiseEndpointStateChanged([NotNull] EasyUAServerEndpointStateChangedEventArgs eventArgs)
        {
            EasyUAServerEndpointStateChangedEventHandler eventHandler = EndpointStateChanged;
            if (eventHandler == null)
                return;
            eventHandler.InvokeAll(handler =>
                ((IComponentCallback)this).CallbackAction("EndpointStateChanged",
                    () => ((EasyUAServerEndpointStateChangedEventHandler)handler)(this, eventArgs)), null);
        }

        /// <summary>
        /// Same all-subscribers dispatch as the session events.
        /// </summary>
        [ThrowsNothing]
        private void RaiseClientSubscriptionChanged([NotNull] EasyUAClientSubscriptionLifecycleEventArgs eventArgs)
        {
            EasyUAClientSubscriptionLifecycleEventHandler eventHandler = _clientSubscriptionChanged;
            if (eventHandler == null)
                return;
            eventHandler.InvokeAll(handler =>
                ((IComponentCallback)this).CallbackAction("ClientSubscriptionChanged",
                    () => ((EasyUAClientSubscriptionLifecycleEventHandler)handler)(this, eventArgs)), null);
        }

        /// <summary>
        /// Same all-subscribers dispatch as the session events.
        /// </summary>
        [ThrowsNothing]
        private void RaiseClientSubscriptionCreated([NotNull] EasyUAClientSubscriptionLifecycleEventArgs eventArgs)
        {
            EasyUAClientSubscriptionLifecycleEventHandler eventHandler = _clientSubscriptionCreated;
            if (eventHandler == null)
                return;
            eventHandler.InvokeAll(handler =>
                ((IComponentCallback)this).CallbackAction("ClientSubscriptionCreated",
                    () => ((EasyUAClientSubscriptionLifecycleEventHandler)handler)(this, eventArgs)), null);
        }

        /// <summary>
        /// Same all-subscribers dispatch as the session events.
        /// </summary>
        [ThrowsNothing]
        private void RaiseClientSubscriptionDeleted([NotNull] EasyUAClientSubscriptionLifecycleEventArgs eventArgs)
        {
            EasyUAClientSubscriptionLifecycleEventHandler eventHandler = _clientSubscriptionDeleted;
            if (eventHandler == null)
                return;
            eventHandler.InvokeAll(handler =>
                ((IComponentCallback)this).CallbackAction("ClientSubscriptionDeleted",
                    () => ((EasyUAClientSubscriptionLifecycleEventHandler)handler)(this, eventArgs)), null);
        }

        [ThrowsNothing]
        private void UpdateInnerServerConnectionMonitoring()
        {
            // While running, the host itself provides session counts. When stopped, a placeholder
            // reports the stopped state.
            _innerServerConnectionMonitoring = (EasyServerHost != null)
                ? (IEasyUAServerConnectionMonitoring)EasyServerHost
                : StoppedEasyUAServerConnectionMonitoring.Instance;
        }

        /// <summary>
        /// Mirrors UpdateInnerServerConnectionMonitoring for the subscription counts.
        /// </summary>
        [ThrowsNothing]
        private void UpdateInnerServerSubscriptionMonitoring()
        {
            _innerServerSubscriptionMonitoring = (EasyServerHost != null)
                ? (IEasyUAServerSubscriptionMonitoring)EasyServerHost
                : StoppedEasyUAServerSubscriptionMonitoring.Instance;
        }

        #region Designer support

        /// <summary>
        /// The component model designer finds ShouldSerialize and Reset methods by property name,
        /// and uses them to decide persistence and to restore defaults.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeEffectiveEndpointDescriptor()
        {
            // The comparison is against the default URL combined with the default security modes.
            // Changing either one makes the descriptor count as non-default.
            return EffectiveEndpointDescriptor != new UAEndpointDescriptor(DefaultEndpointUrlString)
            {
                EndpointSelectionPolicy = (UAEndpointSelectionPolicy)DefaultMessageSecurityModes,
            };
        }

        /// <summary>
        /// Designer reset for Objects, also called by Reset.
        /// </summary>
        [ThrowsNothing]
        private void ResetObjects()
        {
            Objects = CreateObjects();
        }

        [ThrowsNothing]
        private bool ShouldSerializeObjects()
        {
            // A new default root is built for each comparison. The Objects folder is therefore
            // written whenever it differs in value from an empty default root.
            return Objects != (UAFolder)DefaultObjects;
        }

        /// <summary>
        /// Compares against a fresh default set, so the result depends on how UserManagers compares
        /// values.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeUserManagers()
        {
            return UserManagers != DefaultUserManagers;
        }

        /// <summary>
        /// An empty list counts as the default.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeAlternateEndpointUrlStrings()
        {
            return AlternateEndpointUrlStrings.Count != 0;
        }

        [ThrowsNothing]
        private bool ShouldSerializeEndpointUrlStrings()
        {
            // The endpoint list counts as default only when it holds exactly the default URL. An
            // empty list, or a second entry, makes it serializable.
            return EndpointUrlStrings.Count != 1 || EndpointUrlStrings[0] != DefaultEndpointUrlString;
        }

        /// <summary>
        /// An empty list counts as the default.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeHostNames()
        {
            return HostNames.Count != 0;
        }

        /// <summary>
        /// Named for ObjectsNamespaceUri but checks the string property, which holds the value.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeObjectsNamespaceUri()
        {
            return ObjectsNamespaceUriString != DefaultObjectsNamespaceUriString;
        }

        [ThrowsNothing]
        private bool ShouldSerializeObjectsNamespaceDefaultPermissionAssignment()
        {
            return ObjectsNamespaceDefaultPermissionAssignment != DefaultObjectsNamespaceDefaultPermissionAssignment;
        }

        /// <summary>
        /// Compares with EasyUAServerInstanceParameters.Default, not with
        /// InitialInstanceParameters.
        /// </summary>
        [ThrowsNothing]
        private bool ShouldSerializeInstanceParameters()
        {
            return InstanceParameters != EasyUAServerInstanceParameters.Default;
        }

        /// <summary>
        /// Clears the collection in place, so the collection object stays the same.
        /// </summary>
        [ThrowsNothing]
        private void ResetAlternateEndpointUrlStrings()
        {
            AlternateEndpointUrlStrings.Clear();
        }

        [ThrowsNothing]
        private void ResetEndpointUrlStrings()
        {
            EndpointUrlStrings.Clear();
            // After clearing, this adds the default URL as the sole entry, which is the state
            // ShouldSerializeEndpointUrlStrings treats as default.
            EndpointUrlString = DefaultEndpointUrlString;
        }

        [ThrowsNothing]
        private void ResetHostNames()
        {
            // Clears in place. HostNamesString then formats an empty list.
            HostNames.Clear();
        }

        [ThrowsNothing]
        private void ResetObjectsNamespaceUri()
        {
            // Goes through the string property, so the Objects back end is updated as well.
            ObjectsNamespaceUriString = DefaultObjectsNamespaceUriString;
        }

        [ThrowsNothing]
        private void ResetObjectsNamespaceDefaultPermissionAssignment()
        {
            // Goes through the property, so the back end and any running host metadata are updated
            // too.
            ObjectsNamespaceDefaultPermissionAssignment = DefaultObjectsNamespaceDefaultPermissionAssignment;
        }

        [ThrowsNothing]
        private void ResetInstanceParameters()
        {
            // Reset shares the Default instance rather than copying it.
            InstanceParameters = EasyUAServerInstanceParameters.Default;
        }

        #endregion

        #region Static implementation

        [ThrowsNothing]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }

        [NotNull]
        [ThrowsNothing]
        private static PluginManager CreateSharedPluginManager()
        {
            // The shared plugin manager reads SharedParameters when first created. Later changes
            // to SharedParameters do not reconfigure it.
            return new PluginManager(SharedPluginResolveService)
            {
                PluginSetups = SharedParameters.PluginSetups,
                ConfigurationService = { ConfigurationParts = SharedParameters.PluginConfigurations },
            };
        }

        [ThrowsNothing]
        private static void EnsureStaticActivation()
        {
            lock (SerializeStaticActivation)
            {
                // The flag is set before StaticActivate runs, so nested EnsureStaticActivation
                // calls made during activation return at once instead of recursing. Activation
                // happens at most once per process, even if it throws.
                if (!_staticActivated)
                {
                    _staticActivated = true;
                    StaticActivate();
                }
            }
        }

        /// <summary>
        /// Four sources feed one handler, LogOnLogEntry, and StaticStorage changes refresh
        /// _staticData. Nothing in the type unhooks them again.
        /// </summary>
        [ThrowsNothing]
        private static void HookStaticEventHandlers()
        {
            StaticStorage.Changed += StaticStorageOnChanged;
            BriviNexEventSource.Log.LogEntry += LogOnLogEntry;
            NetSdkEasyUAServer.LogEntry += LogOnLogEntry;
            EasyUAServerEventSource.Log.LogEntry += LogOnLogEntry;
        }

        [ThrowsNothing]
        private static void LogOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            // Log entries can arrive on any thread from several sources. Queuing through the
            // single static FifoExecution delivers them one at a time, in arrival order, away from
            // the source thread.
            FifoExecution.Queue(_ => RaiseLogEntry(logEntryEventArgs));
        }

        [ThrowsNothing]
        private static void OnSharedParametersChanged()
        {
            EnsureStaticActivation();
            // Activation is ensured first, so the engine-side assignment is never made before
            // static setup. StaticActivate itself also assigns the parameters.
            NetSdkEasyUAServer.SharedParameters = SharedParameters;
        }

        [ThrowsNothing]
        private static void RaiseLogEntry([NotNull] LogEntryEventArgs eventArgs)
        {
            LogEntryEventHandler handler = LogEntry;
            // The handler is invoked with a null sender because LogEntry is static. A throwing
            // subscriber is routed through SafeCriticalCallback instead of propagating into the
            // queue.
            if (handler != null)
                NotifyingWidget.SafeCriticalCallback(handler.GetType().ToString(), () => handler(null, eventArgs));
        }

        [ThrowsNothing]
        private static void StaticActivate()
        {
            // Handlers are hooked first, so entries logged while plugins activate already reach
            // LogEntry.
            HookStaticEventHandlers();
            // Timing is registered before plugins activate, so plugins can resolve ITiming from
            // the shared provider.
            SharedServiceContainer.AddService(typeof(ITiming), SystemTiming.Instance);
            // Reading SharedPluginManager creates the shared manager from the current
            // SharedParameters if it does not exist yet.
            SharedPluginManager.ActivatePlugins(SharedServiceProvider, SharedServiceContainer);
            SharedServiceContainer.AddService(typeof(ILoggingInvoker),
                new ActionDefinedLoggingInvoker(args => BriviNexEventSource.Log.ExternalLogEntry(args)));
            // The engine gets the shared container only after plugins and the logging invoker were
            // added, so engines see all shared services.
            UAEasyServerEngine.StaticServiceProvider = SharedServiceContainer;
            // Gives the engine the shared parameters current at activation. Later assignments
            // reach the engine through OnSharedParametersChanged.
            NetSdkEasyUAServer.SharedParameters = SharedParameters;
        }

        [ThrowsNothing]
        private static void StaticStorageOnChanged([CanBeNull] object sender, [NotNull] EventArgs eventArgs)
        {
            // Static data is re-read whenever static storage changes. SharedParameters then
            // reflects the new storage.
            _staticData = StaticStorage.Value<EasyUAServerStaticData>();
        }

        #endregion

        /// <summary>
        /// Maps plugin URI strings to plugin instances for both kinds of plugin manager. Matching
        /// is exact and case-sensitive, as for any C# string switch.
        /// </summary>
        private class StaticPluginResolveService : IPluginResolveService
        {
            public ValueResult<IPlugin> ResolvePlugin(string uriString)
            {
                switch (uriString)
                {
                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAConsoleInteraction":
                        // The console plugin type is referenced directly, so a new instance is
                        // created on each resolution.
                        return ValueResult.Success<IPlugin>(new UAConsoleInteractionPlugin());

                    case "http://brivinex.com/Plugins/EasyOpc/UA/UAWindowsFormsInteraction":
                        // The forms assembly is optional. A missing type gives a descriptive
                        // failure result instead of an exception.
                        Exception exception = TypeUtilities.EnrichedTryGetType(
                            "BriviNex.EasyOpc.UA.Forms.Plugins.WindowsFormsInteraction.UAWindowsFormsInteractionPlugin, BriviNex.EasyOpcForms",
                            false, out Type pluginType);
                        if (exception != null)
                            return ValueResult.Failure<IPlugin>(exception);
                        if (pluginType == null)
                            return ValueResult.Failure<IPlugin>(
                                new CustomException("EasyOpcForms assembly (for UAWindowsFormsInteractionPlugin type) was not found (server usage). This is normal unless Windows user interaction is needed.")
                                    .SetErrorId("BriviNex.{58586CA2}"));
                        // The plugin type must have a public parameterless constructor for
                        // Activator to create it.
                        return ValueResult.Success((IPlugin)Activator.CreateInstance(pluginType));

                    default:
                        // Unknown plugin URIs yield null rather than a failure, so other resolvers
                        // can be tried.
                        return null;
                }
            }
        }
    }
}
