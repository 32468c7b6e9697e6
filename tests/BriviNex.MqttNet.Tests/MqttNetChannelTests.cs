using System;
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using System.Reactive;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.Timing;
using BriviNex.MqttNet;
using MQTTnet;
using MQTTnet.Server;
using Xunit;

namespace BriviNex.MqttNet.Tests
{
    public class MqttNetChannelTests
    {
        private static ManagedMqttClientMessageChannel CreateClientChannel(string urlString, string clientId)
        {
            var descriptor = new MqttMessageChannelDescriptor(true, true, "", urlString, clientId, true);
            var channel = new ManagedMqttClientMessageChannel(descriptor, SystemTiming.Instance, DefaultSystemClock.Instance,
                new ServiceContainer());
            channel.ManagedMqttClientOptions.AutoReconnectDelay = TimeSpan.FromMilliseconds(100);
            return channel;
        }

        /// <summary>
        /// Collects the messages that the channel receives, until the returned subscription is disposed (or collected).
        /// </summary>
        private static IDisposable CollectReceived(ManagedMqttClientMessageChannel channel,
            out BlockingCollection<(string TopicName, string Text)> received)
        {
            var messages = new BlockingCollection<(string TopicName, string Text)>();
            received = messages;
            return channel.Subscribe(Observer.Create<(long, DateTimeOffset, (object ReceiveTopicHandle, string TopicName, MqttMessage MqttMessage) Message, bool)>(
                tuple => messages.Add((tuple.Message.TopicName, Encoding.UTF8.GetString(tuple.Message.MqttMessage.Payload)))));
        }

        /// <summary>
        /// Sends until a message arrives: the subscription of the receiving client is made in the background.
        /// </summary>
        private static (string TopicName, string Text) SendUntilReceived(Func<Exception> send,
            BlockingCollection<(string TopicName, string Text)> received)
        {
            for (var attempt = 0; attempt < 300; attempt++)
            {
                Assert.Null(send());
                if (received.TryTake(out var message, TimeSpan.FromMilliseconds(200)))
                    return message;
            }
            throw new TimeoutException("No message was received.");
        }

        [Fact]
        public async Task ClientChannelPublishesAndReceivesThroughBroker()
        {
            using var broker = new MqttFactory().CreateMqttServer(
                new MqttServerOptionsBuilder().WithDefaultEndpoint().WithDefaultEndpointPort(18021).Build());
            await broker.StartAsync();
            var channel = CreateClientChannel("mqtt://localhost:18021", "mqttnet-client");
            using var subscription = CollectReceived(channel, out var received);
            channel.Open();
            try
            {
                channel.OpenReceiveTopic(new MqttReceiveTopicDescriptor("brivinex/002/#", 1), null);
                var sendTopic = channel.OpenSendTopic(new MqttSendTopicDescriptor("brivinex/002/pressure", 1), null);

                var message = SendUntilReceived(
                    () => channel.SendMessage((sendTopic, new MqttMessage(Encoding.UTF8.GetBytes("1013")))), received);

                Assert.Equal(("brivinex/002/pressure", "1013"), message);
            }
            finally
            {
                channel.Close();
            }
        }

        [Fact]
        public async Task ClientChannelBecomesConnectedWhenBrokerAccepts()
        {
            using var broker = new MqttFactory().CreateMqttServer(
                new MqttServerOptionsBuilder().WithDefaultEndpoint().WithDefaultEndpointPort(18022).Build());
            await broker.StartAsync();
            var channel = CreateClientChannel("mqtt://localhost:18022", "mqttnet-connected");
            var connected = new ManualResetEventSlim();
            channel.ConnectedConditionChanged += (sender, e) =>
            {
                if (e.IsConnected)
                    connected.Set();
            };
            channel.Open();
            try
            {
                Assert.True(connected.Wait(TimeSpan.FromSeconds(30)));
            }
            finally
            {
                channel.Close();
            }
        }

        [Fact]
        public void ServerChannelStartsBrokerThatServesClients()
        {
            // The unnamed managed server listens on the default MQTT port, in this process.
            var serverChannel = new ManagedMqttServerMessageChannel(new MqttMessageChannelDescriptor(false, true, "", "", null, true),
                SystemTiming.Instance, DefaultSystemClock.Instance, new ServiceContainer());
            var clientChannel = CreateClientChannel("mqtt://localhost", "mqttnet-server-client");
            using var subscription = CollectReceived(clientChannel, out var received);
            serverChannel.Open();
            clientChannel.Open();
            try
            {
                clientChannel.OpenReceiveTopic(new MqttReceiveTopicDescriptor("brivinex/server/+", 0), null);
                var sendTopic = serverChannel.OpenSendTopic(new MqttSendTopicDescriptor("brivinex/server/state", 0), null);

                var message = SendUntilReceived(
                    () => serverChannel.SendMessage((sendTopic, new MqttMessage(Encoding.UTF8.GetBytes("running")))), received);

                Assert.Equal(("brivinex/server/state", "running"), message);
            }
            finally
            {
                clientChannel.Close();
                serverChannel.Close();
            }
        }

        [Fact]
        public void ClientChannelReportsRefusedConnection()
        {
            // Nothing listens on this port.
            var channel = CreateClientChannel("mqtt://localhost:18029", "mqttnet-refused");
            var failures = new BlockingCollection<Exception>();
            channel.OpenFailure += (sender, e) => failures.Add(e.Exception);
            channel.Open();
            try
            {
                Assert.True(failures.TryTake(out var failure, TimeSpan.FromSeconds(60)));
                Assert.Contains("has been disconnected (was connected: no)", failure.Message);
                Assert.Contains("mqtt://localhost:18029", failure.Message);
            }
            finally
            {
                channel.Close();
            }
        }
    }
}
