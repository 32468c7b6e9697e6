using System;
using System.Linq;
using System.Text;
using System.Threading;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
using BriviNex.BaseLib.Graphs.Extensions;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc.UA.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Connectivity;
using BriviNex.EasyOpc.UA.PubSub.InformationModel;
using BriviNex.EasyOpc.UA.PubSub.Internal;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Configuration;
using BriviNex.EasyOpc.UA.Sdk.PubSub.Json;
using Opc.Ua;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// PubSub JSON parsing with a fixed message format, the part types of the PubSub connectivity, the value
	// equality of a publish-subscribe element, writer key matching, publisher status timeouts and capture trees.
	public class PubSubParsingAndConfigurationTests
	{
		[Fact]
		public void AnEmptyArrayOfNetworkMessagesParsesToNoMessagesWhenTheFormatIsGivenByTheCallbacks()
		{
			var parser = new JsonUAMessageParser();
			parser.MessageParsingParameters.AutoRecognizeMessageFormat = false;
			var callbacks = new FixedFormatCallbacks();

			var results = parser.ParseMultiple(0, DateTimeOffset.UtcNow, "test", Encoding.UTF8.GetBytes("[ ]"),
				callbacks, callbacks, null, false, false);

			Assert.Empty(results);
		}

		[Fact]
		public void APartCollectionBuiltFromThePubSubConnectivityPartTypesIsAccepted()
		{
			IConfigurationService service = new TestPubSubConnectivityCore();
			var parts = new ConfigurationPartCollection();
			foreach (var partType in service.PartTypes)
				parts.Add(Activator.CreateInstance(partType));

			service.ConfigurationParts = parts;

			Assert.Equal(new[] { typeof(UAPubSubConnectivityConfiguration) }, service.PartTypes.ToArray());
		}

		[Fact]
		public void PublishSubscribeElementsWithTheSameTransportProfilesAddedInAnotherOrderAreEqual()
		{
			var element = new UAPublishSubscribeElement();
			element.SupportedTransportProfileUriStringSet.Add("http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-json");
			element.SupportedTransportProfileUriStringSet.Add("http://opcfoundation.org/UA-Profile/Transport/pubsub-udp-uadp");
			var other = new UAPublishSubscribeElement();
			other.SupportedTransportProfileUriStringSet.Add("http://opcfoundation.org/UA-Profile/Transport/pubsub-udp-uadp");
			other.SupportedTransportProfileUriStringSet.Add("http://opcfoundation.org/UA-Profile/Transport/pubsub-mqtt-json");

			Assert.True(element.Equals(other));
			Assert.Equal(element.GetHashCode(), other.GetHashCode());
		}

		[Fact]
		public void RemovingAWriterGroupByAnotherDataObjectOfTheSameNameRemovesTheStoredData()
		{
			var configuration = new PubSubConfiguration(null, new PubSubConfigurationDataType());
			configuration.AddConnectionData(new PubSubConnectionDataType { Name = "Connection1" });
			var connection = configuration.GetConnection("Connection1");
			connection.AddWriterGroupData(new WriterGroupDataType { Name = "Group1" });

			Assert.True(connection.RemoveWriterGroupData(new WriterGroupDataType { Name = "Group1" }));

			Assert.Empty(connection.Data.WriterGroups);
		}

		[Fact]
		public void CapturesOfOneGroupWithWritersInterleavedByNameShareOneGroupNode()
		{
			var aggregator = UACaptureHeaderAggregateAlgorithms.Instance.HierarchizeByObjectIds.CreateSequenceAggregator();
			var publisherId = UAPublisherId.CreateUInt16(1);
			aggregator.OnNext(new UACaptureHeader { PublisherId = publisherId, WriterGroupId = 1, DataSetWriterName = "a" });
			aggregator.OnNext(new UACaptureHeader { PublisherId = publisherId, WriterGroupId = 2, DataSetWriterName = "b" });
			aggregator.OnNext(new UACaptureHeader { PublisherId = publisherId, WriterGroupId = 1, DataSetWriterName = "c" });

			var nodes = aggregator.GetAggregate(0).ToEnumerable().Where(node => node != null);

			Assert.Equal(1, nodes.Count(node => Equals(node.Key, 1)));
		}

		[Fact]
		public void CapturesOfOneTransportWithOriginsInterleavedByAnotherShareOneTransportNode()
		{
			var aggregator = UACaptureHeaderAggregateAlgorithms.Instance.HierarchizeByOriginPath.CreateSequenceAggregator();
			aggregator.OnNext(new UACaptureHeader { TransportMappingName = "Udp", Origin = "a" });
			aggregator.OnNext(new UACaptureHeader { TransportMappingName = "Mqtt", Origin = "b" });
			aggregator.OnNext(new UACaptureHeader { TransportMappingName = "Udp", Origin = "c" });

			var nodes = aggregator.GetAggregate(0).ToEnumerable().Where(node => node != null);

			Assert.Equal(1, nodes.Count(node => Equals(node.Key, "Udp")));
		}

		[Fact]
		public void AWriterKeyGivingOnlyANameMatchesNoWriterOfAnotherName()
		{
			var type = typeof(UACaptureHeader).Assembly.GetType("BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery.PubSubDataSetWriterKey");
			var connection = new PubSubConnectionDataType();
			object Key(ushort id, string name) => Activator.CreateInstance(type, connection, (object)1, "G", id, name);

			Assert.False((bool)type.GetMethod("Match", new[] { type }).Invoke(Key(0, "a"), new[] { Key(5, "b") }));
		}

		[Fact]
		public void EachCyclicStatusReschedulesThePublisherStatusTimeout()
		{
			var timing = new CountingTiming();
			var type = typeof(UACaptureHeader).Assembly.GetType("BriviNex.EasyOpc.UA.Toolkit.PubSub.Discovery.PubSubDiscoveryAndMetaDataProvider");
			var provider = Activator.CreateInstance(type, timing, DefaultSystemClock.Instance, new DataTypeSchemaHeader());
			var connection = new PubSubConnectionDataType();
			var now = DateTime.UtcNow;
			for (var i = 0; i < 2; i++)
				type.GetMethod("OnStatus").Invoke(provider, new object[] { 0L, DateTimeOffset.UtcNow, connection, (object)1, now,
					true, PubSubState.Operational, now.AddSeconds(1), "Uadp" });

			Assert.Equal(1, timing.Changes);
		}

		private sealed class TestPubSubConnectivityCore : UAPubSubConnectivityCore
		{
		}

		// Hands out itself as a timer that never fires and counts the reschedules.
		private sealed class CountingTiming : ITiming, ITimerAbstraction
		{
			public int Changes;
			public ITimerAbstraction CreateTimer(TimerCallback callback, object state, long dueTime, long period) => this;
			public long GetTickCount64() => 0;
			public bool Change(long dueTime, long period) => ++Changes > 0;
			public bool Dispose(WaitHandle notifyObject) => true;
			public void Dispose()
			{
			}
		}

		// Callbacks of a subscriber configured for JSON with multiple network messages, accepting everything.
		private sealed class FixedFormatCallbacks : INetworkMessageParserCallbacks, IJsonMessageParserCallbacks
		{
			public bool AcceptOrigin(object origin) => true;
			public bool AcceptDataSetClassId(object publisherId, Guid dataSetClassId) => true;
			public bool AcceptPublisherId(object publisherId, bool wasCoercedToString) => true;

			public bool ShouldParseDataSetDataFields => true;
			public bool ShouldParseDataSetMetaData => true;
			public bool ShouldParseDiscoveryMessageBodies => true;
			public bool AcceptDataSetIndex(object publisherId, Guid dataSetClassId, int dataSetIndex) => true;
			public bool AcceptDataSetMessageType(object publisherId, ushort dataSetWriterId, string dataSetWriterName,
				JsonDataSetMessageType jsonDataSetMessageType) => true;
			public bool AcceptDataSetWriterId(object publisherId, Guid dataSetClassId, ushort dataSetWriterId) => true;
			public bool AcceptDataSetWriterName(object publisherId, Guid dataSetClassId, ushort dataSetWriterId,
				string dataSetWriterName) => true;
			public bool AcceptWriterGroupName(object publisherId, string writerGroupName) => true;
			public bool AcceptMetaDataVersion(object publisherId, Guid dataSetClassId, ushort dataSetWriterId,
				string dataSetWriterName, uint majorVersion, uint minorVersion) => true;
			public bool AcceptMessageType(string messageType) => true;
			public bool AcceptStatus(object publisherId, Guid dataSetClassId, ushort dataSetWriterId, string dataSetWriterName,
				uint status) => true;
			public DataSetFieldContentMask GetDataSetFieldContentMask(object publisherId, Guid dataSetClassId,
				ushort dataSetWriterId, string dataSetWriterName) => DataSetFieldContentMask.None;
			public JsonDataSetMessageContentMask GetDataSetMessageContentMask(object publisherId, Guid dataSetClassId) =>
				JsonDataSetMessageContentMask.DataSetWriterId;
			public JsonDataSetMessageType GetDefaultDataSetMessageType(object publisherId, int dataSetMessageIndex,
				ushort dataSetWriterId, string dataSetWriterName) => default;
			public bool GetMultipleNetworkMessages() => true;
			public JsonNetworkMessageContentMask GetNetworkMessageContentMask() =>
				JsonNetworkMessageContentMask.NetworkMessageHeader | JsonNetworkMessageContentMask.DataSetMessageHeader;
			public object IngestPublisherId(string publisherIdString) => publisherIdString;
			public void OnDataSetFailure(object publisherId, Guid dataSetClassId, OperationResult operationResult)
			{
			}
			public void OnDataSetRejected(object publisherId, Guid dataSetClassId,
				JsonDataSetMessageRejectionReasons rejectionReason, object info)
			{
			}
			public void OnMetaDataFailure(object publisherId, Guid dataSetClassId, uint majorVersion, uint minorVersion,
				OperationResult operationResult)
			{
			}
		}
	}
}
