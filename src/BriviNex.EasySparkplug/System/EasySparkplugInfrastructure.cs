using System;
using BriviNex.EasySparkplug.OperationModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.ComponentModel.Design;
using BriviNex.BaseLib.ComponentModel.Design.Extensions;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Console.Interaction;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensibility;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Interaction;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Plugins.ConsoleInteraction;
using BriviNex.BaseLib.Plugins.CertificateSecurity;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Reflection.Utilities;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasySparkplug.Engine.Implementation;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasySparkplug.ValueDomains;
using BriviNex.BaseLib.Testing;


namespace BriviNex.EasySparkplug.System
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// A singleton class providing access to Sparkplug systems.
/// </summary>
/// <seealso cref="T:BriviNex.BaseLib.Object2"/>
/// <seealso cref="T:System.IServiceProvider"/>
////////////////////////////////////////////////////////////////////////////////////////////////////

[DisplayName("Easy Sparkplug Infrastructure")]
[ExceptionContractAnnotation(true)]
public sealed class EasySparkplugInfrastructure : Object2, IServiceProvider
{
    #region Constants

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// The default value of the <see cref="AutoCreateSystem"/> property.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    public const bool DefaultAutoCreateSystem = true;

    #endregion

    #region Fields

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// The single instance of this class.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static readonly EasySparkplugInfrastructure Instance;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly object SerializeStaticActivation = new object();

    /// <summary>
    /// This field is static, so AutoCreateSystem acts on all users of the infrastructure at once,
    /// not just on Instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static bool _sharedAutoCreateSystem = DefaultAutoCreateSystem;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly IServiceContainer SharedServiceContainer;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    private static readonly SelectorDefinedKeyedCollection<string, EasySparkplugSystem> SharedSystems;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<PluginManager> SharedLazyPluginManager;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly StaticPluginResolveService SharedPluginResolveService;

    /// <summary>
    /// Not readonly: the Parameters setter replaces the whole object. Reads and writes are not
    /// taken under a lock.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static ComponentParameters _sharedParameters;

    /// <summary>
    /// Guards SharedSystems. Every lookup and change runs under it, so a check and the add or
    /// create that follows it happen as one step.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly object SharedSerialize = new object();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static bool _staticActivated;

    #endregion

