using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.AddressSpace;
using BriviNex.BaseLib.Connectivity.Point;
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
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.BaseLib.Xml.Serialization;
using BriviNex.Easy.Internal;
using BriviNex.EasyOpc.UA.Application;
using BriviNex.EasyOpc.UA.Application.Internal;
using BriviNex.EasyOpc.UA.Browsing.Internal;
using BriviNex.EasyOpc.UA.Connectivity.Implementation;
using BriviNex.EasyOpc.UA.Connectivity.Internal;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Internal;
using Testing = BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Connectivity;

using Diagnostics = System.Diagnostics;

/// <summary>
/// Connectivity to OPC UA servers.
/// </summary>
[Serializable]
[ComVisible(false)]
[Description(@"The core part of the UAConnectivity object.")]
[DisplayName(@"OPC Unified Architecture (Client-Server) Connectivity Core")]
public partial class UAConnectivityCore : ConnectivityBase, IConfigurationService, ILicenseInfoProvider, ILoggingHandler, ISupportInitialize, IValueEquatable
{
    /// <summary>
    /// A configuration with all property values set to the defaults.
    /// </summary>
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    [PropertyBehavior(true)]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    public static UAConnectivityConfiguration DefaultConfiguration => new ();

    /// <summary>
    /// Initializes a new instance of the class.
    /// </summary>
    protected UAConnectivityCore()
    {
    }

    /// <summary>
    /// The type aliases of the points (the former body of the default constructor set the fields that are now
    /// initialized where they are declared: the base constructor calls the virtual <see cref="Construct"/>, which
    /// uses them, before any constructor body of this class runs).
    /// </summary>
    [NotNull]
    private static TypeAliasingDictionary CreateTypeAliasing()
    {
        // Aliases are matched case-insensitively, so "UA" and "ua" both resolve to the attribute
        // point type.
        return new TypeAliasingDictionary(StringComparer.InvariantCultureIgnoreCase)
        {
            { "opcuaattribute", typeof(UAAttributePoint) },
            { "ua", typeof(UAAttributePoint) }
        };
    }

