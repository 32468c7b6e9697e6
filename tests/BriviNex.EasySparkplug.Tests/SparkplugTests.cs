using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using System.Threading;
using BriviNex.BaseLib.Communication;
using BriviNex.EasySparkplug.Implementation;
using BriviNex.EasySparkplug.Implementation.NetSparkplug;
using BriviNex.EasySparkplug.OperationModel;
using MQTTnet;
using MQTTnet.Server;
using Xunit;

namespace BriviNex.EasySparkplug.Tests
{
    /// <summary>
    /// Edge node and host application at the provider level, below the licensing wrappers, over the in-process broker.
    /// </summary>
    public class SparkplugTests
    {
        private const SparkplugVersions Versions = SparkplugVersions.Specification30 | SparkplugVersions.PayloadB;

        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

        private static MqttServer StartBroker(int port)
        {
            var server = new MqttFactory().CreateMqttServer(
                new MqttServerOptionsBuilder().WithDefaultEndpoint().WithDefaultEndpointPort(port).Build());
            server.StartAsync().Wait();
            return server;
        }

        private static SparkplugSystemDescriptor SystemDescriptor(int port, SparkplugVersions versions = Versions) =>
            new SparkplugSystemDescriptor(new SparkplugBrokerDescriptor("mqtt://localhost:" + port), versions);

        private static NetSparkplugApplicationProvider CreateApplication(int port, string hostId, EventLog events,
            SparkplugVersions versions = Versions)
        {
            var application = new NetSparkplugApplicationProvider(hostId, versions, new ServiceContainer())
            {
                SystemDescriptor = SystemDescriptor(port, versions),
                IsAnnounced = true
            };
            application.SubscribePayload(events, new SparkplugPayloadSubscriptionArguments(SparkplugComponentTypes.Any,
                new SparkplugHostDescriptor(application.SystemDescriptor, hostId), "plant", "line1", "#", "#"));
            return application;
        }

        private static NetSparkplugEdgeNodeProvider CreateEdgeNode(int port, EventLog events, string primaryHostId = "",
            SparkplugVersions versions = Versions)
        {
            return new NetSparkplugEdgeNodeProvider("plant", "line1", versions, new ServiceContainer())
            {
                SystemDescriptor = SystemDescriptor(port, versions),
                PrimaryHostId = primaryHostId,
                Callbacks = events
            };
        }

        private static SparkplugPayload Payload(string metricName, object value, SparkplugDataType dataType) =>
            new SparkplugPayload { { metricName, new SparkplugMetricData(value, dataType) } };

        [Fact]
        public void EdgeNodeAndHostApplicationExchangeBirthsDataCommandAndDeath()
        {
            using var broker = StartBroker(18041);
            var hostEvents = new EventLog();
            var nodeEvents = new EventLog();
            var application = CreateApplication(18041, "scada", hostEvents);
            application.Start();
            hostEvents.WaitFor("condition Connected");
            var edgeNode = CreateEdgeNode(18041, nodeEvents);
            edgeNode.Start();
            nodeEvents.WaitFor("ready True");

            Assert.Null(edgeNode.PublishNodeBirth(Payload("speed", 12.5, SparkplugDataType.Double)));
            Assert.Null(edgeNode.PublishDeviceBirth("pump", Payload("running", true, SparkplugDataType.Boolean)));
            Assert.Null(edgeNode.PublishData("pump", Payload("running", false, SparkplugDataType.Boolean), false,
                SparkplugMetricIdentificationMode.Alias));
            hostEvents.WaitFor("birth EdgeNode line1/ speed=12.5");
            hostEvents.WaitFor("birth Device line1/pump running=True");
            hostEvents.WaitFor("data Device line1/pump running=False");

            Assert.Null(application.PublishPayload(new SparkplugPayloadPublicationArguments(SparkplugComponentTypes.Device,
                new SparkplugHostDescriptor(application.SystemDescriptor, "scada"), "plant", "line1", "pump",
                Payload("running", true, SparkplugDataType.Boolean))));
            nodeEvents.WaitFor("command Device pump running=True");

            edgeNode.Stop();
            hostEvents.WaitFor("death EdgeNode line1/");
            application.Stop();
        }

