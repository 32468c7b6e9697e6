using System;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using MQTTnet.Client;
using BriviNex.BaseLib.Communication;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasySparkplug.Engine.Implementation;
using BriviNex.MqttNet;
using SparkplugNet.Core.Enumerations;

namespace BriviNex.EasySparkplug.Implementation.NetSparkplug
{
    /// <summary>
    /// Common part of the SparkplugNet-based providers (edge node and host application). Start creates a component
    /// record (which owns the SDK object) and starts it without waiting for the connection; the SDK then keeps
    /// connecting, and its callbacks drive <see cref="ConnectedCondition"/>. Stop stops and releases the record.
    /// </summary>
    internal abstract class NetSparkplugComponentProvider : ISparkplugComponentProvider
    {
        /// <summary>
        /// Serializes Start and Stop.
        /// </summary>
        [NotNull]
        private readonly object _serializeStartStop = new object();

        /// <summary>
        /// Guards the connected condition; pulsed when it changes, for <see cref="WaitForConnection"/>.
        /// </summary>
        [NotNull]
        private readonly object _serializeConnectedCondition = new object();

        [NotNull]
        private ConnectedCondition _connectedCondition = new ConnectedCondition(CommunicationConnectionState.Disconnected);

        [NotNull]
        private SparkplugConnectionParameters _systemConnectionParameters = SparkplugConnectionParameters.Default;

        [NotNull]
        private SparkplugSystemDescriptor _systemDescriptor = SparkplugSystemDescriptor.Null;

        protected NetSparkplugComponentProvider(SparkplugVersions sparkplugVersion, [NotNull] IServiceProvider serviceProvider)
        {
            SparkplugVersion = sparkplugVersion;
            ServiceProvider = Check.PassThroughNonNull(serviceProvider, nameof(serviceProvider));
        }

        //
        // Properties
        //

        /// <summary>
        /// The Sparkplug specification version and payload encoding used by the component.
        /// </summary>
        public SparkplugVersions SparkplugVersion { get; }

        /// <summary>
        /// The SDK specification version: 2.2 only when 2.2 is asked for without 3.0; 3.0 otherwise.
        /// </summary>
        public SparkplugSpecificationVersion SdkSparkplugSpecificationVersion =>
            (SparkplugVersion & SparkplugVersions.Specification22) != 0 &&
            (SparkplugVersion & SparkplugVersions.Specification30) == 0
                ? SparkplugSpecificationVersion.Version22
                : SparkplugSpecificationVersion.Version30;

        [NotNull]
        protected IServiceProvider ServiceProvider { get; }

        /// <summary>
        /// The MQTT client configuration from which the broker connection is resolved. The certificate security
        /// provider, if any, comes from the service provider.
        /// </summary>
        [NotNull]
        public IReadOnlyMqttClientConfiguration MqttClientConfiguration => new MqttClientConfiguration
        {
            CertificateSecurityProvider = ServiceProvider.GetService<ICertificateSecurityProvider>()
        };

        /// <summary>
        /// The record of the started SDK component; null while not started.
        /// </summary>
        [CanBeNull]
        protected NetSparkplugComponentRecord NetSparkplugComponentRecord { [Pure] get; private set; }

        /// <summary>
        /// The current connected condition of the component.
        /// </summary>
        [NotNull]
        protected ConnectedCondition ConnectedCondition
        {
            get
            {
                lock (_serializeConnectedCondition)
                    return _connectedCondition;
            }
        }

        //
        // ISparkplugComponentProvider
        //

        public abstract string EffectiveClientId { get; }

        public bool IsStarted { get; private set; }

        public SparkplugConnectionParameters SystemConnectionParameters
        {
            get => _systemConnectionParameters;
            set => _systemConnectionParameters = Check.PassThroughNonNull(value, nameof(value));
        }

        public SparkplugSystemDescriptor SystemDescriptor
        {
            get => _systemDescriptor;
            set => _systemDescriptor = Check.PassThroughNonNull(value, nameof(value));
        }

