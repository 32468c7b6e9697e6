using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Extensions;
using BriviNex.EasyOpc.DataAccess.Generic;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;
using Opc.StandIn;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// The generic (typed) read extension over the .NET API leaf client and the stand-in XML-DA server.
	public class DATypedReadTests
	{
		[Fact]
		public void ATypedReadReturnsTheServersValue()
		{
			DaAddressSpace space = Servers.DaServer("TypedRead").AddressSpace;
			space.Write(space.FindItem("Demo.Int32"), 12345);

			using (var client = new NetApiEasyDAClient())
			{
				DAVtq<int> vtq = client.ReadItem<int>(Servers.Da("TypedRead"), new DANodeDescriptor("Demo.Int32"));

				Assert.Equal(12345, vtq.Value);
				Assert.True(vtq.Quality.IsGood);
			}
		}
	}
}
