using JetBrains.Annotations;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.AddressSpace;
using BriviNex.BaseLib.Connectivity.Point.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.LiveBinding;
using BriviNex.BaseLib.Network.Management;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Widgets.Licensing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Xml.Serialization;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Connectivity.Implementation;
using BriviNex.EasyOpc.DataAccess.Connectivity.Internal;
using BriviNex.EasyOpc.DataAccess.Engine;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.Navigation.Internal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using BriviNex.BaseLib.Connectivity.Point;

namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
    /// <summary>The core part of <see cref="DAConnectivity"/>.</summary>
    [Serializable, ComVisible(false)]
    [Description("The core part of the DAConnectivity object.")]
    [DisplayName("OPC Data Access and XML-DA Connectivity Core")]
    public partial class DAConnectivityCore : ConnectivityBase, IConfigurationService, ILicenseInfoProvider, ILoggingHandler, ISupportInitialize, IValueEquatable
    {
        // Initializes the license capabilities object.
        static DAConnectivityCore() { GC.KeepAlive(typeof(EasyOpcCapabilities)); }



        /// <summary>
        /// Default constructor.
        /// </summary>
        protected DAConnectivityCore()
        {
        }

        /// <summary>
        /// Designer constructor (the component adds itself to the container).
        /// </summary>
        /// <param name="container">The container.</param>
        protected DAConnectivityCore([NotNull] IContainer container)
            : base(Always.PassThroughNonNull(container, nameof(container)))
        {
        }

        /// <summary>
        /// Deserialization constructor: restores what <see cref="GetObjectData"/> writes.
        /// </summary>
        protected DAConnectivityCore([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, nameof(info)), context)
        {
            ItemReadParametersTemplate = (DAItemPointReadParameters)info.GetValue(nameof(ItemReadParametersTemplate), typeof(DAItemPointReadParameters));
            ItemSubscribeParametersTemplate = (DAItemPointSubscribeParameters)info.GetValue(nameof(ItemSubscribeParametersTemplate), typeof(DAItemPointSubscribeParameters));
            ItemWriteParametersTemplate = (DAItemPointWriteParameters)info.GetValue(nameof(ItemWriteParametersTemplate), typeof(DAItemPointWriteParameters));
            ClientInstanceParameters = (EasyDAInstanceParameters)info.GetValue(nameof(ClientInstanceParameters), typeof(EasyDAInstanceParameters));
            ClientIsolatedParameters = (EasyDAAdaptableParameters)info.GetValue(nameof(ClientIsolatedParameters), typeof(EasyDAAdaptableParameters));
        }

        /// <summary>
        /// The type aliases of the points (the former body of the default constructor set the fields that are now
        /// initialized where they are declared: the base constructor calls the virtual <see cref="Construct"/>, which
        /// uses them, before any constructor body of this class runs).
        /// </summary>
        [NotNull]
        private static TypeAliasingDictionary CreateTypeAliasing()
        {
            var typeAliasing = new TypeAliasingDictionary(StringComparer.InvariantCultureIgnoreCase);
            typeAliasing.Add("di", typeof(DAItemPoint));
            typeAliasing.Add("opcdaitem", typeof(DAItemPoint));
            typeAliasing.Add("dp", typeof(DAPropertyPoint));
            typeAliasing.Add("opcdaproperty", typeof(DAPropertyPoint));
            return typeAliasing;
        }

        /// <summary>
        /// Copy constructor (used by <see cref="DeepClone"/>): a new instance with a copy of the configuration and
        /// the same alias provider; the client is not shared, the copy obtains its own.
        /// </summary>
        /// <param name="connectivity">The instance to copy from.</param>
        protected DAConnectivityCore([NotNull] DAConnectivityCore connectivity) : this()
        {
            Always.RequiresNotNull(connectivity, nameof(connectivity));
            _aliasProvider = connectivity._aliasProvider;
            _configuration = (DAConnectivityConfiguration)connectivity._configuration.Clone();
        }






        /// <summary>
        /// Gets the default configuration.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static DAConnectivityConfiguration DefaultConfiguration => DAConnectivityConfiguration.Default;



        #region ValueEquals


        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }



        /// <summary>
        /// Gets or sets the configuration settings.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [Browsable(false)]
        [Description("The configuration data.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DAConnectivityConfiguration Configuration
        {
            [Pure]
            get
            {
                return _configuration;
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                var oldValue = _configuration;
                _configuration = value;
                if (!_configuration.Equals(oldValue))
                    OnConfigurationChanged(oldValue);
            }
        }



        /// <summary>
        /// Gets or sets the template for item read parameters. The template is used when creating a new read point.
        /// </summary>
        [NotNull, ValidValues(typeof(DAItemPointReadParameters))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Category("Templates")]
        [Description("Template for OPC item read parameters in newly added bindings.")]
        [DisplayName("Item Read Parameters Template")]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DAItemPointReadParameters ItemReadParametersTemplate
        {
            [Pure]
            get
            {
                return Configuration.ItemReadParametersTemplate;
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                Configuration.ItemReadParametersTemplate = value;
            }
        }



        /// <summary>
        /// Gets or sets the template for item subscribe parameters. The template is used when creating a new subscribe point.
        /// </summary>
        [NotNull, ValidValues(typeof(DAItemPointSubscribeParameters))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Category("Templates")]
        [Description("Template for OPC item subscribe parameters in newly added bindings.")]
        [DisplayName("Item Subscribe Parameters Template")]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DAItemPointSubscribeParameters ItemSubscribeParametersTemplate
        {
            [Pure]
            get
            {
                return Configuration.ItemSubscribeParametersTemplate;
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                Configuration.ItemSubscribeParametersTemplate = value;
            }
        }



        /// <summary>
        /// Gets or sets the template for item write parameters. The template is used when creating a new write point.
        /// </summary>
        [NotNull, ValidValues(typeof(DAItemPointWriteParameters))]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [Category("Templates")]
        [Description("Template for OPC item write parameters in newly added bindings.")]
        [DisplayName("Item Write Parameters Template")]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DAItemPointWriteParameters ItemWriteParametersTemplate
        {
            [Pure]
            get
            {
                return Configuration.ItemWriteParametersTemplate;
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                Configuration.ItemWriteParametersTemplate = value;
            }
        }



        /// <summary>
        /// Gets or sets the client instance parameters.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [Category("Selector")]
        [DisplayName("Client Instance Parameters")]
        [Description("Client instance parameters.")]
        [DataMember]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EasyDAInstanceParameters ClientInstanceParameters
        {
            get
            {
                return Configuration.InstanceParameters;
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                Configuration.InstanceParameters = value;
            }
        }



        /// <summary>
        /// Gets or sets the client isolated parameters.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [Category("Selector")]
        [DisplayName("Client Isolated Parameters")]
        [Description("Client isolated parameters.")]
        [DataMember]
        [RefreshProperties(RefreshProperties.All)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EasyDAAdaptableParameters ClientIsolatedParameters
        {
            get
            {
                return Configuration.IsolatedParameters;
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                Configuration.IsolatedParameters = value;
            }
        }



        /// <summary>
        /// Indicates whether this instance is value-equal to another one.
        /// </summary>
        /// <param name="other">The object to compare with this instance.</param>
        /// <returns>True if the objects are value-equal; false otherwise.</returns>
        public bool ValueEquals([CanBeNull] DAConnectivityCore other)
        {
            if (other == null) return false;
            if (other == this) return true;

            return
                base.ValueEquals(other) &&
                ItemReadParametersTemplate.Equals(other.ItemReadParametersTemplate) &&
                ItemSubscribeParametersTemplate.Equals(other.ItemSubscribeParametersTemplate) &&
                ItemWriteParametersTemplate.Equals(other.ItemWriteParametersTemplate) &&
                ClientInstanceParameters.Equals(other.ClientInstanceParameters) &&
                ClientIsolatedParameters.Equals(other.ClientIsolatedParameters);
        }
        #endregion



        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            return "OPC Data Access and XML-DA";
        }



        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public override object Clone()
        {
            return DeepClone();
        }



        #region IConfigurationService members
        /// <summary>
        /// A collection of configuration parts, keyed by their full type names.
        /// </summary>
        [Description("A collection of configuration parts, keyed by their full type names.")]
        ConfigurationPartCollection IConfigurationService.ConfigurationParts
        {
            get
            {
                var result = new ConfigurationPartCollection
                {
                    Configuration
                };
                return result;
            }

            set
            {
                Always.RequiresAllNotNull(value, nameof(value));
                var part = value.Find<DAConnectivityConfiguration>();
                Configuration = part ?? throw new ArgumentNullException(nameof(value), Resource1.DAConnectivity_Configuration_NotADAConnectivityConfiguration).SetErrorId("BriviNex.{5A7ED1E8}");
            }
        }



        /// <summary>
        /// Types of configuration parts supported by this service.
        /// </summary>
        [Description("Types of configuration parts supported by this service.")]
        IEnumerable<Type> IConfigurationService.PartTypes => typeof(DAConnectivityConfiguration).One();



        /// <summary>
        /// Indicates whether an application restart is needed for the configuration changes to take effect.
        /// </summary>
        [DefaultValue(false)]
        [PropertyBehavior(true)]
        [Description("Indicates whether an application restart is needed for the configuration changes to take effect.")]
        [DisplayName("Restart Needed")]
        public bool RestartNeeded { get; set; }



        /// <summary>
        /// Occurs when a configuration part changes.
        /// </summary>
        [Description("Occurs when a configuration part changes.")]
        [DisplayName("Configuration Parts Changed")]
        [field: NonSerialized]
        public event EventHandler ConfigurationPartsChanged;
        #endregion



        #region ILicenseInfoProvider members
        /// <summary>
        /// License information (which is basically already in the license string, and also there is the LicenseInfo component).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Editor("BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(UITypeEditor))]
        [Description("Provides dictionary of license data fields and their values.")]
        [DisplayName("License Info")]
        public StringObjectDictionary LicenseInfo
        {
            get
            {
                var licenseInfoProvider = GetUnlicensedClient().GetService<ILicenseInfoProvider>();
                return licenseInfoProvider?.LicenseInfo ?? new StringObjectDictionary();
            }
        }
        #endregion



        #region ILoggingHandler members
        /// <summary>
        /// Event delegate that provides logging.
        /// </summary>
        [Description("Raised for each loggable entry originating in the source.")]
        [DisplayName("Log Entry")]
        [field: NonSerialized]
        public event LogEntryEventHandler LogEntry;
        #endregion



        #region GetObjectData
        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination (see StreamingContext) for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            base.GetObjectData(info, context);
            info.AddValue(nameof(ItemReadParametersTemplate), ItemReadParametersTemplate);
            info.AddValue(nameof(ItemSubscribeParametersTemplate), ItemSubscribeParametersTemplate);
            info.AddValue(nameof(ItemWriteParametersTemplate), ItemWriteParametersTemplate);
            info.AddValue(nameof(ClientInstanceParameters), ClientInstanceParameters);
            info.AddValue(nameof(ClientIsolatedParameters), ClientIsolatedParameters);
        }
        #endregion



        #region ISupportInitialize members
        /// <summary>Begins the initialization.</summary>
        public void BeginInit()
        {
            ResetItemReadParametersTemplate();
            ResetItemSubscribeParametersTemplate();
            ResetItemWriteParametersTemplate();
        }



        /// <summary>Ends the initialization.</summary>
        public void EndInit()
        {
        }
        #endregion



        /// <summary>
        /// Returns an object that represents a service provided by this component.
        /// </summary>
        /// <param name="serviceType">The type of service object that the caller wants.</param>
        /// <returns>An object that represents a service provided by this component.</returns>
        public override object GetService(Type serviceType)
        {
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            if ((serviceType == typeof(IConfigurationService)) || (serviceType == typeof(ILicenseInfoProvider)) || (serviceType == typeof(ILoggingHandler)))
            {
                return this;
            }
            if (serviceType == typeof(IAddressSpaceService))
            {
                return _addressSpaceService;
            }
            if (serviceType == typeof(IBrowsePointService))
            {
                return _browsePointService;
            }
            if (serviceType == typeof(IComponentHealth))
            {
                return _componentHealth;
            }
            if (serviceType == typeof(ICreateParametersService))
            {
                return _createParametersService;
            }
            if (serviceType == typeof(ICreatePointService))
            {
                return _createPointService;
            }
            if (serviceType == typeof(IInspectPointService))
            {
                return _inspectPointService;
            }
            if (serviceType == typeof(IReadPointService))
            {
                return _readPointService;
            }
            if (serviceType == typeof(ISubscribePointService))
            {
                return _subscribePointService;
            }
            if (serviceType == typeof(ITypeAliasing))
            {
                return _typeAliasing;
            }
            if (serviceType == typeof(IWritePointService))
            {
                return _writePointService;
            }
            if (serviceType == typeof(IXmlSerializationHints))
            {
                return _xmlSerializationHints;
            }
            return base.GetService(serviceType);
        }
        #region IValueEquatable members



        /// <summary>
        /// Indicates whether this instance is value-equal to another one.
        /// </summary>
        /// <param name="other">The object to compare with this instance.</param>
        /// <returns>True if the objects are value-equal; false otherwise, also when <paramref name="other" /> is null or of a different type.</returns>
        public bool ValueEquals(object other)
        {
            if (other == null) return false;
            if (this == other) return true;
            if (other.GetType() != this.GetType()) return false;

            return ValueEquals((DAConnectivityCore)other);
        }
        #endregion IValueEquatable members



        #region Protected and private part



        /// <summary>
        /// Gets the network management client.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal INetworkManagementClient NetworkManagementClient { get; } = BriviNex.BaseLib.Network.Management.NetworkManagementClient.SharedInstance;



        /// <summary>
        /// Gets licensed client.
        /// </summary>
        /// <returns>The client object.</returns>
        /// <exception cref="LicensingException">The client has not been licensed for these capabilities.</exception>
        [NotNull]
        [SuppressMessage("ReSharper", "ThrowsAnnotation")]
        [Throws(typeof(LicensingException))]
        internal IEasyDAClient GetLicensedClient()
        {
            EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "Connectivity2",
                "An OPC-DA Connectivity license (revision 2) is not granted. Obtain and install proper license to resolve this error.", "{5815B640}");
            if (this.IsInContextOfType(typeof(PointBinder)))
                EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "LiveBinding",
                    "An OPC-DA Live Binding license is not granted. Obtain and install proper license to resolve this error.", "{E618642C}");
            if (this.IsInContextOfType("ConnectivityRtdServerBase"))
                EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "RtdServer",
                    "An OPC-DA RTD Server license is not granted. Obtain and install proper license to resolve this error.", "{789D26AA}");
            if (this.IsInContextOfType("ConnectivityExplorer"))
                EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, "ConnectivityExplorer",
                    "An OPC-DA Connectivity Explorer license is not granted. Obtain and install proper license to resolve this error.", "{E63F03FB}");
            return GetUnlicensedClient();
        }



        /// <summary>
        /// Gets unlicensed client.
        /// </summary>
        /// <returns>The client object.</returns>
        [NotNull]
        private IEasyDAClient GetUnlicensedClient()
        {
            lock (_serialize)
            {
                if (_client == null)
                    _client = ObtainClient();
                return _client;
            }
        }



        /// <summary>
        /// Called after constructor when the object is associated with a component host.
        /// </summary>
        protected override void Construct()
        {
            base.Construct();
            EasyDAClientCore.LogEntry += EasyDAClientOnLogEntry;


            _addressSpaceService = new AddressSpaceService(this);
            _browsePointService = new DABrowsePointService(this);
            _componentHealth = new ActionDefinedComponentHealth(() =>
                GetUnlicensedClient().GetService<IComponentHealth>()?.TestHealth());
            _createParametersService = new CreateParametersService(this);
            _createPointService = new CreatePointService(this);
            _inspectPointService = new InspectPointService(this);
            _readPointService = new ReadPointService(this);
            _subscribePointService = new SubscribePointService(this);
            _writePointService = new WritePointService(this);



            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("bl", "http://schemas.datacontract.org/2004/07/BriviNex.BaseLib"));
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("n", "http://schemas.datacontract.org/2004/07/BriviNex.BaseLib.Navigation"));
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("eo", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc"));
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("da", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess"));
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("c", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess.Connectivity"));
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("e", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess.Engine"));
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("om", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess.OperationModel"));
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("e", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.Engine"));

            ResetItemReadParametersTemplate();
            ResetItemSubscribeParametersTemplate();
            ResetItemWriteParametersTemplate();
        }



        /// <summary>
        /// Called when the instance is being disposed.
        /// </summary>
        /// <param name="disposing">True when the instance is being disposed; false when the instance is being finalized.</param>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _client = null;
                }
                EasyDAClientCore.LogEntry -= EasyDAClientOnLogEntry;
                _disposed = true;
            }
            base.Dispose(disposing);
        }



        /// <summary>
        /// Method that has to be implemented by derived types that takes care of deserialization.
        /// This method is called after a serialization event has occurred.
        /// The reader should be positioned at the element with the namespace.
        /// The implementation of the method should not read past this element before returning.
        /// </summary>
        /// <param name="reader">The reader object to use.</param>
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            base.ReadXmlElement(reader);

            ItemReadParametersTemplate = reader.DeserializeWithDefault("ItemReadParametersTemplate", XmlNs,
                DAConnectivityConfiguration.DefaultItemReadParametersTemplate);
            ItemSubscribeParametersTemplate = reader.DeserializeWithDefault("ItemSubscribeParametersTemplate", XmlNs,
                DAConnectivityConfiguration.DefaultItemSubscribeParametersTemplate);
            ItemWriteParametersTemplate = reader.DeserializeWithDefault("ItemWriteParametersTemplate", XmlNs,
                DAConnectivityConfiguration.DefaultItemWriteParametersTemplate);
            ClientInstanceParameters = reader.DeserializeWithDefault("ClientInstanceParameters", XmlNs,
                new EasyDAInstanceParameters());
            ClientIsolatedParameters = reader.DeserializeWithDefault("ClientIsolatedParameters", XmlNs,
                new EasyDAAdaptableParameters());
        }



        /// <summary>
        /// Method that has to be implemented by derived types that takes care of serialization.
        /// The implementation of the method should produce just the element itself without "wrapper" element tags.
        /// </summary>
        /// <param name="writer">The writer object to use.</param>
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            base.WriteXmlElement(writer);

            writer.SerializeWithDefault("ItemReadParametersTemplate", XmlNs, ItemReadParametersTemplate,
                DAConnectivityConfiguration.DefaultItemReadParametersTemplate);
            writer.SerializeWithDefault("ItemSubscribeParametersTemplate", XmlNs, ItemSubscribeParametersTemplate,
                DAConnectivityConfiguration.DefaultItemSubscribeParametersTemplate);
            writer.SerializeWithDefault("ItemWriteParametersTemplate", XmlNs, ItemWriteParametersTemplate,
                DAConnectivityConfiguration.DefaultItemWriteParametersTemplate);
            writer.SerializeWithDefault("ClientInstanceParameters", XmlNs, ClientInstanceParameters,
                new EasyDAInstanceParameters());
            writer.SerializeWithDefault("ClientIsolatedParameters", XmlNs, ClientIsolatedParameters,
                new EasyDAAdaptableParameters());
        }



        /// <summary>
        /// XML namespace for serialization and deserialization data contracts in this object.
        /// </summary>
        [NotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);



        /// <summary>
        /// Makes a deep copy of this object.
        /// </summary>
        /// <returns>The new object.</returns>
        [NotNull]
        private DAConnectivityCore DeepClone()
        {
            return new DAConnectivityCore(this);
        }



        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }



        /// <summary>
        /// Obtains the client.
        /// </summary>
        /// <returns>The client.</returns>
        [NotNull]
        [Throws(typeof(LicensingException))]
        private IEasyDAClient ObtainClient()
        {
            EasyDAClientCore.SharedParameters = Configuration.SharedParameters;
            var selector = new EasyDAClientSelector(typeof(DAConnectivityCore).FullName ?? "")
            {
                InstanceParameters = Configuration.InstanceParameters,
                Isolated = true,
                IsolatedParameters = Configuration.IsolatedParameters
            };

            return EasyDAClientCoreProvider.Instance.ProvideObject((selector, Context, _aliasProvider));
        }



        /// <summary>
        /// Called when the Configuration property changes.
        /// </summary>
        /// <param name="oldValue">The old property value.</param>
        private void OnConfigurationChanged([NotNull] DAConnectivityConfiguration oldValue)
        {
            if (_configuration.SharedParameters != oldValue.SharedParameters)
                RestartNeeded = true;

            _client = null;

            ConfigurationPartsChanged?.Invoke(this, EventArgs.Empty);
        }



        private void EasyDAClientOnLogEntry(
            [CanBeNull] object sender,
            [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            LogEntry?.Invoke(this, logEntryEventArgs);
        }

        private void ResetItemReadParametersTemplate()
        {
            Configuration.ResetItemReadParametersTemplate();
        }



        private bool ShouldSerializeItemReadParametersTemplate()
        {
            return Configuration.ShouldSerializeItemReadParametersTemplate();
        }



        private void ResetItemSubscribeParametersTemplate()
        {
            Configuration.ResetItemSubscribeParametersTemplate();
        }



        private bool ShouldSerializeItemSubscribeParametersTemplate()
        {
            return Configuration.ShouldSerializeItemSubscribeParametersTemplate();
        }



        private void ResetItemWriteParametersTemplate()
        {
            Configuration.ResetItemWriteParametersTemplate();
        }



        private bool ShouldSerializeItemWriteParametersTemplate()
        {
            return Configuration.ShouldSerializeItemWriteParametersTemplate();
        }



        private void ResetConfiguration()
        {
            Configuration = DefaultConfiguration;
        }



        private bool ShouldSerializeConfiguration()
        {
            return Configuration != DefaultConfiguration;
        }



        private void ResetClientInstanceParameters()
        {
            Configuration.ResetInstanceParameters();
        }



        private bool ShouldSerializeClientInstanceParameters()
        {
            return Configuration.ShouldSerializeInstanceParameters();
        }



        private void ResetClientIsolatedParameters()
        {
            Configuration.ResetIsolatedParameters();
        }



        private bool ShouldSerializeClientIsolatedParameters()
        {
            return Configuration.ShouldSerializeIsolatedParameters();
        }



        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private AddressSpaceService _addressSpaceService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IAliasProvider _aliasProvider = AliasingManagement.Instance.AliasRepository;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DABrowsePointService _browsePointService;

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IEasyDAClient _client;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private IComponentHealth _componentHealth;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private DAConnectivityConfiguration _configuration = DefaultConfiguration;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private CreateParametersService _createParametersService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private CreatePointService _createPointService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disposed;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private InspectPointService _inspectPointService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private ReadPointService _readPointService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private SubscribePointService _subscribePointService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        private readonly TypeAliasingDictionary _typeAliasing = CreateTypeAliasing();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private WritePointService _writePointService;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly XmlSerializationHints _xmlSerializationHints = new XmlSerializationHints();



        #region Inner service classes

        private class AddressSpaceService : DAConnectivityInnerService, IAddressSpaceService
        {
            public AddressSpaceService([NotNull] DAConnectivityCore connectivity)
                : base(connectivity.PassThroughNonNull(nameof(connectivity)))
            {
            }

            public INavigable CreateAddressSpaceNavigable()
            {
                return new DAAddressSpaceNavigable(Connectivity.GetLicensedClient);
            }
        }

        private class CreateParametersService : DAConnectivityInnerService, ICreateParametersService
        {
            public CreateParametersService([NotNull] DAConnectivityCore connectivity)
                : base(connectivity.PassThroughNonNull(nameof(connectivity)))
            {
            }

            public IEnumerable<Type> Types => new[]
            {
                typeof(DAItemPointReadParameters),
                typeof(DAItemPointSubscribeParameters),
                typeof(DAItemPointWriteParameters)
            };

            public object CreateObject(Type type)
            {
                ICloneable result;
                if (type == typeof(DAItemPointReadParameters))
                {
                    result = Connectivity.ItemReadParametersTemplate;
                }
                else if (type == typeof(DAItemPointSubscribeParameters))
                {
                    result = Connectivity.ItemSubscribeParametersTemplate;
                }
                else if (type == typeof(DAItemPointWriteParameters))
                {
                    result = Connectivity.ItemWriteParametersTemplate;
                }
                else
                {
                    // We could create by copying but let's not make it too polymorphic.
                    throw new ArgumentException(String.Format(
                        CultureInfo.CurrentCulture,
                        "OPC-DA connectivity create parameters service cannot create parameters of type \"{0}\".", type))
                        .SetErrorId("BriviNex.{8FE0B681}");
                }
                return result.Clone();
            }
        }

        private class CreatePointService : DAConnectivityInnerService, ICreatePointService
        {
            public CreatePointService([NotNull] DAConnectivityCore connectivity)
                : base(connectivity.PassThroughNonNull(nameof(connectivity)))
            {
            }

            [Description("Types of points that can be created."), Editor("System.ComponentModel.Design.CollectionEditor, System.Design", typeof(UITypeEditor))]
            public IEnumerable<Type> Types => new[] { typeof(DAItemPoint), typeof(DAPropertyPoint) };

            public object CreateObject(Type type)
            {
                if (type == typeof(DAItemPoint))
                {
                    return new DAItemPoint();
                }
                if (type == typeof(DAPropertyPoint))
                {
                    return new DAPropertyPoint();
                }
                throw new ArgumentException(String.Format(
                    CultureInfo.CurrentCulture,
                    "OPC-DA connectivity create point service cannot create a point of type \"{0}\".", type))
                    .SetErrorId("BriviNex.{AB59829E}");
            }
        }

        private class InspectPointService : DAConnectivityInnerService, IInspectPointService
        {
            public InspectPointService([NotNull] DAConnectivityCore connectivity)
                : base(connectivity.PassThroughNonNull(nameof(connectivity)))
            {
            }

            public bool Supports(Type pointType)
            {
                return pointType == typeof(DAItemPoint) ||
                    pointType == typeof(DAPropertyPoint);
            }

            public bool IsDemo(object point)
            {
                if (!(point is DAPoint daPoint))
                    throw new NotSupportedException().SetErrorId("BriviNex.{3782A361}");
                var serverDescriptor = daPoint.ServerDescriptor;
                if (serverDescriptor.ProgId.Equals("BriviNex.KitServer.2", StringComparison.OrdinalIgnoreCase))
                    return true;
                if (serverDescriptor.UrlString == "http://opcxml.demo.example/XmlDaSampleServer/Service.asmx")
                    return true;
                return false;
            }
        }

        private class ReadPointService : DAConnectivityInnerService, IReadPointService
        {
            public ReadPointService([NotNull] DAConnectivityCore connectivity)
                : base(connectivity.PassThroughNonNull(nameof(connectivity)))
            {
            }

            public bool Supports(Type pointType)
            {
                return pointType == typeof(DAItemPoint) ||
                    pointType == typeof(DAPropertyPoint);
            }

            public Type GetArgumentsType(Type pointType)
            {
                if (pointType == typeof(DAItemPoint))
                {
                    return typeof(DAItemPointReadArguments);
                }
                if (pointType == typeof(DAPropertyPoint))
                {
                    return typeof(DAPropertyPointReadArguments);
                }
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "OPC-DA connectivity read point service cannot provide arguments type for a point of type \"{0}\".", pointType))
                    .SetErrorId("BriviNex.{0B6AB533}");
            }

            public Type GetParametersType(Type pointType)
            {
                if (pointType == typeof(DAItemPoint))
                {
                    return typeof(DAItemPointReadParameters);
                }
                if (pointType == typeof(DAPropertyPoint))
                {
                    return typeof(object);
                }
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "OPC-DA connectivity read point service cannot provide parameters type for a point of type \"{0}\".", pointType))
                    .SetErrorId("BriviNex.{9B542E7E}");
            }

            [SuppressMessage("ReSharper", "InconsistentNaming")]
            public bool Succeeded(object point, object arguments) =>
                ((ResultArguments)arguments).Exception == null;

            public IPointReader CreateReader()
            {
                try
                {
                    return new DAPointReader(Connectivity);
                }
                catch (LicensingException exception)
                {
                    return new FailingPointReader(o => ((ResultArguments)o).Assign(exception));
                }
            }
        }

        private class SubscribePointService : DAConnectivityInnerService, ISubscribePointService
        {
            public SubscribePointService([NotNull] DAConnectivityCore connectivity)
                : base(connectivity.PassThroughNonNull(nameof(connectivity)))
            {
            }

            public bool Supports(Type pointType)
            {
                return pointType == typeof(DAItemPoint) ||
                    pointType == typeof(DAPropertyPoint);
            }

            public Type GetArgumentsType(Type pointType)
            {
                if (pointType == typeof(DAItemPoint))
                {
                    return typeof(DAItemPointSubscribeArguments);
                }
                if (pointType == typeof(DAPropertyPoint))
                {
                    return typeof(DAPropertyPointReadArguments);
                }
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "OPC-DA connectivity subscribe point service cannot provide arguments type for a point of type \"{0}\".", pointType))
                    .SetErrorId("BriviNex.{D45A34B2}");
            }

            public Type GetParametersType(Type pointType)
            {
                if (pointType == typeof(DAItemPoint))
                {
                    return typeof(DAItemPointSubscribeParameters);
                }
                if (pointType == typeof(DAPropertyPoint))
                {
                    return typeof(object);
                }
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "OPC-DA connectivity subscribe point service cannot provide parameters type for a point of type \"{0}\".", pointType))
                    .SetErrorId("BriviNex.{CDE6C395}");
            }

            [SuppressMessage("ReSharper", "InconsistentNaming")]
            public bool Succeeded(object point, object arguments) =>
                ((ResultArguments)arguments).Exception == null;

            public IPointSubscriber CreateSubscriber()
            {
                try
                {
                    return new DAPointSubscriber(Connectivity);
                }
                catch (LicensingException exception)
                {
                    return new FailingPointSubscriber(o => ((ResultArguments)o).Assign(exception));
                }
            }
        }

        private class WritePointService : DAConnectivityInnerService, IWritePointService
        {
            public WritePointService([NotNull] DAConnectivityCore connectivity)
                : base(connectivity.PassThroughNonNull(nameof(connectivity)))
            {
            }

            public bool Supports(Type pointType)
            {
                return pointType == typeof(DAItemPoint);
            }

            public IPointWriter CreateWriter()
            {
                try
                {
                    return new DAPointWriter(Connectivity);
                }
                catch (LicensingException exception)
                {
                    return new FailingPointWriter(o => ((ResultArguments)o).Assign(exception));
                }
            }

            public Type GetArgumentsType(Type pointType)
            {
                if (pointType == typeof(DAItemPoint))
                {
                    return typeof(DAItemPointWriteArguments);
                }
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "OPC-DA connectivity write point service cannot provide arguments type for a point of type \"{0}\".", pointType))
                    .SetErrorId("BriviNex.{CEA55922}");
            }

            public Type GetParametersType(Type pointType)
            {
                if (pointType == typeof(DAItemPoint))
                {
                    return typeof(DAItemPointWriteParameters);
                }
                throw new ArgumentException(
                    String.Format(
                        CultureInfo.CurrentCulture,
                        "OPC-DA connectivity write point service cannot provide parameters type for a point of type \"{0}\".", pointType))
                    .SetErrorId("BriviNex.{66A62728}");
            }

            [SuppressMessage("ReSharper", "InconsistentNaming")]
            public bool Succeeded(object point, object arguments) =>
                ((ResultArguments)arguments).Exception == null;
        }
        #endregion

        #endregion Protected and private part
    }
}
