/*
 * Exposes OPC UA PubSub as a point connectivity component driven by a
 * UAPubSubConnectivityConfiguration, whose instance and isolated parameters are also surfaced as
 * properties and carried through binary and XML serialization. GetService returns this object or
 * the health, browse, create-point and subscribe-point helpers built in Construct. One
 * IEasyUASubscriber is built lazily under a lock through EasyUASubscriberProvider and dropped when
 * the configuration is replaced by an unequal one or on Dispose, so the next request rebuilds it.
 * GetSubscriber checks licenses first; LicenseInfo and the health test skip those checks. Log
 * entries from the static EasyUASubscriber.LogEntry event are re-raised with this component as
 * sender.
 */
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
using BriviNex.BaseLib.Aliasing.Internal;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Referencing.Internal;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.Internal;
using BriviNex.EasyOpc.UA.Connectivity;
using BriviNex.EasyOpc.UA.PubSub.Connectivity.Implementation;
using BriviNex.EasyOpc.UA.PubSub.Connectivity.Internal;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.Internal;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Internal;

namespace BriviNex.EasyOpc.UA.PubSub.Connectivity
{
    /// <summary>
    /// Provides point connectivity to OPC Unified Architecture PubSub.
    /// </summary>
    [Serializable]
    [CLSCompliant(true)]
    [ComVisible(false)]
    [DisplayName("OPC Unified Architecture PubSub Connectivity")]
    [Description("Provides point connectivity to OPC Unified Architecture PubSub.")]
    [System.Drawing.ToolboxBitmap(typeof(UAPubSubConnectivity))]
    public sealed class UAPubSubConnectivity :
        ConnectivityBase,
        IConfigurationService,
        ILicenseInfoProvider,
        ILoggingHandler
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public UAPubSubConnectivity()
        {
        }

