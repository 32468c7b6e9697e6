using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;

using JetBrains.Annotations;

using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Aliasing.ComTypes;
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Arrangement;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel.Design.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Execution;
using BriviNex.BaseLib.Extensibility.Internal;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Persistence.Storage;
using BriviNex.BaseLib.Runtime.InteropServices;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Runtime.InteropServices.Utilities;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Timing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.BaseLib.Widgets;
using BriviNex.BaseLib.Widgets.ComTypes;
using BriviNex.BaseLib.Xml.Extensions;

using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;
using BriviNex.EasyOpc.AlarmsAndEvents.Diagnostics;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.OperationModel;
using BriviNex.EasyOpc.AlarmsAndEvents.Plugins.Optimizer.Internal;
using BriviNex.EasyOpc.AlarmsAndEvents.Plugins.Telemetry;
using BriviNex.EasyOpc.AlarmsAndEvents.ComTypes;
using BriviNex.EasyOpc.Engine;
using BriviNex.EasyOpc.Implementation;
using BriviNex.EasyOpc.Implementation.Native.AlarmsAndEvents;
using BriviNex.EasyOpc.Implementation.NetApi.AlarmsAndEvents;


namespace BriviNex.EasyOpc.AlarmsAndEvents
{
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_EasyAEClient))]
[ComVisible(true)]
[CLSCompliant(true)]
[ComSourceInterfaces(typeof(DEasyAEClientEvents))]
[Description("The EasyAEClient object is the main object that allows simple access to OPC Alarms and Events servers.")]
[DisplayName("Easy OPC-A&E Client")]
[Guid("3643545B-221F-4960-BF47-8A4DDEC81A67")]
[Designable]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberInstanceTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorInstanceTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberInstanceTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances("BriviNex.EasyOpcFactory.AlarmsAndEvents.EasyAEClientInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[InheritTesters(false)]
[ToolboxBitmap(typeof(EasyAEClient))]
[MembersFrom(typeof(_NotifyingWidget))]
public sealed class EasyAEClient: NotifyingWidget, _EasyAEClient, IEasyAEClient, IServiceProvider, IEasyAEClientSettings, ILicenseInfoProvider, IValueEquatable
{
    #region Constructors and destructor

    public EasyAEClient()
    {
        // Under COM activation, the licensing context is tagged with the _EasyAEClient interface
        // type before Construct runs.
        if (Globals.ActivatedByCom(1))
        {
            ((ILicensingContextHolder)this).Context = LicensingContext.Empty.AddContextType(typeof(_EasyAEClient));
        }
        Construct();
    }


    public EasyAEClient([NotNull] EasyAEClient client)
        : base(client.PassThroughNonNull(nameof(client)))
    {
        // Construct comes first because it resets the parameter objects. The assignments below
        // then replace them through the property setters.
        Construct();

        // Copy parameters
        this.InstanceParameters = new EasyAEInstanceParameters(client.InstanceParameters);
        this.IsolatedParameters = new EasyAEAdaptableParameters(client.IsolatedParameters);
        this.Isolated = client.Isolated;
    }


    /// <nodoc/>
    [CLSCompliantAttribute(false)]
    public EasyAEClient([NotNull] IConfiguration configuration)
    {
        configuration.RequiresNotNull(nameof(configuration));

        Construct();

        // The section key is the runtime full type name, here
        // "BriviNex.EasyOpc.AlarmsAndEvents.EasyAEClient". Bind writes into the parameter objects
        // that Construct just created, so Construct has to run first.
        var section = configuration.GetSectionNonNull(this.GetType().FullName ?? "");

        section.Bind("InstanceParameters", this.InstanceParameters);
        section.Bind("IsolatedParameters", this.IsolatedParameters);
    }


    /// <nodoc/>
    public EasyAEClient([NotNull] IContainer container)
    {
        container.RequiresNotNull(nameof(container));

        Construct();

        container.Add(this);
    }


    // Private constructor for static use.
    private EasyAEClient(bool noStaticInitialization)
    {
        _noStaticInitialization = noStaticInitialization;
        Construct();
    }


    // Special constructor used during deserialization.
    private EasyAEClient([NotNull] SerializationInfo info, StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
    {
        Construct();

        // Kept in a helper field until OnDeserializedMethod assigns it through the property
        // setter.
        _deserializingInstanceParameters = info.GetObjectNotNull<EasyAEInstanceParameters>("InstanceParameters");
        this.Isolated = info.GetBoolean("Isolated");
        this.IsolatedParameters = info.GetObjectNotNull<EasyAEAdaptableParameters>("IsolatedParameters");
    }


    static EasyAEClient()
    {
        _staticData = StaticStorage.Value<Internal.EasyAEClientStaticData>();

        var section = StaticHost.GetConfiguration().GetSectionNonNull(typeof(EasyAEClient).FullName ?? "");
        section.SafeBind("AdaptableParameters", InitialAdaptableParameters);
        section.SafeBind("SharedParameters", InitialSharedParameters);
        section.SafeBind("InstanceParameters", InitialInstanceParameters);
        section.SafeBind("IsolatedParameters", InitialIsolatedParameters);

        // Static field initializers run before this body, so the Initial* fields already hold
        // their defaults when SafeBind binds into them. The section is named after the class's
        // full type name. _staticData must be assigned before AdaptableParameters and
        // SharedParameters are read below.
        _staticData.AdaptableParameters = new EasyAEAdaptableParameters(InitialAdaptableParameters);
        _staticData.SharedParameters = new EasyAESharedParameters(InitialSharedParameters);

        HookStaticEventHandlers();
        NativeEasyAEClient.AdaptableParameters = AdaptableParameters;
        NativeEasyAEClient.SharedParameters = SharedParameters;
    }


    /// <summary>
    /// Create <see cref="ComSecurityInitializingEasyAEClient" /> if OS platform is Windows, otherwise return the input object.
    /// </summary>
    [NotNull]
    private static IEasyAEClient OptionalCreateComSecurityInitializingClient([NotNull] IEasyAEClient client)
    {
        if (!RuntimeInformationUtilities.OSPlatformIsWindows)
        {
            return client;
        }
        IEasyAEClient optionalClient = new ComSecurityInitializingEasyAEClient(client, ComManagement.Instance);
        return optionalClient;
    }


    /// <summary>
    /// Create <see cref="PSBoxingEasyAEClient" /> if OS platform is Windows, otherwise return the input object.
    /// </summary>
    [NotNull]
    private static IEasyAEClient OptionalCreatePSBoxingClient([NotNull] IEasyAEClient client)
    {
        if (!RuntimeInformationUtilities.OSPlatformIsWindows)
        {
            return client;
        }
        IEasyAEClient optionalClient = new PSBoxingEasyAEClient(client);
        return optionalClient;
    }

    #endregion


    #region AliasProvider

    [Description("The alias provider to be used for resolving aliases by this component.")]
    [DisplayName("Alias Provider")]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IAliasProvider AliasProvider
    {
        get { return _aliasProvider; }
        set { _aliasProvider = value.PassThroughNonNull(nameof(value)); }
    }

    #endregion


    #region # class EasyAEClient : _EasyAEClient Members

    [ComVisible(false)]
    public void AcknowledgeCondition(
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] AENodeDescriptor sourceDescriptor,
        [NotNull] string conditionName, DateTime activeTime, long cookie)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        sourceDescriptor.RequiresNotNull(nameof(sourceDescriptor));
        conditionName.RequiresNotNull(nameof(conditionName));
        // The acknowledger ID is taken from the current InstanceParameters.Mode at call time.
        AEUtilities.ValidateTime(activeTime, nameof(activeTime));

        // Acknowledge the condition using a configured default acknowledger ID.
        var acknowledgerId = this.InstanceParameters.Mode.AcknowledgerId;
        ((IEasyAEClient)this).AcknowledgeCondition(
            serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId);
    }


    [ComVisible(false)]
    public void AcknowledgeCondition(
        [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string qualifiedSourceName,
        [NotNull] string conditionName, DateTime activeTime, long cookie)
    {
        machineName.RequiresNotNull(nameof(machineName));
        serverClass.RequiresNotNull(nameof(serverClass));
        qualifiedSourceName.RequiresNotNull(nameof(qualifiedSourceName));
        conditionName.RequiresNotNull(nameof(conditionName));
        // The acknowledger ID is taken from the current InstanceParameters.Mode at call time.
        AEUtilities.ValidateTime(activeTime, nameof(activeTime));

        // Acknowledge the condition using a configured default acknowledger ID.
        var acknowledgerId = this.InstanceParameters.Mode.AcknowledgerId;
        ((IEasyAEClient)this).AcknowledgeCondition(
            machineName, serverClass, qualifiedSourceName, conditionName, activeTime, cookie, acknowledgerId);
    }


    /// <summary>
    /// Resets all properties to their default values.
    /// </summary>
    public void Reset()
    {
        ResetInstanceParameters();
        ResetIsolated();
        ResetIsolatedParameters();
    }

    #endregion


    #region ToString

    [NotNull]
    public override string ToString()
    {
        // Formats with the invariant culture, for example "{Isolated=False}"; the doubled braces
        // produce literal braces.
        return FormattableString.Invariant($"{{Isolated={Isolated}}}");
    }

    #endregion


    #region IValueEquatable<EasyAEClient> Members

    /// <summary>
    /// Returns a value indicating whether the value of the specified <see cref="EasyAEClient" /> instance
    /// is equal to the value of this instance.
    /// </summary>
    public bool ValueEquals([CanBeNull] EasyAEClient other)
    {
        // Quick mismatch.
        if (other is null)
        {
            return false;
        }

        // Quick match.
        if ((object)other == this)
        {
            return true;
        }

        // Equality covers the base state and the three persisted settings. AliasProvider and the
        // inner client's state are not compared.
        return
            base.ValueEquals(other) &&
            // Simple properties
            other.InstanceParameters == this.InstanceParameters &&
            other.Isolated == this.Isolated &&
            other.IsolatedParameters == this.IsolatedParameters;
    }


    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    public override object Clone()
    {
        return DeepClone();
    }

    #endregion


    #region ISerializable Members

    /// <summary>
    /// Gets object data for serialization.
    /// </summary>
    /// <param name="info">The <c>SerializationInfo</c> to populate with data.</param>
    /// <param name="context">The destination context for the serialization.</param>
    public override void GetObjectData(
        [NotNull] SerializationInfo info, StreamingContext context)
    {
        info.RequiresNotNull(nameof(info));

        base.GetObjectData(info, context);

        // These keys must match the ones read by the deserialization constructor.
        info.AddValue("InstanceParameters", this.InstanceParameters);
        info.AddValue("Isolated", this.Isolated);
        info.AddValue("IsolatedParameters", this.IsolatedParameters);
    }

    #endregion


    #region IXmlSerializable Members

    /// <summary>
    /// Returns a value indicating whether the value of the specified
    /// instance is equal to the value of this instance.
    /// </summary>
    public bool ValueEquals(object other)
    {
        // Quick mismatch.
        if (other is null)
        {
            return false;
        }

        // Quick match.
        if (this == other)
        {
            return true;
        }

        // Argument type mismatch.
        if (other.GetType() != this.GetType())
        {
            return false;
        }

        return ValueEquals((EasyAEClient)other);
    }


    /// <summary>
    /// Reads XML data defining this instance.
    /// </summary>
    /// <param name="reader">XML reader.</param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        base.ReadXmlElement(reader);

        // Reads elements in the same order that WriteXmlElement writes them.
        this.InstanceParameters = reader.DeserializeWithDefault<EasyAEInstanceParameters>("InstanceParameters", this.XmlNs, EasyAEInstanceParameters.Default);
        this.Isolated = reader.ReadElementContentAsBooleanWithDefault("Isolated", this.XmlNs, false);
        this.IsolatedParameters = reader.DeserializeWithDefault<EasyAEAdaptableParameters>("IsolatedParameters", this.XmlNs, EasyAEAdaptableParameters.Default);
    }


    /// <summary>
    /// Writes XML data defining this instance.
    /// </summary>
    /// <param name="writer">XML writer.</param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        base.WriteXmlElement(writer);

        writer.SerializeWithDefault("InstanceParameters", this.XmlNs, this.InstanceParameters, EasyAEInstanceParameters.Default);
        writer.WriteElementStringAsBooleanWithDefault("Isolated", this.XmlNs, this.Isolated, false);
        writer.SerializeWithDefault("IsolatedParameters", this.XmlNs, this.IsolatedParameters, EasyAEAdaptableParameters.Default);
    }

    #endregion


    #region # class EasyAEClient : NotifyingWidget Members

    /// <summary>
    /// Called when the component has encountered an internal exception while calling back user callback.
    /// </summary>
    /// <param name="name">Name of the callback.</param>
    /// <param name="exception">The internal exception.</param>
    protected override void CallbackError(string name, Exception exception)
    {
        // Call the base method.
        base.CallbackError(name, exception);

        // Log the exception.
        EasyAEClientEventSource.Log.CallbackError(name, exception.GetType()?.ToString() ?? "??",
            exception.Source ?? "??",
            exception.GetDescendLines()
            );
    }


    protected override void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            // ValueOrDefault avoids creating the inner client just to dispose it. The _disposed
            // flag makes repeated calls skip this part, while base.Dispose still runs on every
            // call.
            if (disposing)
            {
                (_lazyInnerClient.ValueOrDefault() as IDisposable)?.Dispose();
            }

            // Indicate that the instance has been disposed.
            _disposed = true;
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Called when callback enqueuer overflow becomes true for the first time after it has been cleared.
    /// </summary>
    /// <param name="boundedQueueCapacity">Bounded queue capacity applicable for the callback enqueuer.</param>
    protected override void OnCallbackEnqueuerOverflow(int boundedQueueCapacity)
    {
        // Call the base method.
        base.OnCallbackEnqueuerOverflow(boundedQueueCapacity);

        // Log the event.
        EasyAEClientEventSource.Log.CallbackEnqueuerOverflow(boundedQueueCapacity);
    }


    /// <summary>
    /// Called before callback enqueuer overflow is cleared for the first time since it has become true.
    /// </summary>
    /// <param name="overflowCount">Number indicating how many times the callback enqueuer has overflowed since
    /// it has been cleared last time, including the latest overflow.</param>
    protected override void OnCallbackEnqueuerOverflowClearing(long overflowCount)
    {
        // Call the base method.
        base.OnCallbackEnqueuerOverflowClearing(overflowCount);

        // Log the event.
        EasyAEClientEventSource.Log.CallbackEnqueuerOverflowClearing(overflowCount);
    }


    /// <summary>
    /// Called when the component is to notify that an exception has been thrown in the Process of sending a callback.
    /// </summary>
    /// <param name="name">Name of the callback.</param>
    /// <param name="exception">The exception.</param>
    protected override void SendCallbackError(string name, Exception exception)
    {
        // Call the base method.
        base.SendCallbackError(name, exception);

        // Log the error.
        EasyAEClientEventSource.Log.SendCallbackError(name, exception.GetType()?.ToString() ?? "??",
            exception.Source ?? "??",
            exception.GetDescendLines()
            );
    }


    public override object GetService(Type serviceType)
    {
        serviceType.RequiresNotNull(nameof(serviceType));

        // These services are answered directly, without creating the inner client.
        if (serviceType == typeof(IAliasProvider))
        {
            return AliasProvider;
        }
        if (serviceType == typeof(IArrangePipeline<IEasyAEClient>))
        {
            return _arrangePipeline;
        }
        if (serviceType == typeof(IComponentHealth))
        {
            return ComponentHealth;
        }
        if (serviceType == typeof(IEasyAEClient))
        {
            return this;
        }
        if (serviceType == typeof(IEasyAEClientSettings))
        {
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

        // Forward other requests to the inner client, but not while it is being created.
        if (!_inCreatingInnerClient)
        {
            object service = ((IServiceProvider)InnerClient).GetService(serviceType);
            if (service is null)
            {
                return null;
            }
            return service.WeakWithComInterfaceFor(serviceType);
        }
        return null;
    }

    #endregion


    #region Private properties

    #region UserCacheStorageProvider

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private IStorageProvider UserCacheStorageProvider
    {
        get { return _lazyUserCacheStorageProvider.Value; }
    }

    #endregion


    #region XmlNs

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        get { return this.DataContractStaticNamespace(); }
    }

    #endregion

    #endregion


    #region Private methods

    [NotNull]
    private EasyAEClient DeepClone()
    {
        return new EasyAEClient(this);
    }


    // Everything expensive sits behind Lazy<T>, so constructing a client contacts no server,
    // builds no pipeline and activates no plugins. That happens on the first member that reads
    // InnerClient. Every constructor calls this before touching parameters, because it replaces
    // _instanceParameters and _isolatedParameters with objects built from the Initial* statics.
    private void Construct()
    {
        _lazyUserCacheStorageProvider = new Lazy<IStorageProvider>(CreateUserCacheStorageProvider);
        _lazyClientLicenseInfoProvider = new Lazy<ILicenseInfoProvider>(() => ((IServiceProvider)InnerClient).GetService<ILicenseInfoProvider>());
        _lazyClientSettings = new Lazy<IEasyAEClientSettings>(() => ((IServiceProvider)InnerClient).GetService<IEasyAEClientSettings>());
        // A Lazy<T> built from a factory uses ExecutionAndPublication. CreateInnerClient therefore
        // runs at most once per instance, even under concurrent first use. An exception it throws
        // is cached and rethrown on every later read of InnerClient.
        _lazyInnerClient = new Lazy<IEasyAEClient>(CreateInnerClient);
        _lazyPluginManager = new Lazy<PluginManager>(CreatePluginManager);
        _instanceParameters = new EasyAEInstanceParameters(InitialInstanceParameters);
        _isolatedParameters = new EasyAEAdaptableParameters(InitialIsolatedParameters);
        ComWarmUpOnce.Kick(ThreadPriority.Lowest);
    }


    [CanBeNull]
    private IStorageProvider CreateUserCacheStorageProvider()
    {
        // Returns null when cache persistence is disabled. Otherwise the storage is keyed by
        // "EasyAEClient" plus the PersistenceKey current at first use.
        if (!InstanceParameters.EnableCachePersistence)
        {
            return null;
        }
        return ApplicationInstance.Running.GetUserCacheStorageProvider(new[] { "EasyAEClient", InstanceParameters.PersistenceKey });
    }


    /// <summary>
    /// Performs a deferred create of the underlying (inner) client object.
    /// </summary>
    [NotNull]
    private IEasyAEClient CreateInnerClient()
    {
        _inCreatingInnerClient = true;
        // The order of the AddSegment calls is the wrapping order, innermost first. The
        // error-enhancing segment wraps the technology clients directly. Segments that plugins add
        // during ActivatePlugins come next, then browse-path resolving, licensing and enqueuing.
        // The notifying adapter goes around the whole pipeline afterwards. Moving the
        // ActivatePlugins call moves the plugin segments relative to the built-in ones. The
        // segment functions only run inside CreatePipeline, so UserCacheStorageProvider is read
        // there; with cache persistence disabled it is null and the browse-path segment receives
        // null storage.
        try
        {
            // Prepare pipeline segments.
            _arrangePipeline.AddSegment(client => new ErrorEnhancingEasyAEClient(client));

            // Activate plugins.
            PluginManager.ActivatePlugins(this, ServiceContainer);

            // Prepare pipeline segments.
            _arrangePipeline.AddSegment(client => new BrowsePathResolvingEasyAEClient(client, UserCacheStorageProvider?.SubStorage(nameof(BrowsePathResolvingEasyAEClient))));
            _arrangePipeline.AddSegment(client => new LicensingEasyAEClient(client, this));
            _arrangePipeline.AddSegment(client => new EnqueuingEasyAEClient(client));

            // Create the interface implementation, possibly using multiple technologies.
            var client = CreateInnerClient2(false);

            // Perform pipelining.
            client = CreatePipeline(client);

            // Add an adapter that notifies the <see cref="NotifyingWidget" /> about state change.
            client = new NotifyingEasyAEClient(client, this);

            return client;
        }
        finally
        {
            // Cleared in finally so that a failed creation does not leave GetService refusing to
            // forward from then on.
            _inCreatingInnerClient = false;
        }
    }


    [NotNull]
    private IEasyAEClient CreateInnerClient2(bool onlyForInformation)
    {
        var list = new List<IEasyAEClient>();

        // Native technology
        if (InstanceParameters.EnableNativeClient)
        {
            // Create the native client and set its initializing values.
            var nativeClient = CreateNativeClient(_noStaticInitialization | onlyForInformation);
            nativeClient.InstanceParameters = InstanceParameters;
            nativeClient.Isolated = Isolated;
            nativeClient.IsolatedParameters = IsolatedParameters;

            // Harmonize marshalling-level errors.
            list.Add(new ErrorHarmonizingNativeEasyAEClient(OptionalCreateComSecurityInitializingClient(OptionalCreatePSBoxingClient(nativeClient))));
        }

        // .NET Remoting technology
        if (InstanceParameters.EnableNetApiClient)
        {
            // Create the .NET Remoting client and set its initializing values.
            var netApiClient = CreateNetApiClient(_noStaticInitialization | onlyForInformation);
            netApiClient.InstanceParameters = InstanceParameters;
            netApiClient.Isolated = Isolated;
            netApiClient.IsolatedParameters = IsolatedParameters;

            // Add timeout capabilities for NetApi, because .NET Remoting calls do not time out.
            var timeoutImposingClient = new TimeoutImposingEasyAEClient(netApiClient);

            // Harmonize marshalling-level errors.
            list.Add(new ErrorHarmonizingNetApiEasyAEClient(OptionalCreateComSecurityInitializingClient(
                OptionalCreatePSBoxingClient(
                    timeoutImposingClient))));
        }

        // If nothing was created, use TechnologyUnsupported client.
        if (list.Count == 0)
        {
            // When both technologies are disabled, this client answers the calls, so the inner
            // client is never null.
            return new TechnologyUnsupportedEasyAEClient();
        }

        // Otherwise, build a collection
        var client = new CompositeEasyAEClient();
        // A composite is built even when only one technology is enabled.
        client.AddRange(list);
        return client;
    }


    [NotNull]
    private IEasyAEClient CreatePipeline([NotNull] IEasyAEClient client)
    {
        // Each segment wraps the result of the previous one, so the segment added last ends up
        // outermost. For segments A, B, C added in that order around client X, the result is
        // C(B(A(X))).
        foreach (Func<IEasyAEClient, IEasyAEClient> createSegmentFunction in _arrangePipeline)
        {
            client = createSegmentFunction(client);
        }
        return client;
    }


    [NotNull]
    private PluginManager CreatePluginManager()
    {
        // Plugin setups and configurations come from the instance parameters current when
        // PluginManager is first read. Replacing InstanceParameters later does not reach a manager
        // that already exists.
        return new PluginManager(SharedPluginResolveService)
        {
            PluginSetups = _instanceParameters.PluginSetups,
            ConfigurationService = { ConfigurationParts = _instanceParameters.PluginConfigurations },
        };
    }


    // Pumps messages only when ComPumpMessages is set; every COM-facing method calls this before
    // doing its work.
    private void ComMethodProlog()
    {
        if (InstanceParameters.ComPumpMessages)
        {
            Globals.ComBackgroundMessageLoop();
        }
    }

    #endregion


    #region OnDeserializedMethod

    [OnDeserialized]
    private void OnDeserializedMethod(StreamingContext context)
    {
        // Some properties should not be copied but set, because the property setter triggers other actions.
        this.InstanceParameters = _deserializingInstanceParameters;
        _deserializingInstanceParameters = null;
    }

    #endregion


    #region ResetXxx, ShouldSerializeXxx

    private void ResetAliasProvider()
    {
        this.AliasProvider = DefaultAliasProvider;
    }


    private bool ShouldSerializeAliasProvider()
    {
        return this.AliasProvider != DefaultAliasProvider;
    }

    #endregion


    #region ResetSharedInstance, ShouldSerializeSharedInstance

    private void ResetSharedInstance()
    {
        EasyAEClient.SharedInstance.Reset();
    }


    private bool ShouldSerializeSharedInstance()
    {
        using (var defaultInstance = new EasyAEClient())
        {
            return (object)SharedInstance != defaultInstance;
        }
    }

    #endregion


    #region # interface _EasyAEClient Members

    #region Explicit

    /// <summary>
    /// String description of this instance
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyAEClient.DisplayString
    {
        get { return ToString(); }
    }


    /// <summary>
    /// The alias provider used by this component.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    _AliasProvider _EasyAEClient.AliasProvider
    {
        get { return (_AliasProvider)this.AliasProvider; }
        set { this.AliasProvider = (IAliasProvider)value.PassThroughNonNull(nameof(value)); }
    }


    /// <summary>
    /// An arbitrary string associated with a component instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _EasyAEClient.CustomReference
    {
        [ThrowsNothing]
        get { return this.CustomReference; }

        [ThrowsNothing]
        set { this.CustomReference = value ?? ""; }
    }

    #endregion


    #region Easy-to-use properties

    /// <summary>
    /// Contains parameters that influence the behavior of just this instance of the component.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ValidValues(typeof(EasyAEInstanceParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [Description("Contains parameters that influence the behavior of just this instance of the component.")]
    EasyAEInstanceParameters _EasyAEClient.InstanceParameters
    {
        get { return this.InstanceParameters; }
        set
        {
            value.RequiresNotNull(nameof(value));
            this.InstanceParameters = value;
        }
    }


    /// <summary>
    /// Contains parameters that influence the behavior of the component when it is isolated.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ValidValues(typeof(EasyAEAdaptableParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEAdaptableParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
    EasyAEAdaptableParameters _EasyAEClient.IsolatedParameters
    {
        get { return this.IsolatedParameters; }
        set
        {
            value.RequiresNotNull(nameof(value));
            this.IsolatedParameters = value;
        }
    }


    /// <summary>
    /// Capacity of the event pull queue for notifications.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    int _EasyAEClient.PullNotificationQueueCapacity
    {
        get { return this.PullNotificationQueueCapacity; }

        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0);
            this.PullNotificationQueueCapacity = value;
        }
    }

    #endregion


    #region Methods

    void _EasyAEClient.AcknowledgeCondition(object serverDescriptor, object sourceDescriptor, string conditionName,
        DateTime activeTime, int cookie, string acknowledgerId, string comment)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        sourceDescriptor.RequiresNotNull(nameof(sourceDescriptor));
        ComMethodProlog();
        try
        {
            // activeTime is given DateTimeKind.Utc because the overload called here rejects any
            // other Kind.
            AcknowledgeCondition(
                (ServerDescriptor)serverDescriptor,
                (AENodeDescriptor)sourceDescriptor,
                conditionName ?? "",
                OADateRoundtrip.Take(activeTime, DateTimeKind.Utc),
                (uint)cookie,
                acknowledgerId ?? "",
                comment ?? "");
        }
        catch (OperationException exception)
        {
            // COM callers receive the base exception of the inner exception rather than the
            // OperationException wrapper.
            throw exception.InnerException.GetBaseException();
        }
    }


    AENodeElementCollection _EasyAEClient.BrowseAreas(
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, string serverClass, string parentQualifiedName)
    {
        ComMethodProlog();
        try
        {
            return IEasyAEClientExtension.BrowseAreas(this, machineName ?? "", serverClass ?? "", parentQualifiedName ?? "");
        }
        catch (OperationException exception)
        {
            throw exception.InnerException.GetBaseException();
        }
    }


    AENodeElementCollection _EasyAEClient.BrowseNodes(object serverDescriptor, object parentNodeDescriptor, object browseParameters)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        parentNodeDescriptor.RequiresNotNull(nameof(parentNodeDescriptor));
        browseParameters.RequiresNotNull(nameof(browseParameters));
        ComMethodProlog();
        try
        {
            return BrowseNodes((ServerDescriptor)serverDescriptor, (AENodeDescriptor)parentNodeDescriptor, (AEBrowseParameters)browseParameters);
        }
        catch (OperationException exception)
        {
            throw exception.InnerException.GetBaseException();
        }
    }


    ServerElementCollection _EasyAEClient.BrowseServers([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location)
    {
        ComMethodProlog();
        try
        {
            return IEasyAEClientExtension.BrowseServers(this, location ?? "");
        }
        catch (OperationException exception)
        {
            throw exception.InnerException.GetBaseException();
        }
    }


    AENodeElementCollection _EasyAEClient.BrowseSources(
        [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, string serverClass, string parentQualifiedName)
    {
        ComMethodProlog();
        try
        {
            return IEasyAEClientExtension.BrowseSources(this, machineName ?? "", serverClass ?? "", parentQualifiedName ?? "");
        }
        catch (OperationException exception)
        {
            throw exception.InnerException.GetBaseException();
        }
    }


    void _EasyAEClient.ChangeEventSubscription(int handle, int notificationRate, object filter, bool active)
    {
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        filter.RequiresNotNull(nameof(filter));
        ComMethodProlog();
        ChangeEventSubscription(handle, notificationRate, (AESubscriptionFilter)filter, active);
    }


    AEConditionState _EasyAEClient.GetConditionState(object serverDescriptor, object sourceDescriptor, string conditionName, object attributes)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        sourceDescriptor.RequiresNotNull(nameof(sourceDescriptor));
        Always.RequiresAllNotNull((object[])attributes, nameof(attributes));
        ComMethodProlog();
        try
        {
            // Each attribute is converted with Convert.ToInt32 and then reinterpreted as unsigned,
            // so an ID of -1 becomes 4294967295. A value outside the int range, such as a double
            // of 3e9, makes Convert.ToInt32 throw OverflowException. The invariant culture applies
            // when an attribute arrives as a string.
            long[] attributeArray = ((object[])attributes)
                .Select(attribute => (long)(uint)Convert.ToInt32(attribute, CultureInfo.InvariantCulture))
                .ToArray();
            return GetConditionState((ServerDescriptor)serverDescriptor, (AENodeDescriptor)sourceDescriptor, conditionName ?? "", attributeArray);
        }
        catch (OperationException exception)
        {
            throw exception.InnerException.GetBaseException();
        }
    }


    AEConditionState _EasyAEClient.GetConditionStateList(object serverDescriptor, object sourceDescriptor, string conditionName, IList attributes)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        sourceDescriptor.RequiresNotNull(nameof(sourceDescriptor));
        Always.RequiresAllNotNull(attributes, nameof(attributes));
        ComMethodProlog();
        object[] attributeArray = attributes.Cast<object>().ToArray();
        // Converts the list to an object array and reuses the array-based COM method, which does
        // the ID conversion and the exception unwrapping. The message-pump prolog therefore runs
        // twice.
        return ((_EasyAEClient)this).GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributeArray);
    }


    object _EasyAEClient.GetServiceByName(string serviceTypeName)
    {
        ComMethodProlog();
        return IServiceProviderExtension.GetServiceByName(this, serviceTypeName ?? "");
    }


    AECategoryElementCollection _EasyAEClient.QueryEventCategories(object serverDescriptor, int eventTypes)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        ComMethodProlog();
        try
        {
            // Same reinterpretation for the event type mask: all 32 bits pass into AEEventType
            // unchanged.
            return QueryEventCategories((ServerDescriptor)serverDescriptor, (AEEventType)(uint)eventTypes);
        }
        catch (OperationException exception)
        {
            throw exception.InnerException.GetBaseException();
        }
    }


    AEConditionElementCollection _EasyAEClient.QuerySourceConditions(object serverDescriptor, object sourceNodeDescriptor)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        sourceNodeDescriptor.RequiresNotNull(nameof(sourceNodeDescriptor));
        ComMethodProlog();
        try
        {
            return QuerySourceConditions((ServerDescriptor)serverDescriptor, (AENodeDescriptor)sourceNodeDescriptor);
        }
        catch (OperationException exception)
        {
            throw exception.InnerException.GetBaseException();
        }
    }


    int _EasyAEClient.SubscribeEvents(object serverDescriptor, object subscriptionParameters, bool refreshWhenActive, object state)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        subscriptionParameters.RequiresNotNull(nameof(subscriptionParameters));
        ComMethodProlog();
        // No handler delegate is passed; the state object is still handed to the subscription.
        return IEasyAEClientExtension.SubscribeEvents(this, (ServerDescriptor)serverDescriptor,
            (AESubscriptionParameters)subscriptionParameters, refreshWhenActive, (EasyAENotificationEventHandler)null, state);
    }


    EasyAENotificationEventArgs _EasyAEClient.PullNotification(int millisecondsTimeout)
    {
        Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
        ComMethodProlog();
        return IEasyAEClientExtension.PullNotification(this, millisecondsTimeout);
    }


    _ElasticVector _EasyAEClient.PullNotificationList(int maximumCount, int millisecondsTimeout)
    {
        // At least one notification must be requested, and the timeout must pass
        // TimeoutUtilities.IsValidTimeout.
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1);
        Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
        ComMethodProlog();
        EasyAENotificationEventArgs[] notifications = PullMultipleNotifications(maximumCount, millisecondsTimeout);
        // A null result from the inner client is passed on as null, not as an empty vector.
        if (notifications != null)
        {
            // Array covariance passes the EasyAENotificationEventArgs[] as object[] without
            // copying. Storing any other type into it throws ArrayTypeMismatchException.
            // PullMultipleNotifications below instead builds a new array whose element type is
            // object.
            object[] elements = notifications;
            return new ElasticVector(elements);
        }
        return null;
    }


    object[] _EasyAEClient.PullMultipleNotifications(int maximumCount, int millisecondsTimeout)
    {
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1);
        Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));
        ComMethodProlog();
        EasyAENotificationEventArgs[] notifications = PullMultipleNotifications(maximumCount, millisecondsTimeout);
        if (notifications == null)
        {
            return null;
        }
        return notifications.Cast<object>().ToArray();
    }


    Type _EasyAEClient.GetType()
    {
        return GetType();
    }

    #endregion


    #region Raw methods

    /// <summary>
    /// Capacity of the event pull queue for notifications.
    /// </summary>
    [DefaultValue(0)]
    [PropertyBehavior(true)]
    [Description("Capacity of the event pull queue for notifications.")]
    [DisplayName("Pull Notification Queue Capacity")]
    public int PullNotificationQueueCapacity
    {
        // Both accessors go to the inner client, so even reading the capacity creates it; values
        // below 0 are rejected.
        get { return InnerClient.PullNotificationQueueCapacity; }

        set
        {
            Always.Requires<ArgumentOutOfRangeException>(value >= 0, nameof(value));
            InnerClient.PullNotificationQueueCapacity = value;
        }
    }


    /// <summary>
    /// Gets the OPC technologies supported.
    /// </summary>
    /// <returns>Supported OPC technologies.</returns>
    [Description("Gets the OPC technologies supported.")]
    [DisplayName("Supported Technologies")]
    public OpcTechnologies SupportedTechnologies
    {
        // Reading this does not create the inner client. If none exists yet, a throwaway set of
        // technology clients is built with static initialization suppressed, so the static
        // parameters are not pushed and the first-creation flags stay unset.
        get
        {
            // If the inner client has been created, use it; otherwise, create a client just for information.
            return (_lazyInnerClient.ValueOrDefault() ?? CreateInnerClient2(true)).SupportedTechnologies;
        }
    }


    /// <summary>
    /// Gets the arguments used for creating alarm and event subscription for a specified subscription handle.
    /// </summary>
    /// <param name="handle">Handle which must correspond to an existing event subscription.</param>
    /// <returns>Event subscription arguments.</returns>
    public EasyAEEventsSubscriptionArguments GetEventsSubscriptionArguments(int handle)
    {
        return InnerClient.GetEventsSubscriptionArguments(handle);
    }


    /// <summary>
    /// Determines whether the given event subscription handle is known.
    /// </summary>
    /// <param name="handle">Event subscription handle to check.</param>
    /// <returns>
    /// Returns <c>true</c> if the event subscription handle is known, <c>false</c> otherwise.
    /// </returns>
    public bool IsKnownEventsSubscriptionHandle(int handle)
    {
        return InnerClient.IsKnownEventsSubscriptionHandle(handle);
    }


    /// <summary>
    /// Retrieves requested alarm or event condition state from the specified alarm/event source.
    /// </summary>
    /// <param name="serverDescriptor">Descriptor of the alarm/event server to connect to.</param>
    /// <param name="sourceDescriptor">Descriptor of the alarm/event source for the condition.</param>
    /// <param name="conditionName">Name of the condition.</param>
    /// <param name="attributes">List of attribute IDs, representing the attributes of the condition state to be retrieved.</param>
    /// <returns>Alarm/event condition attributes.</returns>
    /// <seealso cref="AEConditionState" />
    public AEConditionState GetConditionState(
        ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
        string conditionName, long[] attributes)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        sourceDescriptor.RequiresNotNull(nameof(sourceDescriptor));
        conditionName.RequiresNotNull(nameof(conditionName));
        attributes.RequiresNotNull(nameof(attributes));

        return InnerClient.GetConditionState(serverDescriptor, sourceDescriptor, conditionName, attributes);
    }


    /// <summary>
    /// Acknowledges the specified condition of the given alarm/event source.
    /// </summary>
    /// <param name="serverDescriptor">Descriptor of the alarm/event server to connect to.</param>
    /// <param name="sourceDescriptor">Descriptor of the alarm/event source for the condition.</param>
    /// <param name="conditionName">Name of the condition.</param>
    /// <param name="activeTime">Identifier of the current instance of the condition; must be in UTC.</param>
    /// <param name="cookie">Cookie associated with the event when it occurred.</param>
    /// <param name="acknowledgerId">Acknowledger identifier.</param>
    /// <param name="comment">Acknowledging comment.</param>
    public void AcknowledgeCondition(
        ServerDescriptor serverDescriptor, AENodeDescriptor sourceDescriptor,
        string conditionName, DateTime activeTime, long cookie, string acknowledgerId, string comment)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        sourceDescriptor.RequiresNotNull(nameof(sourceDescriptor));
        conditionName.RequiresNotNull(nameof(conditionName));
        // Only the Kind is checked. DateTime.Now, whose Kind is Local, is rejected even though it
        // names the same instant.
        Always.Requires<ArgumentException>(activeTime.Kind == DateTimeKind.Utc, "The argument activeTime must be in UTC.");
        acknowledgerId.RequiresNotNull(nameof(acknowledgerId));
        comment.RequiresNotNull(nameof(comment));

        InnerClient.AcknowledgeCondition(serverDescriptor, sourceDescriptor, conditionName, activeTime, cookie, acknowledgerId, comment);
    }

    #endregion


    #region Easy-to-use methods

    /// <summary>
    /// Browses for OPC servers on a particular computer.
    /// </summary>
    /// <param name="location">Network name of the computer; may be empty to browse on the local computer.</param>
    /// <param name="technologies">OPC technologies supported by the servers.</param>
    /// <returns>A server element collection.</returns>
    public ServerElementCollection BrowseServers([ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string location, OpcTechnologies technologies)
    {
        location.RequiresNotNull(nameof(location));
        // Additional validation performed by inner client.

        return InnerClient.BrowseServers(location, technologies);
    }


    /// <summary>
    /// Browses for a particular level of alarm and event source nodes on the specified OPC Alarms and Events server.
    /// </summary>
    /// <param name="serverDescriptor">Descriptor of the OPC Alarms and Events server to connect to.</param>
    /// <param name="parentNodeDescriptor">Descriptor for a node containing alarm and event source of interest.</param>
    /// <param name="browseParameters">Parameters for the browse operation.</param>
    /// <returns>A collection of descriptors for alarm and event source nodes found.</returns>
    public AENodeElementCollection BrowseNodes(
        ServerDescriptor serverDescriptor,
        AENodeDescriptor parentNodeDescriptor,
        AEBrowseParameters browseParameters)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        parentNodeDescriptor.RequiresNotNull(nameof(parentNodeDescriptor));
        browseParameters.RequiresNotNull(nameof(browseParameters));

        return InnerClient.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }


    /// <summary>
    /// Returns information about supported event categories on the specified alarm/event server.
    /// </summary>
    /// <param name="serverDescriptor">Descriptor of the alarm/event server to connect to.</param>
    /// <param name="eventTypes">Classification by type(s) of events.</param>
    /// <returns>Information about event categories.</returns>
    public AECategoryElementCollection QueryEventCategories(
        ServerDescriptor serverDescriptor, AEEventType eventTypes)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        eventTypes.RequiresNotNull(nameof(eventTypes));

        return InnerClient.QueryEventCategories(serverDescriptor, eventTypes);
    }


    /// <summary>
    /// Returns information about supported alarm and event conditions on the specified alarm and event server for
    /// a particular alarm and event source.
    /// </summary>
    /// <param name="serverDescriptor">Descriptor of the alarm and event server to connect to.</param>
    /// <param name="sourceNodeDescriptor">Descriptor of the alarm and event source.</param>
    /// <returns>Information about alarms and events conditions.</returns>
    public AEConditionElementCollection QuerySourceConditions(
        ServerDescriptor serverDescriptor, AENodeDescriptor sourceNodeDescriptor)
    {
        serverDescriptor.RequiresNotNull(nameof(serverDescriptor));
        sourceNodeDescriptor.RequiresNotNull(nameof(sourceNodeDescriptor));
        // Besides a non-null descriptor, a non-null QualifiedName is required.
        Always.Requires(sourceNodeDescriptor.QualifiedName != null);

        return InnerClient.QuerySourceConditions(serverDescriptor, sourceNodeDescriptor);
    }


    /// <summary>
    /// Subscribes to alarm and event notifications.
    /// </summary>
    /// <param name="arguments">Arguments that specify the parameters of the subscription.</param>
    /// <returns>Handle of the newly created subscription.</returns>
    /// <seealso cref="UnsubscribeEvents" />
    /// <seealso cref="IsKnownEventsSubscriptionHandle(int)" />
    public int SubscribeEvents(EasyAEEventsSubscriptionArguments arguments)
    {
        arguments.RequiresNotNull(nameof(arguments));

        return InnerClient.SubscribeEvents(arguments);
    }


    /// <summary>
    /// Changes existing alarm and event subscription parameters.
    /// </summary>
    /// <param name="handle">Handle of the subscription to change.</param>
    /// <param name="notificationRate">Minimal rate in milliseconds at which this subscription will receive notifications.</param>
    /// <param name="filter">Filter that categorizes event notifications sent by the server to this subscription.</param>
    /// <param name="active">Active state of the subscription: true if active, false if inactive.</param>
    /// <seealso cref="SubscribeEvents(EasyAEEventsSubscriptionArguments)" />
    public void ChangeEventSubscription(int handle, int notificationRate, AESubscriptionFilter filter, bool active)
    {
        AEUtilities.ValidateNotificationRate(notificationRate, nameof(notificationRate));
        filter.RequiresNotNull(nameof(filter));

        InnerClient.ChangeEventSubscription(handle, notificationRate, filter, active);
    }


    /// <summary>
    /// Forces refresh of an alarm and event subscription.
    /// </summary>
    /// <param name="handle">Subscription handle, which must correspond to an existing event subscription.</param>
    /// <seealso cref="SubscribeEvents(EasyAEEventsSubscriptionArguments)" />
    public void RefreshEventSubscription(int handle)
    {
        InnerClient.RefreshEventSubscription(handle);
    }


    /// <summary>
    /// Unsubscribes from alarm and event notifications.
    /// </summary>
    /// <param name="handle">Subscription handle, which must correspond to an existing event subscription.</param>
    /// <seealso cref="SubscribeEvents(EasyAEEventsSubscriptionArguments)" />
    /// <seealso cref="UnsubscribeAllEvents" />
    public void UnsubscribeEvents(int handle)
    {
        InnerClient.UnsubscribeEvents(handle);
    }


    /// <summary>
    /// Unsubscribes from all alarm and event notifications.
    /// </summary>
    /// <seealso cref="UnsubscribeEvents(int)" />
    public void UnsubscribeAllEvents()
    {
        InnerClient.UnsubscribeAllEvents();
    }


    /// <summary>
    /// Delays execution until an event notifications are available, and then pulls them from the queue.
    /// </summary>
    /// <param name="maximumCount">Maximum number of notifications to be returned.</param>
    /// <param name="millisecondsTimeout">Maximum time to wait in milliseconds, or <see cref="Timeout.Infinite"/> to wait infinitely.</param>
    /// <returns>An array of event notifications.</returns>
    public EasyAENotificationEventArgs[] PullMultipleNotifications(int maximumCount, int millisecondsTimeout)
    {
        Always.Requires<ArgumentOutOfRangeException>(maximumCount >= 1);
        Always.Requires<ArgumentException>(TimeoutUtilities.IsValidTimeout(millisecondsTimeout));

        return InnerClient.PullMultipleNotifications(maximumCount, millisecondsTimeout);
    }

    #endregion


    #region Events

    /// <summary>
    /// Raised when a failure in the eventing infrastructure occurs.
    /// </summary>
    [Description("Raised when a failure in the eventing infrastructure occurs.")]
    [DisplayName("Eventing Failure")]
    public event FailureEventHandler EventingFailure
    {
        // Adding or removing a handler reads InnerClient, so it creates the inner client and its
        // pipeline if they do not exist yet.
        add { InnerClient.EventingFailure += value; }
        remove { InnerClient.EventingFailure -= value; }
    }


    /// <summary>
    /// Raised for every OPC event subscribed to by the <see cref="SubscribeEvents(EasyAEEventsSubscriptionArguments)" /> method.
    /// This method can be called whether this is a refresh or standard event notification.
    /// </summary>
    [Description("Raised for every OPC event subscribed to by the SubscribeEvents method. This method can be called whether this is a refresh or standard event notification.")]
    [DisplayName("Notification")]
    public event EasyAENotificationEventHandler Notification
    {
        // Same as EventingFailure: handler changes create the inner client if needed.
        add { InnerClient.Notification += value; }
        remove { InnerClient.Notification -= value; }
    }

    #endregion

    #endregion


    #region # interface IEasyAEClient Members

    #region Properties

    /// <summary>
    /// Inner client to which the functionality is forwarded.
    /// </summary>
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Description("Inner client to which the functionality is forwarded.")]
    private IEasyAEClient InnerClient
    {
        get { return _lazyInnerClient.Value; }
    }

    #endregion

    #endregion


    #region # interface IEasyAEClientSettings Members

    /// <summary>
    /// Contains parameters that influence the behavior of just this instance of the component.
    /// </summary>
    [PropertyBehavior(true)]
    [ValidValues(typeof(EasyAEInstanceParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAEInstanceParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [Description("Contains parameters that influence the behavior of just this instance of the component.")]
    [DisplayName("Instance Parameters")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public EasyAEInstanceParameters InstanceParameters
    {
        get { return _instanceParameters; }

        set
        {
            value.RequiresNotNull(nameof(value));
            _instanceParameters = value;
            // Forwards only when the inner client has already been created, so setting this
            // property never forces creation of the inner client. Otherwise the value is only
            // stored here, and CreateInnerClient2 hands it to the technology clients when it
            // builds them. The null check covers an inner client that does not provide
            // IEasyAEClientSettings.
            if (_lazyInnerClient.IsValueCreated && this.ClientSettings != null)
            {
                this.ClientSettings.InstanceParameters = _instanceParameters;
            }
        }
    }


    [PropertyBehavior(true)]
    [ValidValue(false)]
    [ValidValue(true)]
    [Description("Specifies that you wish that the EasyAEClient object instance works with an \"isolated\" connection to the OPC server, i.e. one that is not shared with other instances.")]
    [DisplayName("Isolated")]
    public bool Isolated
    {
        get { return _isolated; }

        set
        {
            _isolated = value;
            // Same forwarding rule as InstanceParameters.
            if (_lazyInnerClient.IsValueCreated && this.ClientSettings != null)
            {
                this.ClientSettings.Isolated = _isolated;
            }
        }
    }


    [PropertyBehavior(true)]
    [ValidValues(typeof(EasyAEAdaptableParameters))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [Description("Contains parameters that influence the behavior of the component when it is isolated.")]
    [DisplayName("Isolated Parameters")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public EasyAEAdaptableParameters IsolatedParameters
    {
        get { return _isolatedParameters; }

        set
        {
            value.RequiresNotNull(nameof(value));
            _isolatedParameters = value;
            // Same forwarding rule as InstanceParameters.
            if (_lazyInnerClient.IsValueCreated && this.ClientSettings != null)
            {
                this.ClientSettings.IsolatedParameters = _isolatedParameters;
            }
        }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private IEasyAEClientSettings ClientSettings
    {
        get { return _lazyClientSettings.Value; }
    }


    private void ResetIsolated()
    {
        this.Isolated = false;
    }


    private bool ShouldSerializeIsolated()
    {
        return this.Isolated;
    }


    private void ResetInstanceParameters()
    {
        this.InstanceParameters = EasyAEInstanceParameters.Default;
    }


    private bool ShouldSerializeInstanceParameters()
    {
        return this.InstanceParameters != EasyAEInstanceParameters.Default;
    }


    private void ResetIsolatedParameters()
    {
        this.IsolatedParameters = EasyAEAdaptableParameters.Default;
    }


    private bool ShouldSerializeIsolatedParameters()
    {
        return this.IsolatedParameters != EasyAEAdaptableParameters.Default;
    }

    #endregion


    #region # interface ILicenseInfoProvider Members

    /// <summary>
    /// Provides dictionary of license data fields and their values.
    /// </summary>
    [DisplayName("License Info")]
    [Description("Provides dictionary of license data fields and their values.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.71.401.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public StringObjectDictionary LicenseInfo
    {
        get
        {
            // Falls back to an empty dictionary when the inner client provides no license info
            // provider. Reading this creates the inner client.
            return this.ClientLicenseInfoProvider?.LicenseInfo ?? new StringObjectDictionary();
        }
    }
    #endregion


    #region Private static readonly & constant fields

    #region UserCacheStorageProvider

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Lazy<IStorageProvider> _lazyUserCacheStorageProvider;

    #endregion


    #region ClientLicenseInfoProvider

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Lazy<ILicenseInfoProvider> _lazyClientLicenseInfoProvider;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private ILicenseInfoProvider ClientLicenseInfoProvider
    {
        get { return _lazyClientLicenseInfoProvider.Value; }
    }

    #endregion


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly BriviNex.BaseLib.Aliasing.Internal.IAliasProvider DefaultAliasProvider = AliasingManagement.Instance.AliasRepository;


    #endregion


    #region # class EasyAEClient Members

    #region Public properties

    #region PluginManager

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private PluginManager PluginManager
    {
        get { return _lazyPluginManager.Value; }
    }

    #endregion

    #endregion


    #region Private static readonly & constant fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    internal static readonly Engine.EasyAEAdaptableParameters InitialAdaptableParameters = Engine.EasyAEAdaptableParameters.Default;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    internal static readonly Engine.EasyAEInstanceParameters InitialInstanceParameters = Engine.EasyAEInstanceParameters.Default;


    // Default isolated flag used in this class.
    public const bool DefaultIsolated = false;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    internal static readonly Engine.EasyAEAdaptableParameters InitialIsolatedParameters = Engine.EasyAEAdaptableParameters.Default;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    internal static readonly Engine.EasyAESharedParameters InitialSharedParameters = Engine.EasyAESharedParameters.Default;

    #endregion


    #region Private methods

    #region ObjectInvariant

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Debug.Assert(InnerClient != null);
        // ReSharper disable ConditionIsAlwaysTrueOrFalse
        Debug.Assert(InstanceParameters != null);
        Debug.Assert(IsolatedParameters != null);
        // ReSharper restore ConditionIsAlwaysTrueOrFalse
    }

    #endregion

    #endregion
    #endregion


    #region # class EasyAEClient Static Members

    #region Public properties

    #region AdaptableParameters

    /// <summary>
    /// Adaptable parameters for non-isolated client objects.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [PropertyBehavior(true)]
    [ValidValues(typeof(Engine.EasyAEAdaptableParameters))]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [Description("Adaptable parameters for non-isolated client objects.")]
    public static EasyAEAdaptableParameters AdaptableParameters
    {
        get { return _staticData.AdaptableParameters; }

        set
        {
            value.RequiresNotNull(nameof(value));
            var oldValue = _staticData.AdaptableParameters;
            _staticData.AdaptableParameters = value;
            // The change is signalled only when a different object is assigned. Reassigning the
            // same object after mutating it does not call the change handler.
            if ((object)value != oldValue)
            {
                OnAdaptableParametersChanged();
            }
        }
    }

    #endregion


    #region SharedInstance

    /// <summary>
    /// A shared instance of the <see cref="EasyAEClient" /> component.
    /// </summary>
    /// <seealso cref="Create" />
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public static EasyAEClient SharedInstance
    {
        get
        {
            lock (Serialize)
            {
                // Created on first read under Serialize, so concurrent first reads get the same
                // instance.
                if (_sharedInstance is null)
                {
                    _sharedInstance = new EasyAEClient();
                }
                return _sharedInstance;
            }
        }
    }

    #endregion


    #region SharedServiceContainer

    /// <summary>
    /// A shared service container that is populated by the component infrastructure.
    /// </summary>
    [NotNull]
    public static IServiceContainer SharedServiceContainer { get; } = new ServiceContainer().AutoAccumulate();

    #endregion


    #region SharedServiceProvider

    /// <summary>
    /// A shared service provider.
    /// </summary>
    [NotNull]
    public static IServiceProvider SharedServiceProvider
    {
        get
        {
            EnsureStaticActivation();
            return SharedServiceContainer;
        }
    }

    #endregion


    #region SharedParameters

    /// <summary>
    /// Parameters that are always shared by all instances of the component.
    /// </summary>
    [NotNull]
    [PropertyBehavior(true)]
    [ValidValues(typeof(Engine.EasyAESharedParameters))]
    [ValidValues("BriviNex.EasyOpcFactory.AlarmsAndEvents.Engine.EasyAESharedParametersInstances, BriviNex.EasyOpcFactory, Version=5.71.401.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [Description("Parameters that are always shared by all instances of the component.")]
    public static EasyAESharedParameters SharedParameters
    {
        get { return _staticData.SharedParameters; }

        set
        {
            value.RequiresNotNull(nameof(value));
            var oldValue = _staticData.SharedParameters;
            _staticData.SharedParameters = value;
            // Same reference rule as AdaptableParameters.
            if ((object)value != oldValue)
            {
                OnSharedParametersChanged();
            }
        }
    }

    #endregion

    #endregion


    #region Public events

    #region LogEntry

    [field: NonSerialized]
    public static event LogEntryEventHandler LogEntry;


    [BriviNex.BaseLib.Annotations.ThrowsNothing]
    private static void RaiseLogEntry([NotNull] LogEntryEventArgs eventArgs)
    {
        // Copied to a local so that an unsubscribe between the null check and the call cannot
        // cause a NullReferenceException. The sender is the type because the event is static.
        LogEntryEventHandler handler = LogEntry;
        if (handler is not null)
        {
            // Make clients safe against our exceptions.
            NotifyingWidget.SafeCriticalCallback($"{handler.GetType()}", () => handler(typeof(EasyAEClient), eventArgs));
        }
    }
    #endregion

    #endregion


    #region Public methods

    #region Create

    /// <summary>
    /// Creates a new instance of the <see cref="EasyAEClient" /> component.
    /// </summary>
    /// <seealso cref="SharedInstance"/>
    [NotNull]
    public static EasyAEClient Create()
    {
        return new EasyAEClient();
    }

    #endregion

    #endregion


    #region Private properties

    #region SharedPluginManager

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static PluginManager SharedPluginManager
    {
        get { return SharedLazyPluginManager.Value; }
    }

    #endregion

    #endregion


    #region Private methods

    #region ClassInvariant

    [UsedImplicitly]
    private static void ClassInvariant()
    {
        Debug.Assert(SharedParameters != null);
        Debug.Assert(SharedInstance != null);
    }

    #endregion


    #region CreateNativeClient

    [NotNull]
    private static NativeEasyAEClient CreateNativeClient(bool noStaticInitialization)
    {
        lock (Serialize)
        {
            // Static parameters are pushed to the technology class only on the first creation that
            // allows it. Later changes reach NativeEasyAEClient through
            // OnAdaptableParametersChanged and OnSharedParametersChanged. The lock keeps two
            // concurrent first creations from both pushing.
            if (!noStaticInitialization && !_anyNativeClientCreated)
            {
                _anyNativeClientCreated = true;
                NativeEasyAEClient.AdaptableParameters = AdaptableParameters;
                NativeEasyAEClient.SharedParameters = SharedParameters;
            }
            return new NativeEasyAEClient();
        }
    }

    #endregion

    #region CreateNetApiClient

    [NotNull]
    private static NetApiEasyAEClient CreateNetApiClient(bool noStaticInitialization)
    {
        lock (Serialize)
        {
            // Same once-only rule as CreateNativeClient, tracked by its own flag.
            if (!noStaticInitialization && !_anyNetApiClientCreated)
            {
                _anyNetApiClientCreated = true;
                NetApiEasyAEClient.AdaptableParameters = AdaptableParameters;
                NetApiEasyAEClient.SharedParameters = SharedParameters;
            }
            return new NetApiEasyAEClient();
        }
    }

    #endregion

    #region EnsureStaticActivation

    private static void EnsureStaticActivation()
    {
        lock (SerializeStaticActivation)
        {
            // The flag is set before StaticActivate runs because StaticActivate reads
            // SharedServiceProvider, which calls back into this method on the same thread. Monitor
            // locks are reentrant, so that second call gets through the lock, sees the flag and
            // returns instead of activating again. If StaticActivate throws, the flag stays set
            // and activation is not retried.
            if (!_staticActivated)
            {
                _staticActivated = true;
                StaticActivate();
            }
        }
    }

    #endregion

    #region CreateSharedPluginManager

    [NotNull]
    private static PluginManager CreateSharedPluginManager()
    {
        // Same rule as the instance manager, using the SharedParameters current at first use.
        return new PluginManager(SharedPluginResolveService)
        {
            PluginSetups = SharedParameters.PluginSetups,
            ConfigurationService = { ConfigurationParts = SharedParameters.PluginConfigurations },
        };
    }

    #endregion

    #region HookStaticEventHandlers

    private static void HookStaticEventHandlers()
    {
        StaticStorage.Changed += StaticStorageOnChanged;
        ComInteropEventSource.Log.LogEntry += LogOnLogEntry;
        EasyAEClientEventSource.Log.LogEntry += LogOnLogEntry;
    }


    #endregion

    #region LogOnLogEntry

    private static void LogOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
    {
        // The event args are captured and raised later through FifoExecution, not on the stack of
        // the call that logged.
        WaitCallback staticCallback = (_) => { RaiseLogEntry(logEntryEventArgs); };

        FifoExecution.Queue(staticCallback);
    }
    #endregion

    #region OnAdaptableParametersChanged

    private static void OnAdaptableParametersChanged()
    {
        NativeEasyAEClient.AdaptableParameters = AdaptableParameters;
    }
    #endregion

    #region OnSharedParametersChanged

    private static void OnSharedParametersChanged()
    {
        NativeEasyAEClient.SharedParameters = SharedParameters;
    }
    #endregion

    #region StaticActivate

    private static void StaticActivate()
    {
        // Static event handlers are already hooked by the type initializer.
        // The plugin manager and the timing service are registered before ActivatePlugins, so
        // plugins can get them from the container while they activate.
        SharedServiceContainer.AddService(typeof(IPluginManagement), SharedPluginManager);
        SharedServiceContainer.AddService(typeof(ITiming), SystemTiming.Instance);
        SharedPluginManager.ActivatePlugins(SharedServiceProvider, SharedServiceContainer);
    }
    #endregion

    #region StaticStorageOnChanged

    private static void StaticStorageOnChanged([CanBeNull] object sender, [NotNull] EventArgs eventArgs)
    {
        // Re-reads the static data whenever the static storage changes, so the static parameter
        // getters follow the new storage.
        _staticData = StaticStorage.Value<Internal.EasyAEClientStaticData>();
    }

    #endregion

    #endregion


    #region Private static readonly & constant fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly object Serialize = new object();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private static EasyAEClient _sharedInstance;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static Internal.EasyAEClientStaticData _staticData;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly object SerializeStaticActivation = new object();


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static bool _staticActivated;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static bool _anyNativeClientCreated;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static bool _anyNetApiClientCreated;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Lazy<PluginManager> SharedLazyPluginManager = new Lazy<PluginManager>(CreateSharedPluginManager);


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly StaticPluginResolveService SharedPluginResolveService = new StaticPluginResolveService();


    /// <summary>
    /// Warm-up the COM infrastructure. This operation is done in the background, if needed.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly Once ComWarmUpOnce = new Once(() =>
    {
        // The private constructor suppresses static initialization, so the warm-up neither pushes
        // the static parameters nor marks a technology client as created. Isolated keeps it off
        // connections shared with other instances. The query result is discarded.
        var client = new EasyAEClient(true) { Isolated = true };
        try
        {
            ValueResult.PerformOperation(() => client.QueryEventCategories("dcom:"));
        }
        finally
        {
            (client as IDisposable)?.Dispose();
        }
    });


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly IComponentHealth ComponentHealth = new ActionDefinedComponentHealth(() => { ComWarmUpOnce.Execute(); });


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly FifoExecution FifoExecution = new FifoExecution();

    /// <summary>
    /// Plugin management for this instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Lazy<PluginManager> _lazyPluginManager;
    #endregion


    #region Private fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IAliasProvider _aliasProvider = DefaultAliasProvider;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyAEInstanceParameters _instanceParameters = EasyAEInstanceParameters.Default;


    // Deserialization helper for _instanceParameters - does not have to be serialized.
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private EasyAEInstanceParameters _deserializingInstanceParameters;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _inCreatingInnerClient;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Lazy<IEasyAEClient> _lazyInnerClient;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _disposed;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _noStaticInitialization;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool _isolated;


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyAEAdaptableParameters _isolatedParameters;


    /// <summary>
    /// Provider of client settings.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private Lazy<IEasyAEClientSettings> _lazyClientSettings;


    private class StaticPluginResolveService : IPluginResolveService
    {
        public ValueResult<IPlugin> ResolvePlugin(string uriString)
        {
            // Unknown URIs return null, not a failure result.
            switch (uriString)
            {
                case "http://brivinex.com/Plugins/EasyOpc/OpcWindowsFormsInteraction":
                {
                    // The forms plugin type is resolved by name at run time. If it cannot be
                    // loaded, the error comes back as a failure result instead of being thrown.
                    Exception exception = TypeUtilities.EnrichedTryGetType("BriviNex.EasyOpc.Forms.Plugins.WindowsFormsInteraction.OpcWindowsFormsInteractionPlugin, BriviNex.EasyOpcForms, Version=5.71.401.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", true, out Type type);
                    if (exception is not null) return ValueResult.Failure<IPlugin>(exception);
                    return ValueResult.Success((IPlugin)Activator.CreateInstance(type));
                }

                case "http://brivinex.com/Plugins/EasyOpc/AlarmsAndEvents/AEOptimizer":
                    return ValueResult.Success((IPlugin)new AEOptimizerPlugin());

                case "http://brivinex.com/Plugins/EasyOpc/AlarmsAndEvents/AETelemetry":
                    return ValueResult.Success((IPlugin)new AETelemetryPlugin());

                default:
                    return null;
            }
        }
    }


    /// <summary>
    /// Client built as a pipeline of clients.
    /// </summary>
    private class ArrangePipeline : List<Func<IEasyAEClient, IEasyAEClient>>, IArrangePipeline<IEasyAEClient>
    {
        public void AddSegment(Func<IEasyAEClient, IEasyAEClient> createSegmentFunction)
        {
            this.Add(createSegmentFunction);
        }
    }


    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [ElementsNotNull]
    [NotNull]
    private readonly ArrangePipeline _arrangePipeline = new ArrangePipeline();
    #endregion
    #endregion
}
}
