using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using Opc.Ua;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Managed.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Instrumentation.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Security.KeyManagement.Configuration;
using BriviNex.BaseLib.Security.KeyManagement.Implementation;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.BaseLib.Security.KeyManagement.Internal.Extensions;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.InformationModel;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Security;

using Managed = BriviNex.BaseLib.Diagnostics.Managed;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;

/// <summary>
/// OPC UA publisher/subscriber.
/// </summary>
[CLSCompliant(false)]
[ComVisible(false)]
public class PublisherSubscriber : PublisherSubscriberBase, IReaderError
{
    private const string TraceSourceName = "BriviNex.EasyOpc.UA.Toolkit.PublisherSubscriber";

    /// <summary>
    /// Switch names must equal the literals used in the switch attributes and lookups below.
    /// </summary>
    private const string SecurityKeyProviderSwitchName = TraceSourceName + ".SecurityKeyProvider";

    private const string SecurityMethodsProviderSwitchName = TraceSourceName + ".SecurityMethodsProvider";

    private const string SecurityPolicySwitchName = TraceSourceName + ".SecurityPolicy";

    private const string TransportProfileExplanationAndHint =
        "The transport profile can be specified explicitly, or derived from the PubSub connection resource address. If you have not specified the transport profile, check the correctness of the scheme in the address.";

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="timing">Timing.</param>
    /// <param name="systemClock">System clock (preferably the high-resolution clock).</param>
    /// <param name="serviceProvider">Service provider.</param>
    /// <param name="pubSubConfiguration">PubSub configuration.</param>
    /// <param name="dataSink">Optional data sink.</param>
    /// <param name="dataSource">Optional data source.</param>
    /// <param name="metaDataSink">Optional meta-data sink.</param>
    /// <param name="metaDataSource">Optional meta-data source.</param>
    /// <param name="metaDataProvider">Optional meta-data provider.</param>
    /// <param name="captureSink">Optional capture sink.</param>
    /// <param name="discoverySink">Optional discovery sink.</param>
    public PublisherSubscriber([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] IServiceProvider serviceProvider, [NotNull] PubSubConfiguration pubSubConfiguration,
        [CanBeNull] IDataSink dataSink,
        [CanBeNull] IDataSource dataSource,
        [CanBeNull] IMetaDataSink metaDataSink,
        [CanBeNull] IMetaDataSource metaDataSource,
        [CanBeNull] IMetaDataProvider metaDataProvider,
        [CanBeNull] ICaptureSink captureSink,
        [CanBeNull] IDiscoverySink discoverySink)
        : base(timing.PassThroughNonNull(nameof(timing)), systemClock.PassThroughNonNull(nameof(systemClock)),
            pubSubConfiguration.PassThroughNonNull(nameof(pubSubConfiguration)))
    {
        // Constructor chaining already checks this argument on the shorter overloads. This check
        // covers direct calls to this overload.
        serviceProvider.RequiresNotNull(nameof(serviceProvider));

        // Any of these may be null, and each null simply disables that kind of callback for all
        // transports.
        CaptureSink = captureSink;
        MetaDataProvider = metaDataProvider;
        MetaDataSink = metaDataSink;
        MetaDataSource = metaDataSource;
        DataSink = dataSink;
        DataSource = dataSource;
        DiscoverySink = discoverySink;

        // This must be assigned before any transport is created, because NewTransport hands it to
        // every transport constructor.
        _serviceProvider = serviceProvider;

        // Building the security policy provider
        var securityPolicyProvider = CreateSecurityPolicyProvider();

        // Building the security key provider and its management
        var (securityKeyProvider, securityKeyProviderManagement) = CreateSecurityKeyProviderAndManagement(timing);

        // Building security key provider controls and managements
        var (securityKeyProviderControl, securityKeyProviderControlManagement) =
            CreateSecurityKeyProviderControlAndManagement(securityKeyProvider);

        // Building the security key source provider
        var securityKeySourceProvider = CreateSecurityKeySourceProvider(timing, securityPolicyProvider,
            _publishSubscribeClient);

        // Building security group manager
        _securityGroupManager = CreateSecurityGroupManager(securityKeyProviderManagement,
            securityKeyProviderControlManagement, securityKeySourceProvider);

        // Assigning fields
        _securityKeyProviderControl = securityKeyProviderControl;
        // This runs last because it needs both the key provider and the policy provider built
        // above. Providers and the group manager are built once per instance and shared by every
        // transport.
        _securityMethodsProvider = CreateSecurityMethodsProvider(securityKeyProvider, securityPolicyProvider);
    }

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="timing">Timing.</param>
    /// <param name="systemClock">System clock (preferably the high-resolution clock).</param>
    /// <param name="serviceProvider">Service provider.</param>
    /// <param name="pubSubConfiguration">PubSub configuration.</param>
    /// <param name="dataSink">Optional data sink.</param>
    public PublisherSubscriber([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] IServiceProvider serviceProvider, [NotNull] PubSubConfiguration pubSubConfiguration,
        [CanBeNull] IDataSink dataSink)
        : this(timing.PassThroughNonNull(nameof(timing)), systemClock.PassThroughNonNull(nameof(systemClock)),
            serviceProvider.PassThroughNonNull(nameof(serviceProvider)),
            pubSubConfiguration.PassThroughNonNull(nameof(pubSubConfiguration)),
            dataSink, null, null, null, null, null, null)
    {
    }

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="timing">Timing.</param>
    /// <param name="systemClock">System clock (preferably the high-resolution clock).</param>
    /// <param name="serviceProvider">Service provider.</param>
    /// <param name="pubSubConfiguration">PubSub configuration.</param>
    /// <param name="dataSink">Optional data sink.</param>
    /// <param name="metaDataSink">Optional meta-data sink.</param>
    public PublisherSubscriber([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] IServiceProvider serviceProvider, [NotNull] PubSubConfiguration pubSubConfiguration,
        [CanBeNull] IDataSink dataSink,
        [CanBeNull] IMetaDataSink metaDataSink)
        : this(timing.PassThroughNonNull(nameof(timing)), systemClock.PassThroughNonNull(nameof(systemClock)),
            serviceProvider.PassThroughNonNull(nameof(serviceProvider)),
            pubSubConfiguration.PassThroughNonNull(nameof(pubSubConfiguration)),
            dataSink, null, metaDataSink, null, null, null, null)
    {
    }

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="timing">Timing.</param>
    /// <param name="systemClock">System clock (preferably the high-resolution clock).</param>
    /// <param name="serviceProvider">Service provider.</param>
    /// <param name="pubSubConfiguration">PubSub configuration.</param>
    /// <param name="dataSource">Optional data source.</param>
    public PublisherSubscriber([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] IServiceProvider serviceProvider, [NotNull] PubSubConfiguration pubSubConfiguration,
        [CanBeNull] IDataSource dataSource)
        : this(timing.PassThroughNonNull(nameof(timing)), systemClock.PassThroughNonNull(nameof(systemClock)),
            serviceProvider.PassThroughNonNull(nameof(serviceProvider)),
            pubSubConfiguration.PassThroughNonNull(nameof(pubSubConfiguration)),
            null, dataSource, null, null, null, null, null)
    {
    }