        [Fact]
        public void WithNoLicenceTheLicensingWrapperRefusesToPublish()
        {
            var events = new EventLog();
            var provider = new InstanceLicensingSparkplugEdgeNodeProvider(CreateEdgeNode(1893, events), new EasySparkplugEdgeNodeCore());

            var exception = provider.PublishNodeBirth(Payload("speed", 12.5, SparkplugDataType.Double));

            Assert.IsType<BriviNex.BaseLib.Licensing.LicensingException>(exception);
        }

        [Fact]
        public void HostApplicationRequestsRebirthOnDataWithoutBirth()
        {
            using var broker = StartBroker(18042);
            var hostEvents = new EventLog();
            var nodeEvents = new EventLog();
            var application = CreateApplication(18042, "scada", hostEvents);
            application.Start();
            hostEvents.WaitFor("condition Connected");
            var edgeNode = CreateEdgeNode(18042, nodeEvents);
            edgeNode.Start();
            nodeEvents.WaitFor("ready True");

            Assert.Null(edgeNode.PublishData(null, Payload("speed", 3.0, SparkplugDataType.Double), false,
                SparkplugMetricIdentificationMode.Name));

            nodeEvents.WaitFor("command EdgeNode  Node Control/Rebirth=True");
            edgeNode.Stop();
            application.Stop();
        }

        [Theory]
        [InlineData(SparkplugVersions.Specification30 | SparkplugVersions.PayloadB)]
        [InlineData(SparkplugVersions.Specification22 | SparkplugVersions.PayloadB)]
        public void EdgeNodeIsReadyOnlyWhilePrimaryHostIsOnline(SparkplugVersions versions)
        {
            var port = versions.HasFlag(SparkplugVersions.Specification22) ? 18043 : 18044;
            using var broker = StartBroker(port);
            var nodeEvents = new EventLog();
            var edgeNode = CreateEdgeNode(port, nodeEvents, "primary", versions);
            edgeNode.Start();
            nodeEvents.WaitFor("condition Connected");
            Assert.DoesNotContain("ready True", nodeEvents.Entries);

            var application = CreateApplication(port, "primary", new EventLog(), versions);
            application.Start();
            nodeEvents.WaitFor("host True");
            nodeEvents.WaitFor("ready True");

            application.Stop();
            nodeEvents.WaitFor("host False");
            nodeEvents.WaitFor("ready False");
            edgeNode.Stop();
        }

        [Fact]
        public void EdgeNodeWithoutBrokerReportsDisconnectionAndRefusesToPublish()
        {
            // Nothing listens on this port.
            var nodeEvents = new EventLog();
            var edgeNode = CreateEdgeNode(18049, nodeEvents);
            edgeNode.SystemConnectionParameters = new SparkplugConnectionParameters { PublishConnectionTimeout = 200 };
            edgeNode.Start();
            try
            {
                nodeEvents.WaitFor("condition Disconnected failed");
                var exception = edgeNode.PublishNodeBirth(Payload("speed", 1.0, SparkplugDataType.Double));
                Assert.IsType<Engine.SparkplugEngineException>(exception);
            }
            finally
            {
                edgeNode.Stop();
            }
        }

        [Fact]
        public void EveryMetricSubscriberReceivesTheDeathOfTheMetrics()
        {
            using var broker = StartBroker(18045);
            var hostEvents = new EventLog();
            var application = CreateApplication(18045, "scada", hostEvents);
            var subscribers = new[] { new EventLog(), new EventLog() };
            foreach (var subscriber in subscribers)
                application.SubscribeMetric(subscriber, new SparkplugMetricSubscriptionArguments(SparkplugComponentTypes.Any,
                    new SparkplugHostDescriptor(application.SystemDescriptor, "scada"), "plant", "line1", "#", "#"));
            application.Start();
            hostEvents.WaitFor("condition Connected");
            var nodeEvents = new EventLog();
            var edgeNode = CreateEdgeNode(18045, nodeEvents);
            edgeNode.Start();
            nodeEvents.WaitFor("ready True");
            Assert.Null(edgeNode.PublishNodeBirth(Payload("speed", 12.5, SparkplugDataType.Double)));
            hostEvents.WaitFor("birth EdgeNode line1/ speed=12.5");

            edgeNode.Stop();
            foreach (var subscriber in subscribers)
                subscriber.WaitFor("death EdgeNode line1/ speed");
            application.Stop();
        }

