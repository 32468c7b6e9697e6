using System;
using System.Linq;
using System.Reflection;
using BriviNex.BaseLib.Security.KeyManagement.Internal;
using BriviNex.EasyOpc.UA.PubSub;
using Opc.Ua;
using Xunit;

namespace BriviNex.PubSub.Tests
{
	// The UADP security policy and network message layout inside AlleRo (internal types, reached by name).
	public class UadpSecurityAndLayoutTests
	{
		private static readonly Assembly AlleRo = typeof(UAPubSubConnectionDescriptor).Assembly;

		[Fact]
		public void KeysGeneratedWithTheAes128CtrPolicyAreRandom()
		{
			var policyType = AlleRo.GetType("BriviNex.EasyOpc.UA.Sdk.PubSub.AesCtrSecurityPolicy", true);
			var policy = (ISecurityPolicy)policyType.GetField("Aes128Ctr", BindingFlags.Static | BindingFlags.Public).GetValue(null);
			var generateKey = policy.CreateGenerateKeyFunction();

			byte[] first = generateKey();
			byte[] second = generateKey();

			Assert.Equal(32 + 16 + 4, first.Length);
			Assert.Contains(first, b => b != 0);
			Assert.False(first.SequenceEqual(second));
		}

		[Fact]
		public void PayloadOffsetWithoutThePublisherIdFlagCountsNoExtendedFlags1()
		{
			// Format writes UADPFlags, then the payload header (count 1, one writer id): the publisher id set in the
			// connection is left out by the mask, and so is ExtendedFlags1, as all its bits are 0.
			var formatterType = AlleRo.GetType("BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp.UadpNetworkMessageFormatter", true);
			var computePayloadOffset = formatterType.GetMethod("ComputePayloadOffset", BindingFlags.Static | BindingFlags.Public);

			var offset = (int)computePayloadOffset.Invoke(null, new object[]
			{
				UadpNetworkMessageContentMask.PayloadHeader, (ushort)5, false, false, (byte)0, false, -1L,
				(Func<int>)(() => 1), (Func<int>)(() => -1), (Func<int>)(() => 0), (Func<long, int>)(_ => -1),
			});

			Assert.Equal(1 + 1 + 2, offset);
		}
	}
}