        [field: NonSerialized]
        public event EventHandler Starting;

        [field: NonSerialized]
        public event EventHandler Stopped;

        public ConnectedCondition GetSteadyConnectedCondition()
        {
            // Transitional states (connecting, disconnecting) are not reported.
            var connectedCondition = ConnectedCondition;
            return connectedCondition.ConnectionState.IsSteady() ? connectedCondition : null;
        }

        public virtual object GetService(Type serviceType)
        {
            return null;
        }

        public void Start()
        {
            lock (_serializeStartStop)
            {
                Always.RequiresState(!IsStarted, "The Sparkplug component is already started.");
                Starting?.Invoke(this, EventArgs.Empty);
                IsStarted = true;

                var componentRecord = CreateComponentRecord();
                NetSparkplugComponentRecord = componentRecord;
                componentRecord.HookEvents();

                // The SDK reports connecting, connected and disconnections through the record's events. A start that
                // fails (for example because the broker cannot be resolved) only faults the task.
                Task startTask;
                try
                {
                    startTask = componentRecord.StartAsync();
                }
                catch (Exception exception)
                {
                    startTask = Task.FromException(exception);
                }
                startTask.ContinueWith(task => OnStartFaulted(componentRecord, task.Exception?.InnerException),
                    TaskContinuationOptions.OnlyOnFaulted);
            }
        }

        public void Stop()
        {
            lock (_serializeStartStop)
            {
                Always.RequiresState(IsStarted, "The Sparkplug component is not started.");
                var componentRecord = NetSparkplugComponentRecord;

                // Unhooked first, so that our own disconnection is not reported as a failure.
                componentRecord.UnhookEvents();
                try
                {
                    componentRecord.StopAsync().Wait();
                }
                catch (AggregateException)
                {
                    // The SDK component is gone either way.
                }

                NetSparkplugComponentRecord = null;
                IsStarted = false;
                SetConnectedCondition(new ConnectedCondition(CommunicationConnectionState.Disconnected));
                Stopped?.Invoke(this, EventArgs.Empty);
            }
        }

        //
        // Callbacks from the component records
        //

        internal void ProcessConnectedCallback()
        {
            SetConnectedCondition(new ConnectedCondition(CommunicationConnectionState.Connected));
        }

        internal void ProcessConnectingCallback()
        {
            SetConnectedCondition(new ConnectedCondition(CommunicationConnectionState.Connecting));
        }

        internal void ProcessDisconnectionCallback([CanBeNull] Exception exception)
        {
            // The SDK connects again after the reconnect interval.
            SetConnectedCondition(new ConnectedCondition(CommunicationConnectionState.Disconnected, exception,
                SystemConnectionParameters.ReconnectInterval));
        }

        /// <summary>
        /// Interprets the host application state: "ONLINE"/"OFFLINE" (Sparkplug 2.2), or a JSON object with "online" and
        /// "timestamp" members (Sparkplug 3.0). A status that is neither is ignored.
        /// </summary>
        internal void ProcessStatusMessageReceivedCallback([NotNull] string status)
        {
            var text = status.Trim();
            if (string.Equals(text, "ONLINE", StringComparison.OrdinalIgnoreCase))
            {
                OnApplicationStateMessage(true, DateTime.MinValue);
                return;
            }
            if (string.Equals(text, "OFFLINE", StringComparison.OrdinalIgnoreCase))
            {
                OnApplicationStateMessage(false, DateTime.MinValue);
                return;
            }

            bool online;
            var timestamp = DateTime.MinValue;
            try
            {
                using var document = JsonDocument.Parse(text);
                var root = document.RootElement;
                if (root.ValueKind != JsonValueKind.Object ||
                    !root.TryGetProperty("online", out var onlineElement) ||
                    (onlineElement.ValueKind != JsonValueKind.True && onlineElement.ValueKind != JsonValueKind.False))
                    return;
                online = onlineElement.GetBoolean();
                if (root.TryGetProperty("timestamp", out var timestampElement) &&
                    timestampElement.ValueKind == JsonValueKind.Number &&
                    timestampElement.TryGetInt64(out var milliseconds))
                    timestamp = DateTimeUtilities.SafeFromUnixTimeMilliseconds(milliseconds);
            }
            catch (JsonException)
            {
                return;
            }
            OnApplicationStateMessage(online, timestamp);
        }