    /// <summary>
    /// Gets a dictionary of the underlying transport for each PubSub connection.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    public ReadOnlyDictionary<PubSubConnection, Transport> TransportDictionary
    {
        get
        {
            lock (_transportDictionary)
            {
                // The lock covers only the wrapping. The wrapper presents the live dictionary, not
                // a copy.
                return new ReadOnlyDictionary<PubSubConnection, Transport>(_transportDictionary);
            }
        }
    }

    /// <summary>
    /// Occurs when the connected condition of a transport changes.
    /// </summary>
    [field: NonSerialized]
    public event EventHandler<TransportConditionChangedEventArgs> TransportConditionChanged;

    void IReaderError.ErrorResolved(PubSubConnectionDataType pubSubConnectionData,
        ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData)
    {
        pubSubConnectionData.RequiresNotNull(nameof(pubSubConnectionData));
        readerGroupData.RequiresNotNull(nameof(readerGroupData));
        dataSetReaderData.RequiresNotNull(nameof(dataSetReaderData));

        // An unknown connection, group or reader is ignored without error.
        FindDataSetReader(pubSubConnectionData, readerGroupData, dataSetReaderData)?.Status.ClearError();
    }

    void IReaderError.ErrorSituation(PubSubConnectionDataType pubSubConnectionData,
        ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData)
    {
        pubSubConnectionData.RequiresNotNull(nameof(pubSubConnectionData));
        readerGroupData.RequiresNotNull(nameof(readerGroupData));
        dataSetReaderData.RequiresNotNull(nameof(dataSetReaderData));

        FindDataSetReader(pubSubConnectionData, readerGroupData, dataSetReaderData)?.Status.SetError();
    }

    bool IReaderError.InError(PubSubConnectionDataType pubSubConnectionData,
        ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData)
    {
        pubSubConnectionData.RequiresNotNull(nameof(pubSubConnectionData));
        readerGroupData.RequiresNotNull(nameof(readerGroupData));
        dataSetReaderData.RequiresNotNull(nameof(dataSetReaderData));

        var dataSetReader = FindDataSetReader(pubSubConnectionData, readerGroupData, dataSetReaderData);
        if (dataSetReader is null)
        {
            // A reader that cannot be found counts as not in error.
            return false;
        }

        return dataSetReader.Status.State == PubSubState.Error;
    }

    /// <summary>
    /// Capture sink.
    /// </summary>
    [CanBeNull]
    protected ICaptureSink CaptureSink { get; }

    /// <summary>
    /// Meta-data sink.
    /// </summary>
    [CanBeNull]
    protected IMetaDataSink MetaDataSink { get; }

    /// <summary>
    /// Receive component with the reader error methods, implemented by this object.
    /// </summary>
    [NotNull]
    protected IReaderError ReaderError => this;

    /// <summary>
    /// Data sink.
    /// </summary>
    [CanBeNull]
    protected IDataSink DataSink { get; }

    /// <summary>
    /// Data source.
    /// </summary>
    [CanBeNull]
    protected IDataSource DataSource { get; }

    /// <summary>
    /// Discovery sink.
    /// </summary>
    [CanBeNull]
    protected IDiscoverySink DiscoverySink { get; }

    /// <summary>
    /// Meta-data provider.
    /// </summary>
    [CanBeNull]
    protected IMetaDataProvider MetaDataProvider { get; }

    /// <summary>
    /// Meta-data source.
    /// </summary>
    [CanBeNull]
    protected IMetaDataSource MetaDataSource { get; }

    private static void AddSecurityPolicy([NotNull] SecurityPolicyProvider securityPolicyProvider,
        [NotNull] ISecurityPolicy securityPolicy)
    {
        // Possibly wrap the security policy as decorator, for tracing purposes
        if (SecurityPolicySwitch.Enabled)
        {
            // Wrapping happens before the provider stores the policy, so all later lookups go
            // through the tracing decorator.
            securityPolicy = securityPolicy.Trace();
        }

        // If the security policy supports tracing...
        if (securityPolicy is ITraceable traceable)
        {
            // This also logs policies that were already traceable before wrapping, not only those
            // wrapped above.
            TraceSource.TraceInformation("Tracing lineage {0:B} for security policy: {1}",
                traceable.TracingLineage, securityPolicy);
        }

        // Adding to the provider
        securityPolicyProvider.Add(securityPolicy);
    }

    [NotNull]
    private static ISecurityGroupManager CreateSecurityGroupManager(
        [NotNull] ISecurityKeyProviderManagement securityKeyProviderManagement,
        [NotNull] ISecurityKeyProviderControlManagement securityKeyProviderControlManagement,
        [NotNull] ISecurityKeySourceProvider securityKeySourceProvider)
    {
        return new SecurityGroupManager(securityKeyProviderManagement, securityKeyProviderControlManagement, securityKeySourceProvider);
    }

    private static (ISecurityKeyProviderControl, ISecurityKeyProviderControlManagement) CreateSecurityKeyProviderControlAndManagement(
        [NotNull] ISecurityKeyProvider securityKeyProvider)
    {
        // A single object serves both interfaces, so control operations and management act on the
        // same state.
        var securityKeyProviderControl = new SecurityKeyProviderControl(CircularCounterType.UInt32NoZero, securityKeyProvider);
        return (securityKeyProviderControl, securityKeyProviderControl);
    }

    private static (ISecurityKeyProvider, ISecurityKeyProviderManagement) CreateSecurityKeyProviderAndManagement([NotNull] ITiming timing)
    {
        var managedSecurityKeyProvider = new ManagedSecurityKeyProvider(CircularCounterType.UInt32NoZero, timing);

        // Management keeps the undecorated instance. Only the service view may be replaced by the
        // tracing decorator below.
        ISecurityKeyProvider securityKeyProviderService = managedSecurityKeyProvider;
        ISecurityKeyProviderManagement securityKeyProviderManagement = managedSecurityKeyProvider;

        // Possibly wrap the security key provider into a decorator implementing tracing
        if (SecurityKeyProviderSwitch.Enabled)
            securityKeyProviderService = securityKeyProviderService.Trace();

        // If the security key provider supports tracing...
        if (securityKeyProviderService is ITraceable traceable)
        {
            TraceSource.TraceInformation("Tracing lineage {0:B} for security key provider: {1}",
                traceable.TracingLineage, securityKeyProviderService);
        }

        // Callers must use the first element for key requests and the second for management,
        // because they can be different objects when tracing is on.
        return (securityKeyProviderService, securityKeyProviderManagement);
    }

    [NotNull]
    private static ISecurityKeySourceProvider CreateSecurityKeySourceProvider([NotNull] ITiming timing,
        [NotNull] ISecurityPolicyProvider securityPolicyProvider,
        [NotNull] IEasyUAPublishSubscribeClient publishSubscribeClient)
    {
        // This dictionary is keyed by key size, so the two policies must have different key sizes.
        // With an equal size, the later indexer assignment would silently replace the earlier one.
        var staticSecurityKeySourceProviderKeySizeToSecurityPolicyUriStringDictionary = new Dictionary<int, string>
        {
            [AesCtrSecurityPolicy.Aes128Ctr.GetKeySize()] = AesCtrSecurityPolicy.Aes128Ctr.UriString,
            [AesCtrSecurityPolicy.Aes256Ctr.GetKeySize()] = AesCtrSecurityPolicy.Aes256Ctr.UriString,
        };

        var staticService = new StaticSecurityKeySourceProvider(CircularCounterType.UInt32NoZero,
            securityPolicyProvider,
            staticSecurityKeySourceProviderKeySizeToSecurityPolicyUriStringDictionary, 60000d);

        var computedService = new ComputedSecurityKeySourceProvider(CircularCounterType.UInt32NoZero, timing,
            securityPolicyProvider, "http://opcfoundation.org/UA/SecurityPolicy#PubSub-Aes128-CTR", 60000d, 0d);

        var compositorService = new SecurityKeySourceProviderCompositor();
        compositorService.Add(staticService);
        compositorService.Add(computedService);
        compositorService.Add(new SksSecurityKeySourceProvider(publishSubscribeClient));

        return compositorService;
    }

