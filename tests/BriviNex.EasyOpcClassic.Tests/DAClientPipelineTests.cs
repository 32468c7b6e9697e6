using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Timing;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Generic;
using BriviNex.EasyOpc.DataAccess.Implementation;
using BriviNex.EasyOpc.DataAccess.Internal;
using BriviNex.EasyOpc.DataAccess.NodeSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.DataAccess.Optimization.Implementation;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;
using BriviNex.EasyOpc.OperationModel;
using Microsoft.Win32;
using Opc;
using Opc.StandIn;
using OpcWizardServer;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// Segments of EasyDAClient's pipeline (below its licensing wrappers) over the .NET API leaf client, against the
	// stand-in XML-DA server.
	public class DAClientPipelineTests
	{
		private static readonly DAItemDescriptor Int32Item = new DAItemDescriptor("Demo.Int32");

		[Fact]
		public void ADequeuingClientGoesOnPollingAfterAFailedPull()
		{
			var innerClient = new FailingOncePullingClient();
			var client = new DequeuingEasyDAClient(innerClient);
			int changes = 0;
			client.ItemChanged += (sender, e) => Interlocked.Increment(ref changes);
			try
			{
				client.SubscribeMultipleItems(new EasyDAItemSubscriptionArguments[0]);

				Assert.True(Servers.WaitFor(() => changes == 1, 10000), "the change pulled after the failed pull was not delivered");
			}
			finally
			{
				client.Dispose();
			}
			Assert.True(Servers.WaitFor(() =>
			{
				int pulls = innerClient.Pulls;
				Thread.Sleep(200);
				return innerClient.Pulls == pulls;
			}), "the polling loop did not stop");
		}

		[Fact]
		public void UnsubscribingAllItemsOfOneHandleMappingClientKeepsTheOtherClientsSubscriptions()
		{
			Servers.DaServer("HandleMappingShared");
			var innerClient = new NetApiEasyDAClient();
			var first = new HandleMappingEasyDAClient(100000000, innerClient);
			var second = new HandleMappingEasyDAClient(200000000, innerClient);
			try
			{
				first.SubscribeItem(Servers.Da("HandleMappingShared"), Int32Item, new DAGroupParameters(50), null);
				int handle = second.SubscribeItem(Servers.Da("HandleMappingShared"), Int32Item, new DAGroupParameters(50), null);

				first.UnsubscribeAllItems();

				Assert.NotNull(second.GetItemSubscriptionArguments(handle));
			}
			finally
			{
				innerClient.UnsubscribeAllItems();
				innerClient.Dispose();
			}
		}

		[Fact]
		public void AnAutoSubscribingClientForwardsTheChangesOfItsCallersSubscriptions()
		{
			DaAddressSpace space = Servers.DaServer("AutoSubscribing").AddressSpace;
			DaNode item = space.FindItem("Demo.Int32");
			var values = new List<object>();
			var client = new AutoSubscribingEasyDAClient(new NetApiEasyDAClient(), SystemTiming.Instance);
			client.ItemChanged += (sender, e) =>
			{
				if (e.Succeeded && e.Vtq != null)
					lock (values)
						values.Add(e.Vtq.Value);
			};
			try
			{
				client.SubscribeItem(Servers.Da("AutoSubscribing"), Int32Item, new DAGroupParameters(50), null);
				space.Write(item, 42);

				Assert.True(Servers.WaitFor(() => { lock (values) return values.Any(v => Convert.ToInt32(v) == 42); }),
					"the change did not arrive");
			}
			finally
			{
				client.UnsubscribeAllItems();
				client.Dispose();
			}
		}

		[Fact]
		public void ABlendedSubscriptionChangedToASlowerRateKeepsTheChange()
		{
			Servers.DaServer("BlendingChange");
			var client = new SubscriptionBlendingEasyDAClient(new NetApiEasyDAClient());
			try
			{
				client.SubscribeItem(Servers.Da("BlendingChange"), Int32Item, new DAGroupParameters(50), null);
				int handle = client.SubscribeItem(Servers.Da("BlendingChange"), Int32Item, new DAGroupParameters(50), null);

				client.ChangeItemSubscription(handle, new DAGroupParameters(1000));

				Assert.Equal(1000, client.GetItemSubscriptionArguments(handle).GroupParameters.RequestedUpdateRate);
			}
			finally
			{
				client.UnsubscribeAllItems();
				client.Dispose();
			}
		}

		[Fact]
		public void EachConsumerOfABlendedItemKeepsEventDataWithItsOwnArguments()
		{
			DaAddressSpace space = Servers.DaServer("BlendingEvents").AddressSpace;
			DaNode item = space.FindItem("Demo.Int32");
			var received = new List<EasyDAItemChangedEventArgs>();
			var client = new SubscriptionBlendingEasyDAClient(new NetApiEasyDAClient());
			client.ItemChanged += (sender, e) =>
			{
				if (e.Succeeded && e.Vtq != null && Convert.ToInt32(e.Vtq.Value) == 42)
					lock (received)
						received.Add(e);
			};
			try
			{
				client.SubscribeItem(Servers.Da("BlendingEvents"), Int32Item, new DAGroupParameters(50), "first");
				client.SubscribeItem(Servers.Da("BlendingEvents"), Int32Item, new DAGroupParameters(50), "second");
				space.Write(item, 42);

				Assert.True(Servers.WaitFor(() => { lock (received) return received.Count >= 2; }), "the change did not arrive");
				lock (received)
				{
					Assert.Contains(received, e => "first".Equals(e.Arguments.State));
					Assert.Contains(received, e => "second".Equals(e.Arguments.State));
				}
			}
			finally
			{
				client.UnsubscribeAllItems();
				client.Dispose();
			}
		}

		[Fact]
		public void ConvertingASuccessfulResultWithoutAVtqGivesAFailedValueResult()
		{
			ValueResult valueResult = DAVtqResult.ToValueResult(new DAVtqResult());
			ValueResult<int> typedValueResult = DAVtqResult<int>.ToValueResult(new DAVtqResult<int>());

			Assert.NotNull(valueResult.Exception);
			Assert.NotNull(typedValueResult.Exception);
		}

		// An inner client whose first pull fails with a procedure call error, whose second pull returns one change, and
		// whose later pulls return nothing; subscriptions get handles without reaching a server.
		private sealed class FailingOncePullingClient : ForwardingEasyDAClient
		{
			private int _pulls;

			public FailingOncePullingClient() : base(new NetApiEasyDAClient())
			{
			}

			public int Pulls => Volatile.Read(ref _pulls);

			public override int[] SubscribeMultipleItems(EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray) =>
				new int[itemSubscriptionArgumentsArray.Length];

			public override EasyDAItemChangedEventArgs[] PullMultipleItemChanges(int maximumCount, int millisecondsTimeout)
			{
				switch (Interlocked.Increment(ref _pulls))
				{
					case 1:
						throw new ProcedureCallException("The pull failed.");
					case 2:
						return new[] { new EasyDAItemChangedEventArgs(new EasyDAItemSubscriptionArguments(
							Servers.Da("Dequeuing"), Int32Item, new DAGroupParameters(50), null, null)) };
					default:
						Thread.Sleep(20);
						return null;
				}
			}
		}
	}

	// A server leaf's Read handler on EasyDAServer over the OPC Wizard server stand-in, set up as in EasyDAServerTests
	// under a ProgID of its own.
	public class EasyDAServerLeafReadErrorTests : IDisposable
	{
		private const string ProgId = "BriviNexTests.EasyDAServerReadError.1";
		private const string VersionIndependentProgId = "BriviNexTests.EasyDAServerReadError";

		private readonly EasyDAServer _server = new EasyDAServer
		{
			ClassRegistration = new DAClassRegistration(Guid.NewGuid(), ProgId, VersionIndependentProgId),
		};

		public EasyDAServerLeafReadErrorTests() => OpcWizardServerStandIn.Install();

		public void Dispose()
		{
			_server.Dispose();
			OpcWizardServerStandIn.Uninstall();
			Registry.ClassesRoot.DeleteSubKeyTree(ProgId, false);
			Registry.ClassesRoot.DeleteSubKeyTree(VersionIndependentProgId, false);
		}

		[Fact]
		public void AnErrorCodeSetByAReadHandlerFailsTheRead()
		{
			var level = new DAServerLeaf("Level", VarTypes.I4, (DAAccessRight)DAAccessRights.Readable) { ReadValue = 7 };
			level.Read += (sender, e) => e.ErrorCode = ResultID.E_FAIL.Code;
			var tank = new DAServerBranch("Tank");
			tank.Nodes.Add(level);
			_server.Nodes.Add(tank);
			_server.Register();
			try
			{
				_server.Component.ComponentBackEnd = new OWComponentBackEnd(_server.ServerDescriptor);
				using var client = new NetApiEasyDAClient();

				var exception = Assert.Throws<OpcException>(() =>
					client.ReadItem(new ServerDescriptor("http://localhost/" + ProgId), new DAItemDescriptor("Tank.Level")));

				Assert.Equal(ResultID.E_FAIL.Code, Assert.IsAssignableFrom<ExternalException>(exception.InnerException).ErrorCode);
			}
			finally
			{
				_server.Component.ComponentBackEnd = null;
				_server.Unregister();
			}
		}
	}
}
