using System;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.Engine;
using BriviNex.EasyOpc.UA.Sdk;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Sdk.Utilities;
using Opc.Ua;
using ValueEventHandler = BriviNex.BaseLib.OperationModel.ValueEventHandler;

// ReSharper disable ArrangeAccessorOwnerBody

namespace BriviNex.EasyOpc.UA.Toolkit.PubSub.Sdk
{
    /// <summary>
    /// Encapsulates functionality of a publish subscribe message transport, based on a message channel.
    /// </summary>
    [ExceptionContractVerification(true)]
    [ExceptionContractAnnotation(true)]
    internal abstract class MessageChannelTransport<TChannelDescriptor, TReceiveTopicDescriptor, TSendTopicDescriptor, TReceiveMessage, TSendMessage, TTransportSettings>
        : MessageTransport<TReceiveTopicDescriptor, TSendTopicDescriptor, TReceiveMessage, TSendMessage>
        where TChannelDescriptor : MessageChannelDescriptor
        where TReceiveTopicDescriptor : class
        where TSendTopicDescriptor : class
        where TTransportSettings : ConnectionTransportDataType, new()
    {
        #region Private Fields

        /// <summary>
        /// The message channel object.
        /// </summary>
        [CanBeNull]
        private IMessageChannel<TReceiveMessage, TSendMessage> _messageChannel;

        #endregion

        #region Private Methods

        /// <summary>
        /// Gets default message channel type name.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        protected abstract ValueResult<string> GetDefaultMessageChannelTypeName([NotNull] string interfaceName,
            [NotNull] string urlString, [NotNull] TTransportSettings transportSettings);

        /// <summary>
        /// Gets message channel descriptor from given parameters.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        protected abstract ValueResult<TChannelDescriptor>
            GetMessageChannelDescriptor([NotNull] string interfaceName, [NotNull] string urlString,
                [NotNull] TTransportSettings transportSettings);

        #endregion

        #region Private Static Methods