    #region Construction

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Static constructor.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    static EasySparkplugInfrastructure()
    {
        // Instance is created first. The shared collections and parameters are assigned only after
        // it. The private constructor is empty, so this order is harmless now; adding constructor
        // code that reads the static fields would see them still null.
        Instance = new EasySparkplugInfrastructure();

        // Nothing is registered here. Registration and plug-in activation are left to
        // EnsureStaticActivation, so loading the type does not load plug-ins.
        SharedServiceContainer = new ServiceContainer().AsAutoAccumulating();
        // Systems are keyed by SystemId, so one ID maps to at most one system. Code that adds
        // systems must check for the key first, as CreateSystem does, to report a duplicate ID
        // clearly.
        SharedSystems = new SelectorDefinedKeyedCollection<string, EasySparkplugSystem>(system => system.SystemId);
        SharedPluginResolveService = new StaticPluginResolveService();
        _sharedParameters = new ComponentParameters {PluginConfigurations = DefaultPluginConfigurations, PluginSetups = DefaultPluginSetups};
        // Lazy<T> with the default mode is thread-safe. Concurrent first reads all get the same
        // PluginManager.
        SharedLazyPluginManager =
            new Lazy<PluginManager>(CreateSharedPluginManager);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Constructor.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    private EasySparkplugInfrastructure()
    {
    }

    #endregion

    #region Public properties
    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a collection of default plug-in configurations.
    /// </summary>
    /// <value>
    /// A configuration part collection.
    /// </value>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    public static ConfigurationPartCollection DefaultPluginConfigurations
    {
        [ThrowsNothing]
        get
        {
            // A new collection is built on each read, so callers may change the result without
            // affecting the defaults or other callers.
            var result = new ConfigurationPartCollection();
            result.Add(new CertificateSecurityParameters());
            result.Add(new ConsoleInteractionParameters());
            result.Add(new WindowsFormsInteractionParameters());
            return result;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a collection of default plug-in setups.
    /// </summary>
    /// <value>
    /// The default plug-in setup collection.
    /// </value>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ItemNotNull]
    [NotNull]
    public static PluginSetupCollection DefaultPluginSetups
    {
        [ThrowsNothing]
        get
        {
            // Each URI added here must match a case in StaticPluginResolveService.ResolvePlugin. A
            // URI with no matching case resolves to null.
            var result = new PluginSetupCollection();
            result.Add(new PluginSetup(@"http://brivinex.com/Plugins/BaseLib/ConsoleInteraction", false));
            result.Add(new PluginSetup(@"http://brivinex.com/Plugins/BaseLib/WindowsFormsInteraction"));
            result.Add(new PluginSetup(@"http://brivinex.com/Plugins/CertificateSecurity", true));
            return result;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a system-shared service provider.
    /// </summary>
    /// <value>
    /// System-shared service provider.
    /// </value>
    /// <remarks>
    /// <para>
    /// <see cref="SharedServiceProvider"/> property gets an instance of a service container, to which additional
    /// services can be added easily, using the service container methods or using the <see cref="M:BriviNex.BaseLib.ComponentModel.Design.Extensions.IServiceProviderExtension.AddServiceInstance``1(System.IServiceProvider,``0)">AddServiceInstance</see> or
    /// <see cref="M:BriviNex.BaseLib.ComponentModel.Design.Extensions.IServiceProviderExtension.AddServiceInstance``1(System.IServiceProvider,``0,System.Boolean)">AddServiceInstance</see> extension method.
    /// </para>
    /// </remarks>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    public static IServiceProvider SharedServiceProvider
    {
        [ThrowsNothing]
        get
        {
            // Reading this property is the trigger that activates the plug-ins and registers the
            // shared services.
            EnsureStaticActivation();
            return SharedServiceContainer;
        }
    }
    #endregion
    #region Private properties
    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the shared plugin manager.
    /// </summary>
    /// <value>
    /// The shared plugin manager.
    /// </value>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [ThrowsNothing]
    private static PluginManager SharedPluginManager
    {
        get { return SharedLazyPluginManager.Value; }
    }
    #endregion

    #region Object invariant

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Object invariant.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }
    #endregion

    #region Private methods
    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Creates the shared plugin manager.
    /// </summary>
    /// <returns>
    /// The plugin manager to use.
    /// </returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    [ThrowsNothing]
    private static PluginManager CreateSharedPluginManager()
    {
        // This runs lazily, not inside the static constructor. A caller can therefore replace
        // Parameters before first use and have its setups and configurations take effect.
        return new PluginManager(SharedPluginResolveService)
        {
            PluginSetups = _sharedParameters.PluginSetups,
            ConfigurationService = {ConfigurationParts = _sharedParameters.PluginConfigurations}
        };
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Ensures the static activation.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    private static void EnsureStaticActivation()
    {
        // Several public methods reach this through SharedServiceProvider. The lock makes only the
        // first caller run StaticActivate.
        lock (SerializeStaticActivation)
        {
            if (_staticActivated)
                return;

            // The flag is set before StaticActivate runs. StaticActivate reads
            // SharedServiceProvider, which calls back into this method on the same thread; the
            // lock is re-entrant, so the callback sees the flag and returns instead of recursing
            // without end.
            _staticActivated = true;
            StaticActivate();
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Generates a new system ID.
    /// </summary>
    /// <returns>The Sparkplug system ID.</returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    [ThrowsNothing]
    private static string NewSystemId()
    {
        // The "B" format gives 32 hex digits in braces, for example
        // "{0f8fad5b-d9cb-4a9d-9c1e-4c7b3d5e2f10}". It is used when no system ID is given.
        return Guid.NewGuid().ToString("B");
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Activates this class statically.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    private static void StaticActivate()
    {
        // Services are registered before plug-ins are activated, so that plug-ins activated next
        // can get the plug-in manager and timing from the container.
        SharedServiceContainer.AddService(typeof(IPluginManagement), SharedPluginManager);
        SharedServiceContainer.AddService(typeof(ITiming), SystemTiming.Instance);
        // Touching SharedPluginManager creates the plug-in manager on first use. It copies the
        // plug-in setups and configurations from whatever Parameters holds at that moment. Changes
        // to Parameters made later do not reach the manager that already exists.
        SharedPluginManager.ActivatePlugins(SharedServiceProvider, SharedServiceContainer);
    }

    #endregion
    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the infrastructure can automatically create a Sparkplug system when it is not found.
    /// </summary>
    /// <value>
    /// True if the infrastructure is allowed to automatically create Sparkplug systems. False otherwise.
    /// </value>
    /// <remarks>
    /// <para>
    /// The <see cref="AutoCreateSystem"/> property determines whether <see cref="EasySparkplugInfrastructure"/>
    /// can automatically create a Sparkplug system when one is looked for but not found. This includes method
    /// <see cref="M:BriviNex.EasySparkplug.System.EasySparkplugInfrastructure.FindOrCreateSystem(BriviNex.EasySparkplug.SparkplugConnectionDescriptor)">FindOrCreateSystem</see>.
    /// </para>
    /// </remarks>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [DefaultValue(DefaultAutoCreateSystem)]
    [Description("Determines whether the infrastructure can automatically create a Sparkplug system when it is not found.")]
    [DisplayName("Auto Create System")]
    [ThrowsNothing]
    public bool AutoCreateSystem
    {
        get { return _sharedAutoCreateSystem; }
        set { _sharedAutoCreateSystem = value; }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Contains infrastructure component parameters, such as plug-in configurations and setups.
    /// </summary>
    /// <value>
    /// <see cref="ComponentParameters">Infrastructure component parameters</see>.
    /// </value>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [Description("Contains infrastructure component parameters, such as plug-in configurations and setups.")]
    [DisplayName("Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public ComponentParameters Parameters
    {
        [ThrowsNothing]
        get { return _sharedParameters; }
        [Throws(typeof(ArgumentNullException))]
        set { _sharedParameters = Always.PassThroughNonNull(value, "value"); }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// A collection of Sparkplug systems that are currently registered in the infrastructure.
    /// </summary>
    /// <value>
    /// List of systems.
    /// </value>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [Description("A collection of Sparkplug systems that are currently registered in the infrastructure.")]
    [DisplayName("Systems")]
    [ItemNotNull]
    [NotNull]
    [ThrowsNothing]
    public IReadOnlyKeyedCollection<string, EasySparkplugSystem> Systems
    {
        get { return SharedSystems; }
    }

    #region Public methods

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Creates a system with the specified ID.
    /// </summary>
    /// <param name="systemId">String identifying the system. An arbitrary string that uniquely identifies the system.</param>
    /// <param name="connectionDescriptor">The descriptor of the connection to the MQTT broker.</param>
    /// <returns>The newly created Sparkplug system.</returns>
    /// <exception cref="T:System.ArgumentException">Attempt to add Sparkplug system with already existing system ID.</exception>
    /// <exception cref="T:System.ArgumentNullException">
    /// <paramref name="systemId"/> is null.
    /// <para>- or -</para>
    /// <para><paramref name="connectionDescriptor"/> is null.</para>
    /// </exception>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public EasySparkplugSystem CreateSystem([NotNull][ValueDomain(typeof(SparkplugSystemIdValueDomain))] string systemId, [NotNull] SparkplugConnectionDescriptor connectionDescriptor)
    {
        Always.RequiresNotNull(systemId, nameof(systemId));
        Always.RequiresNotNull(connectionDescriptor, nameof(connectionDescriptor));

        // SparkplugVersions.None is passed on, and the overload below turns it into PayloadB.
        return CreateSystem(systemId, connectionDescriptor, SparkplugVersions.None);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Creates a system with the specified ID.
    /// </summary>
    /// <param name="systemId">String identifying the system. An arbitrary string that uniquely identifies the system.</param>
    /// <param name="connectionDescriptor">The descriptor of the connection to the MQTT broker.</param>
    /// <param name="sparkplugVersion">The Sparkplug version, or <see cref="F:BriviNex.EasySparkplug.System.SparkplugVersions.None">None</see> for default version.</param>
    /// <returns>The newly created Sparkplug system.</returns>
    /// <exception cref="T:System.ArgumentException">Attempt to add Sparkplug system with already existing system ID.</exception>
    /// <exception cref="T:System.ArgumentNullException">
    ///  <para><paramref name="systemId"/> is null.</para>
    ///  <para>- or -</para>
    ///  <para><paramref name="connectionDescriptor"/> is null.</para>
    /// </exception>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    [Throws(typeof(ArgumentException))]
    [Throws(typeof(ArgumentNullException))]
    public EasySparkplugSystem CreateSystem([NotNull][ValueDomain(typeof(SparkplugSystemIdValueDomain))] string systemId, [NotNull] SparkplugConnectionDescriptor connectionDescriptor, SparkplugVersions sparkplugVersion)
    {
        Always.RequiresNotNull(systemId, nameof(systemId));
        Always.RequiresNotNull(connectionDescriptor, nameof(connectionDescriptor));

        // The duplicate check and the Add run under the same lock. Without it, two callers could
        // both pass the check with the same ID.
        lock (SharedSerialize)
        {
            // Make sure we are not adding a duplicate system ID
            if (SharedSystems.Contains(systemId))
                throw new ArgumentException(
                    "Attempt to add Sparkplug system with already existing system ID \"" + systemId + "\".").SetErrorId(@"BriviNex.{7F0778A4}");

            // Additional parameters
            if (sparkplugVersion == SparkplugVersions.None)
                sparkplugVersion = SparkplugVersions.PayloadB;

            // Action
            var result = new EasySparkplugSystem(systemId, connectionDescriptor, sparkplugVersion, this);
            SharedSystems.Add(result);
            return result;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Destroys the specified system.
    /// </summary>
    /// <param name="systemId">String identifying the system. An arbitrary string that uniquely identifies the system.</param>
    /// <exception cref="T:System.ArgumentNullException"><paramref name="systemId"/> is null.</exception>
    /// <exception cref="T:System.ArgumentException">Attempt to remove non-existing Sparkplug system.</exception>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SparkplugException))]
    public void DestroySystem([NotNull][ValueDomain(typeof(SparkplugSystemIdValueDomain))] string systemId)
    {
        Always.RequiresNotNull(systemId, nameof(systemId));

        lock (SharedSerialize)
        {
            // Make sure the system exists
            if (!(SharedSystems.Remove(systemId)))
                throw new ArgumentException(
                    "Attempt to remove non-existing Sparkplug system with system ID \"" + systemId + "\".").SetErrorId(@"BriviNex.{E0B6FE4F}");
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Finds a Sparkplug system with the specified connection descriptor (host name and port).
    /// </summary>
    /// <param name="connectionDescriptor">The descriptor of the connection to the MQTT broker.</param>
    /// <returns>The found system, or null if not found.</returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public EasySparkplugSystem FindSystemByConnectionDescriptor([NotNull] SparkplugConnectionDescriptor connectionDescriptor)
    {
        Always.RequiresNotNull(connectionDescriptor, nameof(connectionDescriptor));

        return FindSystemByConnectionDescriptor(connectionDescriptor, SparkplugVersions.None);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Finds a Sparkplug system with the specified connection descriptor (host name, port, and Sparkplug version).
    /// </summary>
    /// <param name="connectionDescriptor">The descriptor of the connection to the MQTT broker.</param>
    /// <param name="sparkplugVersion">The Sparkplug version, or <see cref="F:BriviNex.EasySparkplug.System.SparkplugVersions.None">None</see> to ignore.</param>
    /// <returns>The found system, or null if not found.</returns>
    /// <exception cref="T:System.ArgumentNullException"><paramref name="connectionDescriptor"/> is null.</exception>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public EasySparkplugSystem FindSystemByConnectionDescriptor([NotNull] SparkplugConnectionDescriptor connectionDescriptor, SparkplugVersions sparkplugVersion)
    {
        Always.RequiresNotNull(connectionDescriptor, nameof(connectionDescriptor));

        lock (SharedSerialize)
        {
            // Returns the first match in collection order if several systems share a connection
            // descriptor. With None as the version, any version matches.
            return SharedSystems.FirstOrDefault(system => (system.ConnectionDescriptor == connectionDescriptor) && ((sparkplugVersion == SparkplugVersions.None) || (system.SparkplugVersion == sparkplugVersion)));
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Finds a Sparkplug system with the specified system ID.
    /// </summary>
    /// <param name="systemId">String identifying the system. An arbitrary string that uniquely identifies the system.</param>
    /// <returns>The Sparkplug system found, or null if not found.</returns>
    /// <exception cref="T:System.ArgumentNullException"><paramref name="systemId"/> is null.</exception>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public EasySparkplugSystem FindSystemBySystemId([NotNull][ValueDomain(typeof(SparkplugSystemIdValueDomain))] string systemId)
    {
        Always.RequiresNotNull(systemId, nameof(systemId));

        lock (SharedSerialize)
        {
            EasySparkplugSystem result;
            // Returns null rather than throwing when the ID is not registered.
            return SharedSystems.TryGetValue(systemId, out result) ? result : null;
        }
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Finds a host application with the specified host descriptor and owning Sparkplug system.
    /// </summary>
    /// <remarks>
    /// If the Sparkplug system is not found in the infrastructure, it is automatically created (see <see cref="P:BriviNex.EasySparkplug.System.EasySparkplugInfrastructure.AutoCreateSystem">AutoCreateSystem</see>), along with
    /// the host application.
    /// </remarks>
    /// <param name="hostDescriptor">The descriptor of the host application.</param>
    /// <returns>The found or created Sparkplug host application.</returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SparkplugException))]
    public EasySparkplugHostApplication FindOrCreateHostApplication([NotNull] SparkplugHostDescriptor hostDescriptor)
    {
        Always.RequiresNotNull(hostDescriptor, nameof(hostDescriptor));

        // FindOrCreateSystem receives hostDescriptor itself, so the host descriptor is taken to be
        // a kind of SparkplugSystemDescriptor.
        return FindOrCreateSystem(hostDescriptor).FindOrCreateHostApplication(hostDescriptor.HostId);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Finds a system by specified descriptor.
    /// </summary>
    /// <remarks>
    /// If the Sparkplug system is not found in the infrastructure, it is automatically created (see <see cref="P:BriviNex.EasySparkplug.System.EasySparkplugInfrastructure.AutoCreateSystem">AutoCreateSystem</see>).
    /// </remarks>
    /// <param name="systemDescriptor">A descriptor of the Sparkplug system.</param>
    /// <returns>The found or created system.</returns>
    /// <exception cref="T:System.ArgumentNullException"><paramref name="systemDescriptor"/> is null.</exception>
    /// <exception cref="T:BriviNex.EasySparkplug.OperationModel.SparkplugException">Sparkplug system not found, or found with a non-matching connection descriptor.</exception>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SparkplugException))]
    public EasySparkplugSystem FindOrCreateSystem([NotNull] SparkplugSystemDescriptor systemDescriptor)
    {
        Always.RequiresNotNull(systemDescriptor, nameof(systemDescriptor));

        return FindOrCreateSystem(systemDescriptor.SystemId, systemDescriptor.ConnectionDescriptor, systemDescriptor.SparkplugVersion);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Finds a Sparkplug system with the specified system ID and specified connection descriptor (host name and port).
    /// </summary>
    /// <param name="systemId">The system ID of the system. String identifying the system. An arbitrary string that uniquely identifies the system.
    /// If it is empty, only a connection descriptor will be used for search.</param>
    /// <param name="connectionDescriptor">The descriptor of the connection to the MQTT broker.</param>
    /// <returns>The found Sparkplug system.</returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="systemId"/> is null.</para>
    /// <para>- or -</para>
    /// <para><paramref name="connectionDescriptor"/> is null.</para>
    /// </exception>
    /// <exception cref="T:BriviNex.EasySparkplug.OperationModel.SparkplugException">
    ///  <para>Sparkplug system not found. (The system ID was specified.).</para>
    ///  <para>- or -</para>
    ///  <para>Sparkplug system not found. (The system ID was not specified.).</para>
    ///  <para>- or -</para>
    ///  <para>Sparkplug system found, but its connection descriptor does not match.</para>
    /// </exception>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SparkplugException))]
    public EasySparkplugSystem FindOrCreateSystem([NotNull][ValueDomain(typeof(SparkplugSystemIdValueDomain))] string systemId, [NotNull] SparkplugConnectionDescriptor connectionDescriptor)
    {
        Always.RequiresNotNull(systemId, nameof(systemId));
        Always.RequiresNotNull(connectionDescriptor, nameof(connectionDescriptor));

        return FindOrCreateSystem(systemId, connectionDescriptor, SparkplugVersions.None);
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Finds a Sparkplug system with the specified system ID and specified connection descriptor (host name and port).
    /// </summary>
    /// <param name="systemId">The system ID of the system. String identifying the system. An arbitrary string that uniquely identifies the system.
    /// If it is empty, only a connection descriptor will be used for search.</param>
    /// <param name="connectionDescriptor">The descriptor of the connection to the MQTT broker.</param>
    /// <param name="sparkplugVersion">The Sparkplug version, or <see cref="F:BriviNex.EasySparkplug.System.SparkplugVersions.None">None</see> for default version.</param>
    /// <returns>The found Sparkplug system.</returns>
    /// <exception cref="T:System.ArgumentNullException">
    /// <para><paramref name="systemId"/> is null.</para>
    /// <para>- or -</para>
    /// <para><paramref name="connectionDescriptor"/> is null.</para>
    /// </exception>
    /// <exception cref="T:BriviNex.EasySparkplug.OperationModel.SparkplugException">
    ///  <para>Sparkplug system not found. (The system ID was specified.).</para>
    ///  <para>- or -</para>
    ///  <para>Sparkplug system not found. (The system ID was not specified.).</para>
    ///  <para>- or -</para>
    ///  <para>Sparkplug system found, but its connection descriptor does not match.</para>
    /// </exception>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    [Throws(typeof(SparkplugException))]
    public EasySparkplugSystem FindOrCreateSystem([NotNull][ValueDomain(typeof(SparkplugSystemIdValueDomain))] string systemId, [NotNull] SparkplugConnectionDescriptor connectionDescriptor, SparkplugVersions sparkplugVersion)
    {
        Always.RequiresNotNull(systemId, nameof(systemId));
        Always.RequiresNotNull(connectionDescriptor, nameof(connectionDescriptor));

        lock (SharedSerialize)
        {
            // An empty ID means "search by connection only". If nothing matches and auto-create is
            // on, the new system gets a GUID ID from NewSystemId.
            if (string.IsNullOrEmpty(systemId))
            {
                // The nested Find and Create calls take SharedSerialize again. That works because
                // Monitor locks are re-entrant on the same thread, and it keeps the whole
                // find-or-create step atomic.
                var system = FindSystemByConnectionDescriptor(connectionDescriptor, sparkplugVersion);
                if (system != null)
                    return system;

                if (!AutoCreateSystem)
                    throw SparkplugException.Create(SparkplugEngine.CreateSystemNotFoundByConnectionDescriptorException(connectionDescriptor, sparkplugVersion));

                systemId = NewSystemId();
            }
            else
            {
                var system = FindSystemBySystemId(systemId);
                if (system != null)
                {
                    // A system found by ID must also have the requested connection, or the call
                    // throws. The requested sparkplugVersion is not compared here, so an existing
                    // system is returned whatever its version.
                    if (connectionDescriptor != system.ConnectionDescriptor)
                        throw SparkplugException.Create(SparkplugEngine.CreateSystemConnectionDescriptorMismatchException(systemId));
                    return system;
                }

                if (!AutoCreateSystem)
                    throw SparkplugException.Create(SparkplugEngine.CreateSystemNotFoundBySystemIdException(systemId));
            }

            // The lock is still held, so CreateSystem's duplicate check cannot fail here because
            // of a race with another caller.
            return CreateSystem(systemId, connectionDescriptor, sparkplugVersion);
        }
    }

    #endregion
    #region IServiceProvider implementation

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets the service object of the specified type.
    /// </summary>
    /// <param name="serviceType">An object that specifies the type of service object to get.</param>
    /// <returns>A service object of type <paramref name="serviceType"/>.-or- null if there is no service object of
    /// type <paramref name="serviceType"/>.</returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [CanBeNull]
    [Throws(typeof(ArgumentNullException))]
    public object GetService([NotNull] Type serviceType)
    {
        Always.RequiresNotNull(serviceType, nameof(serviceType));

        // Goes through SharedServiceProvider rather than the container directly, so the first
        // GetService call also activates the plug-ins.
        return SharedServiceProvider.GetService(serviceType);
    }
    #endregion

    #region Package-private methods

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Generates a component object ID from specified template, replacing parameters.
    /// </summary>
    /// <param name="template">The template.</param>
    /// <returns>Component ID string.</returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    [ThrowsNothing]
    internal string GenerateComponentId([NotNull] string template)
    {
        // The application information is rebuilt on every call. The template's parameters are
        // filled in from the module name, the application assembly and the version info.
        var applicationInformation = new ApplicationInformation(ApplicationInformation.FindModuleName(), AssemblyUtilities.ApplicationAssembly, ApplicationInformation.FindVersionInfo());
        return applicationInformation.FormatParameterizedString(template, false);
    }
    #endregion

    #region Serialization methods

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Resets the instance.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    private void ResetParameters()
    {
        // Used by the designer's reset. It sets an empty ComponentParameters, not one holding the
        // default plug-in configurations and setups.
        Parameters = new ComponentParameters();
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the relevant property value needs to be streamed.
    /// </summary>
    /// <returns>
    /// True if value should be serialized, false otherwise.
    /// </returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    private bool ShouldSerializeParameters()
    {
        // The result depends on how ComponentParameters defines !=. The shown code does not say
        // whether that compares values or references.
        return (Parameters != new ComponentParameters());
    }

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Determines whether the relevant property value needs to be streamed.
    /// </summary>
    /// <returns>
    /// True if value should be serialized, false otherwise.
    /// </returns>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    [ThrowsNothing]
    private bool ShouldSerializeSystems()
    {
        return Systems.Count > 0;
    }

    #endregion

    /////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// The plugin resolver implementation for static initialization.
    /// </summary>
    /////////////////////////////////////////////////////////////////////////////////////////////////

    private class StaticPluginResolveService : IPluginResolveService
    {
        /////////////////////////////////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructor.
        /// </summary>
        /////////////////////////////////////////////////////////////////////////////////////////////////

        [ThrowsNothing]
        public StaticPluginResolveService()
        {
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////
        /// <inheritdoc />
        //////////////////////////////////////////////////////////////////////////////////////////////

        public ValueResult<IPlugin> ResolvePlugin(string uriString)
        {
            switch (uriString)
            {
                case @"http://brivinex.com/Plugins/BaseLib/ConsoleInteraction":
                    return ValueResult.Success<IPlugin>(new ConsoleInteractionPlugin());
                case @"http://brivinex.com/Plugins/BaseLib/WindowsFormsInteraction":
                    Exception exception;
                    Type type;
                    // The type is loaded by name, so this assembly needs no compile-time reference
                    // to the forms library. The last argument, false, asks for no throw, so
                    // failure comes back as an exception object or a null type.
                    exception = TypeUtilities.EnrichedTryGetType("BriviNex.BaseLib.Forms.Plugins.WindowsFormsInteraction.WindowsFormsInteractionPlugin, BriviNex.BaseLibForms, Version=5.83.473.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", false, out type);
                    if (exception != null)
                        return ValueResult.Failure<IPlugin>(exception);
                    // A null type means the forms assembly is absent. This is reported as a
                    // failure result rather than thrown, so console-only hosts keep working.
                    if (type == null)
                        return ValueResult.Failure<IPlugin>(new CustomException("BaseLibForms assembly (for WindowsFormsInteractionPlugin type) was not found. This is normal unless Windows user interaction is needed.").SetErrorId(@"BriviNex.{22C3C569}"));
                    // This assumes the loaded type has a public parameterless constructor and
                    // implements IPlugin; otherwise it throws.
                    return ValueResult.Success<IPlugin>((IPlugin) Activator.CreateInstance(type));
                case @"http://brivinex.com/Plugins/CertificateSecurity":
                    return ValueResult.Success<IPlugin>(new CertificateSecurityPlugin());
            }
            // Unknown URIs return null, not a failure result. Callers must handle null as well as
            // failure.
            return null;
        }
    }
}

}