        /// <summary>
        /// Initializes a new instance with parameters copied from an existing instance.
        /// </summary>
        /// <param name="uaPubSubConnectivity"> An instance to copy the parameters from. </param>
        public UAPubSubConnectivity([NotNull] UAPubSubConnectivity uaPubSubConnectivity)
            : base(Always.PassThroughNonNull(uaPubSubConnectivity, nameof(uaPubSubConnectivity)))
        {
            // A new configuration object is built from the source's, so the two components do not
            // hold the same configuration instance; the assignment goes through the setter, which
            // raises change handling when the result differs from the default.
            Configuration = new UAPubSubConnectivityConfiguration(uaPubSubConnectivity.Configuration);
            // The client-server connectivity is not duplicated; both components refer to the same
            // UAConnectivity object.
            Connectivity = uaPubSubConnectivity.Connectivity;
        }

        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        /// <param name="container"> Container to which the connectivity gets added. </param>
        public UAPubSubConnectivity([NotNull] IContainer container)
            : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }


        /// <summary>
        /// Initializes a new instance from serialized data.
        /// </summary>
        private UAPubSubConnectivity
        (
            [NotNull] SerializationInfo info,
            StreamingContext context
        )
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
            // The keys must match the names written in GetObjectData. Both values go through the
            // property setters, which store them into the current Configuration; shared parameters
            // are not part of this serialized data.
            SubscriberInstanceParameters = info.GetObjectNotNull<EasyUASubscriberInstanceParameters>(nameof(SubscriberInstanceParameters));
            SubscriberIsolatedParameters = info.GetObjectNotNull<EasyUASubscriberAdaptableParameters>(nameof(SubscriberIsolatedParameters));
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the default configuration values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public static UAPubSubConnectivityConfiguration DefaultConfiguration => new UAPubSubConnectivityConfiguration();

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        [NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Description("The configuration data.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public UAPubSubConnectivityConfiguration Configuration
        {
            [Pure]
            get { return _configuration; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                // The old value is kept so the change handler can compare shared parameters.
                // Notification happens only when the new configuration is not Equal to the old
                // one, so assigning an equal copy swaps the object silently and the cached
                // subscriber stays.
                var oldValue = _configuration;
                _configuration = value;
                if (!Configuration.Equals(oldValue))
                {
                    OnConfigurationChanged(oldValue);
                }
            }
        }

        /// <summary>
        /// When set, allows to reach into OPC UA Servers for PubSub configuration browsing.
        /// </summary>
        [CanBeNull]
        [DefaultValue(null)]
        [DisplayName("OPC UA (Client-Server) Connectivity")]
        [Description("When set, allows to reach into OPC UA Servers for PubSub configuration browsing.")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [TypeConverter(typeof(AutoExtensibleComponentReferenceConverter<UAConnectivity>))]
        public UAConnectivity Connectivity { get; set; }


        /// <summary>
        /// Gets or sets subscriber instance parameters.
        /// </summary>
        [DataMember]
        [NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Category("Selector")]
        [DisplayName("Subscriber Instance Parameters")]
        [Description("Subscriber instance parameters.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        public EasyUASubscriberInstanceParameters SubscriberInstanceParameters
        {
            // Reads and writes the current configuration object in place; the Configuration setter
            // and its change handling are not involved.
            get { return Configuration.InstanceParameters; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                Configuration.InstanceParameters = value;
            }
        }

        /// <summary>
        /// Gets or sets subscriber isolated parameters.
        /// </summary>
        [DataMember]
        [NotNull]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        [Category("Selector")]
        [DisplayName("Subscriber Isolated Parameters")]
        [Description("Subscriber isolated parameters.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [RefreshProperties(RefreshProperties.All)]
        public EasyUASubscriberAdaptableParameters SubscriberIsolatedParameters
        {
            // Same in-place pass-through as the instance parameters, targeting the isolated
            // parameters.
            get { return Configuration.IsolatedParameters; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                Configuration.IsolatedParameters = value;
            }
        }

        #endregion

        #region Private Properties
        /// <summary>
        /// Evaluating this creates the browse service on first use; the Lazy wrapper is set up in
        /// Construct.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAPubSubBrowsePointService PubSubBrowsePointService => _lazyPubSubBrowsePointService.Value;

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets a subscriber for OPC-UA PubSub.
        /// </summary>
        [NotNull]
        [Throws(typeof(LicensingException))]
        public IEasyUASubscriber GetSubscriber()
        {
            // The base connectivity option is validated on every call; any failure stops the call
            // before a subscriber is created or returned.
            EasyOpcCapabilities.CurrentWithExcelOption.ValidateLicenseOption(this.GetStaticType(), this, "Connectivity2",
                "An OPC-UA PubSub Connectivity license (revision 2) is not granted. Obtain and install proper license to resolve this error.",
                "{4178CEA6}");

            // Each further option is validated only when NeedsLicenseFor reports it for the given
            // type or name, so a plain caller needs only the first option.
            if (NeedsLicenseFor(typeof(BriviNex.BaseLib.LiveBinding.PointBinder)))
                EasyOpcCapabilities.CurrentWithExcelOption.ValidateLicenseOption(this.GetStaticType(), this, "LiveBinding",
                    "An OPC-UA PubSub Live Binding license is not granted. Obtain and install proper license to resolve this error.",
                    "{283B4D08}");

            if (NeedsLicenseFor("ConnectivityRtdServerBase"))
                EasyOpcCapabilities.CurrentWithExcelOption.ValidateLicenseOption(this.GetStaticType(), this, "RtdServer",
                    "An OPC-UA PubSub RTD Server license is not granted. Obtain and install proper license to resolve this error.",
                    "{935B4887}");

            if (NeedsLicenseFor("ConnectivityExplorer"))
                EasyOpcCapabilities.CurrentWithExcelOption.ValidateLicenseOption(this.GetStaticType(), this, "ConnectivityExplorer",
                    "An OPC-UA PubSub Connectivity Explorer license is not granted. Obtain and install proper license to resolve this error.",
                    "{10FB6854}");

            // After all checks pass, the same cached subscriber that unlicensed callers get is
            // returned.
            return GetUnlicensedSubscriber();
        }

        #endregion
        #region Private Methods
        [NotNull]
        private IEasyUASubscriber GetUnlicensedSubscriber()
        {
            // The lock makes concurrent callers share one subscriber instead of each building one.
            lock (_serialize)
            {
                // Builds a subscriber on the first call, or on the first call after a
                // configuration change or Dispose has cleared the field.
                _subscriber ??= ObtainSubscriber();
                return _subscriber;
            }
        }
        #endregion

        #region Overridden methods from the System.Object class.
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString() // for Object
        {
            return "OPC Unified Architecture PubSub";
        }
        #endregion

        #region Implementation of ICloneable
        /// <summary>
        /// Creates a copy of the object.
        /// </summary>
        public override object Clone() // virtual for ICloneable
        {
            // The copy goes through the copy constructor, so it gets its own configuration object
            // but shares the Connectivity reference.
            return DeepClone();
        }
        #endregion

        #region Implementation of IConfigurationService
        [Description("A collection of configuration parts, keyed by their full type names.")]
        ConfigurationPartCollection IConfigurationService.ConfigurationParts
        {
            get
            {
                // The collection always holds just this component's single configuration part.
                var result = new ConfigurationPartCollection { Configuration };
                return result;
            }

            set
            {
                // The collection itself and every entry in it must be non-null.
                Always.RequiresAllNotNull(value, nameof(value));
                var uaPubSubConfiguration = value.Find<UAPubSubConnectivityConfiguration>();
                // A collection without a UAPubSubConnectivityConfiguration part is rejected;
                // otherwise the found part is assigned through the setter, so change handling
                // applies.
                Configuration = uaPubSubConfiguration ?? throw new ArgumentNullException(nameof(value), @"A configuration collection passed to OPC UA PubSub connectivity must contain an OPC UA connectivity configuration.");
            }
        }

        [Description("Types of configuration parts supported by this service.")]
        System.Collections.Generic.IEnumerable<Type> IConfigurationService.PartTypes
        {
            // Matches the single part type returned by ConfigurationParts.
            get { return new[] { typeof(UAPubSubConnectivityConfiguration) }; }
        }
        #endregion

        #region Restart Needed
        /// <summary>
        /// Set by OnConfigurationChanged when shared parameters change; nothing in this class
        /// resets it to false.
        /// </summary>
        [DefaultValue(false)]
        [Description("Indicates whether an application restart is needed for the configuration changes to take effect.")]
        [DisplayName("Restart Needed")]
        [BriviNex.BaseLib.Testing.PropertyBehavior(true)]
        public bool RestartNeeded { get; set; }
        #endregion

        #region Implementation of ConfigurationPartsChanged and supporting members
        /// <summary>
        /// Occurs when a configuration changes.
        /// </summary>
        [Description("Occurs when a configuration changes.")]
        [DisplayName("Configuration Parts Changed")]
        [field: NonSerialized]
        public event EventHandler ConfigurationPartsChanged;
        #endregion

        #region Implementation of ILicenseInfoProvider
        /// <summary>
        /// Provides dictionary of license data fields and their values.
        /// </summary>
        /// <remarks>
        /// This member is for the UI purposes, e.g. for displaying license information in a property grid.
        /// </remarks>
        [Description("Provides dictionary of license data fields and their values.")]
        [DisplayName("License Info")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.71.401.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", "System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary LicenseInfo
        {
            get
            {
                // Reading this property builds the subscriber if none is cached, without any
                // license validation. When the subscriber offers no ILicenseInfoProvider, an empty
                // dictionary is returned.
                var unlicensedSubscriber = GetUnlicensedSubscriber();
                var result = unlicensedSubscriber.GetService<ILicenseInfoProvider>()?.LicenseInfo
                             ?? new BriviNex.BaseLib.Collections.Specialized.StringObjectDictionary();
                return result;
            }
        }
        #endregion

        #region Implementation of ILoggingHandler and supporting members
        /// <summary>
        /// Raised for each loggable entry originating in the source.
        /// </summary>
        [Description("Raised for each loggable entry originating in the source.")]
        [DisplayName("Log Entry")]
        [field: NonSerialized]
        public event LogEntryEventHandler LogEntry;
        #endregion

        #region Invariants
        private void ObjectInvariant()
        {
        }
        #endregion
        #region Overridden Member Functions (from ComponentBase)
        /// <summary>
        /// Serializes (converts to serialized data) this Component instance.
        /// </summary>
        public override void GetObjectData
        (
            [NotNull] SerializationInfo info,
            StreamingContext context
        )
        {
            // The key strings written below must equal the nameof values read by the
            // deserialization constructor.
            Always.RequiresNotNull(info, nameof(info));

            // base
            base.GetObjectData(info, context);

            // properties
            info.AddValue("SubscriberInstanceParameters", SubscriberInstanceParameters);
            info.AddValue("SubscriberIsolatedParameters", SubscriberIsolatedParameters);
        }

        /// <summary>
        /// Gets a service object of the specified type.
        /// </summary>
        public override object GetService(Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));
            // These three interfaces are implemented directly by this class, so the component
            // itself is the service.
            if (serviceType == typeof(IConfigurationService) || serviceType == typeof(ILicenseInfoProvider) ||
                serviceType == typeof(ILoggingHandler))
            {
                return this;
            }
            // Requesting the browse service is what first creates it.
            if (serviceType == typeof(IBrowsePointService))
            {
                return PubSubBrowsePointService;
            }
            // The remaining services are the instances created in Construct.
            if (serviceType == typeof(IComponentHealth))
            {
                return _componentHealth;
            }
            if (serviceType == typeof(ICreatePointService))
            {
                return _pubSubCreatePointService;
            }
            if (serviceType == typeof(ISubscribePointService))
            {
                return _pubSubSubscribePointService;
            }
            // last resort
            return base.GetService(serviceType);
        }
        #endregion

        #region Overridden Member Functions (from ConnectivityBase)
        /// <summary>
        /// Constructs this component instance.
        /// </summary>
        /// <remarks>
        /// This method gets called from the standard constructors.
        /// </remarks>
        protected override void Construct()
        {
            // base
            base.Construct();

            // internal
            EasyUASubscriber.LogEntry += EasyUASubscriberOnLogEntry;
            // The health test builds the subscriber if needed and delegates to its
            // IComponentHealth; when the subscriber offers none, the test does nothing.
            _componentHealth = new ActionDefinedComponentHealth(() =>
            {
                GetUnlicensedSubscriber().GetService<IComponentHealth>()?.TestHealth();
            });
            // The browse service is created only when first requested; the create-point and
            // subscribe-point services are created immediately.
            _lazyPubSubBrowsePointService = new Lazy<UAPubSubBrowsePointService>(() => new UAPubSubBrowsePointService(this));
            _pubSubCreatePointService = new UAPubSubCreatePointService(this);
            _pubSubSubscribePointService = new UAPubSubSubscribePointService(this);
        }

        /// <summary>
        /// Releases the unmanaged resources used by the object and optionally releases the managed resources.
        /// </summary>
        /// <remarks>
        /// This method gets called from the <see cref="Component.Dispose()"/> method and from the finalizer.
        /// </remarks>
        protected override void Dispose(bool disposing)
        {
            // The flag makes the unhooking below run once even if Dispose is called repeatedly.
            // The static LogEntry subscription made in Construct keeps a reference to this
            // component until it is removed here.
            if (!_disposed)
            {
                if (disposing)
                {
                    // Only the reference to the cached subscriber is cleared; the subscriber
                    // itself is not disposed here.
                    _subscriber = null;
                }

                // unhook events
                EasyUASubscriber.LogEntry -= EasyUASubscriberOnLogEntry;
                // Set after unhooking so that a second call skips the block entirely.
                _disposed = true;
            }
            // base
            base.Dispose(disposing);
        }
        #endregion

        #region Overridden Member Functions (from XmlSerializable)
        /// <summary>
        /// Reads XML element from the specified <see cref="XmlReader" />.
        /// </summary>
        protected override void ReadXmlElement
        (
            [NotNull] XmlReader reader
        )
        {
            // The base class reads its own elements first, so the order here must match the order
            // WriteXmlElement writes them.
            base.ReadXmlElement(reader); // base

            // A fresh default instance is supplied as the fallback value, and assignment goes
            // through the property setters into the current configuration.
            SubscriberInstanceParameters = reader.DeserializeWithDefault<EasyUASubscriberInstanceParameters>(nameof(SubscriberInstanceParameters),
                XmlNs, new EasyUASubscriberInstanceParameters());

            SubscriberIsolatedParameters = reader.DeserializeWithDefault<EasyUASubscriberAdaptableParameters>(nameof(SubscriberIsolatedParameters),
                XmlNs, new EasyUASubscriberAdaptableParameters());
        }

        /// <summary>
        /// Writes XML element to the specified <see cref="XmlWriter" />.
        /// </summary>
        protected override void WriteXmlElement
        (
            [NotNull] XmlWriter writer
        )
        {
            // The base elements are written first, matching the read order in ReadXmlElement.
            base.WriteXmlElement(writer); // base

            // A freshly built default instance is passed as the comparison value for each
            // parameter set.
            writer.SerializeWithDefault(nameof(SubscriberInstanceParameters),
                XmlNs, SubscriberInstanceParameters, new EasyUASubscriberInstanceParameters());
            writer.SerializeWithDefault(nameof(SubscriberIsolatedParameters),
                XmlNs, SubscriberIsolatedParameters, new EasyUASubscriberAdaptableParameters());
        }

        /// <summary>
        /// The namespace is derived from this object through
        /// ObjectUtilities.DataContractStaticNamespace and used for both reading and writing.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);
        #endregion

        [NotNull]
        private UAPubSubConnectivity DeepClone()
        {
            // Cloning relies on the copy constructor, so its copying rules apply to Clone as well.
            return new UAPubSubConnectivity(this);
        }

        #region Additional private methods

        private void EasyUASubscriberOnLogEntry
        (
            [NotNull] object sender,
            [NotNull] LogEntryEventArgs logEntryEventArgs
        )
        {
            // Because the source event is static, entries from it reach every live component, and
            // each re-raises them with itself as sender.
            LogEntry?.Invoke(this, logEntryEventArgs);
        }

        [NotNull]
        private IEasyUASubscriber ObtainSubscriber()
        {
            // Shared parameters go to the static EasyUASubscriber.SharedParameters, so they apply
            // process-wide rather than per component; that is why a change to them marks
            // RestartNeeded.
            EasyUASubscriber.SharedParameters = Configuration.SharedParameters;
            // The selector is keyed by this class's full type name, with the empty-string fallback
            // for a null FullName, and always requests an isolated subscriber using the configured
            // instance and isolated parameters.
            var selector = new EasyUASubscriberSelector(typeof(UAPubSubConnectivity).FullName ?? "")
            {
                InstanceParameters = Configuration.InstanceParameters,
                Isolated = true,
                IsolatedParameters = Configuration.IsolatedParameters
            };
            // The licensing context held by this component and the alias provider captured at
            // field initialization travel with the selector to the provider.
            var result = EasyUASubscriberProvider.Instance.ProvideObject((selector, ((ILicensingContextHolder)this).Context, _aliasProvider));
            return result;
        }

        private void OnConfigurationChanged([NotNull] UAPubSubConnectivityConfiguration oldValue)
        {
            // Only a change in shared parameters requires a restart; the other parameter sets take
            // effect through rebuilding the subscriber.
            if (_configuration.SharedParameters != oldValue.SharedParameters)
                RestartNeeded = true;

            // Clearing the cache makes the next access build a subscriber from the new
            // configuration.
            _subscriber = null;

            // Raised after the state update, so handlers already see the new configuration.
            ConfigurationPartsChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion


        #region Serialization
        private void ResetConfiguration()
        {
            // DefaultConfiguration yields a new object on each read, so the component never shares
            // its configuration with another reset component.
            Configuration = DefaultConfiguration;
        }

        /// <summary>
        /// Compared against a freshly built default configuration with the != operator.
        /// </summary>
        private bool ShouldSerializeConfiguration()
        {
            return Configuration != DefaultConfiguration;
        }

        private void ResetSubscriberInstanceParameters()
        {
            // Resetting and the serialization test for the parameter properties are delegated to
            // the configuration object that stores them.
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

        #region Private fields
        /// <summary>
        /// Created in Construct; returned from GetService for IComponentHealth.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private IComponentHealth _componentHealth;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _disposed;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private Lazy<UAPubSubBrowsePointService> _lazyPubSubBrowsePointService;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private UAPubSubCreatePointService _pubSubCreatePointService;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private UAPubSubSubscribePointService _pubSubSubscribePointService;
        /// <summary>
        /// Null until first built and again after a configuration change or Dispose; guarded by
        /// _serialize when read or created.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [CanBeNull] private IEasyUASubscriber _subscriber;
        /// <summary>
        /// Taken from the aliasing management singleton when the component is constructed, and
        /// passed along when the subscriber is obtained.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private IAliasProvider _aliasProvider = BriviNex.BaseLib.Aliasing.Internal.AliasingManagement.Instance.AliasRepository;
        /// <summary>
        /// Starts as a fresh default configuration, so Configuration is never null even before any
        /// assignment.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private UAPubSubConnectivityConfiguration _configuration = DefaultConfiguration;
        /// <summary>
        /// Lock object used only by GetUnlicensedSubscriber to serialize creation and reading of
        /// the cached subscriber.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] [NotNull] private readonly object _serialize = new object();
        #endregion
    }
}
