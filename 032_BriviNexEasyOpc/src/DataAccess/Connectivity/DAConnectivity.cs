/*
 * Defines the OPC Data Access point connectivity component. It holds a DAConnectivityConfiguration
 * (three item parameter templates plus instance and isolated parameters), hands out its point
 * services through GetService, and owns one lazily created EasyDAClient that those services share.
 * Every configuration-backed property reads and writes through the current configuration object,
 * so assigning Configuration changes all of them at once. Binary serialization, XML serialization
 * and equality all handle the same five values, and Dispose releases the client under the same
 * lock that guards its creation.
 */
namespace BriviNex.EasyOpc.DataAccess.Connectivity
{
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Connectivity;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Network.Management;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Serialization;
using BriviNex.EasyOpc.DataAccess.Engine;

#endregion


/// <summary>
/// Provides point connectivity to OPC Data Access (COM-based) and OPC XML-DA servers.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Provides point connectivity to OPC Data Access (COM-based) and OPC XML-DA servers.")]
[DisplayName("OPC Data Access and XML-DA")]
[Instances("BriviNex.EasyOpcFactory.DataAccess.Connectivity.DAConnectivityInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Instances(typeof(DAConnectivity))]
[LicenseProvider(typeof(EasyOpcLicenseProviderWithExcelOption))]
[SuppressMessage("Microsoft.Design", "CA1046:DoNotOverloadOperatorEqualsOnReferenceTypes")]
[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
[SuppressMessage("Microsoft.Usage", "CA2224:OverrideEqualsOnOverloadingOperatorEquals")]
[SuppressMessage("Microsoft.Usage", "CA2229:ImplementSerializationConstructors")]
[SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
[SuppressMessage("BriviNex.Design", "CX1000:EqualityInDerivedType")]
[SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[ToolboxBitmap(typeof(DAConnectivity))]
[ToolboxItem("BriviNex.EasyOpc.Toolbox.DAConnectivityToolboxItem, BriviNex.EasyOpcVSToolbox, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public sealed partial class DAConnectivity : ConnectivityBase,
	IConfigurationService,
	ILicensed,
	ISupportInitialize,
	IValueEquatable
		{
		// This and the other five service fields are assigned in Construct and returned by
		// GetService; each service keeps a reference back to this instance.
		[NotNull]
		private BrowsePointService _browsePointService;

		// Null until GetUnlicensedClient first creates it and again after Dispose; both read and
		// write it only while holding _serialize.
		[CanBeNull]
		private EasyDAClient _client;

		// The field initializer runs before any constructor body and before the base constructor,
		// so the configuration is already set when Construct or the deserialization constructor
		// reads the template properties.
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		[NotNull]
		private DAConnectivityConfiguration _configuration = DefaultConfiguration;

		[NotNull]
		private CreateParametersService _createParametersService;

		[NotNull]
		private CreatePointService _createPointService;

		// Lets Dispose release the client only once, however often it is called.
		private bool _disposed;

		// Used by BrowsePointService to enumerate computers in the network.
		[NotNull]
		private readonly INetworkManagementClient _networkManagementClient = NetworkManagementClient.SharedInstance;

		[NotNull]
		private ReadPointService _readPointService;

		// Lock object guarding _client during lazy creation and during release in Dispose.
		[NotNull]
		private readonly object _serialize = new object();

		[NotNull]
		private SubscribePointService _subscribePointService;

		// Built in each constructor body, not in Construct, and returned by GetService for
		// ITypeAliasing.
		[NotNull]
		private readonly TypeAliasingDictionary _typeAliasing;

		[NotNull]
		private WritePointService _writePointService;

		// Namespace prefixes are added in Construct; GetService returns this object for
		// IXmlSerializationHints.
		[NotNull]
		private readonly XmlSerializationHints _xmlSerializationHints = new XmlSerializationHints();

		/// <summary>
		/// Constructor with reference to other DAConnectivity (copy constructor).
		/// </summary>
		/// <param name="daConnectivity"></param>
		[SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", MessageId = "BriviNex.BaseLib.Identification.TypeAliasingDictionary.#ctor(System.Collections.Generic.IEqualityComparer`1<System.String>)")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		public DAConnectivity([NotNull] DAConnectivity daConnectivity)
			: base(daConnectivity)
		{
			// This constructor only builds the alias table; DeepClone assigns a cloned
			// configuration and RestartNeeded right after calling it.
			ContractUtils.RequiresNotNull(daConnectivity, "daConnectivity");

			// The aliases are case-insensitive, so "DI" and "OpcDaItem" both resolve to
			// DAItemPoint, and "dp" and "OPCDAPROPERTY" to DAPropertyPoint. The same four entries
			// appear in every constructor and must be kept in step.
			_typeAliasing = new TypeAliasingDictionary(StringComparer.InvariantCultureIgnoreCase)
			{
				{ "di", typeof(DAItemPoint) },
				{ "opcdaitem", typeof(DAItemPoint) },
				{ "dp", typeof(DAPropertyPoint) },
				{ "opcdaproperty", typeof(DAPropertyPoint) }
			};
		}

		/// <summary>
		/// Constructor with a container.
		/// </summary>
		/// <param name="container"></param>
		[SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", MessageId = "BriviNex.BaseLib.Identification.TypeAliasingDictionary.#ctor(System.Collections.Generic.IEqualityComparer`1<System.String>)")]
		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		public DAConnectivity([NotNull] IContainer container)
			: base(container)
		{
			// Builds the same alias table as the other constructors; the configuration keeps its
			// default from the field initializer.
			ContractUtils.RequiresNotNull(container, "container");

			_typeAliasing = new TypeAliasingDictionary(StringComparer.InvariantCultureIgnoreCase)
			{
				{ "di", typeof(DAItemPoint) },
				{ "opcdaitem", typeof(DAItemPoint) },
				{ "dp", typeof(DAPropertyPoint) },
				{ "opcdaproperty", typeof(DAPropertyPoint) }
			};
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", MessageId = "BriviNex.BaseLib.Identification.TypeAliasingDictionary.#ctor(System.Collections.Generic.IEqualityComparer`1<System.String>)")]
		[SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		private DAConnectivity([NotNull] SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Restores the five configuration values saved by GetObjectData after building the
			// alias table.
			ContractUtils.RequiresNotNull(info, "info");

			_typeAliasing = new TypeAliasingDictionary(StringComparer.InvariantCultureIgnoreCase)
			{
				{ "di", typeof(DAItemPoint) },
				{ "opcdaitem", typeof(DAItemPoint) },
				{ "dp", typeof(DAPropertyPoint) },
				{ "opcdaproperty", typeof(DAPropertyPoint) }
			};

			// The keys must match those written by GetObjectData. Each value goes into the current
			// configuration through its property setter, which rejects null.
			ItemReadParametersTemplate = (DAItemPointReadParameters)info.GetValue("ItemReadParametersTemplate", typeof(DAItemPointReadParameters));
			ItemSubscribeParametersTemplate = (DAItemPointSubscribeParameters)info.GetValue("ItemSubscribeParametersTemplate", typeof(DAItemPointSubscribeParameters));
			ItemWriteParametersTemplate = (DAItemPointWriteParameters)info.GetValue("ItemWriteParametersTemplate", typeof(DAItemPointWriteParameters));
			InstanceParameters = (EasyDAInstanceParameters)info.GetValue("InstanceParameters", typeof(EasyDAInstanceParameters));
			IsolatedParameters = (EasyDAAdaptableParameters)info.GetValue("IsolatedParameters", typeof(EasyDAAdaptableParameters));
		}

		// Properties

		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		public static DAConnectivityConfiguration DefaultConfiguration
		{
			// Returns a new instance on every read, so no two holders share one default object and
			// changing one leaves later defaults unaffected.
			get
			{
				ContractUtils.EnsuresNotNullResult<DAConnectivityConfiguration>();
				return new DAConnectivityConfiguration();
			}
		}

		[Browsable(false)]
		[Description("The configuration data.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public DAConnectivityConfiguration Configuration
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get
			{
				ContractUtils.EnsuresNotNullResult<DAConnectivityConfiguration>();
				return _configuration;
			}
			// The new configuration replaces the old one as a whole, and the old one is passed to
			// OnConfigurationChanged; null is rejected first.
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				DAConnectivityConfiguration oldValue = _configuration;
				_configuration = value;
				OnConfigurationChanged(oldValue);
			}
		}

		[Category("Templates")]
		[Description("Template for OPC item read parameters in newly added bindings.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[ValidValues(typeof(DAItemPointReadParameters))]
		public DAItemPointReadParameters ItemReadParametersTemplate
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get
			{
				ContractUtils.EnsuresNotNullResult<DAItemPointReadParameters>();
				// Not stored here: the value lives in the current configuration, so assigning a
				// new Configuration changes what this returns.
				return Configuration.ItemReadParametersTemplate;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				// Writes into the configuration object currently held, which may be shared with
				// whoever assigned it.
				Configuration.ItemReadParametersTemplate = value;
			}
		}

		[Category("Templates")]
		[Description("Template for OPC item subscribe parameters in newly added bindings.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[ValidValues(typeof(DAItemPointSubscribeParameters))]
		public DAItemPointSubscribeParameters ItemSubscribeParametersTemplate
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get
			{
				ContractUtils.EnsuresNotNullResult<DAItemPointSubscribeParameters>();
				return Configuration.ItemSubscribeParametersTemplate;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				Configuration.ItemSubscribeParametersTemplate = value;
			}
		}

		[Category("Templates")]
		[Description("Template for OPC item write parameters in newly added bindings.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[ValidValues(typeof(DAItemPointWriteParameters))]
		public DAItemPointWriteParameters ItemWriteParametersTemplate
		{
			[System.Diagnostics.Contracts.Pure]
			[Pure]
			get
			{
				ContractUtils.EnsuresNotNullResult<DAItemPointWriteParameters>();
				return Configuration.ItemWriteParametersTemplate;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				Configuration.ItemWriteParametersTemplate = value;
			}
		}

		[Category("Selector")]
		[DataMember]
		[Description("Instance parameters.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[RefreshProperties(RefreshProperties.All)]
		public EasyDAInstanceParameters InstanceParameters
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<EasyDAInstanceParameters>();
				// Like the templates, instance parameters are read from and written to the current
				// configuration.
				return Configuration.InstanceParameters;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				Configuration.InstanceParameters = value;
			}
		}

		[Category("Selector")]
		[DataMember]
		[Description("Isolated parameters.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[InvalidValue((string)null, typeof(ArgumentNullException))]
		[NotNull]
		[PropertyBehavior(true)]
		[SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
		[RefreshProperties(RefreshProperties.All)]
		public EasyDAAdaptableParameters IsolatedParameters
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<EasyDAAdaptableParameters>();
				// Isolated parameters are likewise kept in the current configuration rather than
				// on this instance.
				return Configuration.IsolatedParameters;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");
				Configuration.IsolatedParameters = value;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
		public bool ValueEquals([CanBeNull] DAConnectivity other)
		{
			// Null is never equal and the same reference always is. Otherwise the base state and
			// all five configuration values must match by Equals, so two instances holding
			// distinct but equal configurations compare equal.
			if ((object)other == null)
				return false;

			if (ReferenceEquals(other, this))
				return true;

			return base.ValueEquals(other)
				&& ItemReadParametersTemplate.Equals(other.ItemReadParametersTemplate)
				&& ItemSubscribeParametersTemplate.Equals(other.ItemSubscribeParametersTemplate)
				&& ItemWriteParametersTemplate.Equals(other.ItemWriteParametersTemplate)
				&& InstanceParameters.Equals(other.InstanceParameters)
				&& IsolatedParameters.Equals(other.IsolatedParameters);
		}

		public override string ToString()
		{
			// A fixed display name, the same for every instance whatever its configuration.
			return "OPC Data Access and XML-DA";
		}

		// Cloning is always deep; see DeepClone.
		public override object Clone()
		{
			return DeepClone();
		}

		object IConfigurationService.Configuration
		{
			get
			{
				return Configuration;
			}
			set
			{
				// Any value that is not a DAConnectivityConfiguration, null included, is rejected
				// with ArgumentNullException carrying a resource message.
				var configuration = value as DAConnectivityConfiguration;
				if (configuration == null)
					throw new ArgumentNullException("value", Resource1.DAConnectivity_Configuration_NotADAConnectivityConfiguration);
				Configuration = configuration;
			}
		}

		// Within this class the only assignment is in DeepClone, which copies the source's value.
		[DefaultValue(false)]
		[Description("Indicates whether an application restart is needed for the configuration changes to take effect.")]
		public bool RestartNeeded { get; private set; }

		/// <summary>
		/// Event that occurs when configuration changes.
		/// </summary>
		[field: NonSerialized]
		[Description("Occurs when a configuration changes.")]
		public event EventHandler ConfigurationChanged;

		[SuppressMessage("BriviNex.VSI", "CX5201:DefaultValueSupport")]
		[Description("Provides dictionary of license data fields and their values.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StringObjectDictionary LicenseInfo
		{
			get
			{
				// Reading this creates the shared client if there is none yet, then takes the
				// license data from that client through its ILicensed view.
				return ((ILicensed)GetUnlicensedClient()).LicenseInfo;
			}
		}

		[System.Security.SecurityCritical]
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
		{
			// Writes base data first, then the five keys the deserialization constructor reads; a
			// key renamed on only one side breaks the round trip.
			NoContract.RequiresNotNull(info, "info");

			base.GetObjectData(info, context);
			info.AddValue("ItemReadParametersTemplate", ItemReadParametersTemplate);
			info.AddValue("ItemSubscribeParametersTemplate", ItemSubscribeParametersTemplate);
			info.AddValue("ItemWriteParametersTemplate", ItemWriteParametersTemplate);
			info.AddValue("InstanceParameters", InstanceParameters);
			info.AddValue("IsolatedParameters", IsolatedParameters);
		}

		public void BeginInit()
		{
			// Starting initialization resets the three item templates through the configuration;
			// instance and isolated parameters are left as they are.
			ResetItemReadParametersTemplate();
			ResetItemSubscribeParametersTemplate();
			ResetItemWriteParametersTemplate();
		}

		// No work remains after initialization; the templates were already reset in BeginInit.
		public void EndInit()
		{
		}

		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
		public override object GetService(Type serviceType)
		{
			NoContract.RequiresNotNull(serviceType, "serviceType");

			// Lookup uses exact type equality, so a request for any other type falls through to
			// the base class. For the configuration and licensing interfaces, the connectivity
			// itself is the service.
			if (serviceType == typeof(IConfigurationService) || serviceType == typeof(ILicensed))
				return this;
			if (serviceType == typeof(IBrowsePointService))
				return _browsePointService;
			if (serviceType == typeof(ICreateParametersService))
				return _createParametersService;
			if (serviceType == typeof(ICreatePointService))
				return _createPointService;
			if (serviceType == typeof(IReadPointService))
				return _readPointService;
			if (serviceType == typeof(ISubscribePointService))
				return _subscribePointService;
			if (serviceType == typeof(ITypeAliasing))
				return _typeAliasing;
			if (serviceType == typeof(IWritePointService))
				return _writePointService;
			if (serviceType == typeof(IXmlSerializationHints))
				return _xmlSerializationHints;
			return base.GetService(serviceType);
		}

		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
		public bool ValueEquals(object other)
		{
			if (other == null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			// The runtime types must be identical; as the class is sealed, that means another
			// DAConnectivity, which is then compared by the typed overload.
			if (other.GetType() != GetType())
				return false;

			return ValueEquals((DAConnectivity)other);
		}

		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[Throws(typeof(LicensingException))]
		internal IEasyDAClient GetLicensedClient()
		{
			// BrowsePointService passes this method to its browseables, so every client request
			// there ends up sharing the one client returned here.
			ContractUtils.EnsuresNotNullResult<IEasyDAClient>();
			return GetUnlicensedClient();
		}

		[NotNull]
		private IEasyDAClient GetUnlicensedClient()
		{
			ContractUtils.EnsuresNotNullResult<IEasyDAClient>();
			// Creation happens inside the lock, so concurrent first calls still produce a single
			// client for this instance.
			lock (_serialize)
			{
				if (_client == null)
					_client = ObtainClient();
				return _client;
			}
		}

		// Runs the base setup, then builds the six point services, registers the XML namespace
		// prefixes and resets the item templates.
		protected override void Construct()
		{
			base.Construct();

			_browsePointService = new BrowsePointService(this);
			_createParametersService = new CreateParametersService(this);
			_createPointService = new CreatePointService(this);
			_readPointService = new ReadPointService(this);
			_subscribePointService = new SubscribePointService(this);
			_writePointService = new WritePointService(this);

			// Prefixes for the data contract namespaces of the types that appear in this
			// connectivity's XML.
			_xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("bl", "http://schemas.datacontract.org/2004/07/BriviNex.BaseLib"));
			_xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("n", "http://schemas.datacontract.org/2004/07/BriviNex.BaseLib.Navigation"));
			_xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("eo", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc"));
			_xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("da", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess"));
			_xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("c", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess.Connectivity"));
			_xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("e", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess.Engine"));
			_xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("om", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess.OperationModel"));
			_xmlSerializationHints.Namespaces.Add(new XmlQualifiedName("e", "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.Engine"));

			// Resetting here is possible because _configuration was already set by its field
			// initializer.
			ResetItemReadParametersTemplate();
			ResetItemSubscribeParametersTemplate();
			ResetItemWriteParametersTemplate();
		}

		protected override void Dispose(bool disposing)
		{
			// A second call skips releasing the client, while base.Dispose is still called every
			// time.
			if (!_disposed)
			{
				if (disposing)
				{
					// Takes the same lock as GetUnlicensedClient, so the client is never released
					// while it is being created.
					lock (_serialize)
					{
						if (_client != null)
						{
							ReturnClient(_client);
							_client = null;
						}
					}
				}
				_disposed = true;
			}
			base.Dispose(disposing);
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void ReadXmlElement(XmlReader reader)
		{
			NoContract.RequiresNotNull(reader, "reader");

			// Base content comes first, then the five elements in the order WriteXmlElement writes
			// them, all in the XmlNs namespace.
			base.ReadXmlElement(reader);
			// Each element is read with a fallback value: the configuration's default template or
			// a new parameters object.
			ItemReadParametersTemplate = reader.DeserializeWithDefault<DAItemPointReadParameters>("ItemReadParametersTemplate", XmlNs, DAConnectivityConfiguration.DefaultItemReadParametersTemplate);
			ItemSubscribeParametersTemplate = reader.DeserializeWithDefault<DAItemPointSubscribeParameters>("ItemSubscribeParametersTemplate", XmlNs, DAConnectivityConfiguration.DefaultItemSubscribeParametersTemplate);
			ItemWriteParametersTemplate = reader.DeserializeWithDefault<DAItemPointWriteParameters>("ItemWriteParametersTemplate", XmlNs, DAConnectivityConfiguration.DefaultItemWriteParametersTemplate);
			InstanceParameters = reader.DeserializeWithDefault<EasyDAInstanceParameters>("InstanceParameters", XmlNs, new EasyDAInstanceParameters());
			IsolatedParameters = reader.DeserializeWithDefault<EasyDAAdaptableParameters>("IsolatedParameters", XmlNs, new EasyDAAdaptableParameters());
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		[SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
		protected override void WriteXmlElement(XmlWriter writer)
		{
			NoContract.RequiresNotNull(writer, "writer");

			// Writes base content, then the five elements in the order ReadXmlElement reads them.
			// Each is passed together with the default value it is compared against.
			base.WriteXmlElement(writer);
			writer.SerializeWithDefault<DAItemPointReadParameters>("ItemReadParametersTemplate", XmlNs, ItemReadParametersTemplate, DAConnectivityConfiguration.DefaultItemReadParametersTemplate);
			writer.SerializeWithDefault<DAItemPointSubscribeParameters>("ItemSubscribeParametersTemplate", XmlNs, ItemSubscribeParametersTemplate, DAConnectivityConfiguration.DefaultItemSubscribeParametersTemplate);
			writer.SerializeWithDefault<DAItemPointWriteParameters>("ItemWriteParametersTemplate", XmlNs, ItemWriteParametersTemplate, DAConnectivityConfiguration.DefaultItemWriteParametersTemplate);
			writer.SerializeWithDefault<EasyDAInstanceParameters>("InstanceParameters", XmlNs, InstanceParameters, new EasyDAInstanceParameters());
			writer.SerializeWithDefault<EasyDAAdaptableParameters>("IsolatedParameters", XmlNs, IsolatedParameters, new EasyDAAdaptableParameters());
		}

		[NotNull]
		private string XmlNs
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<string>();
				// The single namespace used for every element this class reads and writes in XML.
				return "http://schemas.datacontract.org/2004/07/BriviNex.EasyOpc.DataAccess.Connectivity";
			}
		}

		/// <summary>
		/// Creates a deep copy of this instance.
		/// </summary>
		/// <returns></returns>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
		[NotNull]
		private DAConnectivity DeepClone()
		{
			ContractUtils.EnsuresNotNullResult<DAConnectivity>();

			// The copy constructor does not set the configuration; it is assigned as a clone
			// below.
			var result = new DAConnectivity(this);

			// Clone properties
			result.Configuration = (DAConnectivityConfiguration)Configuration.Clone();
			result.RestartNeeded = RestartNeeded;

			return result;
		}

		[System.Diagnostics.Contracts.ContractInvariantMethod]
		[UsedImplicitly]
		private static void ClassInvariant()
		{
		}

		[System.Diagnostics.Contracts.ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// These are the fields the services and GetService rely on; _client is not listed
			// because it is null until first use and again after Dispose.
			System.Diagnostics.Contracts.Contract.Invariant(_configuration != null);
			System.Diagnostics.Contracts.Contract.Invariant(_browsePointService != null);
			System.Diagnostics.Contracts.Contract.Invariant(_createParametersService != null);
			System.Diagnostics.Contracts.Contract.Invariant(_createPointService != null);
			System.Diagnostics.Contracts.Contract.Invariant(_networkManagementClient != null);
			System.Diagnostics.Contracts.Contract.Invariant(_readPointService != null);
			System.Diagnostics.Contracts.Contract.Invariant(_serialize != null);
			System.Diagnostics.Contracts.Contract.Invariant(_subscribePointService != null);
			System.Diagnostics.Contracts.Contract.Invariant(_typeAliasing != null);
			System.Diagnostics.Contracts.Contract.Invariant(_writePointService != null);
			System.Diagnostics.Contracts.Contract.Invariant(_xmlSerializationHints != null);
		}

		[NotNull]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		private EasyDAClient ObtainClient()
		{
			ContractUtils.EnsuresNotNullResult<EasyDAClient>();
			// Each call makes a new client; only GetUnlicensedClient calls it, under the lock, so
			// at most one client exists per instance at a time.
			return new EasyDAClient();
		}

		private void OnConfigurationChanged(
			[NotNull] DAConnectivityConfiguration oldValue)
		{
			// Receives the replaced configuration after the new one is stored; here it only checks
			// that the old value is not null.
			ContractUtils.RequiresNotNull(oldValue, "oldValue");
		}

		[SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
		private void ReturnClient([NotNull] EasyDAClient client)
		{
			// Receives the client being released by Dispose, under the lock; here it only checks
			// that the client is not null.
			ContractUtils.RequiresNotNull(client, "client");
		}

		private void ResetItemReadParametersTemplate()
		{
			// The Reset and ShouldSerialize pairs below follow the component-model naming pattern
			// that designers find by reflection. Each delegates to the method of the same name on
			// the current configuration.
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
			// Goes through the Configuration setter, so OnConfigurationChanged sees the replaced
			// configuration.
			Configuration = DefaultConfiguration;
		}

		private bool ShouldSerializeConfiguration()
		{
			// DefaultConfiguration builds a new object for each comparison, so the result depends
			// on how DAConnectivityConfiguration defines the != operator.
			return Configuration != DefaultConfiguration;
		}

		private void ResetInstanceParameters()
		{
			Configuration.ResetInstanceParameters();
		}

		private bool ShouldSerializeInstanceParameters()
		{
			return Configuration.ShouldSerializeInstanceParameters();
		}

		private void ResetIsolatedParameters()
		{
			Configuration.ResetIsolatedParameters();
		}

		private bool ShouldSerializeIsolatedParameters()
		{
			return Configuration.ShouldSerializeIsolatedParameters();
		}
	}
}
