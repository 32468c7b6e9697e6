using System.Collections.Generic;
using System.Net;
using BriviNex.BaseLib.Communication.Udp;
using BriviNex.BaseLib.DataTypeModel;
using BriviNex.BaseLib.Diagnostics.Managed;
using BriviNex.BaseLib.Runtime.Serialization;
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
	}
}
