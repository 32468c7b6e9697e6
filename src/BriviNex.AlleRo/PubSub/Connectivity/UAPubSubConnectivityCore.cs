using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.BaseLib.ComponentModel.Referencing.Internal;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.UA.Connectivity;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Connectivity
{

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>   Core part of UAPubSubConnectivity, providing a minimalistic client-side object
///             that can be used to perform access to
///             <a href="https://en.wikipedia.org/wiki/OPC_Unified_Architecture">OPC Unified
///             Architecture</a> PubSub Configuration and its data. </summary>
///
/// <remarks>   <para>
///             This component is intended for use in an interactive environment, specifically within a
///             Visual Studio designer, as a quick-starter in building client solutions; as well as in
///             situations where the need for customization of the client solution code is not expected.
///             </para>
///
///             <para>
///             In situations with heavy usage, or when performance is in general very important, consider
///             using the Engine classes directly, bypassing this one. </para>
///             </remarks>
///
/// <seealso cref="ConnectivityBase"/>
/// <seealso cref="IConfigurationService"/>

////////////////////////////////////////////////////////////////////////////////////////////////////

[DisplayName("OPC Unified Architecture PubSub Connectivity Core")]
[Description("The core part of the UAPubSubConnectivity object.")]
[ComVisible(false)]
[Serializable]
public class UAPubSubConnectivityCore : ConnectivityBase
        , IConfigurationService, ILicenseInfoProvider, ILoggingHandler
{

    // Force touching the type so that capabilities can be set
    static UAPubSubConnectivityCore()
    {
        // Touching the type makes sure the capabilities type is initialized before any instance of
        // this class uses EasyOpcCapabilities.Current.
        GC.KeepAlive(typeof(Easy.Internal.EasyOpcCapabilities));
    }

    #region Constructors and destructors

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Creates an instance. </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    protected UAPubSubConnectivityCore()
    {
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Copy constructor. </summary>
    ///
    /// <param name="uaPubSubConnectivity"> The UAPubSubConnectivity to clone. </param>

    ////////////////////////////////////////////////////////////////////////////////////////////////////

    protected UAPubSubConnectivityCore([NotNull] UAPubSubConnectivityCore uaPubSubConnectivity)

        : base(Always.PassThroughNonNull(uaPubSubConnectivity, nameof(uaPubSubConnectivity)))
    {
        // The configuration is copied through its copy constructor. Connectivity is a reference,
        // so the copy points to the same UAConnectivityCore. The cached subscriber is not copied,
        // so the clone obtains its own on first use.
        Configuration = new UAPubSubConnectivityConfiguration(uaPubSubConnectivity.Configuration);
        Connectivity = uaPubSubConnectivity.Connectivity;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Creates an instance within the specified container. </summary>
    ///
    /// <param name="container">    The IContainer to use. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    protected UAPubSubConnectivityCore([NotNull] IContainer container)
        : base(Always.PassThroughNonNull(container, nameof(container)))
    {
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Constructor used for de-serialization purposes. </summary>
    ///
    /// <param name="info">     The SerializationInfo to use. </param>
    /// <param name="context">  The StreamingContext to use. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    protected UAPubSubConnectivityCore([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // These values are stored through the property setters, which write into the current
        // Configuration object. They do not go through the Configuration setter, so no
        // ConfigurationPartsChanged event is raised during deserialization.
        SubscriberInstanceParameters = info.GetObjectNotNull<EasyUASubscriberInstanceParameters>(nameof(SubscriberInstanceParameters));
        SubscriberIsolatedParameters = info.GetObjectNotNull<EasyUASubscriberAdaptableParameters>(nameof(SubscriberIsolatedParameters));
    }

    #endregion

    #region Public properties

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Default configuration. </summary>
    ///
    /// <value> A new UAPubSubConnectivityConfiguration. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    public static UAPubSubConnectivityConfiguration DefaultConfiguration { get => new UAPubSubConnectivityConfiguration(); }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Gets or sets the configuration. </summary>
    ///
    /// <value> The configuration. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [Description("The configuration data.")]
    public UAPubSubConnectivityConfiguration Configuration
    {
        [Pure]
        get => _configuration;
        set
        {
            Always.RequiresNotNull(value, nameof(value));

            // Detect actual change
            var oldValue = _configuration;
            _configuration = value;
            // The new value is stored first and then compared with the old one, so the change
            // handler sees the replaced configuration through oldValue. Equal configurations raise
            // no event and keep the cached subscriber.
            if (!(Configuration.Equals(oldValue)))
            {
                OnConfigurationChanged(oldValue);
            }
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Gets or sets options for an OPC UA connectivity, used when <i>browsing</i>. </summary>
    ///
    /// <value> Options for controlling the operation. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [CanBeNull]
    [DefaultValue(null)]
    [Description("When set, allows to reach into OPC UA Servers for PubSub configuration browsing.")]
    [DisplayName("OPC UA (Client-Server) Connectivity")]
    [PropertyBehavior(true)]
    [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<UAConnectivityCore>))]
    public UAConnectivityCore Connectivity { get; set; }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Specifies subscriber instance parameters. </summary>
    ///
    /// <value> The subscriber instance parameters. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Category("Selector")]
    [DataMember]
    [Description("Subscriber instance parameters.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Subscriber Instance Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public EasyUASubscriberInstanceParameters SubscriberInstanceParameters
    {
        // Reads and writes go straight to Configuration. Setting these parameters does not call
        // the Configuration setter, so it neither raises ConfigurationPartsChanged nor drops the
        // cached subscriber.
        get => Configuration.InstanceParameters;
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            Configuration.InstanceParameters = value;
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Specifies subscriber isolated parameters. </summary>
    ///
    /// <value> The subscriber isolated parameters. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Category("Selector")]
    [DataMember]
    [Description("Subscriber isolated parameters.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName("Subscriber Isolated Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public EasyUASubscriberAdaptableParameters SubscriberIsolatedParameters
    {
        // Like SubscriberInstanceParameters, this goes straight to Configuration and bypasses the
        // change detection in the Configuration setter.
        get => Configuration.IsolatedParameters;
        set
        {
            Always.RequiresNotNull(value, nameof(value));
            Configuration.IsolatedParameters = value;
        }
    }

    #endregion

    #region Public methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Gets a reference to the EasyUASubscriber based on these properties.
    /// </summary>
    ///
    /// <exception cref="LicensingException">       Thrown when the necessary license for using
    ///                                             OPC-UA PubSub is not available. </exception>
    /// <exception cref="ObjectDisposedException">  Thrown when the designated object has already
    ///                                             been disposed. </exception>
    ///
    /// <returns>   The subscriber. </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [NotNull]
    [Throws(typeof(LicensingException))]
    [Throws(typeof(ObjectDisposedException))]
    public IEasyUASubscriber GetSubscriber()
    {
        // The disposed check comes before any license check, so a disposed instance throws
        // ObjectDisposedException even when licensing would also fail.
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);

        // Design-time license check
        EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "Connectivity2", "An OPC-UA PubSub Connectivity license (revision 2) is not granted. Obtain and install proper license to resolve this error.", "{4178CEA6}");

        // Each extra license option is checked only when the component runs in the matching host
        // context. Any of these checks can throw LicensingException before a subscriber is
        // created.
        if (this.IsInContextOfType(typeof(BaseLib.LiveBinding.PointBinder)))
        {
            // Design-time license check
            EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "LiveBinding", "An OPC-UA PubSub Live Binding license is not granted. Obtain and install proper license to resolve this error.", "{283B4D08}");
        }

        // RTD Server
        if (this.IsInContextOfType("ConnectivityRtdServerBase"))
        {
            // Design-time license check
            EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "RtdServer", "An OPC-UA PubSub RTD Server license is not granted. Obtain and install proper license to resolve this error.", "{935B4887}");
        }

        // Connectivity Explorer
        if (this.IsInContextOfType("ConnectivityExplorer"))
        {
            // Design-time license check
            EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "ConnectivityExplorer", "An OPC-UA PubSub Connectivity Explorer license is not granted. Obtain and install proper license to resolve this error.", "{10FB6854}");
        }

        // All license checks have passed by this point. The result is the shared cached
        // subscriber, not a new one per call.
        return GetUnlicensedSubscriber();

    }

    #endregion

    #region Overridden methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Returns a string that represents the current object. </summary>
    ///
    /// <returns>   A string that represents the current object. </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override string ToString()
    {
        return "OPC Unified Architecture PubSub";
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>     Create a copy of the current instance. </summary>
    ///
    /// <returns>     The cloned instance. </returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override object Clone()
    {
        return DeepClone();
    }

    #endregion

    #region Explicitly implemented interface members

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Gets the configuration part collection.<para>
    ///             &nbsp;See <see cref="IConfigurationService.ConfigurationParts"/> for details.</para>
    /// </summary>
    ///
    /// <value> A collection of configuration parts, with corresponding keys. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Description("A collection of configuration parts, keyed by their full type names.")]
    ConfigurationPartCollection IConfigurationService.ConfigurationParts
    {
        get
        {
            // Each read builds a new collection holding the live Configuration object, not a copy.
            var result = new ConfigurationPartCollection();
            result.Add(Configuration);
            return result;
        }
        set
        {
            Always.RequiresAllNotNull(value, nameof(value));
            var configurationData = value.Find<UAPubSubConnectivityConfiguration>();
            // A collection without a UAPubSubConnectivityConfiguration part throws
            // ArgumentNullException and leaves the current configuration unchanged. Otherwise the
            // setter's change detection decides whether the event fires.
            Configuration = configurationData ?? throw new ArgumentNullException(nameof(value),
                "A configuration collection passed to OPC UA PubSub connectivity must contain an OPC UA connectivity configuration.")
                .SetErrorId("BriviNex.{DB60F4D1}");
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Gets the types of configuration parts supported by this service.<para>
    ///             &nbsp;See <see cref="IConfigurationService.PartTypes"/> for details.</para>
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Description("Types of configuration parts supported by this service.")]
    IEnumerable<Type> IConfigurationService.PartTypes
    {
        get => EnumerableUtilities.One(typeof(UAPubSubConnectivityConfiguration));
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Gets or sets a value indicating whether an application restart is needed for
    ///             subscriber configuration changes to take effect.<para>
    ///             &nbsp;See <see cref="IConfigurationService.RestartNeeded"/> for details.</para></summary> 
    ///
    /// <value> True if restart needed, false if not. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [DefaultValue(false)]
    [Description("Indicates whether an application restart is needed for the configuration changes to take effect.")]
    [DisplayName("Restart Needed")]
    [PropertyBehavior(true)]
    public bool RestartNeeded { get; set; }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Event invoked when the configuration parts within this object are changed.<para>
    ///             &nbsp;See <see cref="IConfigurationService.ConfigurationPartsChanged"/> for details.</para>
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Description("Occurs when a configuration changes.")]
    [DisplayName("Configuration Parts Changed")]
    [field: NonSerialized]
    public event EventHandler ConfigurationPartsChanged;

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Gets information about the license. <para>
    ///             &nbsp;See <see cref="ILicenseInfoProvider.LicenseInfo"/> for details.</para>
    /// </summary>
    ///
    /// <value> The license information. </value>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Description("Provides dictionary of license data fields and their values.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName("License Info")]
    [Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public StringObjectDictionary LicenseInfo
    {
        // Reading this property creates the subscriber if none is cached yet, without the license
        // checks in GetSubscriber. When the subscriber offers no ILicenseInfoProvider, an empty
        // dictionary is returned, not null.
        get => GetUnlicensedSubscriber().GetService<ILicenseInfoProvider>()?.LicenseInfo ?? new StringObjectDictionary();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   An event that clients can use to be notified whenever loggable items are called.
    ///             <para>
    ///             &nbsp;See <see cref="ILoggingHandler.LogEntry"/> for details.</para>
    /// </summary>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    [Description("Raised for each loggable entry originating in the source.")]
    [DisplayName("Log Entry")]
    [field: NonSerialized]
    public event LogEntryEventHandler LogEntry;

    #endregion

    #region Explicitly implemented interface methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Populates a SerializationInfo with the data needed to serialize the target
    ///             object.<para>
    ///             &nbsp;See <see cref="CoreInterfaces.ISerializable.GetObjectData"/> for details.</para></summary>
    ///
    /// <param name="info">     The SerializationInfo to populate with data. </param>
    /// <param name="context">  The destination for this serialization. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));
        base.GetObjectData(info, context);
        info.AddValue(nameof(SubscriberInstanceParameters), SubscriberInstanceParameters);
        info.AddValue(nameof(SubscriberIsolatedParameters), SubscriberIsolatedParameters);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    ///  <summary>   Gets a service object of the specified type.
    ///              <para>
    ///              &nbsp;See <see cref="CoreInterfaces.IServiceProvider.GetService"/> for
    ///              details.</para></summary>
    ///
    ///  <param name="serviceType"> An object that specifies the type of service object to get. </param>
    ///  <returns>   A service object, or <c>null</c> if there is no service object of the specified
    ///              type.</returns>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    public override object GetService(Type serviceType)
    {
        Always.RequiresNotNull(serviceType, nameof(serviceType));
        // These three interfaces are implemented by this object itself. The point services come
        // from the fields set in Construct, and every other type goes to the base class.
        if (serviceType == typeof(IConfigurationService) || serviceType == typeof(ILicenseInfoProvider) || serviceType == typeof(ILoggingHandler))
            return this;
        if (serviceType == typeof(IBrowsePointService))
            return PubSubBrowsePointService;
        if (serviceType == typeof(IComponentHealth))
            return _componentHealth;
        if (serviceType == typeof(ICreatePointService))
            return _createPointService;
        if (serviceType == typeof(ISubscribePointService))
            return _subscribePointService;
        return base.GetService(serviceType);
    }

    #endregion

    #region Methods

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Used to provide derived class's default constructor functionality. </summary>
    ///
    /// <remarks>Due to the fact that the base class's <see cref="Dispose(bool)"/> method calls virtual
    /// methods, it is important to keep the "construction" processing in this separate method, and
    /// not in the class's constructor. </remarks>
    ///
    /// <exception cref="InvalidInvocationException">   Thrown when the method has been called
    ///                                                 unexpectedly. </exception>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    protected override void Construct()
    {
        // The base construction runs first. The handler and services are then set up in this order
        // so that GetService can return non-null point services.
        base.Construct();
        // This handler is added to an event on the EasyUASubscriberCore type, which would keep
        // this instance reachable. Dispose must remove it.
        EasyUASubscriberCore.LogEntry += EasyUASubscriberOnLogEntry;
        _componentHealth = new ActionDefinedComponentHealth(() =>
        {
            // Testing health also creates the subscriber on demand. A subscriber without
            // IComponentHealth makes the test do nothing.
            var componentHealth = GetUnlicensedSubscriber().GetService<IComponentHealth>();
            componentHealth?.TestHealth();
        });
        // The browse service is wrapped in Lazy, so the virtual CreateBrowsePointService runs on
        // first request through GetService and not during Construct. The create and subscribe
        // services below are built right away.
        _lazyBrowsePointService = new Lazy<IBrowsePointService>(CreateBrowsePointService);
        _createPointService = CreateCreatePointService();
        _subscribePointService = CreateSubscribePointService();
    }

    /// <summary>
    /// This is an override point for derived classes. It runs lazily on the first browse service
    /// request.
    /// </summary>
    [NotNull]
    protected virtual IBrowsePointService CreateBrowsePointService()
    {
        return new EmptyBrowsePointService();
    }

    [NotNull]
    protected virtual ICreatePointService CreateCreatePointService()
    {
        return new EmptyCreatePointService();
    }

    [NotNull]
    protected virtual ISubscribePointService CreateSubscribePointService()
    {
        return new EmptySubscribePointService();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Clean up any resources being used. </summary>
    ///
    /// <remarks>Due to the fact that this method calls virtual methods, it is important to keep the
    /// "destruction" processing in this method, and not in the destructor. </remarks>
    ///
    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources;
    ///                         <c>false</c> to release only unmanaged resources. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    protected override void Dispose(bool disposing)
    {
        if (!_disposed)
        {
            if (disposing)
            {
                _subscriber = null;
            }
            // The handler is removed whether or not disposing is true, and only on the first
            // Dispose call, so it is never removed twice.
            EasyUASubscriberCore.LogEntry -= EasyUASubscriberOnLogEntry;
            _disposed = true;
        }
        base.Dispose(disposing);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Reads the XML element representing this object from the specified XmlReader.
    ///             <para>
    ///             &nbsp;See <see cref="ReadableXmlElementExtension.ReadXmlElement"/> for details.</para>
    /// </summary>
    ///
    /// <param name="reader">   The XmlReader to read from. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        base.ReadXmlElement(reader);
        // A missing element yields a fresh default instance. That keeps these properties non-null,
        // which their setters require.
        SubscriberInstanceParameters = reader.DeserializeWithDefault<EasyUASubscriberInstanceParameters>(nameof(SubscriberInstanceParameters), XmlNs, new EasyUASubscriberInstanceParameters());
        SubscriberIsolatedParameters = reader.DeserializeWithDefault<EasyUASubscriberAdaptableParameters>(nameof(SubscriberIsolatedParameters), XmlNs, new EasyUASubscriberAdaptableParameters());
    }

    ////////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>   Writes the XML element representing this object to the specified XmlWriter.<para>
    ///             &nbsp;See <see cref="WritableXmlElementExtension.WriteXmlElement"/> for
    ///             details.</para></summary>
    ///
    /// <param name="writer">   The XmlWriter to write to. </param>
    ////////////////////////////////////////////////////////////////////////////////////////////////////

    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        base.WriteXmlElement(writer);
        // The default is passed so that SerializeWithDefault can tell whether the value differs
        // from a new default instance.
        writer.SerializeWithDefault(nameof(SubscriberInstanceParameters), XmlNs, SubscriberInstanceParameters, new EasyUASubscriberInstanceParameters());
        writer.SerializeWithDefault(nameof(SubscriberIsolatedParameters), XmlNs, SubscriberIsolatedParameters, new EasyUASubscriberAdaptableParameters());
    }

    /// <summary>
    /// This skips all license checks. Callers outside GetSubscriber are LicenseInfo and the health
    /// test.
    /// </summary>
    [NotNull]
    private IEasyUASubscriber GetUnlicensedSubscriber()
    {
        lock (_serialize)
        {
            // The subscriber is created once and then reused by GetSubscriber, LicenseInfo and the
            // health test. It is created again only after a configuration change or Dispose has
            // set the cached field to null. The lock keeps two threads from both calling
            // ObtainSubscriber.
            _subscriber ??= ObtainSubscriber();
            return _subscriber;
        }
    }

    #endregion

    #region Private properties and indexers

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private IBrowsePointService PubSubBrowsePointService { get => _lazyBrowsePointService.Value; }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs { get => ObjectUtilities.DataContractStaticNamespace<UAPubSubConnectivityCore>(this); }
    #endregion

    #region Private methods

    [NotNull]
    private UAPubSubConnectivityCore DeepClone()
    {
        // Cloning uses the copy constructor, so Clone follows the same sharing rules for
        // Connectivity.
        return new UAPubSubConnectivityCore(this);
    }

    private void EasyUASubscriberOnLogEntry([CanBeNull] object sender,
        [NotNull] LogEntryEventArgs logEntryEventArgs)
    {
        // Just pass the event itself through
        LogEntry?.Invoke(this, logEntryEventArgs);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    [NotNull]
    [Throws(typeof(LicensingException))]
    private IEasyUASubscriber ObtainSubscriber()
    {
        // SharedParameters is assigned through the EasyUASubscriberCore type, not through an
        // instance, so it reaches beyond this component. That is why a change to the shared part
        // sets RestartNeeded instead of relying only on re-creating the subscriber.
        EasyUASubscriberCore.SharedParameters = Configuration.SharedParameters;
        var selector = new EasyUASubscriberSelector(typeof(UAPubSubConnectivityCore).FullName ?? "")
        {
            InstanceParameters = Configuration.InstanceParameters,
            Isolated = true,
            IsolatedParameters = Configuration.IsolatedParameters
        };
        // The provider receives a tuple of the selector, this component's licensing context and
        // the alias provider. Isolated is true and the selector carries this type's full name, so
        // the selection is driven by the configured instance and isolated parameters.
        return EasyUASubscriberCoreProvider.Instance.ProvideObject((selector, ((ILicensingContextHolder)this).Context, _aliasProvider));
    }

    private void OnConfigurationChanged([NotNull] UAPubSubConnectivityConfiguration oldValue)
    {
        // Explanation: we need to re-create object on next access, so the new settings will be used
        if (_configuration.SharedParameters != oldValue.SharedParameters)
            RestartNeeded = true;
        // Dropping the cached subscriber makes the next GetUnlicensedSubscriber call
        // ObtainSubscriber again, so the new instance and isolated parameters take effect.
        // RestartNeeded is set only when SharedParameters differ by the != operator. It is never
        // cleared here.
        _subscriber = null;

        ConfigurationPartsChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion

    #region Serialization methods

    private void ResetConfiguration()
    {
        // DefaultConfiguration builds a new object on every read, so a reset never shares a
        // configuration instance with another component.
        Configuration = DefaultConfiguration;
    }

    private bool ShouldSerializeConfiguration()
    {
        return Configuration != DefaultConfiguration;
    }

    private void ResetSubscriberInstanceParameters()
    {
        Configuration.ResetInstanceParameters();
    }

    private bool ShouldSerializeSubscriberInstanceParameters()
    {
        return Configuration.ShouldSerializeInstanceParameters();
    }

    private void ResetSubscriberIsolatedParameters()
    {
        Configuration.ResetIsolatedParameters();
    }

    private bool ShouldSerializeSubscriberIsolatedParameters()
    {
        return Configuration.ShouldSerializeIsolatedParameters();
    }

    #endregion

    #region Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private BriviNex.BaseLib.Diagnostics.Health.IComponentHealth _componentHealth;

    [CanBeNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)] private IEasyUASubscriber _subscriber;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private IAliasProvider _aliasProvider = AliasingManagement.Instance.AliasRepository;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _disposed;
    /// <summary>
    /// The field starts with a new default configuration, so Configuration is never null, even
    /// before any setter runs.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private UAPubSubConnectivityConfiguration _configuration = DefaultConfiguration;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private Lazy<IBrowsePointService> _lazyBrowsePointService;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private ICreatePointService _createPointService;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private ISubscribePointService _subscribePointService;
    /// <summary>
    /// This is a private lock object that guards creation of the cached subscriber only.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private readonly object _serialize = new object();
    #endregion
}

}
