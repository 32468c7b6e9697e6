using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Networking;
using BriviNex.BaseLib.OperationModel;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.Extensions;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Diagnostics;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery;
using BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk;
using Opc.Ua;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub
{
    /// <summary>
    /// Client engine for OPC-UA PubSub.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class UAPubSubEngine : UAEngine, ICaptureSink, IDataSink, IDataSource, IMetaDataSource
    {
        /// <summary>
        /// Event source name for diagnostics.
        /// </summary>
        public const string StaticEventSourceName = "BriviNex-UAPubSubEngine";

        /// <summary>
        /// Event source for diagnostics.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static readonly UAPubSubEngineEventSource StaticEventSource =
            new UAPubSubEngineEventSource(StaticEventSourceName);

        /// <summary>
        /// Constructor.
        /// </summary>
        public UAPubSubEngine()
            : this(NullServiceProvider.Instance, false, false, false, false)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="serviceProvider">Service provider (typically OPC-UA application instance).</param>
        /// <param name="forSubscribe">Whether this instance will be used for subscribing.</param>
        /// <param name="forDiscovery">Whether this instance will be used for discovery.</param>
        /// <param name="forPublish">Whether this instance will be used for publishing.</param>
        /// <param name="forCapture">Whether this instance will be used for capture.</param>
        public UAPubSubEngine(
            [NotNull] IServiceProvider serviceProvider, bool forSubscribe, bool forDiscovery, bool forPublish,
            bool forCapture)
            : base(Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider)))
        {
            Always.RequiresNotNull(serviceProvider, nameof(serviceProvider));

            EventSource = StaticEventSource;

            // The configuration is built over PublishSubscribe and then added as its child; the
            // PublisherSubscriber below is given this configuration, so this must be set up first.
            PublishSubscribe = new PublishSubscribe();
            _pubSubConfiguration = new PubSubConfiguration(PublishSubscribe);
            PublishSubscribe.Children.Add(PubSubConfiguration);

            if (forDiscovery)
            {
                // The discovery provider is created before PublisherSubscriber because its
                // reference is passed into that constructor.
                DiscoveryAndMetaDataProvider = new PubSubDiscoveryAndMetaDataProvider(Timing, SystemClock, PubSubConfiguration.DataTypeSchemaHeader);
                DiscoveryAndMetaDataProvider.PublisherStateChanged += DiscoveryAndMetaDataProviderOnPublisherStateChanged;
            }

            // Each role flag wires this engine, or the discovery provider, into its matching slot;
            // an unused role gets null. When forDiscovery is false the provider is null, so a
            // subscriber created without discovery gets no metadata or discovery source.
            PublisherSubscriber = new PublisherSubscriber(Timing, SystemClock, serviceProvider, PubSubConfiguration,
                forSubscribe ? this : null, forPublish ? this : null, forSubscribe ? DiscoveryAndMetaDataProvider : null, forPublish ? this : null, forSubscribe ? DiscoveryAndMetaDataProvider : null, forCapture ? this : null, forSubscribe ? DiscoveryAndMetaDataProvider : null);
        }

        /// <summary>
        /// Publisher/subscriber.
        /// </summary>
        [NotNull]
        public PublisherSubscriber PublisherSubscriber { get; }

        /// <summary>
        /// Publish/subscribe configuration.
        /// </summary>
        [NotNull]
        public PubSubConfiguration PubSubConfiguration
        {
            // Pure getter that returns the configuration created in the constructor; it never
            // changes afterwards.
            [Pure]
            get
            {
                return this._pubSubConfiguration;
            }
        }

        #region // ICaptureSink implementation

        /// <summary>
        /// Called whenever capture succeeds.
        /// </summary>
        public void OnCapture(PubSubConnectionDataType pubSubConnectionData, ReaderGroupDataType readerGroupData,
            DataSetReaderDataType dataSetReaderData, CaptureNotification captureNotification)
        {
            Always.RequiresNotNull(pubSubConnectionData, nameof(pubSubConnectionData));
            Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
            Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));
            Always.RequiresNotNull(captureNotification, nameof(captureNotification));
            // Notifications for connections, groups or readers no longer in the configuration are
            // dropped silently, so a handler never sees an unresolved object.
            PubSubConnection pubSubConnection = PubSubConfiguration.FindConnection(pubSubConnectionData);
            if (pubSubConnection == null)
                return;
            ReaderGroup readerGroup = pubSubConnection.FindReaderGroup(readerGroupData);
            if (readerGroup == null)
                return;
            DataSetReader dataSetReader = readerGroup.FindDataSetReader(dataSetReaderData);
            if (dataSetReader == null)
                return;
            OnReaderCapture(pubSubConnection, readerGroup, dataSetReader, captureNotification);
        }

        /// <summary>
        /// Called when an error occurs in the capturing part.
        /// </summary>
        public void OnError(OperationResult operationResult, PubSubConnectionDataType pubSubConnectionData,
            PubSubLocators pubSubLocators)
        {
            Always.RequiresNotNull(operationResult, nameof(operationResult));
            Always.RequiresNotNull(pubSubLocators, nameof(pubSubLocators));
            // The connection is looked up by name. An error for a connection that is no longer in the configuration
            // is dropped, as in IDataSink.OnError; with no connection given, OnCaptureError runs with a null one.
            PubSubConnection pubSubConnection = pubSubConnectionData?.With(x => PubSubConfiguration.FindConnection(x.Name));
            if (pubSubConnectionData != null && pubSubConnection == null)
                return;
            OnCaptureError(operationResult, pubSubConnection, pubSubLocators);
        }

        #endregion // ICaptureSink implementation

        #region // IDataSink implementation

        /// <summary>
        /// Called on successful receipt of data set.
        /// </summary>
        /// <param name="readerGroupData">Reader group data.</param>
        /// <param name="dataSetReaderData">Data set reader data.</param>
        /// <param name="dataSetNotification">The data set.</param>
        /// <param name="canBeDataMessage">Indicates whether the data set message can be a data set message.</param>
        /// <param name="canBeEventMessage">Indicates whether the data set message can be an event message.</param>
        /// <param name="isDeltaFrame">"true" if the data set message is a delta frame; "false" if it is a key frame.</param>
        void IDataSink.OnDataSet(PubSubConnectionDataType pubSubConnectionData, ReaderGroupDataType readerGroupData,
            DataSetReaderDataType dataSetReaderData, DataSetNotification dataSetNotification, bool canBeDataMessage, bool canBeEventMessage, bool isDeltaFrame)
        {
            Always.RequiresNotNull(pubSubConnectionData, nameof(pubSubConnectionData));
            Always.RequiresNotNull(readerGroupData, nameof(readerGroupData));
            Always.RequiresNotNull(dataSetReaderData, nameof(dataSetReaderData));
            Always.RequiresNotNull(dataSetNotification, nameof(dataSetNotification));
            PubSubConnection pubSubConnection = PubSubConfiguration.FindConnection(pubSubConnectionData);
            if (pubSubConnection == null)
                return;
            ReaderGroup readerGroup = pubSubConnection.FindReaderGroup(readerGroupData);
            if (readerGroup == null)
                return;
            DataSetReader dataSetReader = readerGroup.FindDataSetReader(dataSetReaderData);
            if (dataSetReader == null)
                return;
            OnReaderDataSet(pubSubConnection, readerGroup, dataSetReader, dataSetNotification, canBeDataMessage, canBeEventMessage, isDeltaFrame);
        }
        
        /// <summary>
        /// Called when the associated <see cref="PublisherSubscriber" /> fails.
        /// </summary>
        /// <param name="readerGroupData">Reader group data.</param>
        /// <param name="dataSetReaderData">Data set reader data.</param>
        /// <param name="operationResult">Whether the <see cref="PublisherSubscriber" /> failed, and how.</param>
        void IDataSink.OnError(OperationResult operationResult, PubSubConnectionDataType pubSubConnectionData,
            ReaderGroupDataType readerGroupData, DataSetReaderDataType dataSetReaderData, PubSubLocators pubSubLocators)
        {
            Always.RequiresNotNull(operationResult, nameof(operationResult));
            Always.RequiresNotNull(pubSubLocators, nameof(pubSubLocators));
            // Each level is resolved only if its parent resolved. An error for a connection, group or reader that is
            // no longer in the configuration (e.g. from a message receive timer that fired while its reader was being
            // removed) is dropped, as in OnDataSet: passed on with nulls, it would fail the parent level, and for a
            // removed connection the whole engine, and with it every later subscription.
            PubSubConnection pubSubConnection = pubSubConnectionData?.With(x => PubSubConfiguration.FindConnection(x.Name));
            ReaderGroup readerGroup = pubSubConnection?.With(_ => readerGroupData?.With(x => pubSubConnection.FindReaderGroup(x.Name)));
            DataSetReader dataSetReader = readerGroup?.With(_ => dataSetReaderData?.With(x => readerGroup.FindDataSetReader(x.Name)));
            if ((pubSubConnectionData != null && pubSubConnection == null) || (readerGroupData != null && readerGroup == null) ||
                (dataSetReaderData != null && dataSetReader == null))
                return;
            OnReaderError(operationResult, pubSubConnection, readerGroup, dataSetReader, pubSubLocators);
        }

        #endregion // IDataSink implementation

        #region // IDataSource implementation

        (DateTime, ushort, StatusCode, DataValue[], bool)? IDataSource.PullDataSet(
            Opc.Ua.PubSubConnectionDataType pubSubConnectionData, Opc.Ua.WriterGroupDataType writerGroupData,
            Opc.Ua.DataSetWriterDataType dataSetWriterData)
        {
            Always.RequiresNotNull(pubSubConnectionData, nameof(pubSubConnectionData));
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            Always.RequiresNotNull(dataSetWriterData, nameof(dataSetWriterData));

            // Unlike the sink paths, the Get lookups are used here, so the writer side expects
            // every object to be present in the configuration.
            PubSubConnection pubSubConnection = PubSubConfiguration.GetConnection(pubSubConnectionData);
            WriterGroup writerGroup = pubSubConnection.GetWriterGroup(writerGroupData);
            DataSetWriter dataSetWriter = writerGroup.GetDataSetWriter(dataSetWriterData);

            return PullWriterDataSet(pubSubConnection, writerGroup, dataSetWriter);
        }

        /// <summary>
        /// Called when an error occurs in the publishing (data source) part.
        /// </summary>
        void IDataSource.OnError(OperationResult operationResult, PubSubConnectionDataType pubSubConnectionData,
            WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData)
        {
            Always.RequiresNotNull(operationResult, nameof(operationResult));
            // The error path tolerates null data at any level; each missing parent makes the
            // children null.
            PubSubConnection pubSubConnection = pubSubConnectionData?.With(x => PubSubConfiguration.FindConnection(x.Name));
            WriterGroup writerGroup =
                pubSubConnection?.With(_ => writerGroupData?.With(x => pubSubConnection.FindWriterGroup(x.Name)));
            DataSetWriter dataSetWriter =
                writerGroup?.With(_ => dataSetWriterData?.With(x => writerGroup.FindDataSetWriter(x.Name)));
            OnWriterError(operationResult, pubSubConnection, writerGroup, dataSetWriter);
        }

        #endregion // IDataSource implementation

        #region // IMetaDataSource implementation

        IObservable<(StatusCode, DataSetMetaDataType)> IMetaDataSource.ObserveMetaData(
            Opc.Ua.PubSubConnectionDataType pubSubConnectionData, Opc.Ua.WriterGroupDataType writerGroupData,
            Opc.Ua.DataSetWriterDataType dataSetWriterData)
        {
            Always.RequiresNotNull(pubSubConnectionData, nameof(pubSubConnectionData));
            Always.RequiresNotNull(writerGroupData, nameof(writerGroupData));
            Always.RequiresNotNull(dataSetWriterData, nameof(dataSetWriterData));

            PubSubConnection pubSubConnection = PubSubConfiguration.GetConnection(pubSubConnectionData);
            WriterGroup writerGroup = pubSubConnection.GetWriterGroup(writerGroupData);
            DataSetWriter dataSetWriter = writerGroup.GetDataSetWriter(dataSetWriterData);

            return ObserveWriterMetaData(pubSubConnection, writerGroup, dataSetWriter);
        }

        /// <summary>
        /// Called when an error occurs in the publishing (data source) part.
        /// </summary>
        void IMetaDataSource.OnError(OperationResult operationResult, PubSubConnectionDataType pubSubConnectionData,
            WriterGroupDataType writerGroupData, DataSetWriterDataType dataSetWriterData)
        {
            Always.RequiresNotNull(operationResult, nameof(operationResult));
            PubSubConnection pubSubConnection = pubSubConnectionData?.With(x => PubSubConfiguration.FindConnection(x.Name));
            WriterGroup writerGroup =
                pubSubConnection?.With(_ => writerGroupData?.With(x => pubSubConnection.FindWriterGroup(x.Name)));
            DataSetWriter dataSetWriter =
                writerGroup?.With(_ => dataSetWriterData?.With(x => writerGroup.FindDataSetWriter(x.Name)));
            OnWriterError(operationResult, pubSubConnection, writerGroup, dataSetWriter);
        }

        #endregion // IMetaDataSource implementation

        #region // Discovery and MetaData

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PubSubDiscoveryAndMetaDataProvider DiscoveryAndMetaDataProvider { get; }

        void DiscoveryAndMetaDataProviderOnPublisherStateChanged([NotNull] object sender,
            [NotNull] PublisherStateChangedEventArgs e)
        {
            // State changes for connections not in the configuration are ignored.
            var pubSubConnection = PubSubConfiguration.FindConnection(e.PubSubConnectionData);
            if (pubSubConnection == null)
                return;
            OnPublisherStateChanged(pubSubConnection, e.PublisherId, e.PublisherState, e.Timestamp,
                e.MessageMappingName);
        }

        #endregion // Discovery and MetaData

        /// <summary>
        /// Publish/subscribe.
        /// </summary>
        [NotNull]
        protected PublishSubscribe PublishSubscribe { get; }

        /// <summary>
        /// Event source name for this engine.
        /// </summary>
        protected override string EventSourceName
        {
            get
            {
                return StaticEventSourceName;
            }
        }

        /// <summary>
        /// Create an instance of SDK ConnectionTransportData.
        /// </summary>
        [CanBeNull]
        protected virtual Exception CreateSdkConnectionTransportData(
            [CanBeNull] UAConnectionTransportParameters connectionTransportParameters, 
            [CanBeNull] out ConnectionTransportDataType sdkConnectionTransportData)
        {
            sdkConnectionTransportData = null;
            // Subclasses are tested before the base type. The last branch matches only the exact
            // base type, so an unrecognized derived type leaves the result null rather than
            // producing a generic transport.
            if (connectionTransportParameters is UABrokerConnectionTransportParameters brokerConnectionTransportParameters)
            {
                sdkConnectionTransportData = new BrokerConnectionTransportDataType
                {
                    AuthenticationProfileUri = brokerConnectionTransportParameters.AuthenticationProfileUriString,
                    ResourceUri = brokerConnectionTransportParameters.ResourceUriString,
                };
            }
            else if (connectionTransportParameters is UADatagramConnectionTransportParameters datagramConnectionTransportParameters)
            {
                // A datagram transport needs its discovery address converted; a conversion failure
                // is passed back to the caller as is.
                var exception = CreateSdkNetworkAddressData(datagramConnectionTransportParameters.DiscoveryNetworkAddress, out var sdkNetworkAddressData);
                if (exception != null)
                    return exception;
                sdkConnectionTransportData = new DatagramConnectionTransportDataType
                {
                    DiscoveryAddress = new ExtensionObject(sdkNetworkAddressData),
                };
            }
            else if (connectionTransportParameters?.GetType() == typeof(UAConnectionTransportParameters))
            {
                sdkConnectionTransportData = new ConnectionTransportDataType();
            }
            return null;
        }

        /// <summary>
        /// Create an instance of SDK NetworkAddressData.
        /// </summary>
        [CanBeNull]
        protected virtual Exception CreateSdkNetworkAddressData([NotNull] NetworkAddress networkAddress, [CanBeNull] out NetworkAddressDataType sdkNetworkAddressDataType)
        {
            Always.RequiresNotNull(networkAddress, nameof(networkAddress));

            sdkNetworkAddressDataType = null;

            // Only resource addresses are supported here; any other address type returns error
            // 20004 with a null out value, so callers must check the returned exception before
            // using the out value.
            if (networkAddress is ResourceAddress resourceAddress)
            {
                sdkNetworkAddressDataType = new NetworkAddressUrlDataType
                {
                    NetworkInterface = resourceAddress.InterfaceName,
                    Url = resourceAddress.ResourceDescriptor.UrlString
                };
                return null;
            }
            return new UAEngineException(20004,
                FormattableString.Invariant($"The OPC-UA network address is of unknown type, \"{networkAddress.GetType()}\"."));
        }

        /// <summary>
        /// Creates SDK PubSubConnectionData from a PubSub connection descriptor.
        /// </summary>
        [CanBeNull]
        protected virtual Exception CreateSdkPubSubConnectionData(
            [NotNull] UAPubSubConnectionDescriptor pubSubConnectionDescriptor, [CanBeNull] out PubSubConnectionDataType sdkPubSubConnectionData)
        {
            Always.RequiresNotNull(pubSubConnectionDescriptor, nameof(pubSubConnectionDescriptor));

            sdkPubSubConnectionData = null;

            // The counter is incremented before the name is built, so the first connection is
            // named "PubSubConnection1", the second "PubSubConnection2", and so on. A failure
            // further down still consumes a number, leaving gaps in the sequence.
            _pubSubConnectionCount++;
            string connectionName =
                FormattableString.Invariant($"PubSubConnection{_pubSubConnectionCount}");

            // The network address is converted first; any failure returns immediately, and the out
            // value stays null.
            var exception = CreateSdkNetworkAddressData(pubSubConnectionDescriptor.NetworkAddress, out var sdkNetworkAddressDataType);
            if (exception != null)
                return exception;

            // Transport settings are optional: unknown parameter types, or null parameters, yield
            // no exception and a null result, which becomes a null TransportSettings below.
            exception = CreateSdkConnectionTransportData(pubSubConnectionDescriptor.EffectiveConnectionTransportParameters, out var sdkConnectionTransportData);
            if (exception != null)
                return exception;

            var propertyMap = PropertyMap.FromUAKeyValueDictionary(pubSubConnectionDescriptor.CustomPropertyValueDictionary, PubSubConfiguration.DataTypeSchemaHeader.Namespaces);
            sdkPubSubConnectionData = new PubSubConnectionDataType
            {
                Address = new ExtensionObject(sdkNetworkAddressDataType),
                ConnectionProperties = propertyMap.KeyValuePairCollection,
                Name = connectionName,
                TransportProfileUri = pubSubConnectionDescriptor.EffectiveTransportProfileUriString,
                TransportSettings = sdkConnectionTransportData == null ? null : new ExtensionObject(sdkConnectionTransportData), // note this is optional
            };
            return null;
        }

        /// <summary>
        /// Observe writer meta data.
        /// </summary>
        [NotNull]
        protected virtual IObservable<(StatusCode, DataSetMetaDataType)> ObserveWriterMetaData(
            [NotNull] PubSubConnection pubSubConnection, [NotNull] WriterGroup writerGroup,
            [NotNull] DataSetWriter dataSetWriter)
        {
            Always.RequiresNotNull(pubSubConnection, nameof(pubSubConnection));
            Always.RequiresNotNull(writerGroup, nameof(writerGroup));
            Always.RequiresNotNull(dataSetWriter, nameof(dataSetWriter));

            // A null data set name is looked up as an empty string, so the result of the lookup
            // depends only on the configured published data sets.
            string dataSetName = dataSetWriter.Data.DataSetName ?? string.Empty;
            PublishedDataSetDataType publishedDataSet = PubSubConfiguration.Data.PublishedDataSets?.Find(dataSetName);
            // Never keeps the sequence open without completing; when the data set is found, its
            // metadata is emitted once first with Good status, and a default metadata object is
            // used if none is configured.
            IObservable<(StatusCode, DataSetMetaDataType)> observableMetaData = Observable.Never<(StatusCode, DataSetMetaDataType)>();
            return publishedDataSet == null ? observableMetaData : observableMetaData.StartWith(((StatusCode)StatusCodes.Good, publishedDataSet.DataSetMetaData ?? new DataSetMetaDataType()));
        }

        /// <summary>
        /// Called when capture fails.
        /// </summary>
        protected virtual void OnCaptureError([NotNull] OperationResult operationResult,
            [CanBeNull] PubSubConnection pubSubConnection, [NotNull] PubSubLocators sdkPubSubLocators)
        {
            // Base handlers only check their arguments; subclasses override them to act on
            // notifications.
            Always.RequiresNotNull(operationResult, nameof(operationResult));
            Always.RequiresNotNull(sdkPubSubLocators, nameof(sdkPubSubLocators));
        }

        /// <summary>
        /// Called when connection to the server was established.
        /// </summary>
        protected override void OnConnected()
        {
            // The base connection handling runs first; then the failure handler is subscribed
            // before Attach, so failures raised during attachment are reported, and finally the
            // status is enabled.
            base.OnConnected();

            PublisherSubscriber.InternalFailure += PublisherSubscriberOnInternalFailure;
            PublisherSubscriber.Attach();

            PublishSubscribe.Status.Enable();
        }

        /// <summary>
        /// Called when connection to the server was lost.
        /// </summary>
        protected override void OnDisconnected()
        {
            // Teardown mirrors OnConnected in reverse: status is disabled, then detached, and the
            // failure handler is unsubscribed last.
            base.OnDisconnected();

            PublishSubscribe.Status.Disable();

            PublisherSubscriber.Detach();
            PublisherSubscriber.InternalFailure -= PublisherSubscriberOnInternalFailure;
        }

        /// <summary>
        /// Called when publisher state changed.
        /// </summary>
        protected virtual void OnPublisherStateChanged([NotNull] PubSubConnection pubSubConnection,
            [NotNull] object publisherId, PubSubState sdkPublisherState, DateTime timestamp,
            [NotNull] string messageMappingName)
        {
            Always.RequiresNotNull(pubSubConnection, nameof(pubSubConnection));
            Always.RequiresNotNull(publisherId, nameof(publisherId));
            Always.RequiresNotNull(messageMappingName, nameof(messageMappingName));
        }

        /// <summary>
        /// Called whenever capture succeeds.
        /// </summary>
        protected virtual void OnReaderCapture([NotNull] PubSubConnection pubSubConnection, [NotNull] ReaderGroup readerGroup,
            [NotNull] DataSetReader dataSetReader, [NotNull] CaptureNotification sdkCaptureNotification)
        {
            Always.RequiresNotNull(pubSubConnection, nameof(pubSubConnection));
            Always.RequiresNotNull(readerGroup, nameof(readerGroup));
            Always.RequiresNotNull(dataSetReader, nameof(dataSetReader));
            Always.RequiresNotNull(sdkCaptureNotification, nameof(sdkCaptureNotification));
        }

        /// <summary>
        /// Called on successful receipt of data set by the reader.
        /// </summary>
        /// <param name="readerGroup">Reader group data.</param>
        /// <param name="dataSetReader">Data set reader data.</param>
        /// <param name="sdkDataSetNotification">The data set.</param>
        /// <param name="canBeDataMessage">Indicates whether the data set message can be a data set message.</param>
        /// <param name="canBeEventMessage">Indicates whether the data set message can be an event message.</param>
        /// <param name="isDeltaFrame">"true" if the data set message is a delta frame; "false" if it is a key frame.</param>
        protected virtual void OnReaderDataSet([NotNull] PubSubConnection pubSubConnection, [NotNull] ReaderGroup readerGroup,
            [NotNull] DataSetReader dataSetReader, [NotNull] DataSetNotification sdkDataSetNotification, bool canBeDataMessage, bool canBeEventMessage, bool isDeltaFrame)
        {
            Always.RequiresNotNull(pubSubConnection, nameof(pubSubConnection));
            Always.RequiresNotNull(readerGroup, nameof(readerGroup));
            Always.RequiresNotNull(dataSetReader, nameof(dataSetReader));
            Always.RequiresNotNull(sdkDataSetNotification, nameof(sdkDataSetNotification));
        }

        /// <summary>
        /// Called when an error occurs in the subscribing (data sink) part.
        /// </summary>
        /// <param name="operationResult">Whether the connection failed, and how.</param>
        /// <param name="readerGroup">Reader group data.</param>
        /// <param name="dataSetReader">Data set reader data.</param>
        protected virtual void OnReaderError([NotNull] OperationResult operationResult,
            [CanBeNull] PubSubConnection pubSubConnection,
            [CanBeNull] ReaderGroup readerGroup, [CanBeNull] DataSetReader dataSetReader, [NotNull] PubSubLocators pubSubLocators)
        {
            Always.RequiresNotNull(operationResult, nameof(operationResult));
            Always.RequiresNotNull(pubSubLocators, nameof(pubSubLocators));
        }

        /// <summary>
        /// Called when an error occurs in the publishing (data source) part.
        /// </summary>
        protected virtual void OnWriterError([NotNull] OperationResult operationResult,
            [CanBeNull] PubSubConnection pubSubConnection, [CanBeNull] WriterGroup writerGroup, [CanBeNull] DataSetWriter dataSetWriter)
        {
            Always.RequiresNotNull(operationResult, nameof(operationResult));
        }

        /// <summary>
        /// Pull writer data set.
        /// </summary>
        protected virtual (DateTime, ushort, StatusCode, DataValue[], bool)? PullWriterDataSet(
            [NotNull] PubSubConnection pubSubConnection, [NotNull] WriterGroup writerGroup, [NotNull] DataSetWriter dataSetWriter)
        {
            Always.RequiresNotNull(pubSubConnection, nameof(pubSubConnection));
            Always.RequiresNotNull(writerGroup, nameof(writerGroup));
            Always.RequiresNotNull(dataSetWriter, nameof(dataSetWriter));

            // The default yields null, meaning no data set is supplied unless a subclass overrides
            // this.
            return default;
        }

        /// <summary>
        /// Failures in the publisher/subscriber are turned into a single multi-line message and
        /// reported through InternalError along with the exception type.
        /// </summary>
        private void PublisherSubscriberOnInternalFailure([NotNull] object sender, [NotNull] FailureEventArgs e)
        {
            var exception = e.Exception;
            var exceptionType = exception.GetType();
            // A missing exception source is shown as "??" so the message always has all three
            // parts.
            string message = string.Format(CultureInfo.CurrentCulture,
                "An exception of type \"{0}\" from source \"{1}\" has occurred in OPC-UA publisher/subscriber. The exception descend follows.\r\n{2}",
                exceptionType, exception.Source ?? "??", exception.GetDescendLines());
            InternalError(message, exceptionType);
        }

        [NotNull]
        private readonly PubSubConfiguration _pubSubConfiguration;

        /// <summary>
        /// Used only for generating connection names; it is not thread-safe.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long _pubSubConnectionCount;
    }
}
