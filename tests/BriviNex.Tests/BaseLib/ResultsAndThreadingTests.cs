using System.Reflection;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Identification;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Threading;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class ResultsAndThreadingTests
	{
		public class TagParameters : Parameters
		{
			public string Tag { get; set; }
		}

		[Fact]
		public void Clone_of_derived_parameters_keeps_their_type_and_data()
		{
			var parameters = new TagParameters { Tag = "Boiler.Temperature", StandardName = "Fast" };

			var copy = Assert.IsType<TagParameters>(parameters.Clone());

			Assert.NotSame(parameters, copy);
			Assert.Equal("Boiler.Temperature", copy.Tag);
			Assert.Equal("Fast", copy.StandardName);
		}

		[Fact]
		public void Result_exception_keeps_method_and_parameter_name_through_a_binary_round_trip()
		{
			var method = MethodBase.GetCurrentMethod();
			var exception = new ResultException(method, "value");

			var copy = SerializationUtilities.CloneBinary(exception);

			Assert.Equal("value", copy.ParamName);
			Assert.Equal(method, copy.Method);
			Assert.Equal(exception.Message, copy.Message);
		}

		[Fact]
		public void Network_security_keeps_its_credential_through_a_binary_round_trip()
		{
			var security = new NetworkSecurity(true, new NetworkCredential2("operator", "secret", "PLANT"));

			var copy = SerializationUtilities.CloneBinary(security);

			Assert.True(copy.CustomNetworkCredential);
			Assert.Equal("operator", copy.NetworkCredential.UserName);
			Assert.Equal("PLANT", copy.NetworkCredential.Domain);
			Assert.Equal(security, copy);
		}

		[Fact]
		public void An_IPv6_datagram_with_a_32_bit_identification_is_reassembled_from_its_fragments()
		{
			var reassembler = new BriviNex.BaseLib.Net.Ip.IPDatagramReassembler();
			var address = System.Net.IPAddress.IPv6Loopback;

			Assert.Null(reassembler.FragmentArrival(address, address, 0, unchecked((int)0x8badf00d), 1, new byte[] { 9 }, false));
			var datagram = reassembler.FragmentArrival(address, address, 0, unchecked((int)0x8badf00d), 0, new byte[8], true);

			Assert.Equal(9, datagram.Length);
			Assert.Equal(9, datagram[8]);
		}

		public static class Speeds
		{
			public static int Slow => 1;
			public static int Fast => 5;
			private static int Hidden { get; } = 9;
		}

		[Fact]
		public void Named_values_are_found_on_a_type_that_also_has_a_private_static_property()
		{
			var namedValues = new PropertyOrFieldNamedValues(null, typeof(Speeds), typeof(int));

			Assert.True(namedValues.FindName(5, out var name));
			Assert.Equal("Fast", name);
			Assert.DoesNotContain("Hidden", namedValues.Names);
		}

		[Fact]
		public void Interval_between_ticks_spans_the_wrap_of_the_tick_counter()
		{
			Assert.Equal(16, TimePlus.IntervalBetween(int.MaxValue - 5, int.MinValue + 10));
		}
	}
}