    /// <summary>
    /// Contains parameters that define the OPC UA application and its behavior.
    /// </summary>
    [Description(@"Contains parameters that define the OPC UA application and its behavior.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName(@"Application Parameters")]
    [PropertyBehavior(true)]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [RefreshProperties(RefreshProperties.All)]
    [Testing.ValidValues(typeof(UAClientServerApplicationParameters))]
    [Testing.ValidValues("BriviNex.EasyOpcFactory.UA.Engine.UAClientServerApplicationParametersInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public UAClientServerApplicationParameters ApplicationParameters
    {
        [Pure]
        get => Configuration.ApplicationParameters;
        set
        {
            Always.RequiresNotNull(value);
            Configuration.ApplicationParameters = value;
        }
    }

    /// <summary>
    /// Template for OPC attribute read parameters in newly added bindings.
    /// </summary>
    [Category("Templates")]
    [Description(@"Template for OPC attribute read parameters in newly added bindings.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName(@"Attribute Read Parameters Template")]
    [PropertyBehavior(true)]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [Testing.ValidValues(typeof(UAAttributePointReadParameters))]
    public UAAttributePointReadParameters AttributeReadParametersTemplate
    {
        [Pure]
        get => Configuration.AttributeReadParametersTemplate;
        set
        {
            Always.RequiresNotNull(value);
            Configuration.AttributeReadParametersTemplate = value;
        }
    }

    /// <summary>
    /// Template for OPC attribute subscribe parameters in newly added bindings.
    /// </summary>
    [Category("Templates")]
    [Description(@"Template for OPC attribute subscribe parameters in newly added bindings.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName(@"Attribute Subscribe Parameters Template")]
    [PropertyBehavior(true)]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [Testing.ValidValues(typeof(UAAttributePointSubscribeParameters))]
    public UAAttributePointSubscribeParameters AttributeSubscribeParametersTemplate
    {
        [Pure]
        get => Configuration.AttributeSubscribeParametersTemplate;
        set
        {
            Always.RequiresNotNull(value);
            Configuration.AttributeSubscribeParametersTemplate = value;
        }
    }

    /// <summary>
    /// Template for OPC attribute write parameters in newly added bindings.
    /// </summary>
    [Category("Templates")]
    [Description(@"Template for OPC attribute write parameters in newly added bindings.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName(@"Attribute Write Parameters Template")]
    [PropertyBehavior(true)]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [Testing.ValidValues(typeof(UAAttributePointWriteParameters))]
    public UAAttributePointWriteParameters AttributeWriteParametersTemplate
    {
        [Pure]
        get => Configuration.AttributeWriteParametersTemplate;
        set
        {
            Always.RequiresNotNull(value);
            Configuration.AttributeWriteParametersTemplate = value;
        }
    }

    /// <summary>
    /// Client instance parameters.
    /// </summary>
    [Category("Selector")]
    [DataMember]
    [Description(@"Client instance parameters.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName(@"Client Instance Parameters")]
    [PropertyBehavior(true)]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [RefreshProperties(RefreshProperties.All)]
    public EasyUAClientInstanceParameters ClientInstanceParameters
    {
        get => Configuration.InstanceParameters;
        set
        {
            Always.RequiresNotNull(value);
            Configuration.InstanceParameters = value;
        }
    }

    /// <summary>
    /// Client isolated parameters.
    /// </summary>
    [Category("Selector")]
    [DataMember]
    [Description(@"Client isolated parameters.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DisplayName(@"Client Isolated Parameters")]
    [PropertyBehavior(true)]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [RefreshProperties(RefreshProperties.All)]
    public EasyUAClientAdaptableParameters ClientIsolatedParameters
    {
        get => Configuration.IsolatedParameters;
        set
        {
            Always.RequiresNotNull(value);
            Configuration.IsolatedParameters = value;
        }
    }

    /// <summary>
    /// The configuration data.
    /// </summary>
    [Browsable(false)]
    [Description(@"The configuration data.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [PropertyBehavior(true)]
    [Testing.InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UAConnectivityConfiguration Configuration
    {
        [Pure]
        get => _configuration;
        set
        {
            Always.RequiresNotNull(value);
            var oldValue = _configuration;
            _configuration = value;
            // The comparison reads the new value through the property against the previous field
            // value, so the change handler runs only when the configurations differ by value;
            // assigning an equal configuration keeps the cached client and raises no event.
            if (!(Configuration.Equals(oldValue)))
            {
                OnConfigurationChanged(oldValue);
            }
        }
    }

    /// <summary>
    /// Returns a client instance selected by the current client parameters.
    /// </summary>
    [NotNull]
    [Throws(typeof(LicensingException))]
    [Throws(typeof(ObjectDisposedException))]
    public IEasyUAClient GetClient()
    {
        // Checking disposal first means a disposed object throws ObjectDisposedException before
        // any license check is made.
        Always.RequiresState<ObjectDisposedException>(!IsDisposed);
        // The base connectivity option is always validated; the options below are validated in
        // addition, depending on which context type this object is used in.
        EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, @"Connectivity2", @"An OPC-UA Connectivity license (revision 2) is not granted. Obtain and install proper license to resolve this error.", @"{A8A8A8E5}");
        if (((ILicensingContextHolder)this).IsInContextOfType(typeof(PointBinder)))
        {
            EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, @"LiveBinding", @"An OPC-UA Live Binding license is not granted. Obtain and install proper license to resolve this error.", @"{9D3F3567}");
        }
        if (((ILicensingContextHolder)this).IsInContextOfType(@"ConnectivityRtdServerBase"))
        {
            EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, @"RtdServer", @"An OPC-UA RTD Server license is not granted. Obtain and install proper license to resolve this error.", @"{C371B27D}");
        }
        if (((ILicensingContextHolder)this).IsInContextOfType(@"ConnectivityExplorer"))
        {
            EasyOpcCapabilities.Current.ValidateLicenseOption(this.GetStaticType(), this, @"ConnectivityExplorer", @"An OPC-UA Connectivity Explorer license is not granted. Obtain and install proper license to resolve this error.", @"{036034E8}");
        }
        // The client is handed out only after every applicable license check has passed; any
        // failing check throws instead.
        return GetUnlicensedClient();
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override string ToString()
    {
        return @"OPC Unified Architecture (Client-Server)";
    }

    /// <summary>
    /// Indicates whether this object has same value as another object of the same type.
    /// </summary>
    /// <param name="other">
    /// An object to compare with.
    /// </param>
    /// <returns>
    /// <b>true</b> if the objects have the same type and their property values are equal; otherwise <b>false</b>.
    /// </returns>
    public bool ValueEquals([CanBeNull] UAConnectivityCore other)
    {
        if (other is null)
        {
            return false;
        }
        if (ReferenceEquals(other, this))
        {
            return true;
        }
        // The application parameters are not compared here, so two objects differing only in those
        // are still value-equal.
        return base.ValueEquals(other)
               && AttributeReadParametersTemplate.Equals(other.AttributeReadParametersTemplate)
               && AttributeSubscribeParametersTemplate.Equals(other.AttributeSubscribeParametersTemplate)
               && AttributeWriteParametersTemplate.Equals(other.AttributeWriteParametersTemplate)
               && ClientInstanceParameters.Equals(other.ClientInstanceParameters)
               && ClientIsolatedParameters.Equals(other.ClientIsolatedParameters)
            ;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// A collection of configuration parts, keyed by their full type names.
    /// </summary>
    [Description(@"A collection of configuration parts, keyed by their full type names.")]
    ConfigurationPartCollection IConfigurationService.ConfigurationParts
    {
        get
        {
            // The collection always holds exactly one part, the current configuration object
            // itself.
            return new ConfigurationPartCollection { Configuration };
        }
        set
        {
            Always.RequiresAllNotNull(value);
            // A collection lacking an OPC UA connectivity configuration is rejected with
            // ArgumentNullException rather than leaving the configuration unchanged.
            Configuration = value.Find<UAConnectivityConfiguration>() ?? throw new ArgumentNullException("value", @"A configuration collection passed to OPC UA connectivity must contain an OPC UA connectivity configuration.").SetErrorId(@"BriviNex.{0D980CF1}");
        }
    }

    /// <summary>
    /// Types of configuration parts supported by this service.
    /// </summary>
    [Description(@"Types of configuration parts supported by this service.")]
    IEnumerable<Type> IConfigurationService.PartTypes => EnumerableUtilities.One(typeof(UAConnectivityConfiguration));

    /// <summary>
    /// Indicates whether an application restart is needed for the configuration changes to take effect.
    /// </summary>
    [DefaultValue(false)]
    [Description(@"Indicates whether an application restart is needed for the configuration changes to take effect.")]
    [DisplayName(@"Restart Needed")]
    [PropertyBehavior(true)]
    public bool RestartNeeded
    {
        get;
        set;
    }

    /// <summary>
    /// Occurs when a configuration changes.
    /// </summary>
    [field: NonSerialized]
    [Description(@"Occurs when a configuration changes.")]
    [DisplayName(@"Configuration Changed")]
    public event EventHandler? ConfigurationPartsChanged;

    /// <summary>
    /// Provides dictionary of license data fields and their values.
    /// </summary>
    [Description(@"Provides dictionary of license data fields and their values.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DisplayName(@"License Info")]
    [Editor(@"BriviNex.BaseLib.Forms.Design.ReadOnlyDictionaryPropertyGridFormEditor, BriviNex.BaseLibForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", @"System.Drawing.Design.UITypeEditor, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public StringObjectDictionary LicenseInfo => GetUnlicensedClient().GetService<ILicenseInfoProvider>()?.LicenseInfo ?? new ();

    /// <summary>
    /// Raised for each loggable entry originating in the source.
    /// </summary>
    [field: NonSerialized]
    [Description(@"Raised for each loggable entry originating in the source.")]
    [DisplayName(@"Log Entry")]
    public event LogEntryEventHandler? LogEntry;

    /// <summary>
    /// Returns serialization information with all of the data needed to reinstantiate this instance.
    /// </summary>
    /// <param name="info">
    /// The reference to holder of serialized data.
    /// </param>
    /// <param name="context">
    /// The reference to context information about the source or destination.
    /// This parameter is not used in this code element.
    /// </param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info);
        // The base data is added first; keys must stay identical to those read by the
        // deserialization constructor.
        base.GetObjectData(info, context);
        info.AddValue(@"AttributeReadParametersTemplate", AttributeReadParametersTemplate);
        info.AddValue(@"AttributeSubscribeParametersTemplate", AttributeSubscribeParametersTemplate);
        info.AddValue(@"AttributeWriteParametersTemplate", AttributeWriteParametersTemplate);
        // The keys here differ from the property names, so renaming a property does not change the
        // stored key.
        info.AddValue(@"InstanceParameters", ClientInstanceParameters);
        info.AddValue(@"IsolatedParameters", ClientIsolatedParameters);
    }

    /// <summary>
    /// Signals the client that its initialization is about to begin.
    /// </summary>
    public void BeginInit()
    {
        // Template defaults are restored before designer-driven property assignments, so values
        // not set during initialization keep their defaults.
        ResetApplicationParameters();
        ResetAttributeReadParametersTemplate();
        ResetAttributeSubscribeParametersTemplate();
        ResetAttributeWriteParametersTemplate();
    }

    /// <summary>
    /// Signals the client that initialization is complete.
    /// </summary>
    public void EndInit()
    {
    }

    /// <summary>
    /// Returns an object that implements the specified service.
    /// </summary>
    /// <param name="serviceType">
    /// Specifies the type of the service to retrieve.
    /// </param>
    /// <returns>
    /// An object that implements the service, or <b>null</b> if the service is not found.
    /// </returns>
    public override object? GetService(Type serviceType)
    {
        Always.RequiresNotNull(serviceType);
        if (typeof(IConfigurationService) == serviceType || typeof(ILicenseInfoProvider) == serviceType || typeof(ILoggingHandler) == serviceType)
        {
            return this;
        }
        if (typeof(IAddressSpaceService) == serviceType)
        {
            return _addressSpaceService;
        }
        if (typeof(IBrowsePointService) == serviceType)
        {
            return _browsePointService;
        }
        if (typeof(IComponentHealth) == serviceType)
        {
            return _componentHealth;
        }
        if (typeof(ICreateParametersService) == serviceType)
        {
            return _createParametersService;
        }
        if (typeof(ICreatePointService) == serviceType)
        {
            return _createPointService;
        }
        if (typeof(IInspectPointService) == serviceType)
        {
            return _inspectPointService;
        }
        if (typeof(IReadPointService) == serviceType)
        {
            return _readPointService;
        }
        if (typeof(ISubscribePointService) == serviceType)
        {
            return _subscribePointService;
        }
        if (typeof(ITypeAliasing) == serviceType)
        {
            return _typeAliasing;
        }
        if (typeof(IWritePointService) == serviceType)
        {
            return _writePointService;
        }
        if (typeof(IXmlSerializationHints) == serviceType)
        {
            return _xmlSerializationHints;
        }
        return base.GetService(serviceType);
    }

    /// <summary>
    /// Indicates whether this object has same value as another object of the same type.
    /// </summary>
    /// <param name="other">
    /// An object to compare with.
    /// </param>
    /// <returns>
    /// <b>true</b> if the objects have the same type and their property values are equal; otherwise <b>false</b>.
    /// </returns>
    public bool ValueEquals(object? other)
    {
        if (other is null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        // An exact runtime type match is required, so a derived instance never equals a base
        // instance even with identical values.
        if (other.GetType() != GetType())
        {
            return false;
        }
        return ValueEquals((UAConnectivityCore)other);
    }

    /// <summary>
    /// Does the actual construction.
    /// </summary>
    protected override void Construct()
    {
        // The base construction runs first; the services below receive this object and are
        // assigned before the templates are reset.
        base.Construct();
        // The handler is attached to a static event, so it keeps this instance reachable until
        // Dispose detaches it.
        EasyUAClientCore.LogEntry += EasyUAClientOnLogEntry;
        _addressSpaceService = new UAAddressSpaceService(this);
        _browsePointService = CreateBrowsePointService();
        // Health is evaluated lazily on each test, going through the unlicensed client so that a
        // health check triggers no license validation.
        _componentHealth = new ActionDefinedComponentHealth(() => GetUnlicensedClient().GetService<IComponentHealth>()?.TestHealth());
        _createParametersService = new UACreateParametersService(this);
        _createPointService = new UACreatePointService(this);
        _inspectPointService = new UAInspectPointService(this);
        _readPointService = new UAReadPointService(this);
        _subscribePointService = new UASubscribePointService(this);
        _writePointService = new UAWritePointService(this);
        // These prefixes are registered on every construction; constructing the same instance
        // twice would add them again.
        _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName(@"bl", @"http://schemas.datacontract.org/2004/07/BriviNex.BaseLib"));
        _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName(@"ua", @"http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA"));
        _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName(@"as", @"http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA.AddressSpace"));
        _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName(@"c", @"http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA.Connectivity"));
        _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName(@"e", @"http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA.Engine"));
        _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName(@"n", @"http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA.Navigation"));
        _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName(@"om", @"http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA.OperationModel"));
        // The configuration reset runs after the services exist, matching the reset sequence in
        // BeginInit.
        ResetApplicationParameters();
        ResetAttributeReadParametersTemplate();
        ResetAttributeSubscribeParametersTemplate();
        ResetAttributeWriteParametersTemplate();
    }

    /// <summary>
    /// Creates the browse point service.
    /// </summary>
    /// <returns>
    /// A browse point service.
    /// </returns>
    [NotNull]
    protected virtual UABrowsePointService CreateBrowsePointService()
    {
        return new UABrowsePointService(this);
    }

    /// <summary>
    /// Releases unmanaged resources and optionally releases managed resources
    /// </summary>
    /// <param name="disposing">
    /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        // The guard keeps a repeated Dispose from detaching the static handler twice, while the
        // base Dispose is still called every time.
        if (!_disposed)
        {
            if (disposing)
            {
                // Only the reference is released here; the client instance itself is not disposed
                // by this method.
                _client = null;
            }
            // Detaching happens even when finalizing, because the static event would otherwise
            // keep forwarding log entries to a dead object.
            EasyUAClientCore.LogEntry -= EasyUAClientOnLogEntry;
            _disposed = true;
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Reads the <see cref="XmlElementPersistable" /> information from the specified XML reader.
    /// </summary>
    /// <param name="reader">
    /// The XML reader from which to deserialize.
    /// </param>
    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader);
        base.ReadXmlElement(reader);
        // A missing element falls back to the configuration default, so older XML without these
        // elements still loads.
        AttributeReadParametersTemplate = reader.DeserializeWithDefault<UAAttributePointReadParameters>(@"AttributeReadParametersTemplate", XmlNs, UAConnectivityConfiguration.DefaultAttributeReadParametersTemplate);
        AttributeSubscribeParametersTemplate = reader.DeserializeWithDefault<UAAttributePointSubscribeParameters>(@"AttributeSubscribeParametersTemplate", XmlNs, UAConnectivityConfiguration.DefaultAttributeSubscribeParametersTemplate);
        AttributeWriteParametersTemplate = reader.DeserializeWithDefault<UAAttributePointWriteParameters>(@"AttributeWriteParametersTemplate", XmlNs, UAConnectivityConfiguration.DefaultAttributeWriteParametersTemplate);
        ClientInstanceParameters = reader.DeserializeWithDefault<EasyUAClientInstanceParameters>(@"ClientInstanceParameters", XmlNs, new EasyUAClientInstanceParameters());
        ClientIsolatedParameters = reader.DeserializeWithDefault<EasyUAClientAdaptableParameters>(@"ClientIsolatedParameters", XmlNs, new EasyUAClientAdaptableParameters());
    }

    /// <summary>
    /// Writes the <see cref="XmlElementPersistable" /> information to the specified XML writer.
    /// </summary>
    /// <param name="writer">
    /// The XML writer to which to serialize.
    /// </param>
    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer);
        base.WriteXmlElement(writer);
        // Values equal to the default are passed with that default, which lets the writer handle
        // default values separately; reading restores the same defaults.
        writer.SerializeWithDefault(@"AttributeReadParametersTemplate", XmlNs, AttributeReadParametersTemplate, UAConnectivityConfiguration.DefaultAttributeReadParametersTemplate);
        writer.SerializeWithDefault(@"AttributeSubscribeParametersTemplate", XmlNs, AttributeSubscribeParametersTemplate, UAConnectivityConfiguration.DefaultAttributeSubscribeParametersTemplate);
        writer.SerializeWithDefault(@"AttributeWriteParametersTemplate", XmlNs, AttributeWriteParametersTemplate, UAConnectivityConfiguration.DefaultAttributeWriteParametersTemplate);
        // New parameter objects serve as defaults here, so these rely on value equality, not
        // reference equality, for default detection.
        writer.SerializeWithDefault(@"ClientInstanceParameters", XmlNs, ClientInstanceParameters, new EasyUAClientInstanceParameters());
        writer.SerializeWithDefault(@"ClientIsolatedParameters", XmlNs, ClientIsolatedParameters, new EasyUAClientAdaptableParameters());
    }

    /// <summary>
    /// Creates the endpoint browseable.
    /// </summary>
    /// <param name="rootNode">The root node.</param>
    /// <returns>A browseable.</returns>
    /// <exception cref="System.ObjectDisposedException">This object already disposed.</exception>
    [NotNull]
    [Throws(typeof(ObjectDisposedException))]
    internal IBrowseable CreateEndpointBrowseable([NotNull] object rootNode)
    {
        // Each endpoint source passes GetClient rather than a client, so licensing is checked and
        // the current cached client used at browse time.
        var localEndpointBrowseable = new UALocalEndpointBrowseable(GetClient).LeavesToBranches(new List<Type> { typeof(IUAEndpointBrowseNode) }, false, false, true);
        var hostFolderBrowseable = new UAHostBrowseable(_networkManagementClient, false, UAEndpointBrowseType.Applications).LeavesToBranches(new List<Type> { typeof(UAHostBrowseNode) }, true, false, true);
        var networkFolderBrowseable = new UANetworkBrowseable().LeavesToBranches(new List<Type> { typeof(UANetworkBrowseNode) }, false, false, true);
        var networkEndpointBrowseable = new UANetworkEndpointBrowseable(GetClient).LeavesToBranches(new List<Type> { typeof(IUAEndpointBrowseNode) }, false, false, true);
        var globalEndpointBrowseable = new UAGlobalEndpointBrowseable(GetClient, UAApplicationTypes.Server).LeavesToBranches(new List<Type> { typeof(IUAEndpointBrowseNode) }, false, false, true);
        var gdsEndpointBrowseable = new UADefaultGdsBrowseable(GetClient).LeavesToBranches(new List<Type> { typeof(UAEndpointBrowseNode) }, false, false, true);

        // Several browseables are registered for the same node type, so browsing such a node
        // merges children from every associated source.
        var result = new CompositeBrowseable()
            .Associate(typeof(IUAEndpointBrowseNode), localEndpointBrowseable)
            .Associate(typeof(IUAEndpointBrowseNode), globalEndpointBrowseable)
            .Associate(typeof(UAHostBrowseNode), localEndpointBrowseable)
            .Associate(typeof(NetworkDomainBrowseNode), hostFolderBrowseable)
            .Associate(typeof(IUARootBrowseNode), gdsEndpointBrowseable)
            .Associate(typeof(IUARootBrowseNode), localEndpointBrowseable)
            .Associate(typeof(UALocalApplicationBrowseNode), localEndpointBrowseable)
            .Associate(typeof(UANetworkBrowseNode), networkEndpointBrowseable)
            .Associate(typeof(UANetworkOrGlobalApplicationBrowseNode), networkEndpointBrowseable)
            .Extend(rootNode, hostFolderBrowseable)
            .Extend(rootNode, networkFolderBrowseable)
            ;

        // OPC UA Endpoints (Well-known)
        var folderBrowseable = new FolderBrowseable(result);
        // The well-known folder is static, so its entries appear even when no discovery succeeds.
        var wellKnownBrowseable = new StaticBrowseable();
        var wellKnownFolderBrowseNode = new FolderBrowseNode(rootNode, "Well-known");
        wellKnownBrowseable.AddBranch(rootNode, wellKnownFolderBrowseNode);

        wellKnownBrowseable.AddBranch(wellKnownFolderBrowseNode, new UAHostBrowseNode("sampleserver.example") { EndpointBrowseType = UAEndpointBrowseType.Applications });
        wellKnownBrowseable.AddBranch(wellKnownFolderBrowseNode, new UANetworkBrowseNode("sampleserver.example") { EndpointBrowseType = UAEndpointBrowseType.Applications });
        // Each discovery server endpoint URL is added as a node treated as a global discovery
        // server choice, marked with the GDS capability.
        EasyUADefinitions.GetGlobalDiscoveryServerEndpointUrlStrings(@"sampleserver.example").ForAll(urlString => wellKnownBrowseable.AddBranch(wellKnownFolderBrowseNode, new UAEndpointBrowseNode(urlString)
        {
            DefaultTreatAsChoice = UAEndpointBrowseNode.TreatAsGdsChoice,
            ServerCapabilitySet = new() { @"GDS" },
            TreatAsChoice = UAEndpointBrowseNode.TreatAsGdsChoice
        }));
        // Two fixed local endpoints on ports 4840 and 48040 are always offered.
        wellKnownBrowseable.AddBranch(wellKnownFolderBrowseNode, new UAEndpointBrowseNode(@"opc.tcp://localhost:4840/"));
        wellKnownBrowseable.AddBranch(wellKnownFolderBrowseNode, new UAEndpointBrowseNode(@"opc.tcp://localhost:48040/"));

        // Assembling all together:
        return new CompositeBrowseable()
            .Associate(typeof(object), result)
            .Associate(typeof(object), wellKnownBrowseable)
            .Associate(typeof(FolderBrowseNode), folderBrowseable)
            .Associate(typeof(IUARootBrowseNode), folderBrowseable)
            .Associate(typeof(NetworkDomainBrowseNode), folderBrowseable)
            .Associate(typeof(UAHostBrowseNode), folderBrowseable)
            .Associate(typeof(UANetworkBrowseNode), folderBrowseable);
    }

    #region Private methods

    // ReSharper disable once NotNullMemberIsNotInitialized
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    /// <summary>
    /// Forwards log entries from EasyUAClient.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="logEntryEventArgs">
    /// The parameters passed to the event.
    /// </param>
    private void EasyUAClientOnLogEntry([CanBeNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
    {
        // Entries from every client are re-raised with this object as sender, so subscribers
        // cannot tell which client produced them.
        LogEntry?.Invoke(this, logEntryEventArgs);
    }

    /// <summary>
    /// Does the actual object invariant checks.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Occurs when one or more certificates in the corresponding certificate stores have changed.
    /// </summary>
    /// <param name="sender">The event sender.</param>
    /// <param name="e">The event arguments.</param>
    private void ForwardingClientApplicationOnCertificatesChanged([NotNull] object sender, [NotNull] UACertificatesChangedEventArgs e)
    {
        // Only a changed private key password counts as a configuration change; other certificate
        // changes raise no event.
        if (e.PrivateKeyPasswordChangedSubIdSet.Count > 0)
        {
            ConfigurationPartsChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Creates a deep clone of this instance.
    /// </summary>
    /// <returns>
    /// A deep clone of this instance.
    /// </returns>
    [NotNull]
    private UAConnectivityCore DeepClone()
    {
        return new (this);
    }

    /// <summary>
    /// Provides client access while keeping it unlicensed.
    /// </summary>
    /// <returns>
    /// A client instance.
    /// </returns>
    [NotNull]
    private IEasyUAClient GetUnlicensedClient()
    {
        // The lock makes the first caller create and cache the client while concurrent callers
        // wait and then receive that same instance.
        lock (_serialize)
        {
            // ReSharper disable once ConditionIsAlwaysTrueOrFalse
            if (_client is null)
            {
                // ObtainClient writes static parameter holders before selecting a client, so it
                // runs inside the lock to keep two threads from interleaving those writes.
                var currentClient = ObtainClient();
                var clientApplication = currentClient.GetService<IEasyUAClientServerApplication>();
                // The wrapping only happens when the client exposes a client-server application;
                // otherwise the client obtained from the selector is cached unwrapped.
                if (clientApplication is not null)
                {
                    var overridingClient = new ServiceOverridingEasyUAClient(currentClient);
                    var forwardingClientApplication = new ForwardingEasyUAClientServerApplication(clientApplication);
                    // Subscribing here lets certificate store changes surface as configuration
                    // changes of this object; the handler stays attached for the lifetime of the
                    // forwarding wrapper.
                    forwardingClientApplication.CertificatesChanged += ForwardingClientApplicationOnCertificatesChanged;
                    // Requests for the application service through the cached client then return
                    // the forwarding wrapper instead of the original application object.
                    overridingClient.AddServiceOverride(typeof(IEasyUAClientServerApplication), forwardingClientApplication);
                    currentClient = overridingClient;
                }
                _client = currentClient;
            }
            return _client;
        }
    }

    /// <summary>
    /// Provides the client instance selected by the current client parameters.
    /// </summary>
    /// <returns>
    /// A client instance obtained by a selector.
    /// </returns>
    [NotNull]
    [Throws(typeof(LicensingException))]
    private IEasyUAClient ObtainClient()
    {
        // These are static assignments, so every client created in the process afterwards sees the
        // parameters of whichever connectivity object obtained its client last.
        EasyUAApplicationCore.InternalApplicationParameters = Configuration.ApplicationParameters;
        EasyUAClientCore.SharedParameters = Configuration.SharedParameters;
        // The selector key is the full type name, with an empty string only if that name is null.
        var selector = new EasyUAClientSelector((typeof(UAConnectivityCore).FullName) ?? "")
        {
            InstanceParameters = Configuration.InstanceParameters,
            Isolated = true,
            IsolatedParameters = Configuration.IsolatedParameters
        };
        // The licensing context and alias provider travel with the selector, so the provided
        // client is resolved against this object's licensing context.
        return EasyUAClientCoreProvider.Instance.ProvideObject((selector, ((ILicensingContextHolder)this).Context, _aliasProvider));
    }

    /// <summary>
    /// Called after the <see cref="Configuration" /> has changed.
    /// </summary>
    /// <param name="oldValue">The value before the change.</param>
    private void OnConfigurationChanged([NotNull] UAConnectivityConfiguration oldValue)
    {
        // Application and shared parameters are pushed into static, process-wide holders in
        // ObtainClient, so a change to either is flagged as needing a restart rather than being
        // applied to clients that already exist.
        if (_configuration.ApplicationParameters != oldValue.ApplicationParameters || _configuration.SharedParameters != oldValue.SharedParameters)
        {
            // The flag is only ever set here, never cleared, so once raised it stays true until a
            // caller resets it.
            RestartNeeded = true;
        }
        // Dropping the cached client makes the next GetUnlicensedClient call build a new one from
        // the new configuration, so parameter changes take effect without disposing this object.
        _client = null;
        ConfigurationPartsChanged?.Invoke(this, EventArgs.Empty);
    }

    private void ResetApplicationParameters() => Configuration.ResetApplicationParameters();

    private bool ShouldSerializeApplicationParameters() => Configuration.ShouldSerializeApplicationParameters();

    private void ResetAttributeReadParametersTemplate() => Configuration.ResetAttributeReadParametersTemplate();

    private bool ShouldSerializeAttributeReadParametersTemplate() => Configuration.ShouldSerializeAttributeReadParametersTemplate();

    private void ResetAttributeSubscribeParametersTemplate() => Configuration.ResetAttributeSubscribeParametersTemplate();

    private bool ShouldSerializeAttributeSubscribeParametersTemplate() => Configuration.ShouldSerializeAttributeSubscribeParametersTemplate();

    private void ResetAttributeWriteParametersTemplate() => Configuration.ResetAttributeWriteParametersTemplate();

    private bool ShouldSerializeAttributeWriteParametersTemplate() => Configuration.ShouldSerializeAttributeWriteParametersTemplate();

    private void ResetConfiguration() => Configuration = DefaultConfiguration;

    /// <summary>
    /// Comparison uses a freshly built default configuration, so the result depends on how the
    /// configuration type defines inequality.
    /// </summary>
    private bool ShouldSerializeConfiguration() => Configuration != DefaultConfiguration;

    private void ResetClientInstanceParameters() => Configuration.ResetInstanceParameters();

    private bool ShouldSerializeClientInstanceParameters() => Configuration.ShouldSerializeInstanceParameters();

    private void ResetClientIsolatedParameters() => Configuration.ResetIsolatedParameters();

    private bool ShouldSerializeClientIsolatedParameters() => Configuration.ShouldSerializeIsolatedParameters();

    // ReSharper disable NotNullMemberIsNotInitialized

    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private UAAddressSpaceService _addressSpaceService;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private IAliasProvider _aliasProvider = AliasingManagement.Instance.AliasRepository;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private UABrowsePointService _browsePointService;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [CanBeNull] private IEasyUAClient _client;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private IComponentHealth _componentHealth;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private UAConnectivityConfiguration _configuration = DefaultConfiguration;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private UACreateParametersService _createParametersService;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private UACreatePointService _createPointService;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] private bool _disposed;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private UAInspectPointService _inspectPointService;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private readonly INetworkManagementClient _networkManagementClient = NetworkManagementClient.SharedInstance;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private UAReadPointService _readPointService;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private readonly object _serialize = new object();
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private UASubscribePointService _subscribePointService;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [ElementsNotNull] [NotNull] private readonly TypeAliasingDictionary _typeAliasing = CreateTypeAliasing();
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private UAWritePointService _writePointService;
    [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)] [NotNull] private readonly XmlSerializationHints _xmlSerializationHints = new XmlSerializationHints();
    // ReSharper restore NotNullMemberIsNotInitialized

    static UAConnectivityCore()
    {
        // Initialize the assembly-wise specific capability object
        GC.KeepAlive(typeof(EasyOpcCapabilities));
    }

    #endregion
}