    [NotNull]
    private static ISecurityMethodsProvider CreateSecurityMethodsProvider(
        [NotNull] ISecurityKeyProvider securityKeyProvider,
        [NotNull] ISecurityPolicyProvider securityPolicyProvider)
    {
        ISecurityMethodsProvider securityMethodsProvider =
            new SecurityMethodsProvider(securityKeyProvider, securityPolicyProvider);

        // Possibly wrap the security methods provider into a decorator implementing tracing
        if (SecurityMethodsProviderSwitch.Enabled)
        {
            securityMethodsProvider = securityMethodsProvider.Trace();
        }

        // If the security methods provider supports tracing...
        if (securityMethodsProvider is ITraceable traceable)
        {
            TraceSource.TraceInformation("Tracing lineage {0:B} for security methods provider: {1}",
                traceable.TracingLineage, securityMethodsProvider);
        }

        // Wrap the security methods provider in cache
        securityMethodsProvider = securityMethodsProvider.Cache();

        return securityMethodsProvider;
    }

    [NotNull]
    private static ISecurityPolicyProvider CreateSecurityPolicyProvider()
    {
        var securityPolicyProvider = new SecurityPolicyProvider();
        // All four policies are registered before any provider that takes this provider is built.
        AddSecurityPolicy(securityPolicyProvider, AesCtrSecurityPolicy.Aes128Ctr);
        AddSecurityPolicy(securityPolicyProvider, AesCtrSecurityPolicy.Aes128Ctr0);
        AddSecurityPolicy(securityPolicyProvider, AesCtrSecurityPolicy.Aes256Ctr);
        AddSecurityPolicy(securityPolicyProvider, AesCtrSecurityPolicy.Aes256Ctr0);
        return securityPolicyProvider;
    }

    [ItemNotNull]
    [NotNull]
    private static Collection<ResourceDescriptor> MakeSecurityKeyServices(
        [ItemCanBeNull] [NotNull] EndpointDescriptionCollection endpointDescriptionCollection,
        [ItemCanBeNull] [NotNull] StringCollection namespaces,
        [ItemCanBeNull] [NotNull] KeyValuePairCollection customProperties)
    {
        // Each endpoint gets an indexed prefix, for example index 2 gives
        // "SecurityKeyServices[2].", so custom properties can target an individual key service.
        return new Collection<ResourceDescriptor>(endpointDescriptionCollection
            .Select((description, i) => description.ToUAEndpointDescriptor(namespaces, customProperties,
                FormattableString.Invariant($"SecurityKeyServices[{i}]."))).ToList<ResourceDescriptor>());
    }

