using System;
using System.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Referencing;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.LiveBinding;
using BriviNex.EasyOpc.DataAccess.LiveMapping;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;
using Opc.StandIn;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// DA live mapping (DAClientMapper) and live binding (DABinder), on the .NET API client.
	public class LiveMappingAndBindingTests
	{
		// An object mapped onto OPC items and properties by its attributes.
		[DAType]
		public sealed class Tank
		{
			[DANode(ItemId = "Demo.Int32"), DAItem]
			public int Level;

			[DANode(ItemId = "Demo.Int32"), DAItem(Kind = DAItemMappingKind.Quality)]
			public DAQuality LevelQuality;

			[DANode(ItemId = "Demo.Analog"), DAProperty(DAPropertyIds.EUUnits)]
			public string Units;
		}

		[Fact]
		public void ClientMapperReadsAndGetsOntoTheAttributedObject()
		{
			DaServer server = Servers.DaServer("Mapping");
			server.AddressSpace.Write(server.AddressSpace.FindItem("Demo.Int32"), 77);
			var tank = new Tank();
			var mapper = new DAClientMapper(new NetApiEasyDAClient());

			mapper.Map(tank, new DAMappingContext(Servers.Da("Mapping"), DAGroupParameters.Default, null, DAReadParameters.Default));
			mapper.Read();
			mapper.Get();

			Assert.Equal(77, tank.Level);
			Assert.True(tank.LevelQuality.IsGood);
			Assert.Equal("%", tank.Units);
		}

		// A component with a property to bind an item to.
		private sealed class Display : Component
		{
			public object Level { get; set; }
		}

		[Fact]
		public void BinderReadsAnItemIntoTheBoundProperty()
		{
			DaServer server = Servers.DaServer("Binding");
			server.AddressSpace.Write(server.AddressSpace.FindItem("Demo.Int32"), 55);
#pragma warning disable 618 // DABinder and its bindings are kept for migrating older code
			using (var display = new Display())
			using (var binder = new DABinder { Client = new NetApiEasyDAClient() })
			{
				var binding = new DAItemBinding(Servers.Da("Binding"), new DAItemDescriptor("Demo.Int32"), DAGroupParameters.Default,
					DAReadParameters.Default) { ValueTarget = new ValueTarget(display, "Level", null) };
				binder.Bind(binding);
				binder.Online = true;
				binder.Read();

				Assert.Equal(55, Convert.ToInt32(display.Level));
			}
#pragma warning restore 618
		}
	}
}
