using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Xml;
using BriviNex.BaseLib.Communication.Udp;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Xml.Extensions;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class EqualityAndSerializationTests
	{
		[Fact]
		public void Udp_descriptors_with_equal_multicast_lists_are_found_in_a_hash_set()
		{
			var endPoint = new IPEndPoint(IPAddress.Parse("239.0.0.1"), 4840);
			var first = new UdpMessageChannelDescriptor(true, true, "", endPoint, -1, new List<IPAddress> { IPAddress.Parse("239.0.0.1") });
			var second = new UdpMessageChannelDescriptor(true, true, "", endPoint, -1, new List<IPAddress> { IPAddress.Parse("239.0.0.1") });

			Assert.Contains(second, new HashSet<UdpMessageChannelDescriptor> { first });
		}

		[Fact]
		public void Trace_source_info_survives_a_binary_round_trip()
		{
			var info = new TraceSourceInfo { Name = "Source", Description = "Text", SwitchValue = "Warning" };

			var copy = SerializationUtilities.CloneBinary(info);

			Assert.Equal("Source", copy.Name);
			Assert.Equal("Warning", copy.SwitchValue);
		}

		public enum Fruit { Apple, Pear }

		[Fact]
		public void Binary_round_trip_keeps_a_value_type_from_another_assembly()
		{
			var copy = SerializationUtilities.CloneBinary(new PrimitiveDataType(typeof(Fruit)));

			Assert.Equal(typeof(Fruit), copy.ValueType);
		}

		[DataContract]
		public class Settings
		{
			[DataMember] public string Name;
			[DataMember] public Dictionary<string, int> Limits = new Dictionary<string, int>();
		}

		[Serializable]
		public class Intruder
		{
			public static bool Created;

			[OnDeserialized]
			private void OnDeserialized(StreamingContext context) => Created = true;
		}

		private static T NetDataContractRoundTrip<T>(object value) where T : class
		{
			var text = new StringWriter();
			using (var writer = XmlWriter.Create(text))
			{
				writer.WriteStartElement("Value", "urn:test");
				new NetDataContractSerializer { AssemblyFormat = FormatterAssemblyStyle.Simple }.WriteObject(writer, value);
				writer.WriteEndElement();
			}
			using (var reader = XmlReader.Create(new StringReader(text.ToString())))
			{
				reader.MoveToContent();
				return reader.NetDataContractDeserialize<T>("Value", "urn:test");
			}
		}

		[Fact]
		public void Net_data_contract_reading_builds_the_expected_type_and_refuses_others()
		{
			var copy = NetDataContractRoundTrip<Settings>(new Settings { Name = "A", Limits = { ["x"] = 1 } });

			Assert.Equal("A", copy.Name);
			Assert.Equal(1, copy.Limits["x"]);
			Assert.Throws<SerializationException>(() => NetDataContractRoundTrip<Settings>(new Intruder()));
			Assert.False(Intruder.Created);
		}
	}
}
