/*
 * Keeps a process-wide registry of engines, lazily created storage, manifest and SDK application
 * objects, and the sessions attached to one engine. Sessions join and leave under the inherited
 * Serialize lock through paired Before/After hooks that notify the session and set its Engine
 * back-reference. The effective manifest starts from the automatic values of every registered
 * engine. An assembly attribute and then the application parameters override it, and it is finally
 * resolved and restricted by this engine's security-policy switches. The SDK application
 * configuration comes from the engine record and is updated from that manifest each time it is
 * read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Collections.ThreadSafe;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates;
using BriviNex.EasyOpc.UA.Administration;
using BriviNex.EasyOpc.UA.Administration.Implementation;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using StringCollection = BriviNex.BaseLib.Collections.Specialized.StringCollection;

namespace BriviNex.EasyOpc.UA.Toolkit.ClientServer;

/// <summary>
/// Provides a base class for the EasyOPC-UA Client-Server engine object.
/// </summary>
/// <threadsafety static="true" instance="true"/>
/// <preliminary/>
[CLSCompliant(false)]
[ComVisible(false)]
public abstract partial class UAClientServerEngineBase : UAEngine
{
    #region Static Constructor

    /// <summary>
    /// Runs once per process, when the type is first used, and subscribes to the app domain's
    /// unhandled-exception event. Uncaught exceptions from any thread are then written to the
    /// engine trace source as critical events.
    /// </summary>
    static UAClientServerEngineBase()
    {
        AppDomain.CurrentDomain.UnhandledException += StaticCurrentDomainOnUnhandledException;
    }

    #endregion

    #region Private Static Fields

    /// <summary>
    /// The module name is looked up on first use and cached for the process. Lazy's default mode
    /// makes that one-time lookup thread-safe.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<string> LazyApplicationModuleName = new(ApplicationInformation.FindModuleName);

    /// <summary>
    /// Deferred lookup of the application's file version information. ApplicationVersionInfo
    /// exposes it, and the result may be null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Initialize<FileVersionInfo> InitializeApplicationVersionInfo = new(ApplicationInformation.FindVersionInfo);

    #endregion

    #region Private Static Properties

    /// <summary>
    /// Registry of engine instances shared by all subclasses, and also the lock object guarding it.
    /// Reads go through ClientServerEngines, which takes that lock.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    protected static List<UAClientServerEngineBase> ClientServerEngineList { get; } = new();

    /// <summary>
    /// A copy of <see cref="ClientServerEngineList"/>, taken under its lock: the client and the server engine add
    /// themselves from their constructors, on any thread, while others read it.
    /// </summary>
    [NotNull, ItemNotNull]
    private static UAClientServerEngineBase[] ClientServerEngines()
    {
        // Callers enumerate the copy and call virtual members of other engines without holding the
        // lock. An engine that registers concurrently therefore cannot invalidate their
        // enumeration.
        lock (ClientServerEngineList)
            return ClientServerEngineList.ToArray();
    }

    #endregion

    #region Public Constructors

    /// <summary>
    /// Delegates to the main constructor with the shared null service provider instead of a
    /// caller-supplied one.
    /// </summary>
    protected UAClientServerEngineBase()
        : this(NullServiceProvider.Instance)
    {
    }

    #endregion

    #region Protected Constructors

    /// <summary>
    /// serviceProvider is checked for null before the base constructor receives it, so a null
    /// argument fails before any base initialisation.
    /// </summary>
    protected UAClientServerEngineBase([NotNull] IServiceProvider serviceProvider)
        : base(serviceProvider.PassThroughNonNull(nameof(serviceProvider)))
    {
        _lazyCommonStorageProvider = new Lazy<BaseLib.Persistence.Storage.IStorageProvider>(CreateCommonStorageProvider);
        // The manifest is deferred because composing it calls virtual members and reads every
        // registered engine. Done here, it would run inside the base constructor, before derived
        // fields are initialised.
        _lazyEffectiveApplicationManifest = new Lazy<IUAReadOnlyApplicationManifest>(GetEffectiveApplicationManifest);
        _lazySdkClientServerApplication = new Lazy<ISdkClientServerApplication>(CreateSdkClientServerEngineApplication);
        // Reading CommonStorageProvider here forces the storage provider's lazy factory during
        // construction. The application URI is passed as a callback, so the effective manifest is
        // still built only when the state first asks for it.
        _applicationState = new UAApplicationState(CommonStorageProvider,
            () => EffectiveApplicationManifest.ApplicationUriString, EventSource);
    }

    #endregion

    #region Protected Fields

    /// <summary>
    /// Holds the certificates accepted by the fallback path. Entries are compared by casting each
    /// one to X509Certificate2 and using the secure certificate comparer, so two wrapper objects
    /// for the same certificate count as one entry. Code that touches the set locks on the set
    /// itself.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    private readonly HashSet<BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate> _fallbackAcceptedInstanceCertificateSet = new(
        new SelectorDefinedEqualityComparer<BaseLib.Security.Cryptography.PkiCertificates.IPkiCertificate, System.Security.Cryptography.X509Certificates.X509Certificate2>(
            certificate => (System.Security.Cryptography.X509Certificates.X509Certificate2) certificate,
            SecureX509Certificate2EqualityComparer.Default));

    /// <summary>
    /// Stores, per certificate SubId, the identifier list last logged by
    /// ValidateOrCreateInstanceCertificatePack. A SubId is logged again only when its list differs
    /// from the stored one.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<string, IReadOnlyList<(NodeId CertificateType, string Subject, string StoreType, string StorePath)>>
        _lastInstanceCertificatesLogRecordDictionary = new();

    /// <summary>
    /// Lock that makes ValidateOrCreateInstanceCertificatePack run one call at a time. It is a
    /// separate object from Serialize.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly object _serializeValidateOrCreateInstanceCertificate = new();

    /// <summary>
    /// Sessions attached to this engine, compared by reference so distinct session objects are
    /// never merged.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull, ItemNotNull]
    private readonly ThreadSafeSet<UASession> _sessions = new(ReferenceEqualityComparer<UASession>.Default);

    #endregion

    #region Protected Properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    protected static string ApplicationModuleName => LazyApplicationModuleName.Value;

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected static FileVersionInfo ApplicationVersionInfo => InitializeApplicationVersionInfo.Value;

    #endregion

    #region Private Fields

    /// <summary>
    /// True only while ValidateOrCreateInstanceCertificatePack runs. It is set and cleared inside
    /// that method's lock.
    /// </summary>
    private bool _inValidateOrCreateInstanceCertificate;

    /// <summary>
    /// Last application name, URI and type logged by ValidateOrCreateInstanceCertificatePack. The
    /// application is logged again only when this tuple changes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private (string Name, string Uri, ApplicationType applicationType) _lastApplicationLogRecord;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly UAApplicationState _applicationState;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Lazy<BaseLib.Persistence.Storage.IStorageProvider> _lazyCommonStorageProvider;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Lazy<IUAReadOnlyApplicationManifest> _lazyEffectiveApplicationManifest;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly Lazy<ISdkClientServerApplication> _lazySdkClientServerApplication;

    #endregion

    #region Abstract Members

    [NotNull]
    public abstract UAClientServerEngineParameters ClientServerEngineParameters { get; }

    /// <summary>
    /// Read for the reconnection period, the debugger detection override, the configuration sources
    /// and the certificate acceptance policy. ClientServerEngineParameters is read instead for the
    /// security-policy restrictions and the configuration property overrides.
    /// </summary>
    [NotNull]
    protected abstract UAClientServerEngineParameters EngineParameters { [Pure] get; }

    /// <summary>
    /// Passed to the SDK's ApplicationConfiguration.Validate and written into that call's
    /// diagnostic details.
    /// </summary>
    protected abstract ApplicationType SdkApplicationType { get; }

    /// <summary>
    /// Section name given to the app.config configuration provider. It is used only when the
    /// AppConfig configuration source flag is set.
    /// </summary>
    [NotNull]
    protected abstract string AppConfigSectionName { get; }

    /// <summary>
    /// Together with InternalConfigurationResourceName, names where the internal configuration
    /// provider loads from. They are used only when the Internal source flag is set.
    /// </summary>
    [NotNull]
    protected abstract Assembly InternalConfigurationAssembly { get; }

    [NotNull]
    protected abstract string InternalConfigurationResourceName { get; }

    #endregion

    #region Public Methods

    /// <summary>
    /// The session must not belong to any engine yet. Under Serialize, BeforeSessionAdded runs
    /// while session.Engine is still null; the session is then added and the back-reference set, so
    /// AfterSessionAdded sees Engine equal to this.
    /// </summary>
    public void AddSession([NotNull] UASession session)
    {
        session.RequiresNotNull(nameof(session));
        Always.Requires(session.Engine == null, "Cannot add OPC-UA session that is already in some engine.");

        lock (Serialize)
        {
            BeforeSessionAdded(session);
            _sessions.AddNew(session);
            session.Engine = this;
            AfterSessionAdded(session);
        }
    }

    /// <summary>
    /// Calls ExternalConnect first. Then, under Serialize, it returns the stored engine exception
    /// instead of a configuration when there is one. Otherwise the out value is the SDK
    /// configuration already updated from the effective manifest; it is still null when there is no
    /// engine record or SDK instance.
    /// </summary>
    [CanBeNull]
    public Exception GetSdkApplicationConfiguration([CanBeNull] out ApplicationConfiguration sdkApplicationConfiguration)
    {
        sdkApplicationConfiguration = null;

        ExternalConnect();
        lock (Serialize)
        {
            if (EngineException != null)
                return EngineException;

            sdkApplicationConfiguration = InternalGetSdkApplicationConfiguration();
            return null;
        }
    }

    /// <summary>
    /// Works on a snapshot because each RemoveSession changes the set. Each of those calls takes
    /// Serialize again, which works because C# lock is reentrant on the same thread.
    /// </summary>
    public virtual void RemoveAllSessions()
    {
        lock (Serialize)
        {
            var sessionList = _sessions.ToList();
            RemoveSessions(sessionList);
        }
    }

    /// <summary>
    /// The finally block makes detachment unconditional. Even if BeforeSessionRemoved throws, the
    /// session leaves the set, its Engine is cleared and AfterSessionRemoved runs, and the
    /// exception then propagates.
    /// </summary>
    public void RemoveSession([NotNull] UASession session)
    {
        session.RequiresNotNull(nameof(session));
        Always.Requires(session.Engine == this, "Cannot remove OPC-UA session that is not in this engine.");

        lock (Serialize)
        {
            try
            {
                BeforeSessionRemoved(session);
            }
            finally
            {
                _sessions.RemoveExisting(session);
                session.Engine = null;
                AfterSessionRemoved(session);
            }
        }
    }

    /// <summary>
    /// The input is copied first, so a sequence that changes as sessions are removed can be passed.
    /// A session not in this engine fails RemoveSession's precondition, and the sessions removed
    /// before it stay removed.
    /// </summary>
    public void RemoveSessions([NotNull] IEnumerable<UASession> sessions)
    {
        sessions.RequiresNotNull(nameof(sessions));
        Always.Requires(sessions == null || Check.ForAll(sessions, session => session != null), nameof(sessions));

        foreach (var session in sessions.ToList())
            RemoveSession(session);
    }

    #endregion

    #region Protected Properties

    /// <summary>
    /// Each engine contributes application type flags. GetComposedApplicationManifest ORs them over
    /// all registered engines, so two engines that each report a different single flag yield both
    /// flags.
    /// </summary>
    protected virtual UAApplicationTypes AutomaticApplicationType => UAApplicationTypes.None;

    /// <summary>
    /// Like the other Automatic members, the lists from every registered engine are merged, and
    /// duplicates are removed, into the composed manifest.
    /// </summary>
    [NotNull, ItemNotNull]
    protected virtual StringCollection AutomaticServerCapabilities => new();

    [NotNull, ItemNotNull]
    protected virtual StringCollection AutomaticDiscoveryUriStrings => new();

    /// <summary>
    /// Defaults to those standard policy URIs whose names the OPC UA SDK lists among its security
    /// policy display names, as IsSecurityPolicySupported checks.
    /// </summary>
    [NotNull, ItemNotNull]
    protected virtual StringCollection AutomaticSecurityPolicyUriStrings =>
        new(UAUtilities.GetStandardSecurityPolicyUriStrings().Where(IsSecurityPolicySupported));

    [NotNull]
    protected IUAReadOnlyApplicationManifest EffectiveApplicationManifest => _lazyEffectiveApplicationManifest.Value;

    protected override int ReconnectionPeriod => EngineParameters.ReconnectionPeriod;

    /// <summary>
    /// Each access builds a new read-only snapshot, which does not change when sessions are later
    /// added or removed.
    /// </summary>
    [NotNull, ItemNotNull]
    protected ReadOnlyCollection<UASession> SessionSet => new(_sessions.ToList());

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    protected string ApplicationInformationalVersion
    {
        get
        {
            // Empty when there is no application assembly or it carries no informational version
            // attribute.
            return ApplicationAssembly?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? "";
        }
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Runs once the session is in the set and its Engine is this. An override that skips the base
    /// call also skips the session's AddedToEngine notification.
    /// </summary>
    protected virtual void AfterSessionAdded([NotNull] UASession session)
    {
        session.RequiresNotNull(nameof(session));
        Always.Requires(session == null || session.Engine == this, "session.Engine");

        session.AddedToEngine();
    }

    /// <summary>
    /// Runs after the session has left the set and its Engine is null. It runs even when
    /// BeforeSessionRemoved threw.
    /// </summary>
    protected virtual void AfterSessionRemoved([NotNull] UASession session)
    {
        session.RequiresNotNull(nameof(session));
        Always.Requires(session == null || session.Engine == null, "session.Engine");

        session.RemovedFromEngine();
    }

    /// <summary>
    /// Runs under Serialize before the session enters the set. If it throws, nothing is added and
    /// Engine stays null, because AddSession has no cleanup.
    /// </summary>
    protected virtual void BeforeSessionAdded([NotNull] UASession session)
    {
        session.RequiresNotNull(nameof(session));
        Always.Requires(session == null || session.Engine == null, "session.Engine");

        session.AddingToEngine();
    }

    /// <summary>
    /// Runs first during removal. An exception from it does not stop the removal, which continues
    /// in RemoveSession's finally block.
    /// </summary>
    protected virtual void BeforeSessionRemoved([NotNull] UASession session)
    {
        session.RequiresNotNull(nameof(session));
        Always.Requires(session == null || session.Engine == this, "session.Engine");

        session.RemovingFromEngine();
    }

    /// <summary>
    /// Host names this engine offers as a fallback. GetEffectiveHostNames concatenates them from
    /// all registered engines when no explicit names are given.
    /// </summary>
    [NotNull, ItemNotNull]
    protected virtual StringCollection GetDefaultHostNames() => new();

    #endregion

    #region Internal Properties

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    internal UAApplicationState ApplicationState
    {
        [Pure]
        get => _applicationState;
    }

    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BaseLib.Persistence.Storage.IStorageProvider CommonStorageProvider => _lazyCommonStorageProvider.Value;

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ISdkClientServerApplication SdkClientServerApplication => _lazySdkClientServerApplication.Value;

    #endregion

    #region Internal Methods

    /// <summary>
    /// The DebuggerDetectionOverride sign forces the answer: negative gives false and positive
    /// gives true. Any other value defers to the base detection.
    /// </summary>
    internal override bool IsDebuggerAttached()
    {
        var debuggerDetectionOverride = EngineParameters.DebuggerDetectionOverride;
        return debuggerDetectionOverride switch
        {
            BaseLib.Sign.Negative => false,
            BaseLib.Sign.Positive => true,
            _ => base.IsDebuggerAttached(),
        };
    }

    /// <summary>
    /// Takes the configuration from the current engine record's SDK application instance, giving
    /// null when there is no record or instance. Every call applies the effective manifest to the
    /// returned object again.
    /// </summary>
    [CanBeNull]
    [MustUseReturnValue]
    [Pure]
    internal ApplicationConfiguration InternalGetSdkApplicationConfiguration()
    {
        var sdkApplicationConfiguration = GetSdkApplicationInstance()?.ApplicationConfiguration;

        if (sdkApplicationConfiguration != null)
        {
            EffectiveApplicationManifest.UpdateSdkApplicationConfiguration(sdkApplicationConfiguration);
        }

        return sdkApplicationConfiguration;
    }

    #endregion

    #region Protected Internal Properties

    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected internal UAClientServerApplicationParameters ApplicationParameters => Application.EasyUAApplicationCore.InternalApplicationParameters;

    /// <summary>
    /// Hides the base property with a direct cast to the client-server event source type. The value
    /// can be null, so every use in this class goes through ?.
    /// </summary>
    [CanBeNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    protected internal new Diagnostics.UAClientServerEngineEventSource EventSource
    {
        get => (Diagnostics.UAClientServerEngineEventSource) base.EventSource;
        protected set => base.EventSource = value;
    }

    #endregion

    #region Protected Internal Methods

    /// <summary>
    /// The base implementation only checks its arguments. Overrides receive the SubIds whose own
    /// certificates or private-key passwords changed, and whether the trust lists changed.
    /// </summary>
    [UsedImplicitly]
    protected internal virtual void ApplicationCertificatesChanged(
        [NotNull, ItemNotNull] StringSet ownCertificatesChangedSubIdSet, bool trustListsChanged,
        [NotNull, ItemNotNull] StringSet privateKeyPasswordChangedSubIdSet)
    {
        ownCertificatesChangedSubIdSet.RequiresAllNotNull(nameof(ownCertificatesChangedSubIdSet));
        privateKeyPasswordChangedSubIdSet.RequiresAllNotNull(nameof(privateKeyPasswordChangedSubIdSet));
    }

    /// <summary>
    /// The cast matches MakeEngineRecord, which always creates a UAClientServerEngineRecord. The
    /// result is null when there is no record.
    /// </summary>
    [CanBeNull]
    [MustUseReturnValue]
    [Pure]
    protected internal UAClientServerEngineRecord GetClientServerEngineRecord() => (UAClientServerEngineRecord)GetEngineRecord();

    /// <summary>
    /// Explicit names win: a non-empty input is returned as a copy, so ["pc1"] gives ["pc1"]. Only
    /// a null or empty input falls back to the default host names of every registered engine, in
    /// registry order.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    protected internal StringCollection GetEffectiveHostNames([CanBeNull, ItemNotNull] StringCollection hostNames)
    {
        hostNames.RequiresNullOrAllNotNull(nameof(hostNames));

        var outList = hostNames == null ? new StringCollection() : new StringCollection(hostNames);
        if (outList.Count > 0)
            return outList;

        foreach (var engine in ClientServerEngines())
        {
            outList.AddRange(engine.GetDefaultHostNames());
        }

        return outList;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Builds the manifest in three layers, each overriding the one before: automatic values, then
    /// the application assembly's UAApplicationManifestAttribute if present, then the manifest from
    /// application parameters.
    /// </summary>
    [NotNull]
    private IUAReadOnlyApplicationManifest GetComposedApplicationManifest()
    {
        // Starts from None, so an empty registry gives None. Otherwise it is the bitwise OR of
        // every engine's flags.
        UAApplicationTypes GetApplicationType()
        {
            return ClientServerEngines().Aggregate(UAApplicationTypes.None, (types, engine) => types | engine.AutomaticApplicationType);
        }

        // Each of these three local functions returns the union of all engines' lists with
        // duplicates removed by Distinct.
        StringCollection GetDiscoveryUriStrings()
        {
            return new StringCollection(
                ClientServerEngines().SelectMany(engine => engine.AutomaticDiscoveryUriStrings).Distinct());
        }

        StringCollection GetSecurityPolicyUriStrings()
        {
            return new StringCollection(ClientServerEngines().SelectMany(engine => engine.AutomaticSecurityPolicyUriStrings).Distinct());
        }

        StringCollection GetServerCapabilities()
        {
            return new StringCollection(
                ClientServerEngines().SelectMany(engine => engine.AutomaticServerCapabilities).Distinct());
        }

        // The local functions are passed rather than their results, so the engine registry is read
        // when the manifest asks for these values, not at composition time.
        IUAReadOnlyApplicationManifest applicationManifest = new UAAutomaticApplicationManifest(ApplicationParameters,
            ApplicationModuleName, ApplicationVersionInfo, ApplicationAssembly, GetApplicationType,
            GetDiscoveryUriStrings, GetSecurityPolicyUriStrings, GetServerCapabilities);

        var applicationManifestAttribute = ApplicationAssembly?.GetCustomAttribute<UAApplicationManifestAttribute>();
        if (applicationManifestAttribute != null)
        {
            applicationManifest = applicationManifest.OverrideBy(applicationManifestAttribute);
        }
        applicationManifest = applicationManifest.OverrideBy(ApplicationParameters.ApplicationManifest);

        return applicationManifest;
    }

    /// <summary>
    /// Resolves the composed manifest, then restricts it by this engine's four security-policy
    /// switches: obsolete, None, ECC and RSA. The result is cached by the lazy field, so later
    /// changes to those parameters do not affect it.
    /// </summary>
    [NotNull]
    private IUAReadOnlyApplicationManifest GetEffectiveApplicationManifest()
    {
        var rawApplicationManifest = GetComposedApplicationManifest();
        var applicationManifest = rawApplicationManifest.Resolve().Restrict(ClientServerEngineParameters.AllowObsoleteSecurityPolicies,
            ClientServerEngineParameters.AllowNoneSecurityPolicy, ClientServerEngineParameters.AllowEccSecurityPolicies,
            ClientServerEngineParameters.AllowRsaSecurityPolicies);
        return applicationManifest;
    }

    /// <summary>
    /// Code Contracts object invariant listing the fields that must stay non-null for the object's
    /// lifetime.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        System.Diagnostics.Contracts.Contract.Invariant(_applicationState is not null);
        System.Diagnostics.Contracts.Contract.Invariant(_lazyCommonStorageProvider is not null);
        System.Diagnostics.Contracts.Contract.Invariant(_lazyEffectiveApplicationManifest is not null);
        System.Diagnostics.Contracts.Contract.Invariant(_lazySdkClientServerApplication is not null);
        System.Diagnostics.Contracts.Contract.Invariant(_fallbackAcceptedInstanceCertificateSet is not null);
        System.Diagnostics.Contracts.Contract.Invariant(_lastInstanceCertificatesLogRecordDictionary is not null);
        System.Diagnostics.Contracts.Contract.Invariant(_serializeValidateOrCreateInstanceCertificate is not null);
        System.Diagnostics.Contracts.Contract.Invariant(_sessions is not null);
    }

    #endregion
}
