using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Communication.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Portable;
using BriviNex.BaseLib.Timing;

namespace BriviNex.BaseLib.Communication.Mqtt
{
    /// <summary>
    /// MQTT message channel.
    /// </summary>
    [SuppressMessage("ReSharper", "SetOrInitializeFieldInConstructor", Justification = BriviNex.BaseLib.Diagnostics.SuppressMessageBodies.SetOrInitializeFieldInConstructorDependentInitialization)]
    [ExceptionContractVerification(true), ExceptionContractAnnotation(true)]
    [ComVisible(false)]
    [PublicAPI]
    public abstract class MqttMessageChannel<TMqttExecutionState> : MessageChannelBase
        <
        MqttMessageChannelDescriptor,
        (object? ReceiveTopicHandle, string TopicName, MqttMessage MqttMessage),
        (object? SendTopicHandle, MqttMessage MqttMessage)
        >,
        IChannelTopics<MqttReceiveTopicDescriptor, MqttSendTopicDescriptor>
        where TMqttExecutionState : MqttExecutionState
    {
        /// @cond INTERNAL
        /// <summary>
        /// Initializes a new instance of the <see cref="MqttMessageChannel{TMqttExecutionState}" /> class.
        /// </summary>
        /// <param name="channelDescriptor">The channel descriptor.</param>
        /// <param name="timing">The timing.</param>
        /// <param name="systemClock">The system clock.</param>
        /// <param name="serviceProvider">The service provider.</param>
        [Throws(typeof(ArgumentNullException))]
        protected MqttMessageChannel([NotNull] MqttMessageChannelDescriptor channelDescriptor,
            [NotNull] ITiming timing, [NotNull] ISystemClock systemClock, [NotNull] IServiceProvider serviceProvider)
            : base(
                Always.PassThroughNonNull(channelDescriptor, nameof(channelDescriptor)),
                Always.PassThroughNonNull(timing, nameof(timing)),
                Always.PassThroughNonNull(systemClock, nameof(systemClock)),
                Always.PassThroughNonNull(serviceProvider, nameof(serviceProvider))
                )
        {
        }
        /// @endcond

        /// <summary>
        /// Creates the execution state.
        /// </summary>
        [ThrowsNothing]
        [NotNull]
        protected abstract TMqttExecutionState CreateExecutionState();

        /// <summary>
        /// The execution state; initialized only when the MQTT connection is active
        /// </summary>
        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private TMqttExecutionState? _executionState;

        /// <summary>
        /// Stores state objects for individual open topics.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsCanBeNull, NotNull]
        private readonly Dictionary<MqttReceiveTopicDescriptor, object?> _receiveTopicStateDictionary =
            new(ReferenceEqualityComparer<MqttReceiveTopicDescriptor>.Default);

        /// <summary>
        /// Object on which all operations are synchronized.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly object _serialize = new object();

        /// <summary>
        /// Gets a value indicating whether this instance is started.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is started; otherwise, <c>false</c>.
        /// </value>
        [ThrowsNothing]
        public bool IsStarted
        {
            // "Started" means an execution state exists, which is true between Open and Close.
            get { return (_executionState != null); }
        }

        /// <summary>
        /// Combines the QoS values.
        /// </summary>
        /// <param name="first">The first QoS.</param>
        /// <param name="second">The second QoS.</param>
        [ThrowsNothing]
        private static int CombineQoS(int first, int second)
        {
            // -1 marks "no receive topic has asked for this QoS yet", so it yields to any real
            // level. Two different real levels merge to 2, so 0 and 1 give 2, not 1. Equal levels
            // pass through, so 1 and 1 give 1.
            if (first == -1)
                return second;

            if (second == -1)
                return first;

            if (first != second)
                return 2;
            else
                return first;
        }
        
        /// <summary>
        /// Combines the QoS values of a sequence.
        /// </summary>
        /// <param name="qosSequence">The QoS sequence.</param>
        [ThrowsNothing]
        private static int CombineQoS([NotNull] IEnumerable<int> qosSequence)
        {
            // The seed of -1 means an empty sequence yields -1. Callers take -1 as "nothing left
            // to subscribe", not as a level to send to the broker.
            return Check.PassThroughNonNull(qosSequence, nameof(qosSequence)).Aggregate(-1, CombineQoS);
        }

        /// <summary>
        /// Calculates the QoS of a topic name.
        /// </summary>
        /// <param name="receiveTopicDescriptors">The receive topic descriptors.</param>
        /// <param name="topicNameOrFilter">The topic name or filter.</param>
        [ThrowsNothing]
        private static int QoSOfReceiveTopics(
            [NotNull] IEnumerable<MqttReceiveTopicDescriptor> receiveTopicDescriptors,
            [NotNull] string topicNameOrFilter)
        {
            // Only exact string equality of the topic name or filter counts here. Two filters that
            // overlap but are spelled differently are merged separately.
            return
                CombineQoS(receiveTopicDescriptors.Where(descriptor => descriptor.TopicNameOrFilter == topicNameOrFilter)
                    .Select(descriptor => (int) descriptor.SubscribeQoS));
        }

        #region Message Sending and Receiving

        /// <summary>
        /// Closes this instance.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown when required channel state is not met.</exception>
        [Throws(typeof(InvalidOperationException))]
        public override void Close()
        {
            // Precondition
            TMqttExecutionState? executionState = _executionState;
            // Close is valid only after Open. A second Close fails here because the state was
            // already cleared.
            Always.RequiresState(executionState != null);

            // Body
            _executionState = null;
            executionState.Dispose();

            // Base
            base.Close();
        }

        /// <summary>
        /// Gets the topic name or filter to quality of service dictionary.
        /// </summary>
        [ThrowsNothing]
        [NotNull]
        public Dictionary<string, byte> GetTopicSubscriptionQualityOfServiceDictionary()
        {
            var resultDictionary = new Dictionary<string, byte>();
            lock (_serialize)
            {
                // Cycle through all descriptors
                foreach (var dictionaryEntry in _receiveTopicStateDictionary)
                {
                    var topicDescriptor = dictionaryEntry.Key;
                    // Do we have this topic name in the result dictionary already?
                    int topicQoS = -1;
                    byte value;
                    // Several descriptors can share one name or filter, so the value already
                    // stored is folded in with CombineQoS. The result is one entry per name with
                    // the merged level.
                    if (resultDictionary.TryGetValue(topicDescriptor.TopicNameOrFilter, out value))
                        topicQoS = value;
                    var combinedQoS = CombineQoS(topicQoS, topicDescriptor.SubscribeQoS);
                    // The cast to byte assumes SubscribeQoS lies in 0 to 2. CombineQoS with a real
                    // level never returns -1 at this point.
                    resultDictionary[topicDescriptor.TopicNameOrFilter] = (byte) combinedQoS;
                }
            }
            return resultDictionary;
        }

        /// <summary>
        /// Handles message reception.
        /// </summary>
        /// <param name="topicName">Name of the topic.</param>
        /// <param name="mqttMessage">The MQTT message.</param>
        /// <param name="topicNameMatchesFilterFunction">The function that decides whether a topic name matches a filter.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public void OnMessageReceived([NotNull] string topicName, [NotNull] MqttMessage mqttMessage, [NotNull] Func<string, string, bool> topicNameMatchesFilterFunction)
        {
            // Preconditions
            Always.RequiresNotNull(topicName, nameof(topicName));
            Always.RequiresNotNull(mqttMessage, nameof(mqttMessage));
            Always.RequiresNotNull(topicNameMatchesFilterFunction, nameof(topicNameMatchesFilterFunction));

            // Body
            var tickCount = Timing.GetTickCount64();
            var utcNow = SystemClock.UtcNow;

            lock (_serialize)
            {
                // Cycle through all descriptors
                foreach (var dictionaryEntry in _receiveTopicStateDictionary)
                {
                    var topicDescriptor = dictionaryEntry.Key;
                    // One incoming message is delivered once to every open receive topic whose
                    // filter matches. Overlapping filters therefore each see the same message.
                    if (topicNameMatchesFilterFunction(topicName, topicDescriptor.TopicNameOrFilter))
                    {
                        MessageReceived(
                            tickCount,
                            utcNow,
                            (dictionaryEntry.Value, topicName, mqttMessage), // the message
                            mqttMessage.Retain // isRetained
                            );
                    }
                }
            }
        }
        
        /// @cond INTERNAL
        /// <summary>
        /// Opens this instance.
        /// </summary>
        [Throws(typeof(InvalidOperationException))]
        public override void Open()
        {
            // Precondition
            Always.RequiresState(!IsStarted);

            // Body
            base.Open();
            // The execution state is created only after base.Open succeeds. If the base open
            // throws, IsStarted stays false.
            _executionState = CreateExecutionState();
        }
        /// @endcond

        /// <summary>
        /// Sends the message.
        /// </summary>
        /// <param name="message">The message - a tuple of the send topic handle and the MQTT message.</param>
        /// <returns>The exception when the sending has failed; otherwise, <c>null</c>.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is <c>null</c>.</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when required channel state is not met.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public override Exception? SendMessage((object? SendTopicHandle, MqttMessage MqttMessage) message)
        {
            // Preconditions
            Always.RequiresNotNull(message.MqttMessage, "message.MqttMessage");
            Always.RequiresState(IsOpen);

            // Body
            if (!(message.SendTopicHandle is MqttSendTopicDescriptor sendTopicDescriptor))
            {
                // A bad handle is returned as an exception, not thrown, which follows the contract
                // that SendMessage reports send failures through its return value.
                return new CustomException(
                    "The send topic handle provided with the message to the MQTT message channel is invalid.")
                    .SetErrorId("BriviNex.{80AFFA63}");
            }

            // The field is read once into a local, so a concurrent Close cannot null it between
            // the check and Publish.
            TMqttExecutionState? executionState = _executionState;
            if (executionState is null)
            {
                return new CustomException(
                    "The MQTT message channel cannot publish a message, the execution state is already gone.")
                    .SetErrorId("BriviNex.{DCC33730}");
            }
            return ((MqttExecutionState)executionState).Publish(sendTopicDescriptor.TopicName,
                message.MqttMessage,
                sendTopicDescriptor.PublishQoS);
        }

        /// <summary>
        /// Subscribe operation for topic has finished - callback method.
        /// </summary>
        /// <param name="topicNameOrFilter">The topic name or filter.</param>
        /// <param name="qualityOfService">The quality of service.</param>
        /// <param name="exception">When the subscription failed, exception otherwise.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">Thrown when the argument is outside of allowed range of valus.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is <c>null</c>.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(ArgumentOutOfRangeException))]
        // ReSharper disable once UnusedParameter.Global
        // ReSharper disable once UnusedParameter.Local
        public void SubscribeCompleted(
            [NotNull] string topicNameOrFilter, [ValueLimits(0, 2)] byte qualityOfService, [CanBeNull] Exception exception)
        {
            // Preconditions
            Always.RequiresNotNull(topicNameOrFilter, nameof(topicNameOrFilter));
            // MQTT QoS levels are 0, 1 and 2, so any value of 3 or more is rejected.
            Always.Requires<ArgumentOutOfRangeException>(qualityOfService < 3,
                nameof(qualityOfService));

            lock (_serialize)
            {
                // Cycle through all descriptors
                foreach (var dictionaryEntry in _receiveTopicStateDictionary)
                {
                    var topicDescriptor = dictionaryEntry.Key;
                    // One broker subscription acknowledgement is reported to every receive topic
                    // that shares the exact name or filter. Each one gets its own state object.
                    if (topicDescriptor.TopicNameOrFilter == topicNameOrFilter)
                    {
                        var valueEventArgs = new ValueEventArgs {Value = dictionaryEntry.Value, Exception = exception};
                        OnReceiveTopicStatusChanged(valueEventArgs);
                    }
                }
            }
        }

        #endregion

        #region Channel-Specific Members

        [ThrowsNothing]
        public bool CanReceive
        {
            get { return this.ChannelDescriptor.CanReceive; }
        }

        [ThrowsNothing]
        public bool CanSend
        {
            get { return this.ChannelDescriptor.CanSend; }
        }

        /// <summary>
        /// Closes the receive topic.
        /// </summary>
        /// <param name="receiveTopicHandle">The receive topic handle; must be of type <see cref="MqttReceiveTopicDescriptor"/>.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is <c>null</c>.</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when required channel state is not met.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public void CloseReceiveTopic(object receiveTopicHandle)
        {
            // Preconditions
            Always.RequiresNotNull(receiveTopicHandle, nameof(receiveTopicHandle));
            Always.Requires(receiveTopicHandle is MqttReceiveTopicDescriptor, nameof(receiveTopicHandle));
            Always.RequiresState(ChannelDescriptor.CanReceive);

            var receiveTopicDescriptor = (MqttReceiveTopicDescriptor)receiveTopicHandle;
            var topicNameOrFilter = receiveTopicDescriptor.TopicNameOrFilter;

            lock (_serialize)
            {
                var executionState = (MqttExecutionState?)_executionState;
                // Topics can only be changed while the MQTT connection is active, because
                // subscriptions go through the execution state.
                Always.RequiresState(executionState != null);

                // The merged QoS is taken before and after the removal, so the broker is only
                // contacted when the effective level for this name actually changes. Other
                // descriptors with the same name keep the subscription alive.
                var originalQos = QoSOfReceiveTopics(_receiveTopicStateDictionary.Keys, topicNameOrFilter);
                _receiveTopicStateDictionary.RemoveExisting(receiveTopicDescriptor);
                var newQos = QoSOfReceiveTopics(_receiveTopicStateDictionary.Keys, topicNameOrFilter);
                if (newQos != originalQos)
                {
                    // -1 means no open receive topic uses this name any more, so it is
                    // unsubscribed. Otherwise it is subscribed again at the lower merged level,
                    // for example {2, 0} dropping to {0} gives a new QoS of 0.
                    if (newQos == -1)
                        executionState.Unsubscribe(topicNameOrFilter);
                    else
                        executionState.Subscribe(topicNameOrFilter, unchecked((byte)newQos));
                }
            }
        }

        /// <summary>
        /// Closes the send topic.
        /// </summary>
        /// <param name="sendTopicHandle">The send topic handle; must be of type <see cref="MqttSendTopicDescriptor" />.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is <c>null</c>.</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when required channel state is not met or preconditions are not met.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public void CloseSendTopic(object sendTopicHandle)
        {
            // Preconditions
            Always.RequiresNotNull(sendTopicHandle, nameof(sendTopicHandle));
            Always.Requires(sendTopicHandle is MqttSendTopicDescriptor, nameof(sendTopicHandle));
            Always.RequiresState(ChannelDescriptor.CanSend);

            // do nothing
        }

        /// <summary>
        /// Opens the receive topic.
        /// </summary>
        /// <param name="receiveTopicDescriptor">The receive topic descriptor.</param>
        /// <param name="state">The caller's state object.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is <c>null</c>.</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when required channel state is not met.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public object OpenReceiveTopic(MqttReceiveTopicDescriptor receiveTopicDescriptor, object state)
        {
            // Preconditions
            Always.RequiresNotNull(receiveTopicDescriptor, nameof(receiveTopicDescriptor));
            Always.RequiresState(ChannelDescriptor.CanReceive);

            // Body
            var topicDescriptorCopy = new MqttReceiveTopicDescriptor(receiveTopicDescriptor);
            var topicNameOrFilter = topicDescriptorCopy.TopicNameOrFilter;

            lock (_serialize)
            {
                var executionState = (MqttExecutionState?)_executionState;
                // A receive topic cannot be opened before Open or after Close. Nothing is added to
                // the dictionary in that case.
                if (executionState is null)
                {
                    throw new InvalidOperationException().SetErrorId("BriviNex.{5343ECF6}");
                }
                // The merged QoS is taken before and after the add. Opening a second topic with
                // the same name at the same level sends no new subscribe. Adding QoS 0 to an
                // existing 1 raises the subscription to 2.
                var originalQos = QoSOfReceiveTopics(_receiveTopicStateDictionary.Keys, topicNameOrFilter);
                // The key is the fresh copy, and the dictionary compares by reference. The same
                // caller descriptor can be opened twice, and each open gets its own entry and
                // handle.
                _receiveTopicStateDictionary.AddNew(topicDescriptorCopy, state);
                var newQos = QoSOfReceiveTopics(_receiveTopicStateDictionary.Keys, topicNameOrFilter);
                if (newQos != originalQos)
                    executionState.Subscribe(topicNameOrFilter, unchecked((byte)newQos));
            }

            // The copy, not the caller's object, is the handle. Closing needs this exact instance,
            // because removal is by reference.
            return topicDescriptorCopy;
        }

        /// <summary>
        /// Opens the send topic.
        /// </summary>
        /// <param name="sendTopicDescriptor">The send topic descriptor.</param>
        /// <param name="state">The caller's state object.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when the argument is <c>null</c>.</exception>
        /// <exception cref="System.InvalidOperationException">Thrown when required channel state is not met or preconditions are not met.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        public object OpenSendTopic(MqttSendTopicDescriptor sendTopicDescriptor, object state)
        {
            // Preconditions
            Always.RequiresNotNull(sendTopicDescriptor, nameof(sendTopicDescriptor));
            Always.RequiresState(ChannelDescriptor.CanSend);

            // Body
            OnSendTopicStatusChanged(new ValueEventArgs(state));
            return new MqttSendTopicDescriptor(sendTopicDescriptor);
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when receive topic status has changed.
        /// </summary>
        [field: NonSerialized]
        public event ValueEventHandler? ReceiveTopicStatusChanged;

        /// <summary>
        /// Occurs when send topic status has changed.
        /// </summary>
        [field: NonSerialized]
        public event ValueEventHandler? SendTopicStatusChanged;

        #endregion

        #region Operation System Members

        [Throws(typeof(ArgumentNullException))]
        public override object? GetService(Type serviceType)
        {
            // Preconditions
            Always.RequiresNotNull(serviceType, nameof(serviceType));

            // The channel itself is served as its topic interface. Any other request goes to the
            // base.
            if (serviceType == typeof(IChannelTopics<MqttReceiveTopicDescriptor, MqttSendTopicDescriptor>))
                return this;

            return base.GetService(serviceType);
        }

        #endregion

        #region Event Distribution

        /// <summary>
        /// Raises the <see cref="ReceiveTopicStatusChanged" /> event.
        /// </summary>
        /// <param name="e">The <see cref="ValueEventArgs" /> instance containing the event data.</param>
        [ThrowsNothing]
        private void OnReceiveTopicStatusChanged([NotNull] ValueEventArgs e)
        {
            ReceiveTopicStatusChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Raises the <see cref="SendTopicStatusChanged" /> event.
        /// </summary>
        /// <param name="e">The <see cref="ValueEventArgs" /> instance containing the event data.</param>
        [ThrowsNothing]
        private void OnSendTopicStatusChanged([NotNull] ValueEventArgs e)
        {
            SendTopicStatusChanged?.Invoke(this, e);
        }

        #endregion
    }
}
