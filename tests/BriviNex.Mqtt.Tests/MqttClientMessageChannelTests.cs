using System;
using System.Collections.Concurrent;
using System.ComponentModel.Design;
using System.Linq;
using System.Reactive;
using System.Text;
using System.Threading;
using BriviNex.BaseLib.Communication.Mqtt;
using BriviNex.BaseLib.Timing;
using BriviNex.Mqtt;
using MQTTnet;
using MQTTnet.Server;
using Xunit;

namespace BriviNex.Mqtt.Tests
{
    public class MqttClientMessageChannelTests
    {
        private static MqttServer StartBroker(int port)
        {
            var server = new MqttFactory().CreateMqttServer(
                new MqttServerOptionsBuilder().WithDefaultEndpoint().WithDefaultEndpointPort(port).Build());
            server.StartAsync().Wait();
            return server;
        }

        private static MqttClientMessageChannel CreateChannel(string urlString)
        {
            var descriptor = new MqttMessageChannelDescriptor(true, true, "", urlString, "mqtt019", true);
            return new MqttClientMessageChannel(descriptor, SystemTiming.Instance, DefaultSystemClock.Instance, new ServiceContainer())
            {
                OpenFailureWaitDelay = 100
            };
        }

        [Fact]
        public void ChannelPublishesAndReceivesThroughBroker()
        {
            using var broker = StartBroker(18191);
            var channel = CreateChannel("mqtt://localhost:18191");
            var received = new BlockingCollection<(string TopicName, string Text)>();
            // The subscription ends when its handle is collected, so the handle is kept.
            using var subscription = channel.Subscribe(Observer.Create<(long, DateTimeOffset, (object ReceiveTopicHandle, string TopicName, MqttMessage MqttMessage) Message, bool)>(
                tuple => received.Add((tuple.Message.TopicName, Encoding.UTF8.GetString(tuple.Message.MqttMessage.Payload)))));
            var subscribed = new ManualResetEventSlim();
            channel.ReceiveTopicStatusChanged += (sender, e) => subscribed.Set();
            channel.Open();
            try
            {
                channel.OpenReceiveTopic(new MqttReceiveTopicDescriptor("brivinex/019/#", 1), null);
                Assert.True(subscribed.Wait(TimeSpan.FromSeconds(60)));
                var sendTopic = channel.OpenSendTopic(new MqttSendTopicDescriptor("brivinex/019/temperature", 1), null);

                Assert.Null(channel.SendMessage((sendTopic, new MqttMessage(Encoding.UTF8.GetBytes("21.5")))));

                Assert.True(received.TryTake(out var message, TimeSpan.FromSeconds(60)));
                Assert.Equal(("brivinex/019/temperature", "21.5"), message);
            }
            finally
            {
                channel.Close();
            }
        }

        [Theory]
        [InlineData("mqtts://localhost:18192", "does not have binding for scheme")]
        [InlineData("mqtt://localhost:18192/topic", "should be empty")]
        public void ChannelRefusesUrlItCannotServe(string urlString, string expectedMessagePart)
        {
            var channel = CreateChannel(urlString);
            var failures = new BlockingCollection<Exception>();
            channel.OpenFailure += (sender, e) => failures.Add(e.Exception);
            channel.Open();
            try
            {
                Assert.True(failures.TryTake(out var failure, TimeSpan.FromSeconds(60)));
                Assert.Contains(expectedMessagePart, failure.InnerException?.Message ?? failure.Message);
            }
            finally
            {
                channel.Close();
            }
        }

        [Fact]
        public void ChannelSubscribesAgainAfterBrokerRestartsWithCleanSession()
        {
            using var broker = StartBroker(18193);
            var channel = CreateChannel("mqtt://localhost:18193");
            channel.RemoteDisconnectedWaitDelay = 100;
            var received = new BlockingCollection<string>();
            using var subscription = channel.Subscribe(Observer.Create<(long, DateTimeOffset, (object ReceiveTopicHandle, string TopicName, MqttMessage MqttMessage) Message, bool)>(
                tuple => received.Add(Encoding.UTF8.GetString(tuple.Message.MqttMessage.Payload))));
            var subscribes = new BlockingCollection<Exception>();
            channel.ReceiveTopicStatusChanged += (sender, e) => subscribes.Add(e.Exception);
            channel.Open();
            try
            {
                channel.OpenReceiveTopic(new MqttReceiveTopicDescriptor("brivinex/019/restart", 1), null);
                Assert.True(subscribes.TryTake(out _, TimeSpan.FromSeconds(60)));

                // The broker forgets every session; the channel reconnects once it is back.
                broker.StopAsync().Wait();
                broker.StartAsync().Wait();

                Assert.True(subscribes.TryTake(out var exception, TimeSpan.FromSeconds(20)));
                Assert.Null(exception);
                var sendTopic = channel.OpenSendTopic(new MqttSendTopicDescriptor("brivinex/019/restart", 1), null);
                Assert.Null(channel.SendMessage((sendTopic, new MqttMessage(Encoding.UTF8.GetBytes("again")))));
                Assert.True(received.TryTake(out var text, TimeSpan.FromSeconds(20)));
                Assert.Equal("again", text);
            }
            finally
            {
                channel.Close();
            }
        }
    }
}
