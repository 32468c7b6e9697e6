using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Browsing.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Instrumentation;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Network.Management;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Transfer;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Serialization;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Browsing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Connectivity.Internal;


namespace BriviNex.EasyOpc.UA.Connectivity
{
    /// <summary>
    /// Provides point connectivity to OPC Unified Architecture servers.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [CLSCompliant(true)]
    [Description("Provides point connectivity to OPC Unified Architecture servers.")]
    [DisplayName("OPC Unified Architecture")]
    [ToolboxBitmap(typeof(UAConnectivity))]
    [ToolboxItem("BriviNex.EasyOpc.UA.Toolbox.UAConnectivityToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [LicenseProvider(typeof(EasyOpcLicenseProviderWithExcelOption))]
    [Instances("BriviNex.EasyOpcFactory.UA.Connectivity.UAConnectivityInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(UAConnectivity))]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
    [SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
    public sealed class UAConnectivity : ConnectivityBase,
        IConfigurationService, ILicensed, ILogging, ISupportInitialize, IValueEquatable
    {
        /// <summary>
        /// Constructs an instance based on another instance.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison",
            MessageId = "BriviNex.BaseLib.Identification.TypeAliasingDictionary.#ctor(System.Collections.Generic.IEqualityComparer`1<System.String>)")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "ua")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UAConnectivity([NotNull] UAConnectivity uaConnectivity)
            : base(uaConnectivity)
        {
            // Copy constructor precondition: the source connectivity must not be null. The check
            // runs only after base(uaConnectivity) has already received the argument.
            ContractUtils.RequiresNotNull(uaConnectivity, "uaConnectivity");
        }


        /// <summary>
        /// Constructs an instance in the given container.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison",
            MessageId = "BriviNex.BaseLib.Identification.TypeAliasingDictionary.#ctor(System.Collections.Generic.IEqualityComparer`1<System.String>)")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public UAConnectivity([NotNull] IContainer container)
            : base(container)
        {
            // Designer constructor used when the component is placed in a container. The container
            // must not be null, and this check runs after the base constructor has received it.
            ContractUtils.RequiresNotNull(container, "container");
        }


        /// <summary>
        /// Constructs an instance from its serializable form.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison",
            MessageId = "BriviNex.BaseLib.Identification.TypeAliasingDictionary.#ctor(System.Collections.Generic.IEqualityComparer`1<System.String>)")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UAConnectivity([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Private constructor for ISerializable deserialization. base(info, context) restores
            // the base state; info must not be null.
            ContractUtils.RequiresNotNull(info, "info");
        }


        /// <summary>
        /// Gets a default value for the Configuration property.
        /// </summary>
        [PropertyBehavior(IsBindable = true)]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static UAConnectivityConfiguration DefaultConfiguration
        {
            // Static, so the backing field initializer, ResetConfiguration and
            // ShouldSerializeConfiguration all refer to the same property.
            get
            {
                // Postcondition for contract tools: callers may rely on a non-null default
                // configuration.
                Contract.Ensures(Contract.Result<UAConnectivityConfiguration>() != null);
                return default(UAConnectivityConfiguration);
            }
        }


        /// <summary>
        /// Initializes the inner services and the XML serialization hints.
        /// </summary>
        protected override void Construct()
        {
            // Base construction runs first, so ConnectivityBase state is in place before the inner
            // services that reference this instance are created.
            base.Construct();
            // Subscribes to a static event. The static delegate list keeps this instance reachable
            // until Dispose removes the handler, so Dispose must stay paired with this line.
            EasyUAClient.LogEntry += EasyUAClientOnLogEntry;
            // Each inner service gets this instance as its Connectivity. GetService returns these
            // same objects on every call, so there is exactly one of each per connectivity.
            _browsePointService = new BrowsePointService(this);
            _createParametersService = new CreateParametersService(this);
            _createPointService = new CreatePointService(this);
            _readPointService = new ReadPointService(this);
            _subscribePointService = new SubscribePointService(this);
            _writePointService = new WritePointService(this);

            // Registers seven prefix-to-namespace pairs in the hints that GetService hands out for
            // IXmlSerializationHints. Serializers that read the hints can then use short prefixes
            // instead of full data-contract namespaces.
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("bl", "http://schemas.datacontract.org/2004/07/BriviNex.BaseLib"));
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("ua", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA"));
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("as", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA.AddressSpace"));
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("c", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA.Connectivity"));
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("e", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA.Engine"));
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("n", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA.Navigation"));
            _xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("om", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.UA.OperationModel"));

            // Resets the read, subscribe and write templates through Configuration once the
            // services exist; BeginInit repeats these same three calls.
            ResetAttributeReadParametersTemplate();
            ResetAttributeSubscribeParametersTemplate();
            ResetAttributeWriteParametersTemplate();
        }


        /// <summary>
        /// A value of the related object's type.
        /// </summary>
        [Description("The configuration data.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [PropertyBehavior(IsBindable = true)]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAConnectivityConfiguration Configuration
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Postcondition: readers of Configuration are promised a non-null object, and the
                // helpers that call members on it rely on that.
                Contract.Ensures(Contract.Result<UAConnectivityConfiguration>() != null);
                return default(UAConnectivityConfiguration);
            }
            set
            {
                // Null is rejected before anything else. The IConfigurationService setter turns a
                // null or wrongly typed value into an ArgumentNullException before it reaches
                // here.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }
        // Backing field, initialized from the static default when the instance is created.
        // ObjectInvariant requires it never to be null.
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UAConnectivityConfiguration _configuration = DefaultConfiguration;


        /// <summary>
        /// Indicates whether an application restart is needed for the configuration changes to take effect.
        /// </summary>
        [Description("Indicates whether an application restart is needed for the configuration changes to take effect.")]
        [DefaultValue(false)]
        public bool RestartNeeded { get; private set; }


        /// <summary>
        /// Occurs when a configuration changes.
        /// </summary>
        [field: NonSerialized]
        [Description("Occurs when a configuration changes.")]
        public event EventHandler ConfigurationChanged;


        /// <summary>
        /// Template for OPC attribute read parameters in newly added bindings.
        /// </summary>
        [Description("Template for OPC attribute read parameters in newly added bindings.")]
        [Category("Templates")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues(typeof(UAAttributePointReadParameters))]
        [PropertyBehavior(IsBindable = true)]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAAttributePointReadParameters AttributeReadParametersTemplate
        {
            // Pure getter for the read template. CreateParametersService builds every new
            // UAAttributePointReadParameters from the value read here.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                // Postcondition: a non-null template, because CreateObject passes it straight into
                // a parameters constructor.
                Contract.Ensures(Contract.Result<UAAttributePointReadParameters>() != null);
                return default(UAAttributePointReadParameters);
            }
            set
            {
                // The template may be replaced, but never with null. ReadXmlElement assigns
                // through this setter.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }


        /// <summary>
        /// Template for OPC attribute subscribe parameters in newly added bindings.
        /// </summary>
        [Description("Template for OPC attribute subscribe parameters in newly added bindings.")]
        [Category("Templates")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues(typeof(UAAttributePointSubscribeParameters))]
        [PropertyBehavior(IsBindable = true)]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAAttributePointSubscribeParameters AttributeSubscribeParametersTemplate
        {
            // Pure getter for the subscribe template, which CreateParametersService copies into
            // each new UAAttributePointSubscribeParameters.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                Contract.Ensures(Contract.Result<UAAttributePointSubscribeParameters>() != null);
                return default(UAAttributePointSubscribeParameters);
            }
            set
            {
                // Rejects null, keeping the non-null promise made by the getter and the NotNull
                // and InvalidValue attributes.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }


        /// <summary>
        /// Template for OPC attribute write parameters in newly added bindings.
        /// </summary>
        [Description("Template for OPC attribute write parameters in newly added bindings.")]
        [Category("Templates")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [ValidValues(typeof(UAAttributePointWriteParameters))]
        [PropertyBehavior(IsBindable = true)]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public UAAttributePointWriteParameters AttributeWriteParametersTemplate
        {
            // Pure getter for the write template, which CreateParametersService uses when asked
            // for UAAttributePointWriteParameters.
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                Contract.Ensures(Contract.Result<UAAttributePointWriteParameters>() != null);
                return default(UAAttributePointWriteParameters);
            }
            set
            {
                // Rejects null. ReadXmlElement and designers both assign through here.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }


        /// <summary>
        /// Instance parameters.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Category("Selector")]
        [DataMember]
        [Description("Instance parameters.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [PropertyBehavior(IsBindable = true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        public EasyUAInstanceParameters InstanceParameters
        {
            // Instance-wide client parameters. The property is a DataMember with Content
            // serialization, and RefreshProperties.All makes a property grid re-read every
            // property after an edit.
            get
            {
                Contract.Ensures(Contract.Result<EasyUAInstanceParameters>() != null);
                return default(EasyUAInstanceParameters);
            }
            set
            {
                // Rejects null. ReadXmlElement falls back to a new EasyUAInstanceParameters as the
                // default for this element.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }


        /// <summary>
        /// Isolated parameters.
        /// </summary>
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [Category("Selector")]
        [DataMember]
        [Description("Isolated parameters.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [NotNull]
        [PropertyBehavior(IsBindable = true)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [RefreshProperties(RefreshProperties.All)]
        public EasyUAAdaptableParameters IsolatedParameters
        {
            // Isolated client parameters, handled by equality, binary serialization and XML in the
            // same way as InstanceParameters.
            get
            {
                Contract.Ensures(Contract.Result<EasyUAAdaptableParameters>() != null);
                return default(EasyUAAdaptableParameters);
            }
            set
            {
                // Rejects null. The XML reader supplies a new EasyUAAdaptableParameters as the
                // default for this element.
                ContractUtils.RequiresNotNull(value, "value");
            }
        }


        // Typed value equality. Null gives false and this same instance gives true. Otherwise the
        // base ValueEquals result is combined with Equals on the three templates,
        // InstanceParameters and IsolatedParameters, and the chain stops at the first member that
        // differs. A new serialized member should be added here too, or two instances differing
        // only in it compare equal.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public bool ValueEquals([CanBeNull] UAConnectivity other)
        {
            if (other == null)
                return false;
            if (other == this)
                return true;
            return
                base.ValueEquals(other)
                    && AttributeReadParametersTemplate.Equals(other.AttributeReadParametersTemplate)
                    && AttributeSubscribeParametersTemplate.Equals(other.AttributeSubscribeParametersTemplate)
                    && AttributeWriteParametersTemplate.Equals(other.AttributeWriteParametersTemplate)
                    && InstanceParameters.Equals(other.InstanceParameters)
                    && IsolatedParameters.Equals(other.IsolatedParameters);
        }


        /// <summary>
        /// Determines whether the given object is equal in value to the current object.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        public bool ValueEquals(object other)
        {
            // Object overload. Null gives false, and a reference-identical object gives true; both
            // operands are typed as object, so == is a reference comparison.
            if (other == null)
                return false;
            if (this == other)
                return true;
            // Requires an exact runtime type match. Because the class is sealed, only another
            // UAConnectivity passes, so the cast below cannot fail.
            if (other.GetType() != GetType())
                return false;
            // The cast makes the compiler pick the typed overload, which compares the members.
            return ValueEquals((UAConnectivity)other);
        }


        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        public override string ToString()
        {
            // A constant display text, the same as the DisplayName attribute on the class,
            // independent of any configuration.
            return "OPC Unified Architecture";
        }


        /// <summary>
        /// Creates a copy (a clone) of the current instance.
        /// </summary>
        public override object Clone()
        {
            // Clone returns whatever DeepClone produces, as an object, to satisfy the base
            // signature.
            return DeepClone();
        }


        // IConfigurationService

        /// <summary>
        /// Configuration of the service.
        /// </summary>
        object IConfigurationService.Configuration
        {
            // Explicit IConfigurationService view. It is reached through GetService, which returns
            // this instance for that interface.
            get
            {
                return Configuration;
            }
            set
            {
                // The as cast yields null both for a null value and for an object of another type.
                // For example, assigning a string fails here exactly like assigning null.
                var configuration = value as UAConnectivityConfiguration;
                if (configuration == null)
                {
                    // Both failure cases throw ArgumentNullException with the resource message,
                    // not ArgumentException.
                    throw new ArgumentNullException("value", Resource1.UAConnectivity_Configuration_NotAUAConnectionConfiguration);
                }
                // Assigns through the public Configuration setter, so its null precondition still
                // applies.
                Configuration = configuration;
            }
        }


        // ILicensed

        [Description("Provides dictionary of license data fields and their values.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
        public StringObjectDictionary LicenseInfo
        {
            // License data comes from the client obtained without licensing checks, so reading it
            // does not go through GetLicensedClient, which can throw LicensingException. The cast
            // to ILicensed throws InvalidCastException if that client does not implement the
            // interface.
            get { return ((ILicensed)GetUnlicensedClient()).LicenseInfo; }
        }


        // ILogging

        /// <summary>
        /// Occurs when a loggable entry is occurred in the source.
        /// </summary>
        [field: NonSerialized]
        [Description("Raised for each loggable entry originating in the source.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_loggable")]
        public event LogEntryEventHandler LogEntry;


        // Binary serialization. The base writes its own data first, then the five members are
        // added under keys equal to their property names; any reader of this data must use the
        // same strings.
        [SecurityCritical]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            // info must not be null; AddValue would fail on it anyway.
            NoContract.RequiresNotNull(info, "info");

            // Let plugin base do his job
            base.GetObjectData(info, context);
            // Let our components serialize themselves
            info.AddValue("AttributeReadParametersTemplate", AttributeReadParametersTemplate);
            // The subscribe and write templates follow the read template, in the same order used
            // by ValueEquals and the XML methods.
            info.AddValue("AttributeSubscribeParametersTemplate", AttributeSubscribeParametersTemplate);
            info.AddValue("AttributeWriteParametersTemplate", AttributeWriteParametersTemplate);
            // The two client parameter objects come last, under their property names.
            info.AddValue("InstanceParameters", InstanceParameters);
            info.AddValue("IsolatedParameters", IsolatedParameters);
        }


        /// <summary>
        /// Notifies this object that initialization is beginning.
        /// </summary>
        public void BeginInit()
        {
            // ISupportInitialize start: the three templates are reset, as in Construct, so values
            // applied by designer code afterwards start from the template defaults.
            // InstanceParameters and IsolatedParameters are not reset here, and EndInit does
            // nothing.
            ResetAttributeReadParametersTemplate();
            ResetAttributeSubscribeParametersTemplate();
            ResetAttributeWriteParametersTemplate();
        }


        /// <summary>
        /// Notifies this object that initialization is complete.
        /// </summary>
        public void EndInit()
        {
        }


        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public override object GetService(Type serviceType)
        {
            // Precondition: serviceType must not be null. Each branch below is an exact Type
            // equality test.
            NoContract.RequiresNotNull(serviceType, "serviceType");

            // A standard way for services not aware of the connectivity to get availability of additional services.
            if (serviceType == typeof(IConfigurationService)
                || serviceType == typeof(ILicensed)
                || serviceType == typeof(ILogging)
                )
            {
                // The three interfaces the class implements itself are served by this instance, so
                // a caller that only knows IServiceProvider can still reach configuration, license
                // data and logging.
                return this;
            }
            if (serviceType == typeof(IBrowsePointService))
            {
                // The browse service created in Construct, the same object on every call.
                return _browsePointService;
            }
            if (serviceType == typeof(ICreateParametersService))
            {
                // The create-parameters service, which copies the current templates into new
                // parameter objects.
                return _createParametersService;
            }
            if (serviceType == typeof(ICreatePointService))
            {
                // The create-point service, which only produces UAAttributePoint.
                return _createPointService;
            }
            if (serviceType == typeof(IReadPointService))
            {
                // The read service. Each CreateReader call builds a new reader, while this service
                // object is shared.
                return _readPointService;
            }
            if (serviceType == typeof(ISubscribePointService))
            {
                // The subscribe service, shared in the same way as the read service.
                return _subscribePointService;
            }
            if (serviceType == typeof(ITypeAliasing))
            {
                // Alias table mapping short names to point types, matched case-insensitively.
                return _typeAliasing;
            }
            if (serviceType == typeof(IWritePointService))
            {
                // The write service, built the same way as the read and subscribe services.
                return _writePointService;
            }
            if (serviceType == typeof(IXmlSerializationHints))
            {
                // The namespace hints filled in Construct.
                return _xmlSerializationHints;
            }
            // Any other type is resolved by ConnectivityBase.GetService.
            return base.GetService(serviceType);
        }


        #region Other members

        /// <summary>
        /// Represents an inner service.
        /// </summary>
        // ReSharper disable once AutoPropertyCanBeMadeGetOnly.Local
        [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
        private abstract class InnerService
        {
            /// <summary>
            /// Constructs the object.
            /// </summary>
            protected InnerService([NotNull] UAConnectivity connectivity)
            {
                // Every inner service needs its owning connectivity, so a null owner fails here.
                ContractUtils.RequiresNotNull(connectivity, "connectivity");
                // Stored once. The private setter means only this constructor assigns it.
                Connectivity = connectivity;
            }

            /// <summary>
            /// Owner reference the derived services use to reach templates, clients and the network
            /// management client.
            /// </summary>
            [NotNull]
            protected UAConnectivity Connectivity { get; private set; }


            [ContractInvariantMethod]
            [UsedImplicitly]
            private void ObjectInvariant()
            {
                // Code Contracts invariant: the owner reference stays non-null for the service's
                // whole life.
                Contract.Invariant(Connectivity != null);
            }
        }


        /// <summary>
        /// Performs service to browse points.
        /// </summary>
        [Description("Provides point connectivity to OPC Unified Architecture servers.")]
        [DisplayName("OPC Unified Architecture")]
        [ToolboxBitmap(typeof(UAConnectivity))]
        [SuppressMessage("BriviNex.VSI", "CX5208:ToolboxBitmapImpliesDesignable")]
        [Facet("BriviNex.EasyOpc.UA.Forms.Connectivity.UABrowsePointServiceNodePresentation, BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "BriviNex.BaseLib.Forms.Browsing.INodePresentation, BriviNex.BaseLibForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
            "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
        private class BrowsePointService : InnerService, IBrowsePointService
        {
            /// <summary>
            /// Constructs an object.
            /// </summary>
            public BrowsePointService([NotNull] UAConnectivity connectivity)
                : base(connectivity)
            {
                // Repeats the base precondition; base(connectivity) has already stored the
                // reference.
                ContractUtils.RequiresNotNull(connectivity, "connectivity");
            }


            /// <summary>
            /// Determines whether the given point type is supported by the source.
            /// </summary>
            public bool Supports(Type pointType)
            {
                // Exact type equality, so only UAAttributePoint is reported as supported. A type
                // derived from it would return false.
                return pointType == typeof(UAAttributePoint);
            }


            /// <summary>
            /// Builds the browse tree that runs from network domains through hosts and OPC UA
            /// endpoints down to address-space nodes. The attribute marks LicensingException as a
            /// possible failure.
            /// </summary>
            [Throws(typeof(LicensingException))]
            public IBrowseable CreateBrowseable(object rootNode)
            {
                // The method group Connectivity.GetLicensedClient is passed as a delegate, not a
                // client. The licensing check therefore runs each time UANodeBrowseable invokes
                // it, not when the tree is built. The two static predicates decide which node
                // elements count as branches and which as leaves.
                var attributeBranches =
                    new UANodeBrowseable(Connectivity.GetLicensedClient, DefaultBranchPredicate, DefaultLeafPredicate);

                // Endpoints are discovered with the same licensed-client delegate as the node
                // branches.
                var endpointsLeaves = new UAEndpointBrowseable(Connectivity.GetLicensedClient);
                // Converts endpoint leaves into branches of type IUAEndpointBrowseNode, so an
                // endpoint can itself be expanded into the attribute tree.
                var endpoints = endpointsLeaves.LeavesToBranches(new[] { typeof(IUAEndpointBrowseNode) }, false, true);

                // Hosts are listed through the shared network management client held by the
                // connectivity.
                var hostsLeaves = new UAHostBrowseable(Connectivity._networkManagementClient, true);
                // Host leaves become expandable HostBrowseNode branches, each of which expands to
                // endpoints.
                var hosts = hostsLeaves.LeavesToBranches(new[] {typeof (HostBrowseNode)}, false, true);

                // The mappings chain the tree: a network domain expands to hosts, a host to
                // endpoints, and an endpoint or UA node to attribute branches. The supplied root
                // node is extended with the hosts browseable.
                return new CompositeBrowseable()
                    .Associate(typeof(IUAEndpointBrowseNode), attributeBranches)
                    .Associate(typeof(IUANodeBrowseNode), attributeBranches)
                    .Associate(typeof(HostBrowseNode), endpoints)
                    .Associate(typeof(NetworkDomainBrowseNode), hosts)
                    .Extend(rootNode, hosts);
            }


            /// <summary>
            /// A node can be turned into a point when it is either a UA node entry or an attribute
            /// entry. Both predicates require node to be non-null.
            /// </summary>
            public bool IsPointNode(object node)
            {
                return IsNodeNode(node) || IsAttributeNode(node);
            }


            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
            public IEnumerable<object> NodePathFromPoint(object point)
            {
                // A non-null point that is not a UAPoint throws InvalidCastException here. A null
                // point passes the cast and is handled below.
                var typedPoint = (UAPoint)point;
                var nodePath = new List<object>();
                // A null point gives a null descriptor and so falls into the local-host case.
                UAEndpointDescriptor endpointDescriptor = (typedPoint == null) ? null : typedPoint.EndpointDescriptor;
                // With no endpoint, or a null endpoint descriptor, the path is just the local host
                // node. For example, a UAAttributePoint with an empty endpoint yields a single
                // element.
                if (endpointDescriptor == null || endpointDescriptor.IsNull)
                {
                    nodePath.Add(HostBrowseNode.Local);
                    return nodePath;
                }

                // A null host name becomes an empty string, so HostBrowseNode always gets a
                // string. The endpoint node follows, making a two-element prefix.
                nodePath.Add(new HostBrowseNode(endpointDescriptor.Host ?? ""));
                nodePath.Add(new UAEndpointBrowseNode(endpointDescriptor));

                // Only UAAttributePoint adds node and attribute levels. Any other UAPoint with an
                // endpoint reaches the ArgumentException at the end.
                var uaAttributePoint = point as UAAttributePoint;
                if (uaAttributePoint != null)
                {
                    var nodeDescriptor = uaAttributePoint.NodeDescriptor;
                    // A null node descriptor ends the path at the endpoint, giving [host,
                    // endpoint].
                    if (nodeDescriptor.IsNull)
                    {
                        return nodePath;
                    }

                    // A browse path is preferred over the single node descriptor when it is
                    // present.
                    var browsePath = nodeDescriptor.BrowsePath;
                    if (!browsePath.IsNull)
                    {
                        // Adds one UANodeBrowseNode per descriptor returned by
                        // MakePathDescriptors. For example, three descriptors give the path [host,
                        // endpoint, n1, n2, n3].
                        nodePath.AddRange(from descriptor in UANodeDescriptor.MakePathDescriptors(browsePath)
                            select new UANodeBrowseNode(endpointDescriptor, descriptor));
                    }
                    else
                    {
                        // Without a browse path, the node descriptor alone becomes one node entry.
                        nodePath.Add(new UANodeBrowseNode(endpointDescriptor, nodeDescriptor));
                    }

                    // The Value attribute is left out of the path; PointFromNodePath restores
                    // UAAttributeId.Value when no attribute entry is found, so the round trip
                    // keeps the attribute.
                    if (uaAttributePoint.AttributeId != UAAttributeId.Value)
                    {
                        // Any other attribute adds a final enum-member entry. For example, a point
                        // on a node's DisplayName attribute ends in an
                        // EnumMemberBrowseNode<UAAttributeId> for it.
                        nodePath.Add(new EnumMemberBrowseNode<UAAttributeId>(uaAttributePoint.AttributeId));
                    }
                    return nodePath;
                }

                // Reached only for a non-null UAPoint other than UAAttributePoint, so
                // point.GetType() cannot be called on null.
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "OPC-UA connectivity browse point service cannot create node path type for a point of type \"{0}\".",
                    point.GetType()));
            }


            public object PointFromNodePath(IEnumerable<object> nodePath)
            {
                // Takes the last element accepted by IsNodeNode, so the deepest node entry in the
                // path decides the point. Every element must be non-null because IsNodeNode
                // requires it, and a match that is not an IUANodeBrowseNode throws on the cast.
                var nodeNode = (IUANodeBrowseNode)nodePath.LastOrDefault(IsNodeNode);
                if (nodeNode != null)
                {
                    // The last attribute entry is searched anywhere in the path, not only after
                    // the node entry, and is cast to EnumMemberBrowseNode<UAAttributeId>.
                    var attributeNode =
                        (EnumMemberBrowseNode<UAAttributeId>) nodePath.LastOrDefault(IsAttributeNode);
                    if (attributeNode != null)
                    {
                        // Builds the point from the node's endpoint and descriptor plus the
                        // attribute found, with the default index range list.
                        return new UAAttributePoint(nodeNode.EndpointDescriptor, nodeNode.NodeDescriptor,
                            attributeNode.Value, UAAttributePoint.DefaultIndexRangeList);
                    }
                    // Without an attribute entry the point targets UAAttributeId.Value, matching
                    // NodePathFromPoint, which leaves Value out of the path.
                    return new UAAttributePoint(nodeNode.EndpointDescriptor, nodeNode.NodeDescriptor,
                        UAAttributeId.Value, UAAttributePoint.DefaultIndexRangeList);
                }
                // A path with no node entry, such as [host, endpoint], produces no point and
                // returns null.
                return null;
            }


            /// <summary>
            /// Predicate used by IsPointNode and PointFromNodePath. Any node it accepts must be an
            /// EnumMemberBrowseNode&lt;UAAttributeId&gt;, or the cast in PointFromNodePath throws;
            /// node must not be null.
            /// </summary>
            private static bool IsAttributeNode([NotNull] object node)
            {
                ContractUtils.RequiresNotNull(node, "node");
                return default(bool);
            }


            /// <summary>
            /// Predicate for node entries. Any node it accepts must implement IUANodeBrowseNode for
            /// the cast in PointFromNodePath; null is rejected.
            /// </summary>
            private static bool IsNodeNode([NotNull] object node)
            {
                ContractUtils.RequiresNotNull(node, "node");
                return default(bool);
            }
        }


        /// <summary>
        /// Performs service to create creation parameters.
        /// </summary>
        private class CreateParametersService : InnerService, ICreateParametersService
        {
            /// <summary>
            /// Constructs an object.
            /// </summary>
            public CreateParametersService([NotNull] UAConnectivity connectivity)
                : base(connectivity)
            {
                // Repeats the owner check already made by InnerService.
                ContractUtils.RequiresNotNull(connectivity, "connectivity");
            }


            /// <summary>
            /// Determines the types of creation parameters that can be created.
            /// </summary>
            public IEnumerable<Type> Types
            {
                get
                {
                    // A new three-element array is returned on each call, one entry per operation
                    // kind, in the same order CreateObject tests them.
                    return new[]
                    {
                        typeof (UAAttributePointReadParameters),
                        typeof (UAAttributePointSubscribeParameters),
                        typeof (UAAttributePointWriteParameters),
                    };
                }
            }


            /// <summary>
            /// Creates a new instance of a creation parameters object of the given type.
            /// </summary>
            public object CreateObject(Type type)
            {
                // Each request builds a new parameters object from the owner's current template,
                // so a template change affects only objects created after it.
                if (type == typeof (UAAttributePointReadParameters))
                {
                    return new UAAttributePointReadParameters(Connectivity.AttributeReadParametersTemplate);
                }
                if (type == typeof(UAAttributePointSubscribeParameters))
                {
                    return new UAAttributePointSubscribeParameters(Connectivity.AttributeSubscribeParametersTemplate);
                }
                if (type == typeof(UAAttributePointWriteParameters))
                {
                    return new UAAttributePointWriteParameters(Connectivity.AttributeWriteParametersTemplate);
                }

                // Any other type, including one derived from a listed type, throws
                // ArgumentException. A null type formats as an empty name.
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "OPC-UA connectivity create parameters service cannot create parameters of type \"{0}\".",
                    type));
            }
        }


        /// <summary>
        /// Performs service to create points.
        /// </summary>
        private class CreatePointService : InnerService, ICreatePointService
        {
            /// <summary>
            /// Constructs an object.
            /// </summary>
            public CreatePointService([NotNull] UAConnectivity connectivity)
                : base(connectivity)
            {
                // Same owner precondition as the other services.
                ContractUtils.RequiresNotNull(connectivity, "connectivity");
            }


            /// <summary>
            /// Determines the list of types of supported points for the given configuration.
            /// </summary>
            [Editor("System.ComponentModel.Design.CollectionEditor, System.Design", typeof(UITypeEditor))]
            [Description("Types of points that can be created.")]
            [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
            public IEnumerable<Type> Types
            {
                get
                {
                    // UAAttributePoint is the only point type this connectivity creates.
                    return new[]
                    {
                        typeof (UAAttributePoint)
                    };
                }
            }


            /// <summary>
            /// Creates a new instance of a point object of the given type.
            /// </summary>
            public object CreateObject(Type type)
            {
                if (type == typeof (UAAttributePoint))
                {
                    // A parameterless UAAttributePoint. Unlike parameters, points are not built
                    // from a template.
                    return new UAAttributePoint();
                }

                // Other requested types throw ArgumentException naming the type.
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "OPC-UA connectivity create point service cannot create a point of type \"{0}\".", type));
            }
        }


        /// <summary>
        /// Performs service to read points.
        /// </summary>
        private class ReadPointService : InnerService, IReadPointService
        {
            /// <summary>
            /// Constructs an object.
            /// </summary>
            public ReadPointService([NotNull] UAConnectivity connectivity)
                : base(connectivity)
            {
                // Owner precondition, repeated from InnerService.
                ContractUtils.RequiresNotNull(connectivity, "connectivity");
            }


            /// <summary>
            /// Determines whether the given point type is supported by the source.
            /// </summary>
            public bool Supports(Type pointType)
            {
                // Exact match on UAAttributePoint, the same rule as the browse, subscribe and
                // write services.
                return pointType == typeof(UAAttributePoint);
            }


            /// <summary>
            /// Returns a new point reader.
            /// </summary>
            public IPointReader CreateReader()
            {
                // The reader is built from the owning connectivity. Only LicensingException is
                // caught; any other exception from the constructor propagates to the caller.
                try
                {
                    return new UAPointReader(Connectivity);
                }
                catch (LicensingException ex)
                {
                    // On a licensing failure a failing reader is returned instead of an exception.
                    // Its callback casts each operation's arguments to ResultArguments and assigns
                    // the captured exception, so the failure is reported per operation.
                    return new FailingPointReader(
                      o => { ((ResultArguments)o).Assign(ex); });
                }
            }


            /// <summary>
            /// Returns type of the arguments object for an operation with the given point type.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            public Type GetArgumentsType(Type pointType)
            {
                // Each read of a UAAttributePoint is described by UAAttributePointReadArguments.
                if (pointType == typeof(UAAttributePoint))
                {
                    return typeof(UAAttributePointReadArguments);
                }

                // Other point types throw. Callers are expected to check Supports first.
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "OPC-UA connectivity read point service cannot provide arguments type for a point of type \"{0}\".",
                    pointType));
            }


            /// <summary>
            /// Returns type of the parameters object for an operation with the given point type.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            public Type GetParametersType(Type pointType)
            {
                // Read parameters for UAAttributePoint, the type CreateParametersService builds
                // from AttributeReadParametersTemplate.
                if (pointType == typeof(UAAttributePoint))
                {
                    return typeof(UAAttributePointReadParameters);
                }

                // Same exception pattern as GetArgumentsType.
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "OPC-UA connectivity read point service cannot provide parameters type for a point of type \"{0}\".",
                    pointType));
            }


            /// <summary>
            /// Returns a value indicating whether the given point operation succeeded or failed.
            /// </summary>
            public bool Succeeded(object point, object arguments)
            {
                // The point is ignored; success means no exception is recorded on the arguments.
                // Arguments that are not a ResultArguments throw InvalidCastException, and null
                // arguments throw NullReferenceException.
                return ((ResultArguments)arguments).Exception == null;
            }
        }


        /// <summary>
        /// Performs service to subscribe points.
        /// </summary>
        private class SubscribePointService : InnerService, ISubscribePointService
        {
            /// <summary>
            /// Constructs an object.
            /// </summary>
            public SubscribePointService([NotNull] UAConnectivity connectivity)
                : base(connectivity)
            {
                // Owner precondition, repeated from InnerService.
                ContractUtils.RequiresNotNull(connectivity, "connectivity");
            }


            /// <summary>
            /// Determines whether the given point type is supported by the source.
            /// </summary>
            public bool Supports(Type pointType)
            {
                // Only UAAttributePoint can be subscribed.
                return pointType == typeof(UAAttributePoint);
            }


            /// <summary>
            /// Returns a new point subscriber.
            /// </summary>
            public IPointSubscriber CreateSubscriber()
            {
                // A new subscriber bound to the owning connectivity is built on each call.
                try
                {
                    // Only LicensingException from this constructor is turned into a failing
                    // subscriber; other exceptions propagate.
                    return new UAPointSubscriber(Connectivity);
                }
                catch (LicensingException ex)
                {
                    // The failing subscriber assigns the captured licensing exception to each
                    // ResultArguments it receives, so Succeeded reports false for those
                    // operations.
                    return new FailingPointSubscriber(
                      o => { ((ResultArguments)o).Assign(ex); });
                }
            }


            /// <summary>
            /// Returns type of the arguments object for an operation with the given point type.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            public Type GetArgumentsType(Type pointType)
            {
                // Subscription notifications for UAAttributePoint use
                // UAAttributePointSubscribeArguments.
                if (pointType == typeof(UAAttributePoint))
                {
                    return typeof(UAAttributePointSubscribeArguments);
                }

                // Other point types throw ArgumentException.
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "OPC-UA connectivity subscribe point service cannot provide arguments type for a point of type \"{0}\".",
                    pointType));
            }


            /// <summary>
            /// Returns type of the parameters object for an operation with the given point type.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            public Type GetParametersType(Type pointType)
            {
                // Subscribe parameters type, matching AttributeSubscribeParametersTemplate.
                if (pointType == typeof(UAAttributePoint))
                {
                    return typeof(UAAttributePointSubscribeParameters);
                }

                // Other point types throw ArgumentException.
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "OPC-UA connectivity subscribe point service cannot provide parameters type for a point of type \"{0}\".",
                    pointType));
            }


            /// <summary>
            /// Returns a value indicating whether the given point operation succeeded or failed.
            /// </summary>
            public bool Succeeded(object point, object arguments)
            {
                // Same success rule as reading: a null Exception on the ResultArguments means
                // success.
                return ((ResultArguments)arguments).Exception == null;
            }
        }


        /// <summary>
        /// Performs service to write points.
        /// </summary>
        private class WritePointService : InnerService, IWritePointService
        {
            /// <summary>
            /// Constructs an object.
            /// </summary>
            public WritePointService([NotNull] UAConnectivity connectivity)
                : base(connectivity)
            {
                // Owner precondition, repeated from InnerService.
                ContractUtils.RequiresNotNull(connectivity, "connectivity");
            }


            /// <summary>
            /// Determines whether the given point type is supported by the source.
            /// </summary>
            public bool Supports(Type pointType)
            {
                // Only UAAttributePoint can be written.
                return pointType == typeof(UAAttributePoint);
            }


            /// <summary>
            /// Returns a new point writer.
            /// </summary>
            public IPointWriter CreateWriter()
            {
                // A new writer bound to the owning connectivity is built on each call.
                try
                {
                    // A LicensingException raised here is handled below; other exceptions reach
                    // the caller.
                    return new UAPointWriter(Connectivity);
                }
                catch (LicensingException ex)
                {
                    // The failing writer assigns the captured exception to each ResultArguments,
                    // so write operations fail individually instead of CreateWriter throwing.
                    return new FailingPointWriter(
                      o => { ((ResultArguments)o).Assign(ex); });
                }
            }


            /// <summary>
            /// Returns type of the arguments object for an operation with the given point type.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            public Type GetArgumentsType(Type pointType)
            {
                // Writes to UAAttributePoint use UAAttributePointWriteArguments.
                if (pointType == typeof(UAAttributePoint))
                {
                    return typeof(UAAttributePointWriteArguments);
                }

                // Other point types throw ArgumentException naming the type.
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "OPC-UA connectivity write point service cannot provide arguments type for a point of type \"{0}\".",
                    pointType));
            }


            /// <summary>
            /// Returns type of the parameters object for an operation with the given point type.
            /// </summary>
            [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
            public Type GetParametersType(Type pointType)
            {
                // Write parameters type, matching AttributeWriteParametersTemplate.
                if (pointType == typeof(UAAttributePoint))
                {
                    return typeof(UAAttributePointWriteParameters);
                }

                // Other point types throw ArgumentException.
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "OPC-UA connectivity write point service cannot provide parameters type for a point of type \"{0}\".",
                    pointType));
            }


            /// <summary>
            /// Returns a value indicating whether the given point operation succeeded or failed.
            /// </summary>
            public bool Succeeded(object point, object arguments)
            {
                // A write counts as successful when its ResultArguments carries no exception; the
                // point is not examined.
                return ((ResultArguments)arguments).Exception == null;
            }
        }


        /// <summary>
        /// Analyzes a node element and determines whether it is a suitable branch.
        /// </summary>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private static bool DefaultBranchPredicate([NotNull] UANodeElement nodeElement)
        {
            // Static, pure predicate passed to UANodeBrowseable in CreateBrowseable to classify
            // node elements as branches. nodeElement must not be null.
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
            return default(bool);
        }


        /// <summary>
        /// Analyzes a node element and determines whether it is a suitable leaf.
        /// </summary>
        [JetBrains.Annotations.Pure]
        [System.Diagnostics.Contracts.Pure]
        private static bool DefaultLeafPredicate([NotNull] UANodeElement nodeElement)
        {
            // Companion leaf predicate, passed alongside the branch predicate in CreateBrowseable,
            // with the same non-null precondition.
            ContractUtils.RequiresNotNull(nodeElement, "nodeElement");
            return default(bool);
        }


        /// <summary>
        /// Called when the Configuration changes.
        /// </summary>
        private void OnConfigurationChanged([NotNull] UAConnectivityConfiguration oldValue)
        {
            // Receives the previous configuration, which must not be null.
            ContractUtils.RequiresNotNull(oldValue, "oldValue");
        }


        /// <summary>
        /// Obtains the OPC UA client, subject to licensing.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [Throws(typeof(LicensingException))]
        internal IEasyUAClient GetLicensedClient()
        {
            // Declared non-null and able to throw LicensingException. CreateBrowseable passes this
            // method as a delegate, so the licensing check runs on each invocation.
            Contract.Ensures(Contract.Result<IEasyUAClient>() != null);
            return default(IEasyUAClient);
        }


        /// <summary>
        /// Obtains the OPC UA client without licensing checks.
        /// </summary>
        [NotNull]
        private IEasyUAClient GetUnlicensedClient()
        {
            // Non-null client obtained without licensing checks. LicenseInfo reads its license
            // data through it.
            Contract.Ensures(Contract.Result<IEasyUAClient>() != null);
            return default(IEasyUAClient);
        }


        // Client held by the connectivity, possibly null. Dispose hands it to ReturnClient and
        // clears it while holding _serialize.
        [CanBeNull]
        private EasyUAClient _client;


        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        private EasyUAClient ObtainClient()
        {
            // Declared to return a non-null EasyUAClient.
            Contract.Ensures(Contract.Result<EasyUAClient>() != null);
            return default(EasyUAClient);
        }


        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        private void ReturnClient([NotNull] EasyUAClient client)
        {
            // The client to return must not be null. Dispose calls this only after checking
            // _client.
            ContractUtils.RequiresNotNull(client, "client");
        }


        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // _disposed makes the client release and the event unhooking run only once, however
            // often Dispose is called. base.Dispose still runs on every call.
            if (!_disposed)
            {
                // Managed objects are touched only on the explicit Dispose path, when disposing is
                // true, not when called from a finalizer.
                if (disposing)
                {
                    // Dispose managed ressources
                    lock (_serialize)
                    {
                        // The null check, return and clear run inside the _serialize lock, so code
                        // that takes the same lock never sees a client that was already returned.
                        if (_client != null)
                        {
                            ReturnClient(_client);
                            _client = null;
                        }
                    }
                } // if (disposing)

                // The static-event handler is removed on both paths; otherwise the static
                // EasyUAClient.LogEntry list would keep referencing this instance.
                EasyUAClient.LogEntry -= EasyUAClientOnLogEntry;
                _disposed = true;
            }

            // Base disposal runs after this class's own cleanup.
            base.Dispose(disposing);
        }
        // Set once the cleanup above has run.
        private bool _disposed;


        // XML deserialization. base.ReadXmlElement consumes the base elements first, then the five
        // members are read in the same order WriteXmlElement writes them, since XmlReader moves
        // forward only.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            // The reader must not be null.
            NoContract.RequiresNotNull(reader, "reader");

            base.ReadXmlElement(reader);
            // Each template is read from an element named after the property in the XmlNs
            // namespace. The default passed is the same UAConnectivityConfiguration default that
            // WriteXmlElement uses, so each read and write pair must be kept in step.
            AttributeReadParametersTemplate = reader.DeserializeWithDefault(
                    "AttributeReadParametersTemplate", XmlNs, UAConnectivityConfiguration.DefaultAttributeReadParametersTemplate);
            AttributeSubscribeParametersTemplate = reader.DeserializeWithDefault(
                    "AttributeSubscribeParametersTemplate", XmlNs, UAConnectivityConfiguration.DefaultAttributeSubscribeParametersTemplate);
            AttributeWriteParametersTemplate = reader.DeserializeWithDefault(
                    "AttributeWriteParametersTemplate", XmlNs, UAConnectivityConfiguration.DefaultAttributeWriteParametersTemplate);
            // A new EasyUAInstanceParameters is the default for this element, matching the value
            // passed in WriteXmlElement.
            InstanceParameters = reader.DeserializeWithDefault("InstanceParameters", XmlNs, new EasyUAInstanceParameters());
            // A new EasyUAAdaptableParameters is the default here, matching the writer.
            IsolatedParameters = reader.DeserializeWithDefault("IsolatedParameters", XmlNs, new EasyUAAdaptableParameters());
        }


        // Writes the base elements, then the five members in the order ReadXmlElement expects
        // them.
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            // The writer must not be null.
            NoContract.RequiresNotNull(writer, "writer");

            base.WriteXmlElement(writer);
            // Each SerializeWithDefault call receives the same default as its
            // DeserializeWithDefault counterpart.
            writer.SerializeWithDefault(
                "AttributeReadParametersTemplate", XmlNs, AttributeReadParametersTemplate,
                    UAConnectivityConfiguration.DefaultAttributeReadParametersTemplate);
            writer.SerializeWithDefault(
                "AttributeSubscribeParametersTemplate", XmlNs, AttributeSubscribeParametersTemplate,
                    UAConnectivityConfiguration.DefaultAttributeSubscribeParametersTemplate);
            writer.SerializeWithDefault(
                "AttributeWriteParametersTemplate", XmlNs, AttributeWriteParametersTemplate,
                    UAConnectivityConfiguration.DefaultAttributeWriteParametersTemplate);
            // Fresh default instances mirror the ones used when reading.
            writer.SerializeWithDefault("InstanceParameters", XmlNs, InstanceParameters, new EasyUAInstanceParameters());
            writer.SerializeWithDefault("IsolatedParameters", XmlNs, IsolatedParameters, new EasyUAAdaptableParameters());
        }


        // Namespace for the five member elements; both XML methods use it, so they must agree. It
        // is declared non-null.
        [NotNull]
        private string XmlNs
        {
            get
            {
                Contract.Ensures(Contract.Result<string>() != null);
                return default(string);
            }
        }


        // Produces the copy returned by Clone, declared non-null.
        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UAConnectivity DeepClone()
        {
            Contract.Ensures(Contract.Result<UAConnectivity>() != null);
            return default(UAConnectivity);
        }


        // Handler attached to the static EasyUAClient.LogEntry event in Construct and removed in
        // Dispose. Both sender and arguments must be non-null.
        private void EasyUAClientOnLogEntry([NotNull] object sender, [NotNull] LogEntryEventArgs logEntryEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(logEntryEventArgs, "logEntryEventArgs");
        }


        // Delegates the read-template reset to the current Configuration object; Construct and
        // BeginInit both call it.
        private void ResetAttributeReadParametersTemplate()
        {
            Configuration.ResetAttributeReadParametersTemplate();
        }


        // Private ShouldSerializeX and ResetX methods follow the System.ComponentModel naming
        // pattern that property descriptors find by reflection; each pair here forwards to the
        // matching member of Configuration.
        private bool ShouldSerializeAttributeReadParametersTemplate()
        {
            return Configuration.ShouldSerializeAttributeReadParametersTemplate();
        }


        // Subscribe-template reset, forwarded to Configuration like the read template.
        private void ResetAttributeSubscribeParametersTemplate()
        {
            Configuration.ResetAttributeSubscribeParametersTemplate();
        }


        // Reports whether the subscribe template should be persisted, as decided by Configuration.
        private bool ShouldSerializeAttributeSubscribeParametersTemplate()
        {
            return Configuration.ShouldSerializeAttributeSubscribeParametersTemplate();
        }


        // Write-template reset, called from Construct and BeginInit.
        private void ResetAttributeWriteParametersTemplate()
        {
            Configuration.ResetAttributeWriteParametersTemplate();
        }


        // Persistence decision for the write template, taken from Configuration.
        private bool ShouldSerializeAttributeWriteParametersTemplate()
        {
            return Configuration.ShouldSerializeAttributeWriteParametersTemplate();
        }


        // Restores the static DefaultConfiguration through the public setter, which rejects null.
        private void ResetConfiguration()
        {
            Configuration = DefaultConfiguration;
        }


        // True when the current configuration differs from DefaultConfiguration by the !=
        // operator; ResetConfiguration makes it false again.
        private bool ShouldSerializeConfiguration()
        {
            return Configuration != DefaultConfiguration;
        }


        // Reset for InstanceParameters, forwarded to Configuration. BeginInit does not call it.
        private void ResetInstanceParameters()
        {
            Configuration.ResetInstanceParameters();
        }


        // Persistence decision for InstanceParameters, as decided by Configuration.
        private bool ShouldSerializeInstanceParameters()
        {
            return Configuration.ShouldSerializeInstanceParameters();
        }


        // Reset for IsolatedParameters, forwarded to Configuration.
        private void ResetIsolatedParameters()
        {
            Configuration.ResetIsolatedParameters();
        }


        // Persistence decision for IsolatedParameters, taken from Configuration.
        private bool ShouldSerializeIsolatedParameters()
        {
            return Configuration.ShouldSerializeIsolatedParameters();
        }

        #endregion // Other members


        // Code Contracts object invariant: all eleven fields listed must be non-null after every
        // public member when runtime contract checking is enabled. Construct must therefore set
        // all six service fields.
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_configuration != null);
            Contract.Invariant(_browsePointService != null);
            Contract.Invariant(_createParametersService != null);
            Contract.Invariant(_createPointService != null);
            Contract.Invariant(_networkManagementClient != null);
            Contract.Invariant(_readPointService != null);
            Contract.Invariant(_serialize != null);
            Contract.Invariant(_subscribePointService != null);
            Contract.Invariant(_typeAliasing != null);
            Contract.Invariant(_writePointService != null);
            Contract.Invariant(_xmlSerializationHints != null);
        }

        // Not readonly because Construct, a method rather than a constructor, assigns it.
        [NotNull] private BrowsePointService _browsePointService;
        // Assigned in Construct; GetService returns it for ICreateParametersService.
        [NotNull] private CreateParametersService _createParametersService;
        // Assigned in Construct; GetService returns it for ICreatePointService.
        [NotNull] private CreatePointService _createPointService;
        // Process-wide shared client, taken at field initialization. The browse service uses it to
        // list hosts.
        [NotNull] [DebuggerBrowsable(DebuggerBrowsableState.Never)] private readonly INetworkManagementClient _networkManagementClient = NetworkManagementClient.SharedInstance;
        // Read service, set in Construct and returned by GetService for IReadPointService.
        [NotNull] private ReadPointService _readPointService;
        // Lock object guarding the client hand-back in Dispose.
        [NotNull] private readonly object _serialize = new object();
        // Subscribe service, set in Construct and returned by GetService for
        // ISubscribePointService.
        [NotNull] private SubscribePointService _subscribePointService;
        // Two aliases for UAAttributePoint, compared with the invariant culture ignoring case, so
        // "UA", "ua" and "OpcUaAttribute" all resolve to the same type.
        [NotNull] private readonly TypeAliasingDictionary _typeAliasing = new TypeAliasingDictionary(StringComparer.InvariantCultureIgnoreCase)
            {
                { "opcuaattribute", typeof (UAAttributePoint) },
                { "ua", typeof(UAAttributePoint) },
            };
        // Write service, set in Construct and returned by GetService for IWritePointService.
        [NotNull] private WritePointService _writePointService;
        // Empty until Construct adds the seven namespace prefixes; GetService returns it for
        // IXmlSerializationHints.
        [NotNull] private readonly XmlSerializationHints _xmlSerializationHints = new XmlSerializationHints();
    }
}
