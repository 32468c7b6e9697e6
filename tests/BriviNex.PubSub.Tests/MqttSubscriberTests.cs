using System;
using System.Text;
using System.Threading.Tasks;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Networking;
using BriviNex.EasyOpc.UA.Implementation.NetSdk.PubSub;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Engine;
using BriviNex.EasyOpc.UA.PubSub.OperationModel;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Server;
using Xunit;

namespace BriviNex.PubSub.Tests
{
	// The engine-level subscriber on an MQTT connection: AlleRo loads BriviNex.MqttNet's client channel by name, which
	// connects to the MQTTnet stand-in's in-process broker; a plain MQTT client publishes the network messages.
	public class MqttSubscriberTests
	{
		[Fact]
		public async Task JsonDataSetIsReceivedFromTheBroker()
		{
			string json = "{\"MessageId\":\"1\",\"MessageType\":\"ua-data\",\"PublisherId\":\"7\",\"Messages\":[" +
				"{\"DataSetWriterId\":1,\"Payload\":{\"Number\":42,\"Text\":\"hello\"}}]}";

			var e = await ReceiveAsync(18341, UAPubSubTransportProfileUriStrings.MqttJson, "brivinex/json", Encoding.UTF8.GetBytes(json));

			Assert.Null(e.Exception);
			Assert.Equal(42, e.DataSetData.FieldDataDictionary["Number"].Value);
			Assert.Equal("hello", e.DataSetData.FieldDataDictionary["Text"].Value);
		}

		[Fact]
		public async Task UadpDataSetIsReceivedFromTheBroker()
		{
			var e = await ReceiveAsync(18342, UAPubSubTransportProfileUriStrings.MqttUadp, "brivinex/uadp", Uadp.KeyFrame(8, "binary"));

			Assert.Null(e.Exception);
			Assert.Equal(8, e.DataSetData.FieldDataDictionary["#0"].Value);
			Assert.Equal("binary", e.DataSetData.FieldDataDictionary["#1"].Value);
		}

		[Fact]
		public async Task RepeatedJsonDataSetWithSequenceNumberAboveUInt16IsDeliveredOnce()
		{
			string json = "{\"MessageId\":\"1\",\"MessageType\":\"ua-data\",\"PublisherId\":\"7\",\"Messages\":[" +
				"{\"DataSetWriterId\":1,\"SequenceNumber\":70000,\"Payload\":{\"Number\":42}}]}";

			var repeated = await ReceiveAsync(18343, UAPubSubTransportProfileUriStrings.MqttJson, "brivinex/repeat",
				Encoding.UTF8.GetBytes(json), (delivery, send) => { delivery.Next(send); delivery.Clear(); send(); return delivery.Any(3000); });

			Assert.Null(repeated?.DataSetData);
		}

		private static async Task<EasyUADataSetMessageEventArgs> ReceiveAsync(int port, string transportProfileUriString,
			string topic, byte[] payload, Func<Delivery, Action, EasyUADataSetMessageEventArgs> receive = null)
		{
			using var broker = new MqttFactory().CreateMqttServer(
				new MqttServerOptionsBuilder().WithDefaultEndpoint().WithDefaultEndpointPort(port).Build());
			await broker.StartAsync();
			var connectionDescriptor = new UAPubSubConnectionDescriptor(
				new ResourceAddress(new ResourceDescriptor("mqtt://localhost:" + port)), transportProfileUriString);
			var communicationParameters = new UASubscriberCommunicationParameters
			{
				BrokerDataSetReaderTransportParameters = new UABrokerDataSetReaderTransportParameters(topic)
			};
			var delivery = new Delivery();
			using var subscriber = new NetSdkEasyUASubscriber(AliasingManagement.Instance.AliasRepository);
			int handle = subscriber.SubscribeDataSet(new EasyUASubscribeDataSetArguments(delivery.Callback, null,
				new UADataSetSubscriptionDescriptor(connectionDescriptor, communicationParameters, UASubscribeDataSetFilter.Default)));
			using var publisher = new MqttFactory().CreateMqttClient();
			await publisher.ConnectAsync(new MqttClientOptionsBuilder().WithClientId("publisher" + port).WithTcpServer("localhost", port).Build());
			try
			{
				receive ??= (d, send) => d.Next(send);
				return receive(delivery, () => publisher.PublishAsync(new MqttApplicationMessage { Topic = topic, Payload = payload }).Wait());
			}
			finally
			{
				subscriber.UnsubscribeDataSet(handle);
			}
		}
	}
}