        //
        // Overridables
        //

        /// <summary>
        /// Creates the record, and with it the SDK component, for the current settings.
        /// </summary>
        [NotNull]
        protected abstract NetSparkplugComponentRecord CreateComponentRecord();

        /// <summary>
        /// Lets the provider adjust the MQTT client options before the SDK builds them.
        /// </summary>
        [NotNull]
        public virtual MqttClientOptionsBuilder ModifyMqttClientOptionsBuilder([NotNull] MqttClientOptionsBuilder builder)
        {
            return builder;
        }

        /// <summary>
        /// Called when a state message of the (primary) host application arrives.
        /// </summary>
        protected virtual void OnApplicationStateMessage(bool online, DateTime timestamp)
        {
        }

        /// <summary>
        /// Called after <see cref="ConnectedCondition"/> has changed.
        /// </summary>
        protected virtual void OnConnectedConditionChanged([NotNull] ConnectedCondition oldValue)
        {
        }

        //
        // Helpers for the derived providers
        //

        /// <summary>
        /// Waits until the component is connected. Returns null when connected, or the exception that tells why it
        /// is not.
        /// </summary>
        [CanBeNull]
        protected Exception WaitForConnection(int timeout)
        {
            var deadline = Environment.TickCount + timeout;
            lock (_serializeConnectedCondition)
            {
                while (IsStarted && _connectedCondition.ConnectionState != CommunicationConnectionState.Connected)
                {
                    var remaining = (timeout == Timeout.Infinite) ? Timeout.Infinite : deadline - Environment.TickCount;
                    if ((timeout != Timeout.Infinite && remaining <= 0) ||
                        !Monitor.Wait(_serializeConnectedCondition, remaining))
                        break;
                }

                if (!IsStarted)
                    return SparkplugEngine.CreateComponentNotConnectedException();
                switch (_connectedCondition.ConnectionState)
                {
                    case CommunicationConnectionState.Connected:
                        return null;
                    case CommunicationConnectionState.Connecting:
                        return SparkplugEngine.CreateComponentNotConnectedException();
                    default:
                        return SparkplugEngine.CreateComponentDisconnectedOrDisconnectingException(_connectedCondition.Exception);
                }
            }
        }

        private void OnStartFaulted([NotNull] NetSparkplugComponentRecord componentRecord, [CanBeNull] Exception exception)
        {
            // A connection failure has already been reported by the SDK; other start failures (such as unresolvable
            // options) are reported here, as long as the record is still the current one.
            if (!ReferenceEquals(NetSparkplugComponentRecord, componentRecord))
                return;
            if (ConnectedCondition.ConnectionState == CommunicationConnectionState.Disconnected && ConnectedCondition.Exception != null)
                return;
            ProcessDisconnectionCallback(exception);
        }

        private void SetConnectedCondition([NotNull] ConnectedCondition connectedCondition)
        {
            ConnectedCondition oldValue;
            lock (_serializeConnectedCondition)
            {
                oldValue = _connectedCondition;
                if (connectedCondition == oldValue)
                    return;
                _connectedCondition = connectedCondition;
                Monitor.PulseAll(_serializeConnectedCondition);
            }
            OnConnectedConditionChanged(oldValue);
        }

        [MustUseReturnValue]
        public override string ToString()
        {
            return GetType().Name + "(" + SystemDescriptor + ")";
        }
    }
}