    private ValueResult<(IReceiveMessageMapping? ReceiveMessageMapping, ISendMessageMapping? SendMessageMapping)>
        CreateMessageMappings(
            [NotNull] string transportProfileUri,
            [NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
            [NotNull] ISecurityMethodsProvider securityMethodsProvider,
            [NotNull] ISecurityKeyProviderControl securityKeyProviderControl,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
            [NotNull] PubSubConnectionDataType pubSubConnectionData)
    {
        var result = NewMessageMappings(transportProfileUri, timing, systemClock, securityMethodsProvider,
            securityKeyProviderControl, dataTypeSchemaHeader, pubSubConnectionData);
        // A mapping failure is passed through unchanged, so the connection reports the original
        // error.
        if (!result.Succeeded)
        {
            return result;
        }

        var (receiveMessageMapping, sendMessageMapping) = result.Value;
        // One property map, built from the connection properties, is applied to both mappings.
        var propertyCollection = PropertyMap.Create(pubSubConnectionData.ConnectionProperties,
            dataTypeSchemaHeader.Namespaces);

        OperationResult operationResult;
        if (receiveMessageMapping is not null)
        {
            // The receive mapping is configured before the send mapping. If the receive mapping
            // fails, the send mapping is never configured.
            operationResult = SetupMessageMapping(receiveMessageMapping, propertyCollection);
            if (!operationResult.Succeeded)
            {
                return ValueResult.FromFailed<(IReceiveMessageMapping?, ISendMessageMapping?)>(operationResult);
            }
        }

        if (sendMessageMapping is not null)
        {
            operationResult = SetupMessageMapping(sendMessageMapping, propertyCollection);
            if (!operationResult.Succeeded)
            {
                return ValueResult.FromFailed<(IReceiveMessageMapping?, ISendMessageMapping?)>(operationResult);
            }
        }

        return ValueResult.Success((receiveMessageMapping, sendMessageMapping));
    }

    [NotNull]
    private ValueResult<Transport> CreateTransport([NotNull] PubSubConnectionDataType pubSubConnectionData)
    {
        // A null profile becomes empty. An empty profile matches no case in NewMessageMappings, so
        // it ends in error 20001 rather than a null reference failure.
        var transportProfileUri = pubSubConnectionData.TransportProfileUri ?? string.Empty;

        // A configuration without published data sets gets an empty collection, which meets
        // NewTransport's not-null requirement.
        var transportResult = NewTransport(transportProfileUri, Timing, SystemClock,
            _securityMethodsProvider,
            _securityKeyProviderControl,
            PubSubConfiguration.DataTypeSchemaHeader,
            pubSubConnectionData, PubSubConfiguration.Data.PublishedDataSets ?? new PublishedDataSetDataTypeCollection());

        if (!transportResult.Succeeded)
        {
            return ValueResult.FromFailed<Transport>(transportResult);
        }

        var transport = transportResult.Value;

        // Sinks, sources and the reader error callback are assigned before the transport is
        // returned, and so before Start in StartPubSubConnection.
        SetupTransport(transport, ReaderError, DataSink, DataSource, MetaDataSink, MetaDataSource, MetaDataProvider, CaptureSink, DiscoverySink);

        return ValueResult.Success(transport);
    }

    [CanBeNull]
    private DataSetReader? FindDataSetReader([NotNull] PubSubConnectionDataType pubSubConnectionData,
        [NotNull] ReaderGroupDataType readerGroupData, [NotNull] DataSetReaderDataType dataSetReaderData)
    {
        // Any missing level of the hierarchy yields null instead of an exception.
        var readerGroup = PubSubConfiguration.FindConnection(pubSubConnectionData)?.FindReaderGroup(readerGroupData);
        if (readerGroup is null)
        {
            return null;
        }

        return readerGroup.FindDataSetReader(dataSetReaderData);
    }

    [NotNull]
    private ManagedSecurityGroupParameters MakeManagedSecurityGroupParameters(
        [ItemNotNull] [NotNull] params KeyValuePairCollection[] customPropertiesArray)
    {
        var managedSecurityGroupParameters = new ManagedSecurityGroupParameters();
        foreach (var properties in customPropertiesArray)
        {
            // Property collections are applied in the order passed, group properties before data
            // set reader properties, onto one parameters object.
            var propertyMap = new PropertyMap(properties, PubSubConfiguration.DataTypeSchemaHeader.Namespaces);
            propertyMap.ApplyToObject(managedSecurityGroupParameters, "http://brivinex.com/OpcUA/PubSub",
                "ManagedSecurityGroupParameters.");
        }

        return managedSecurityGroupParameters;
    }

    /// <summary>
    /// Creates and returns a new message mapping using automatic detection of the message encoding.
    /// </summary>
    /// <param name="transportProfileUriString">Transport profile URI string.</param>
    /// <param name="timing">Timing.</param>
    /// <param name="systemClock">System clock (preferably the high-resolution clock).</param>
    /// <param name="securityMethodsProvider">Security methods provider.</param>
    /// <param name="securityKeyProviderControl">Security key provider control</param>
    /// <param name="pubSubConnectionData">
    /// PubSub connection data, which may contain additional parameters
    /// specific to the transport being created.
    /// </param>
    /// <seealso cref="NewTransport" />
    [NotNull]
    [Pure]
    [MustUseReturnValue]
    private ValueResult<IReceiveMessageMapping> NewAutoReceiveMessageMapping([NotNull] string transportProfileUriString,
        [NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] ISecurityMethodsProvider securityMethodsProvider,
        [NotNull] ISecurityKeyProviderControl securityKeyProviderControl,
        [NotNull] PubSubConnectionDataType pubSubConnectionData)
    {
        IReceiveMessageMapping jsonReceiveMessageMapping = new Json.JsonReceiveMessageMapping(timing, systemClock);
        IReceiveMessageMapping uadpReceiveMessageMapping = new Uadp.UadpReceiveMessageMapping(timing, systemClock,
            securityMethodsProvider, securityKeyProviderControl);
        var receiveMessageMappings = new List<IReceiveMessageMapping>
            {jsonReceiveMessageMapping, uadpReceiveMessageMapping};

        return ValueResult.Success<IReceiveMessageMapping>(new SplittingReceiveMessageMapping(timing, systemClock, receiveMessageMappings,
            (value) =>
            {
                // A first byte with version 1 in its low nibble indicates UADP; anything else is treated as JSON.
                var messageBytes = value.Item3.Item2;
                // Only the first byte is inspected: a low nibble of 1 routes the message to UADP.
                // A null or empty payload, or any other nibble, goes to JSON, so a message from
                // either encoding never fails here.
                if (messageBytes is not null && messageBytes.Length > 0 && (messageBytes[0] & 0x0f) == 1)
                {
                    return uadpReceiveMessageMapping;
                }

                return jsonReceiveMessageMapping;
            }));
    }

    /// <summary>
    /// Gets the transport for the specified PubSub connection.
    /// </summary>
    /// <param name="pubSubConnection">PubSub connection.</param>
    /// <returns>The transport associated with the PubSub connection.</returns>
    [NotNull]
    protected Transport GetTransport([NotNull] PubSubConnection pubSubConnection)
    {
        pubSubConnection.RequiresNotNull(nameof(pubSubConnection));

        lock (_transportDictionary)
        {
            // This throws when no transport is recorded for the connection, for example after
            // CreateTransport failed in StartPubSubConnection. Groups, readers and writers must
            // therefore only be started under a connection that started successfully.
            return _transportDictionary[pubSubConnection];
        }
    }

    /// <summary>
    /// Determines whether the specified transport profile URI denotes an AMQP transport.
    /// </summary>
    /// <param name="transportProfileUri">Transport profile URI.</param>
    protected virtual bool IsAmqpTransport([NotNull] string transportProfileUri)
    {
        return UAPubSubTransportProfileUriStrings.IsKnownAmqpTransport(
            transportProfileUri.PassThroughNonNull(nameof(transportProfileUri)));
    }

    /// <summary>
    /// Determines whether the specified transport profile URI denotes an Ethernet transport.
    /// </summary>
    /// <param name="transportProfileUri">Transport profile URI.</param>
    protected virtual bool IsEthernetTransport([NotNull] string transportProfileUri)
    {
        return UAPubSubTransportProfileUriStrings.IsKnownEthernetTransport(
            transportProfileUri.PassThroughNonNull(nameof(transportProfileUri)));
    }

    /// <summary>
    /// Determines whether the specified transport profile URI denotes an MQTT transport.
    /// </summary>
    /// <param name="transportProfileUri">Transport profile URI.</param>
    protected virtual bool IsMqttTransport([NotNull] string transportProfileUri)
    {
        return UAPubSubTransportProfileUriStrings.IsKnownMqttTransport(
            transportProfileUri.PassThroughNonNull(nameof(transportProfileUri)));
    }

    /// <summary>
    /// Determines whether the specified transport profile URI denotes a UDP transport.
    /// </summary>
    /// <param name="transportProfileUri">Transport profile URI.</param>
    protected virtual bool IsUdpTransport([NotNull] string transportProfileUri)
    {
        return UAPubSubTransportProfileUriStrings.IsKnownUdpTransport(
            transportProfileUri.PassThroughNonNull(nameof(transportProfileUri)));
    }

    /// <summary>
    /// Attempts to create and return a new message mapping for the specified transport profile URI.
    /// </summary>
    /// <param name="transportProfileUriString">Transport profile URI string.</param>
    /// <param name="timing">Timing.</param>
    /// <param name="systemClock">System clock (preferably the high-resolution clock).</param>
    /// <param name="securityMethodsProvider">Security methods provider.</param>
    /// <param name="securityKeyProviderControl">Security key provider control</param>
    /// <param name="dataTypeSchemaHeader">Data type schema header.</param>
    /// <param name="pubSubConnectionData">
    /// PubSub connection data, which may contain additional parameters
    /// specific to the transport being created.
    /// </param>
    /// <remarks>
    /// This method is here for possible overriding from derived classes that want to
    /// support their own transport profiles.
    /// </remarks>
    [NotNull]
    protected virtual ValueResult<(IReceiveMessageMapping? ReceiveMessageMapping, ISendMessageMapping? SendMessageMapping)> NewMessageMappings(
        [NotNull] string transportProfileUriString,
        [NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] ISecurityMethodsProvider securityMethodsProvider,
        [NotNull] ISecurityKeyProviderControl securityKeyProviderControl,
        [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
        [NotNull] PubSubConnectionDataType pubSubConnectionData)
    {
        transportProfileUriString.RequiresNotNull(nameof(transportProfileUriString));
        timing.RequiresNotNull(nameof(timing));
        systemClock.RequiresNotNull(nameof(systemClock));
        securityMethodsProvider.RequiresNotNull(nameof(securityMethodsProvider));
        securityKeyProviderControl.RequiresNotNull(nameof(securityKeyProviderControl));
        dataTypeSchemaHeader.RequiresNotNull(nameof(dataTypeSchemaHeader));
        pubSubConnectionData.RequiresNotNull(nameof(pubSubConnectionData));

        IReceiveMessageMapping? receiveMessageMapping;
        ISendMessageMapping? sendMessageMapping;

        // This is an exact ordinal string comparison, so case or trailing differences in the URI
        // fall to the default failure.
        switch (transportProfileUriString)
        {
            case "http://opcfoundation.org/UA-Profile/Transport/pubsub-amqp-uadp":
            case "http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-uadp":
            case "http://opcfoundation.org/UA-Profile/Transport/pubsub-eth-uadp":
            case "http://opcfoundation.org/UA-Profile/Transport/pubsub-udp-uadp":
                receiveMessageMapping = new Uadp.UadpReceiveMessageMapping(timing, systemClock,
                    securityMethodsProvider, securityKeyProviderControl);
                sendMessageMapping = new Uadp.UadpSendMessageMapping(timing, systemClock, securityMethodsProvider);
                break;

            case "http://opcfoundation.org/UA-Profile/Transport/pubsub-amqp-json":
            case "http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-json":
                receiveMessageMapping = new Json.JsonReceiveMessageMapping(timing, systemClock);
                sendMessageMapping = new Json.JsonSendMessageMapping(timing, systemClock);
                break;

            // The receive side detects UADP or JSON per message, while sending always uses JSON.
            case "http://brivinex.com/UA-Profile/Transport/pubsub-mqtt-auto-json":
                var autoJsonReceiveMessageMappingResult = NewAutoReceiveMessageMapping(transportProfileUriString, timing,
                    systemClock,
                    securityMethodsProvider, securityKeyProviderControl,
                    pubSubConnectionData);
                if (!autoJsonReceiveMessageMappingResult.Succeeded)
                {
                    return ValueResult.FromFailed<(IReceiveMessageMapping? ReceiveMessageMapping, ISendMessageMapping? SendMessageMapping)>(
                        autoJsonReceiveMessageMappingResult);
                }

                receiveMessageMapping = autoJsonReceiveMessageMappingResult.Value;
                sendMessageMapping = new Json.JsonSendMessageMapping(timing, systemClock);
                break;

            // The receive side detects the encoding per message, while sending always uses UADP.
            case "http://brivinex.com/UA-Profile/Transport/pubsub-mqtt-auto-uadp":
                var autoUadpReceiveMessageMappingResult = NewAutoReceiveMessageMapping(transportProfileUriString, timing,
                    systemClock,
                    securityMethodsProvider, securityKeyProviderControl,
                    pubSubConnectionData);
                if (!autoUadpReceiveMessageMappingResult.Succeeded)
                {
                    return ValueResult.FromFailed<(IReceiveMessageMapping? ReceiveMessageMapping, ISendMessageMapping? SendMessageMapping)>(
                        autoUadpReceiveMessageMappingResult);
                }

                receiveMessageMapping = autoUadpReceiveMessageMappingResult.Value;
                sendMessageMapping = new Uadp.UadpSendMessageMapping(timing, systemClock, securityMethodsProvider);
                break;

            // Error id 20001 is shared with the unrecognized transport failure in NewTransport,
            // and both append the same hint text.
            default:
                return ValueResult.Failure<(IReceiveMessageMapping? ReceiveMessageMapping, ISendMessageMapping? SendMessageMapping)>(
                    new UAEngineException(20001,
                        $"The OPC UA PubSub publisher/subscriber cannot determine the message mappings for transport profile URI \"{transportProfileUriString}\" associated with PubSub connection resource address \"{pubSubConnectionData.Address}\".\n" +
                        TransportProfileExplanationAndHint));
        }

        return ValueResult.Success((receiveMessageMapping, sendMessageMapping));
    }

    /// <summary>
    /// Attempts to create and return a new transport for the specified transport profile URI.
    /// </summary>
    /// <param name="transportProfileUri">Transport profile URI.</param>
    /// <param name="timing">Timing.</param>
    /// <param name="systemClock">System clock (preferably the high-resolution clock).</param>
    /// <param name="securityMethodsProvider">Security methods provider.</param>
    /// <param name="securityKeyProviderControl">Security key provider control.</param>
    /// <param name="dataTypeSchemaHeader">Data type schema header.</param>
    /// <param name="pubSubConnectionData">
    /// PubSub connection data, which may contain additional parameters
    /// specific to the transport being created.
    /// </param>
    /// <param name="publishedDataSetDataCollection">
    /// Published data sets.
    /// </param>
    /// <remarks>
    /// This method is here for possible overriding from derived classes that want to
    /// support their own transport profiles.
    /// </remarks>
    [NotNull]
    protected virtual ValueResult<Transport> NewTransport([NotNull] string transportProfileUri,
        [NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
        [NotNull] ISecurityMethodsProvider securityMethodsProvider,
        [NotNull] ISecurityKeyProviderControl securityKeyProviderControl,
        [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader,
        [NotNull] PubSubConnectionDataType pubSubConnectionData,
        [ItemCanBeNull] [NotNull] PublishedDataSetDataTypeCollection publishedDataSetDataCollection)
    {
        transportProfileUri.RequiresNotNull(nameof(transportProfileUri));
        timing.RequiresNotNull(nameof(timing));
        systemClock.RequiresNotNull(nameof(systemClock));
        securityMethodsProvider.RequiresNotNull(nameof(securityMethodsProvider));
        securityKeyProviderControl.RequiresNotNull(nameof(securityKeyProviderControl));
        dataTypeSchemaHeader.RequiresNotNull(nameof(dataTypeSchemaHeader));
        pubSubConnectionData.RequiresNotNull(nameof(pubSubConnectionData));
        publishedDataSetDataCollection.RequiresNotNull(nameof(publishedDataSetDataCollection));

        // Message mappings are built before the transport kind is checked. An AMQP profile URI
        // passes the mapping switch, but no branch below matches it, so it ends in the failure at
        // the bottom.
        var messageMappingResult = CreateMessageMappings(transportProfileUri, timing, systemClock,
            securityMethodsProvider, securityKeyProviderControl, dataTypeSchemaHeader, pubSubConnectionData);
        if (!messageMappingResult.Succeeded)
        {
            return ValueResult.FromFailed<Transport>(messageMappingResult);
        }

        var (receiveMessageMapping, sendMessageMapping) = messageMappingResult.Value;

        Transport transport;
        // The checks run in the order Ethernet, MQTT, UDP, and the first match wins. Derived
        // classes can override the Is*Transport methods to change the classification.
        if (IsEthernetTransport(transportProfileUri))
        {
            // Ethernet
            transport = new EthernetTransport(timing, systemClock, dataTypeSchemaHeader, pubSubConnectionData, publishedDataSetDataCollection, _serviceProvider,
                receiveMessageMapping, sendMessageMapping);
        }
        else if (IsMqttTransport(transportProfileUri))
        {
            // MQTT
            transport = new MqttTransport(timing, systemClock, dataTypeSchemaHeader, pubSubConnectionData, publishedDataSetDataCollection, _serviceProvider,
                receiveMessageMapping, sendMessageMapping);
        }
        else if (IsUdpTransport(transportProfileUri))
        {
            // UDP
            transport = new UdpTransport(timing, systemClock, dataTypeSchemaHeader, pubSubConnectionData, publishedDataSetDataCollection, _serviceProvider,
                receiveMessageMapping, sendMessageMapping);
        }
        else
        {
            return ValueResult.Failure<Transport>(new UAEngineException(20001,
                $"The OPC UA PubSub publisher/subscriber does not recognize the transport profile URI \"{transportProfileUri}\" associated with PubSub connection resource address \"{pubSubConnectionData.Address}\".\n" +
                TransportProfileExplanationAndHint));
        }

        return ValueResult.Success(transport);
    }

    /// <summary>
    /// Called when the connected condition of a transport changes; raises the
    /// <see cref="TransportConditionChanged"/> event.
    /// </summary>
    /// <param name="transport">Transport.</param>
    /// <param name="connectedConditionChangedEventArgs">Event arguments of the connected condition change.</param>
    protected virtual void OnTransportConnectedConditionChanged([NotNull] Transport transport,
        [NotNull] ConnectedConditionChangedEventArgs connectedConditionChangedEventArgs)
    {
        transport.RequiresNotNull(nameof(transport));
        connectedConditionChangedEventArgs.RequiresNotNull(nameof(connectedConditionChangedEventArgs));

        OnTransportConditionChanged(new TransportConditionChangedEventArgs(connectedConditionChangedEventArgs, transport));
    }

    /// <summary>
    /// Configures the specified message mapping from the connection properties.
    /// </summary>
    /// <param name="messageMapping">Message mapping.</param>
    /// <param name="connectionPropertyMap">Property map of the PubSub connection.</param>
    /// <returns>The result of the operation.</returns>
    [NotNull]
    protected virtual OperationResult SetupMessageMapping([NotNull] IMessageMapping messageMapping,
        [NotNull] PropertyMap connectionPropertyMap)
    {
        messageMapping.RequiresNotNull(nameof(messageMapping));
        connectionPropertyMap.RequiresNotNull(nameof(connectionPropertyMap));

        // Mappings that are not configurable are accepted without looking at the properties.
        if (messageMapping is IConfigurablePart configurablePart)
        {
            // Only properties under this namespace are applied. A returned exception becomes a
            // failed result instead of being thrown.
            var exception = connectionPropertyMap.ApplyToConfigurablePart(configurablePart, "http://brivinex.com/OpcUA/PubSub");
            if (exception is not null)
            {
                return OperationResult.FromException(exception);
            }
        }

        return OperationResult.Success;
    }

    /// <summary>
    /// Overridden to track security group requests in DataSetReaders.
    /// </summary>
    /// <param name="dataSetReader">PubSub component.</param>
    /// <seealso cref="StopDataSetReader"/>
    protected override void StartDataSetReader(DataSetReader dataSetReader)
    {
        dataSetReader.RequiresNotNull(nameof(dataSetReader));

        // Inherited
        base.StartDataSetReader(dataSetReader);

        // The hierarchy is reader, then reader group, then connection. The casts assume that
        // parent chain.
        var readerGroup = (ReaderGroup) dataSetReader.Parent!;
        var pubSubConnection = (PubSubConnection) readerGroup.Parent!;

        var effectiveSecurityMode =
            dataSetReader.Data.GetEffectiveSecurityMode(readerGroup.Data);
        var effectiveSecurityGroupId = dataSetReader.Data.GetEffectiveSecurityGroupId(readerGroup.Data);
        // A request is made only when security is on and a group id is set. A null or empty id
        // means no key management for this reader.
        if (effectiveSecurityMode != MessageSecurityMode.None && !string.IsNullOrEmpty(effectiveSecurityGroupId))
        {
            var securityKeyServices = MakeSecurityKeyServices(
                dataSetReader.Data.GetEffectiveSecurityKeyServices(readerGroup.Data),
                PubSubConfiguration.DataTypeSchemaHeader.Namespaces,
                dataSetReader.Data.GetEffectiveSecurityKeyServicesCustomProperties(readerGroup.Data));
            var parameters = MakeManagedSecurityGroupParameters(readerGroup.Data.GroupProperties,
                dataSetReader.Data.DataSetReaderProperties);

            // By setting the refetch factor to the maximum possible value,
            // the current keys are never refetched.
            parameters.RefetchCurrentKeysFactorOfKeyLifetime = float.MaxValue;

            // The request is made before the reader is added to the transport, so keys are being
            // managed by the time the transport handles the reader.
            var managedSecurityGroupRequest = _securityGroupManager.RequestManagedSecurityGroup(effectiveSecurityGroupId,
                securityKeyServices, parameters);
            lock (_managedSecurityGroupRequestDictionary)
            {
                _managedSecurityGroupRequestDictionary.AddNew(dataSetReader, managedSecurityGroupRequest);
            }
        }

        // Adding to transport
        GetTransport(pubSubConnection).AddDataSetReader(readerGroup.Data, dataSetReader.Data);
    }

    /// <summary>
    /// Overridden to put the appropriate data set writer to the transport.
    /// </summary>
    /// <param name="dataSetWriter">PubSub component.</param>
    /// <seealso cref="StopDataSetWriter"/>
    protected override void StartDataSetWriter(DataSetWriter dataSetWriter)
    {
        dataSetWriter.RequiresNotNull(nameof(dataSetWriter));

        // Inherited
        base.StartDataSetWriter(dataSetWriter);

        var writerGroup = (WriterGroup) dataSetWriter.Parent!;
        var pubSubConnection = (PubSubConnection) writerGroup.Parent!;

        GetTransport(pubSubConnection).AddDataSetWriter(writerGroup.Data, dataSetWriter.Data);
    }

    /// <summary>
    /// Overridden to create the transport.
    /// </summary>
    /// <param name="pubSubConnection">PubSub component.</param>
    /// <seealso cref="StopPubSubConnection"/>
    protected override void StartPubSubConnection(PubSubConnection pubSubConnection)
    {
        pubSubConnection.RequiresNotNull(nameof(pubSubConnection));

        // Inherited
        base.StartPubSubConnection(pubSubConnection);

        var transportResult = CreateTransport(pubSubConnection.Data);
        // On failure, no dictionary entry is made and the connection is marked in error. Every
        // sink and source that is present gets the same result, and readers and writers have no
        // reader or writer context, hence the nulls.
        if (!transportResult.Succeeded)
        {
            // SetError comes before the notifications, so a sink that inspects the connection
            // state already sees the error.
            pubSubConnection.Status.SetError();

            DataSink?.OnError(transportResult, pubSubConnection.Data, null, null, PubSubLocators.Null);
            MetaDataSink?.OnError(Timing.GetTickCount64(), SystemClock.UtcNow, transportResult, pubSubConnection.Data, PubSubLocators.Null);
            DiscoverySink?.OnError(Timing.GetTickCount64(), SystemClock.UtcNow, transportResult, pubSubConnection.Data, PubSubLocators.Null);
            CaptureSink?.OnError(transportResult, pubSubConnection.Data, PubSubLocators.Null);

            DataSource?.OnError(transportResult, pubSubConnection.Data, null, null);
            MetaDataSource?.OnError(transportResult, pubSubConnection.Data, null, null);
            return;
        }

        var transport = transportResult.Value;
        // Handlers are attached and the dictionary entry is added before Start. Events raised
        // while starting therefore reach this object, and GetTransport can find the transport as
        // soon as child components start.
        transport.ConnectedConditionChanged += TransportOnConnectedConditionChanged;
        transport.InternalError += TransportOnInternalError;
        lock (_transportDictionary)
        {
            _transportDictionary.AddNew(pubSubConnection, transport);
        }

        // Start runs under no lock, so a slow start does not block TransportDictionary readers.
        transport.Start();
    }

    /// <summary>
    /// Overridden to put the appropriate reader group to the transport.
    /// </summary>
    /// <param name="readerGroup">PubSub component.</param>
    /// <seealso cref="StopReaderGroup"/>
    protected override void StartReaderGroup(ReaderGroup readerGroup)
    {
        readerGroup.RequiresNotNull(nameof(readerGroup));

        // Inherited
        base.StartReaderGroup(readerGroup);

        var pubSubConnection = (PubSubConnection) readerGroup.Parent!;

        GetTransport(pubSubConnection).AddReaderGroup(readerGroup.Data);
    }

    /// <summary>
    /// Overridden to track security group requests in WriterGroups.
    /// </summary>
    /// <param name="writerGroup">PubSub component.</param>
    /// <seealso cref="StopWriterGroup"/>
    protected override void StartWriterGroup(WriterGroup writerGroup)
    {
        writerGroup.RequiresNotNull(nameof(writerGroup));

        // Inherited
        base.StartWriterGroup(writerGroup);

        var pubSubConnection = (PubSubConnection) writerGroup.Parent!;

        var securityMode = writerGroup.Data.SecurityMode;
        var securityGroupId = writerGroup.Data.SecurityGroupId;
        // This is the same condition that StopWriterGroup uses to find and release the request.
        if (securityMode != MessageSecurityMode.None && !string.IsNullOrEmpty(securityGroupId))
        {
            var securityKeyServices = MakeSecurityKeyServices(
                writerGroup.Data.SecurityKeyServices,
                PubSubConfiguration.DataTypeSchemaHeader.Namespaces,
                writerGroup.Data.GroupProperties);
            var parameters = MakeManagedSecurityGroupParameters(writerGroup.Data.GroupProperties);

            // No past keys are reserved for the sender.
            parameters.MinimumPastKeyReserveTime = 0;
            parameters.RequestedPastKeyReserveTime = 0;

            var managedSecurityGroupRequest = _securityGroupManager.RequestManagedSecurityGroup(securityGroupId,
                securityKeyServices, parameters);
            lock (_managedSecurityGroupRequestDictionary)
            {
                _managedSecurityGroupRequestDictionary.AddNew(writerGroup, managedSecurityGroupRequest);
            }
        }

        // Adding to transport
        GetTransport(pubSubConnection).AddWriterGroup(writerGroup.Data);
    }

    /// <summary>
    /// Overridden to remove the appropriate data set reader from the transport.
    /// </summary>
    /// <param name="dataSetReader">PubSub component.</param>
    /// <seealso cref="StartDataSetReader"/>
    protected override void StopDataSetReader(DataSetReader dataSetReader)
    {
        dataSetReader.RequiresNotNull(nameof(dataSetReader));

        var readerGroup = (ReaderGroup) dataSetReader.Parent!;
        var pubSubConnection = (PubSubConnection) readerGroup.Parent!;

        // Removing from transport
        GetTransport(pubSubConnection).RemoveDataSetReader(readerGroup.Data, dataSetReader.Data);

        // This is evaluated from the same data as in StartDataSetReader to locate the request made
        // there.
        var effectiveSecurityMode =
            dataSetReader.Data.GetEffectiveSecurityMode(readerGroup.Data);
        var effectiveSecurityGroupId = dataSetReader.Data.GetEffectiveSecurityGroupId(readerGroup.Data);
        if (effectiveSecurityMode != MessageSecurityMode.None && !string.IsNullOrEmpty(effectiveSecurityGroupId))
        {
            lock (_managedSecurityGroupRequestDictionary)
            {
                // The indexer throws if no entry exists. The entry is present only because
                // StartDataSetReader added one under the same security mode and group id
                // condition, so the two conditions must stay identical.
                var managedSecurityGroupRequest = _managedSecurityGroupRequestDictionary[dataSetReader];
                // Release happens inside the lock, so a concurrent start for the same component
                // cannot interleave between lookup and removal.
                _securityGroupManager.ReleaseManagedSecurityGroup(managedSecurityGroupRequest);

                _managedSecurityGroupRequestDictionary.RemoveExisting(dataSetReader);
            }
        }

        // Inherited
        base.StopDataSetReader(dataSetReader);
    }

    /// <summary>
    /// Overridden to remove the appropriate data set writer from the transport.
    /// </summary>
    /// <param name="dataSetWriter">PubSub component.</param>
    /// <seealso cref="StartDataSetWriter"/>
    protected override void StopDataSetWriter(DataSetWriter dataSetWriter)
    {
        dataSetWriter.RequiresNotNull(nameof(dataSetWriter));

        var writerGroup = (WriterGroup) dataSetWriter.Parent!;
        var pubSubConnection = (PubSubConnection) writerGroup.Parent!;

        // Removing from transport
        GetTransport(pubSubConnection).RemoveDataSetWriter(writerGroup.Data, dataSetWriter.Data);

        // Inherited
        base.StopDataSetWriter(dataSetWriter);
    }

    /// <summary>
    /// Overridden to dispose the transport.
    /// </summary>
    /// <param name="pubSubConnection">PubSub component.</param>
    /// <seealso cref="StartPubSubConnection"/>
    protected override void StopPubSubConnection(PubSubConnection pubSubConnection)
    {
        pubSubConnection.RequiresNotNull(nameof(pubSubConnection));

        lock (_transportDictionary)
        {
            if (_transportDictionary.TryGetValue(pubSubConnection, out var transport))
            {
                // The transport is stopped while the handlers are still attached, so condition
                // changes and internal errors raised during Stop are still reported. Handlers are
                // detached only afterwards.
                transport.Stop();
                _transportDictionary.RemoveExisting(pubSubConnection);

                transport.ConnectedConditionChanged -= TransportOnConnectedConditionChanged;
                transport.InternalError -= TransportOnInternalError;
            }
        }

        // Inherited
        base.StopPubSubConnection(pubSubConnection);
    }

    /// <summary>
    /// Overridden to remove the appropriate reader group from the transport.
    /// </summary>
    /// <param name="readerGroup">PubSub component.</param>
    /// <seealso cref="StartReaderGroup"/>
    protected override void StopReaderGroup(ReaderGroup readerGroup)
    {
        readerGroup.RequiresNotNull(nameof(readerGroup));

        var pubSubConnection = (PubSubConnection) readerGroup.Parent!;

        // Removing from transport
        GetTransport(pubSubConnection).RemoveReaderGroup(readerGroup.Data);

        // Inherited
        base.StopReaderGroup(readerGroup);
    }

    /// <summary>
    /// Overridden to remove the appropriate writer group from the transport.
    /// </summary>
    /// <param name="writerGroup">PubSub component.</param>
    /// <seealso cref="StartWriterGroup"/>
    protected override void StopWriterGroup(WriterGroup writerGroup)
    {
        writerGroup.RequiresNotNull(nameof(writerGroup));

        var pubSubConnection = (PubSubConnection) writerGroup.Parent!;

        // Removing from transport
        GetTransport(pubSubConnection).RemoveWriterGroup(writerGroup.Data);

        // The request is released only after the group has been removed from the transport.
        var securityMode = writerGroup.Data.SecurityMode;
        var securityGroupId = writerGroup.Data.SecurityGroupId;
        if (securityMode != MessageSecurityMode.None && !string.IsNullOrEmpty(securityGroupId))
        {
            lock (_managedSecurityGroupRequestDictionary)
            {
                // This relies on StartWriterGroup having recorded a request under the same
                // condition. The indexer throws when there is no entry.
                var managedSecurityGroupRequest = _managedSecurityGroupRequestDictionary[writerGroup];
                _securityGroupManager.ReleaseManagedSecurityGroup(managedSecurityGroupRequest);

                _managedSecurityGroupRequestDictionary.RemoveExisting(writerGroup);
            }
        }

        // Inherited
        base.StopWriterGroup(writerGroup);
    }

    private void OnTransportConditionChanged([NotNull] TransportConditionChangedEventArgs e)
    {
        // The null-conditional call reads the delegate once, so removing the last handler
        // concurrently does not cause a null reference.
        TransportConditionChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Accepts the specified receive component providing function to use by the transport object.
    /// </summary>
    /// <param name="transport">Transport.</param>
    /// <param name="readerError">Receive component with ReaderError method, which will be called by the
    /// OPC UA PubSub Toolkit core logic whenever a receive error situation occurs in the context of PubSub
    /// Connection / ReaderGroup / DataSetReader.
    /// Specify <b>null</b> to not receive any such notifications.</param>
    /// <param name="dataSink">Data sink.</param>
    /// <param name="dataSource">Data source.</param>
    /// <param name="metaDataSink">Meta-data sink.</param>
    /// <param name="metaDataSource">Meta-data source.</param>
    /// <param name="metaDataProvider">Meta-data provider.</param>
    /// <param name="captureSink">Capture sink.</param>
    /// <param name="discoverySink">Discovery sink.</param>
    private void SetupTransport([NotNull] Transport transport, IReaderError? readerError,
        [CanBeNull] IDataSink dataSink, [CanBeNull] IDataSource dataSource,
        [CanBeNull] IMetaDataSink metaDataSink, [CanBeNull] IMetaDataSource metaDataSource,
        [CanBeNull] IMetaDataProvider metaDataProvider,
        [CanBeNull] ICaptureSink captureSink, [CanBeNull] IDiscoverySink discoverySink)
    {
        // Null sinks or sources are stored as given, so the transport receives no callbacks of
        // that kind.
        transport.CaptureSink = captureSink;
        transport.DataSink = dataSink;
        transport.DataSource = dataSource;
        transport.DiscoverySink = discoverySink;
        transport.MetaDataSink = metaDataSink;
        transport.MetaDataSource = metaDataSource;
        transport.MetaDataProvider = metaDataProvider;
        transport.ReaderError = readerError;
    }

    private void TransportOnConnectedConditionChanged([NotNull] object sender,
        [NotNull] ConnectedConditionChangedEventArgs e)
    {
        // Only transports subscribe this handler, so the cast holds.
        var transport = (Transport) sender;
        OnTransportConnectedConditionChanged(transport, e);
    }

    private void TransportOnInternalError([NotNull] object sender, [NotNull] DataEventArgs<OperationResult> e)
    {
        var transport = (Transport) sender;
        // The transport error is wrapped together with the transport's own text, and it carries a
        // fixed error id for correlation.
        OnInternalFailure(
            new CustomException($"Internal error in OPC UA PubSub publisher/subscriber transport ({transport}).",
                e.Data.Exception).SetErrorId("BriviNex.{D67DE8B3}"));
    }

    // ReSharper disable InconsistentNaming

    //
    // Switch. Names declared as careful literals to be sure, even when editing, that they are the same.
    //

    [NotNull]
    [Switch("BriviNex.EasyOpc.UA.Toolkit.PublisherSubscriber.SecurityKeyProvider", typeof(BooleanSwitch),
        SwitchDescription = "Trace security key providers created by the OPC UA publisher/subscriber.")]
    [Managed.SwitchDefault("BriviNex.EasyOpc.UA.Toolkit.PublisherSubscriber.SecurityKeyProvider", "0")]
    private static BooleanSwitch SecurityKeyProviderSwitch { get; } =
        Managed.SwitchManager.Instance.ProtectedGetBooleanSwitch(
            "BriviNex.EasyOpc.UA.Toolkit.PublisherSubscriber.SecurityKeyProvider");

    /// <summary>
    /// The name here must match SecurityMethodsProviderSwitchName. Tracing is off by default.
    /// </summary>
    [NotNull]
    [Switch("BriviNex.EasyOpc.UA.Toolkit.PublisherSubscriber.SecurityMethodsProvider", typeof(BooleanSwitch),
        SwitchDescription = "Trace security methods providers created by the OPC UA publisher/subscriber.")]
    [Managed.SwitchDefault("BriviNex.EasyOpc.UA.Toolkit.PublisherSubscriber.SecurityMethodsProvider", "0")]
    private static BooleanSwitch SecurityMethodsProviderSwitch { get; } =
        Managed.SwitchManager.Instance.ProtectedGetBooleanSwitch(
            "BriviNex.EasyOpc.UA.Toolkit.PublisherSubscriber.SecurityMethodsProvider");

    /// <summary>
    /// The name here must match SecurityPolicySwitchName. Tracing is off by default.
    /// </summary>
    [NotNull]
    [Switch("BriviNex.EasyOpc.UA.Toolkit.PublisherSubscriber.SecurityPolicy", typeof(BooleanSwitch),
        SwitchDescription = "Trace security policies used by the OPC UA publisher/subscriber.")]
    [Managed.SwitchDefault("BriviNex.EasyOpc.UA.Toolkit.PublisherSubscriber.SecurityPolicy", "0")]
    private static BooleanSwitch SecurityPolicySwitch { get; } =
        Managed.SwitchManager.Instance.ProtectedGetBooleanSwitch(
            "BriviNex.EasyOpc.UA.Toolkit.PublisherSubscriber.SecurityPolicy");

    //
    // Trace source. Names declared as careful literals to be sure, even when editing, that they are the same.
    //

    // ReSharper disable UnusedMember.Local
    [NotNull]
    [Switch(TraceSourceName, typeof(SourceSwitch),
        SwitchDescription = "OPC UA publisher/subscriber.")]
    [Managed.SwitchDefault(TraceSourceName, "Error")]
    [Managed.TraceSource(TraceSourceName)]
    private static TraceSource TraceSource { get; } =
        Managed.TraceSourceManager.Instance.ProtectedGetTraceSource(TraceSourceName);
    // ReSharper restore UnusedMember.Local

    // ReSharper restore InconsistentNaming

    // Fields
    [NotNull]
    private readonly ISecurityGroupManager _securityGroupManager;
    /// <summary>
    /// This is shared by every transport created by this instance.
    /// </summary>
    [NotNull]
    private readonly ISecurityKeyProviderControl _securityKeyProviderControl;
    [NotNull]
    private readonly ISecurityMethodsProvider _securityMethodsProvider;
    [NotNull]
    private readonly IServiceProvider _serviceProvider;

    /// <summary>
    /// Keys are compared by reference. Two readers or writer groups with equal data stay separate
    /// entries, so each start and stop pair finds its own request.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<PubSubComponent, ManagedSecurityGroupRequest> _managedSecurityGroupRequestDictionary =
        new(ReferenceEqualityComparer<PubSubComponent>.Default);

    /// <summary>
    /// Field initializers run before the constructor body, so this client already exists when the
    /// constructor passes it to the security key source provider.
    /// </summary>
    [NotNull]
    private readonly IEasyUAPublishSubscribeClient _publishSubscribeClient = new EasyUAPublishSubscribeClientCore();

    /// <summary>
    /// This is keyed by connection and guarded by locking on itself. Entries exist only for
    /// connections whose transport was created.
    /// </summary>
    [ElementsNotNull]
    [NotNull]
    private readonly Dictionary<PubSubConnection, Transport> _transportDictionary = new();
}