        [Fact]
        public void DeviceReconnectsItsDataSourceAfterAFailure()
        {
            using var edgeNode = new EasySparkplugEdgeNodeCore();
            var device = new SparkplugDevice("pump").BasicDevice;
            device.EdgeNode = edgeNode;
            device.BasicEdgeNode = edgeNode.BasicEdgeNode;
            device.Start();
            try
            {
                device.DataSourceConnectionFailure(new Exception("source lost"), 0);
                Assert.True(SpinWait.SpinUntil(() =>
                    device.DataSourceCondition.ConnectionState == CommunicationConnectionState.Connected, Timeout));
            }
            finally
            {
                device.Stop();
            }
        }

        /// <summary>
        /// Records the callbacks of an edge node and of a host application subscription, as text.
        /// </summary>
        private sealed class EventLog : ISparkplugEdgeNodeCallbacks, ISparkplugApplicationPayloadCallbacks,
            ISparkplugApplicationMetricCallbacks
        {
            private readonly List<string> _entries = new List<string>();

            public IReadOnlyList<string> Entries
            {
                get
                {
                    lock (_entries)
                        return _entries.ToList();
                }
            }

            public void WaitFor(string entry)
            {
                var deadline = DateTime.UtcNow + Timeout;
                lock (_entries)
                {
                    while (!_entries.Contains(entry))
                    {
                        var remaining = deadline - DateTime.UtcNow;
                        if (remaining <= TimeSpan.Zero || !Monitor.Wait(_entries, remaining))
                            Assert.Fail($"\"{entry}\" did not occur; seen: {string.Join(" | ", _entries)}");
                    }
                }
            }

            private void Add(string entry)
            {
                lock (_entries)
                {
                    _entries.Add(entry);
                    Monitor.PulseAll(_entries);
                }
            }

            private static string Metrics(SparkplugPayload payload) =>
                string.Join(",", payload.PayloadElementCollection.Select(pair => pair.Key + "=" + pair.Value.MetricData.Value));

            public void OnConnectedConditionChanged(ConnectedCondition connectedCondition) =>
                Add("condition " + StateName(connectedCondition.ConnectionState) + (connectedCondition.Exception == null ? "" : " failed"));

            // The state enumeration has aliases (Open, Closed, ...), so its names are not used.
            private static string StateName(CommunicationConnectionState state)
            {
                switch (state)
                {
                    case CommunicationConnectionState.Connected: return "Connected";
                    case CommunicationConnectionState.Connecting: return "Connecting";
                    case CommunicationConnectionState.Disconnecting: return "Disconnecting";
                    case CommunicationConnectionState.Disconnected: return "Disconnected";
                    default: return ((int)state).ToString();
                }
            }

            public void OnApplicationStatePayload(bool online, DateTime timestamp) => Add("host " + online);

            public void OnCommandMetric(SparkplugComponentTypes componentType, string deviceId, string metricName,
                SparkplugMetricData metricData) =>
                Add($"command {componentType} {deviceId} {metricName}={metricData.Value}");

            public void OnCommandPayload(SparkplugComponentTypes componentType, string deviceId, SparkplugPayload payload)
            {
            }

            public void OnIsReadyChanged(bool isReady) => Add("ready " + isReady);

            public void OnBirth(SparkplugComponentTypes componentType, string groupId, string edgeNodeId, string deviceId,
                SparkplugPayload payload, bool isSynthesized) =>
                Add($"birth {componentType} {edgeNodeId}/{deviceId} {Metrics(payload)}");

            public void OnData(SparkplugComponentTypes componentType, string groupId, string edgeNodeId, string deviceId,
                SparkplugPayload payload) =>
                Add($"data {componentType} {edgeNodeId}/{deviceId} {Metrics(payload)}");

            public void OnDeath(SparkplugComponentTypes componentType, string groupId, string edgeNodeId, string deviceId) =>
                Add($"death {componentType} {edgeNodeId}/{deviceId}");

            public void OnBirth(SparkplugComponentTypes componentType, string groupId, string edgeNodeId, string deviceId,
                string metricName, SparkplugMetadata metadata, SparkplugMetricData metricData, bool isSynthesized)
            {
            }

            public void OnData(SparkplugComponentTypes componentType, string groupId, string edgeNodeId, string deviceId,
                string metricName, SparkplugMetadata metadata, SparkplugMetricData metricData)
            {
            }

            public void OnDeath(SparkplugComponentTypes componentType, string groupId, string edgeNodeId, string deviceId,
                string metricName) =>
                Add($"death {componentType} {edgeNodeId}/{deviceId} {metricName}");
        }
    }
}