        /// <summary>
        /// Extracts topic support attribute from the message channel in a type-safe and null-safe way.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        private static IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor> CreateChannelTopic(
            [NotNull] IMessageChannel<TReceiveMessage, TSendMessage> messageChannel)
        {
            // Null when the channel provides no topic service; callers must then skip topic
            // handlers.
            return messageChannel.GetService<IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>>();
        }

        #endregion

        #region MessageChannelTransport<TModel, TChannelDescriptor>

        /// <summary>
        /// The object activator used to create message channel instances.
        /// </summary>
        [NotNull]
        private readonly IObjectActivator _objectActivator =
            new DynamicObjectActivator(new[] { typeof(VoidObject).Assembly },
                new[] { "BriviNex.BaseLib.Communication.Mqtt" });

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        protected MessageChannelTransport([NotNull] ITiming timing, [NotNull] ISystemClock systemClock,
            [NotNull] DataTypeSchemaHeader dataTypeSchemaHeader, [NotNull] PubSubConnectionDataType pubSubConnectionData,
            [NotNull] [ItemCanBeNull] PublishedDataSetDataTypeCollection publishedDataSetDataCollection,
            [NotNull] IServiceProvider serviceProvider, [NotNull] IReceiveMessageMapping receiveMessageMapping,
            [NotNull] ISendMessageMapping sendMessageMapping)
            : base(Check.PassThroughNonNull(timing, nameof(timing)),
                Check.PassThroughNonNull(systemClock, nameof(systemClock)),
                Check.PassThroughNonNull(dataTypeSchemaHeader, nameof(dataTypeSchemaHeader)),
                Check.PassThroughNonNull(pubSubConnectionData, nameof(pubSubConnectionData)),
                Check.PassThroughNonNull(publishedDataSetDataCollection, nameof(publishedDataSetDataCollection)),
                Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider)),
                Check.PassThroughNonNull(receiveMessageMapping, nameof(receiveMessageMapping)),
                Check.PassThroughNonNull(sendMessageMapping, nameof(sendMessageMapping))
            )
        { }

        #endregion

        #region MessageTransport<TReceiveProtocolTopicDescriptor, TSendProtocolTopicDescriptor, TReceiveMessage, TSendMessage>

        /// <summary>
        /// The number of messages produced by the transport.
        /// </summary>
        [ThrowsNothing]
        public override long ProducedMessageCount => MessageChannel?.SendMessageCount ?? 0;

        /// <summary>
        /// Starts the transport.
        /// </summary>
        [Throws(typeof(InvalidOperationException))]
        public override void Start()
        {
            // The base start runs first; a failure below is reported to both sink and source and
            // leaves MessageChannel null, so IsOpen stays false.
            base.Start();

            // Create a message channel instance.
            var result_0 = CreateMessageChannel();
            // A channel that cannot be created fails both directions, since no channel exists to
            // receive or send.
            if (!result_0.Succeeded) // Failed.
            {
                SinkFailure(result_0);
                SourceFailure(result_0);
                return;
            }
            // This instance is not stored yet; MessageChannel is assigned only inside
            // OpenMessageChannel.
            IMessageChannel<TReceiveMessage, TSendMessage> newMessageChannel = result_0.Value;

            // Open the message channel.
            var result_1 = OpenMessageChannel(newMessageChannel);
            // Failing to open also fails both directions, and MessageChannel stays unset when the
            // topic support check fails.
            if (!result_1.Succeeded) // Failed.
            {
                SinkFailure(result_1);
                SourceFailure(result_1);
                return;
            }

            // Nothing: Will wait until connected asynchronously.
        }

        /// <summary>
        /// Stops the transport.
        /// </summary>
        [Throws(typeof(InvalidOperationException))]
        public override void Stop()
        {
            // After the base stop, the channel is closed only when one was opened, because
            // CloseMessageChannel dereferences MessageChannel without a null check.
            base.Stop();

            // Close the message channel.
            if (MessageChannel == null) // Not open.
                return;
            // This also sets MessageChannel to null, so a second Stop returns early.
            CloseMessageChannel();
        }

        /// <summary>
        /// Whether the transport is open.
        /// </summary>
        [ThrowsNothing]
        protected override bool IsOpen => MessageChannel != null;

        /// <summary>
        /// The message channel.
        /// </summary>
        [CanBeNull]
        [ThrowsNothing]
        protected IMessageChannel<TReceiveMessage, TSendMessage> MessageChannel
        {
            [Pure]
            get => _messageChannel;
            private set
            {
                // Assigning the same channel again does nothing, so topic support is not looked up
                // a second time.
                if (ReferenceEquals(value, _messageChannel))
                    return;
                _messageChannel = value;
                // Topic support is looked up again whenever the channel reference changes and
                // cleared with it, so ChannelTopics always belongs to the current channel or is
                // null.
                ChannelTopics = _messageChannel == null ? null : CreateChannelTopic(_messageChannel);
            }
        }

        /// <summary>
        /// The value determining whether topics support is required (everything fails if topics are not supported).
        /// </summary>
        [ThrowsNothing]
        protected virtual bool TopicsSupportRequired => false;

        /// <summary>
        /// Close the message channel.
        /// </summary>
        [ThrowsNothing]
        protected virtual void CloseMessageChannel()
        {
            // Close the transport.
            MessageChannel.Close();

            // ChannelTopics is still the value for the closing channel here, because
            // MessageChannel is cleared only at the end of this method.
            if (ChannelTopics != null)
            {
                ChannelTopics.ReceiveTopicStatusChanged -= ChannelTopicsOnReceiveTopicStatusChanged;
                ChannelTopics.SendTopicStatusChanged -= ChannelTopicsOnSendTopicStatusChanged;
            }

            // Remove event handlers.
            MessageChannel.ConnectedConditionChanged -= MessageChannelOnConnectedConditionChanged;
            // Every handler attached in OpenMessageChannel is removed here, so a closed channel
            // can no longer raise failures into this transport.
            MessageChannel.ObserverFailure -= MessageChannelOnObserverFailure;
            MessageChannel.OpenFailure -= MessageChannelOnOpenFailure;
            MessageChannel.ReceiveMessageFailure -= MessageChannelOnReceiveMessageFailure;
            MessageChannel.SendMessageFailure -= MessageChannelOnSendMessageFailure;

            // Clear the message channel.
            MessageChannel = null;
        }

        /// <summary>
        /// Creates a new descriptor, based on this instance's settings.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        protected virtual ValueResult<IMessageChannel<TReceiveMessage, TSendMessage>> CreateMessageChannel()
        {
            /////// Network Transmission Settings and Configuration

            var result_network = PubSubConfiguration.GetNetworkInterfaceAndUriStringFromNetworkAddress(
                PubSubConnectionData.Address, $"{nameof(PubSubConnectionDataType)}.{nameof(PubSubConnectionDataType.Address)}");
            // The network address gives both the interface to bind to and the URL; either part
            // failing stops channel creation.
            if (!result_network.Succeeded) // Failed.
                return ValueResult.FromFailed<IMessageChannel<TReceiveMessage, TSendMessage>>(result_network);
            var (interfaceName, urlString) = result_network.Value;

            /////// Transport Settings

            var result_transport = PubSubConnectionData.TransportSettings.GetBodyNotNull<TTransportSettings>(
                $"{nameof(PubSubConnectionDataType)}.{nameof(PubSubConnectionDataType.TransportSettings)}");
            // If the body fails to read as TTransportSettings but is exactly the base
            // ConnectionTransportDataType, a default TTransportSettings stands in; any other body
            // type fails the whole creation.
            if (!result_transport.Succeeded) // Failed.
                if (PubSubConnectionData.TransportSettings?.Body?.GetType() ==
                typeof(ConnectionTransportDataType))
                    result_transport.Value = new TTransportSettings();
                else
                    return ValueResult.FromFailed<IMessageChannel<TReceiveMessage, TSendMessage>>(result_transport);
            // From here transportSettings is never null: it is the parsed body or a fresh default
            // instance.
            var transportSettings = result_transport.Value;

            // Construction and configuration are separate steps, so a channel that fails setup is
            // returned as a failure and never opened.
            var result_2 = NewMessageChannel(interfaceName, urlString, transportSettings);
            if (!result_2.Succeeded) // Failed.
                return result_2;
            IMessageChannel<TReceiveMessage, TSendMessage> messageChannel = result_2.Value;

            // Setup the message channel.
            var result_3 = SetupMessageChannel(messageChannel);
            // Setup failure drops the constructed channel without opening it or attaching
            // handlers.
            if (!result_3.Succeeded) // Failed.
                return ValueResult.FromFailed<IMessageChannel<TReceiveMessage, TSendMessage>>(result_3);

            // Success.
            return ValueResult.Success(messageChannel);
        }

        /// <summary>
        /// Gets message channel service provider.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        protected virtual IServiceProvider GetChannelServiceProvider([NotNull] TTransportSettings transportSettings)
        {
            // Fetch the service from the main service provider and put a fallback, empty one if not found.
            var certificateSecurityProvider =
                this.ToolkitPubSubConnectionDataCustomProperties.CustomCertificateSecurity
                    ? ServiceProvider.GetService<ICertificateSecurityProvider>() ??
                      EmptyCertificateSecurityProvider.Instance
                    : null;

            // Assemble the services
            var serviceProvider = new OverridingServiceProvider(ServiceProvider);
            // With custom certificate security off, the override is null instead of the main
            // provider's service; with it on, an empty provider is used when the main one has
            // none.
            serviceProvider.AddServiceOverride(typeof(ICertificateSecurityProvider), certificateSecurityProvider);
            return serviceProvider;
        }

        /// <summary>
        /// Get message channel constructor arguments.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        protected ValueResult<object[]> GetMessageChannelConstructorArguments([NotNull] string interfaceName,
            [NotNull] string urlString, [NotNull] TTransportSettings transportSettings)
        {
            // A descriptor failure from the derived class is passed on unchanged as the failure of
            // this method.
            var result_0 = GetMessageChannelDescriptor(interfaceName, urlString, transportSettings);
            if (!result_0.Succeeded) // Failed.
                return ValueResult.FromFailed<object[]>(result_0);
            var messageChannelDescriptor = result_0.Value;

            // The order here is the constructor parameter order the activator must match on the
            // channel type: descriptor, timing, clock, service provider.
            return ValueResult.Success<object[]>(new object[]
                { messageChannelDescriptor, Timing, SystemClock, GetChannelServiceProvider(transportSettings) });
        }

        /// <summary>
        /// Creates a new message channel with the given parameters.
        /// </summary>
        /// <param name="interfaceName">The network interface name to be bind the message channel to.</param>
        /// <param name="urlString">The URL string of the remote entity to connect a client message channel to, or our own structure specification if a server message channel.</param>
        /// <param name="transportSettings">The transport settings.</param>
        [NotNull]
        [ThrowsNothing]
        protected virtual ValueResult<IMessageChannel<TReceiveMessage, TSendMessage>> NewMessageChannel(
            [NotNull] string interfaceName, [NotNull] string urlString, [NotNull] TTransportSettings transportSettings)
        {
            var result_0 = GetMessageChannelConstructorArguments(interfaceName, urlString, transportSettings);
            if (!result_0.Succeeded) // Failed.
                return ValueResult.FromFailed<IMessageChannel<TReceiveMessage, TSendMessage>>(result_0);

            var parameters = result_0.Value;
            // A message channel type set in the custom connection properties takes precedence; the
            // derived class default is asked for only when it is null or empty.
            string messageChannelType = this.ToolkitPubSubConnectionDataCustomProperties.MessageChannelBang;
            if (string.IsNullOrEmpty(messageChannelType))
            {
                var result_1 = GetDefaultMessageChannelTypeName(interfaceName, urlString, transportSettings);
                if (!result_1.Succeeded) // Failed.
                    return ValueResult.FromFailed<IMessageChannel<TReceiveMessage, TSendMessage>>(result_1);
                messageChannelType = result_1.Value;
            }

            // Try to create (construct) the message channel instance.
            var exception = _objectActivator.TryCreateTypedInstance(messageChannelType, parameters,
                out IMessageChannel<TReceiveMessage, TSendMessage> messageChannel);
            // The activator reports failure as a returned exception rather than throwing, so this
            // method keeps its no-throw contract.
            if (exception != null) // Failed.
            {
                // If reflection says there is no constructor, put there an explanation.
                if (exception is MissingMethodException)
                    exception.AddDetail(
                        "Possible cause can be an improper transport profile URI (or improper scheme in the connection resource URI).");
                // Error 21002 wraps any activation failure and names the type and URL it used.
                return ValueResult.Failure<IMessageChannel<TReceiveMessage, TSendMessage>>(new UAEngineException(
                    21002,
                    $"The message channel transport \"{this}\" could not create message channel instance of type \"{messageChannelType}\" for URL \"{urlString}\". See inner exception for details.",
                    exception));
            }

            // Success.
            return ValueResult.Success(messageChannel);
        }

        /// <summary>
        /// Opens a client message channel (or a server message channel for multicast).
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        protected virtual OperationResult OpenMessageChannel(
            [NotNull] IMessageChannel<TReceiveMessage, TSendMessage> messageChannel)
        {
            // If the topic support is required.
            if (TopicsSupportRequired && messageChannel.GetService<IChannelTopics<TReceiveTopicDescriptor, TSendTopicDescriptor>>() == null)
                return OperationResult.Failure(new UAEngineException(21009,
                    "The message channel is missing the required support for topics."));

            // The channel is stored before handlers are attached and before Open, so the setter
            // has already filled ChannelTopics when it is tested below, and IsOpen turns true
            // before any event can arrive.
            MessageChannel = messageChannel;

            // Register event handlers.
            MessageChannel.ConnectedConditionChanged += MessageChannelOnConnectedConditionChanged;
            MessageChannel.ObserverFailure += MessageChannelOnObserverFailure;
            MessageChannel.OpenFailure += MessageChannelOnOpenFailure;
            MessageChannel.ReceiveMessageFailure += MessageChannelOnReceiveMessageFailure;
            MessageChannel.SendMessageFailure += MessageChannelOnSendMessageFailure;

            // Topic status handlers are attached only when the channel offers topic support;
            // without it, topic failures are never reported here.
            if (ChannelTopics != null)
            {
                ChannelTopics.ReceiveTopicStatusChanged += ChannelTopicsOnReceiveTopicStatusChanged;
                ChannelTopics.SendTopicStatusChanged += ChannelTopicsOnSendTopicStatusChanged;
            }

            // Open the transport.
            MessageChannel.Open();
            return OperationResult.Success;
        }

        /// <summary>
        /// Customizes the message channel to match the configuration.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        protected virtual OperationResult SetupMessageChannel(
            [NotNull] IMessageChannel<TReceiveMessage, TSendMessage> messageChannel)
        {
            // Connection properties are applied only to channels that can be configured; any other
            // channel passes setup unchanged.
            if (messageChannel is IConfigurablePart configurablePart)
            {
                var propertyMap = new PropertyMap(PubSubConnectionData.ConnectionProperties,
                    DataTypeSchemaHeader.Namespaces);
                // The connection properties are resolved against this namespace, using the
                // namespaces in the data type schema header.
                var exception = propertyMap.ApplyToConfigurablePart(configurablePart, "http://brivinex.com/OpcUA/PubSub");
                if (exception != null)
                    return OperationResult.FromException(exception);
            }

            return OperationResult.Success;
        }

        /// <summary>
        /// Subscribes the specified observer to receive data publish messages.
        /// </summary>
        /// <param name="observer">The observer for which the subscription is being registered.</param>
        /// <returns>
        /// A reference to an interface that allows the observer to stop receiving notifications before the provider has finished sending them.
        /// </returns>
        /// <remarks>
        /// The reference returned when calling this method should be some object that implements <see cref="IDisposable" />, typically a subscription object that allows
        /// stopping the subscription by calling the <see cref="IDisposable.Dispose">Dispose</see> method.
        /// </remarks>
        [ThrowsNothing]
        protected override IDisposable SubscribeToReceive(
            IObserver<(long tick, DateTimeOffset dateTimeOffset, TReceiveMessage maybeReceiveMessage, bool isLastMessage)>
                observer)
        {
            // MessageChannel is dereferenced directly here, so this must be called only while a
            // channel is open.
            return MessageChannel.Subscribe(observer);
        }

        /// <summary>
        /// Subscribes to data of the observable, for sending it further.
        /// </summary>
        [ThrowsNothing]
        protected override IDisposable SubscribeToSend(IObservable<TSendMessage> observable)
        {
            // With no channel, the observable is left unsubscribed and a do-nothing disposable
            // returned, so disposing the result is always allowed.
            if (MessageChannel != null)
                return observable.Subscribe(MessageChannel);
            // This branch is very unlikely.
            return DummyDisposable.Instance;
        }

        /// <summary>
        /// Message channel topic status change notification handler.
        /// </summary>
        [ThrowsNothing]
        private void ChannelTopicsOnReceiveTopicStatusChanged([NotNull] object sender, [NotNull] ValueEventArgs e)
        {
            // Only failures are reported; a successful topic status change passes silently.
            if (e.Succeeded)
                return;
            // On failure the value holds the receive topic state, so the failure can be tied to
            // its reader group and dataset reader.
            var state = (ReceiveTopicState)e.Value!;
            var channelTopicReaderGroupData = state.ReaderGroupData;
            var channelTopicDataSetReaderData = state.DataSetReaderData;
            var operationResult = OperationResult.Failure(new UAEngineException(21007,
                $"Transport failure '{e.Exception.GetErrorId()}' of receive topic on message channel (type name '{MessageChannel?.GetType().Name}') for PubSub connection '{PubSubConnectionData.Name}', " +
                $"reader group '{channelTopicReaderGroupData.Name}' and dataset reader '{channelTopicDataSetReaderData.Name}'. See inner exception for details.", e.Exception));
            // A receive topic failure affects only the receiving side, so only the sink is
            // notified.
            SinkFailure(operationResult, channelTopicReaderGroupData, channelTopicDataSetReaderData);
        }

        /// <summary>
        /// Message channel topic status change notification handler.
        /// </summary>
        [ThrowsNothing]
        private void ChannelTopicsOnSendTopicStatusChanged([NotNull] object sender, [NotNull] ValueEventArgs e)
        {
            if (e.Succeeded)
                return;
            // A send topic failure carries its writer group as the value and is reported to the
            // source only, with no dataset.
            var channelTopicWriterGroupData = (WriterGroupDataType)e.Value!;
            var operationResult = OperationResult.Failure(new UAEngineException(21008,
                $"Transport failure '{e.Exception.GetErrorId()}' of send topic on message channel (type name '{MessageChannel?.GetType().Name}') for PubSub connection '{PubSubConnectionData.Name}' and " +
                $"writer group '{channelTopicWriterGroupData.Name}'. See inner exception for details.", e.Exception));
            SourceFailure(operationResult, channelTopicWriterGroupData, null);
        }

        /// <summary>
        /// Message channel connected condition changed notification handler.
        /// </summary>
        [ThrowsNothing]
        private void MessageChannelOnConnectedConditionChanged([NotNull] object sender,
            [NotNull] ConnectedConditionChangedEventArgs e)
        {
            // Connection changes are passed to the derived class rather than handled here, because
            // opening only starts connecting asynchronously.
            OnChannelConnectedConditionChanged(e);
        }

        /// <summary>
        /// Message channel observer failure notification handler.
        /// </summary>
        [ThrowsNothing]
        private void MessageChannelOnObserverFailure([NotNull] object sender, [NotNull] FailureEventArgs e)
        {
            // Failures raised while pushing data to an observer belong neither to sink nor source,
            // so they go through the internal failure path.
            InternalFailure(OperationResult.Failure(new UAEngineException(21003,
                $"Message channel (type name '{MessageChannel?.GetType().Name}') transport failure '{e.Exception.GetErrorId()}' pushing data to an observer for PubSub connection '{PubSubConnectionData.Name}'. See inner exception for details.", e.Exception)));
        }

        /// <summary>
        /// Message channel open failure notification handler.
        /// </summary>
        [ThrowsNothing]
        private void MessageChannelOnOpenFailure([NotNull] object sender, [NotNull] FailureEventArgs e)
        {
            // The channel type name is read through a null-conditional, so the message still forms
            // if the event arrives after MessageChannel was cleared.
            var operationResult = OperationResult.Failure(new UAEngineException(21004,
                $"Transport failure '{e.Exception.GetErrorId()}' opening the message channel (type name '{MessageChannel?.GetType().Name}') for PubSub connection '{PubSubConnectionData.Name}'. See inner exception for details.", e.Exception));
            // An open failure hits both directions, as a failure in Start does.
            SinkFailure(operationResult);
            SourceFailure(operationResult);
        }

        /// <summary>
        /// Message channel receive message failure notification handler.
        /// </summary>
        [ThrowsNothing]
        private void MessageChannelOnReceiveMessageFailure([NotNull] object sender, [NotNull] FailureEventArgs e)
        {
            // Receive failures concern only the sink.
            var operationResult = OperationResult.Failure(new UAEngineException(21005,
                $"Transport failure '{e.Exception.GetErrorId()}' receiving message from the message channel (type name '{MessageChannel?.GetType().Name}') for PubSub connection '{PubSubConnectionData.Name}'. See inner exception for details.", e.Exception));
            SinkFailure(operationResult);
        }

        /// <summary>
        /// Message channel send message failure notification handler.
        /// </summary>
        [ThrowsNothing]
        private void MessageChannelOnSendMessageFailure([NotNull] object sender, [NotNull] FailureEventArgs e)
        {
            var operationResult = OperationResult.Failure(new UAEngineException(21006,
                $"Transport failure '{e.Exception.GetErrorId()}' sending message to the message channel (type name '{MessageChannel?.GetType().Name}') for PubSub connection '{PubSubConnectionData.Name}'. See inner exception for details.", e.Exception));
            // Send failures go to the source first and then to the sink too.
            SourceFailure(operationResult);
            SinkFailure(operationResult);
        }

        #endregion
    }
}
