using System;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.ComInterop;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.NodeSpace;
using BriviNex.EasyOpc.DataAccess.TypeSafe;
using BriviNex.EasyOpc.Implementation.NetApi.DataAccess;
using BriviNex.EasyOpc.OperationModel;
using Microsoft.Win32;
using Opc;
using OpcWizardServer;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// EasyDAServer on the OPC Wizard server stand-in (stubs/OpcWizardServer), installed into Mono's registry for the
	// test. The server is registered as EasyDAServer registers it, and given the back-end it creates when going online
	// (beneath its licence check); a DA client (the .NET API leaf client, beneath the client's licensing) reaches it under
	// its ProgID through the stand-in's XML-DA factory.
	public class EasyDAServerTests : IDisposable
	{
		private const string ProgId = "BriviNexTests.EasyDAServer.1";
		private const string VersionIndependentProgId = "BriviNexTests.EasyDAServer";

		private readonly EasyDAServer _server = new EasyDAServer
		{
			ClassRegistration = new DAClassRegistration(Guid.NewGuid(), ProgId, VersionIndependentProgId),
		};

		public EasyDAServerTests() => OpcWizardServerStandIn.Install();

		public void Dispose()
		{
			_server.Dispose();
			OpcWizardServerStandIn.Uninstall();
			// Unregistering leaves the ProgID keys, as on Windows.
			Registry.ClassesRoot.DeleteSubKeyTree(ProgId, false);
			Registry.ClassesRoot.DeleteSubKeyTree(VersionIndependentProgId, false);
		}

		[Fact]
		public void ADAClientReadsAComputedLeafAndWritesATypedWritableOne()
		{
			int reads = 0;
			object written = null;
			var level = new DAServerLeaf("Level", VarTypes.I4, (DAAccessRight)DAAccessRights.Readable);
			level.Read += (sender, e) => e.Vtq = new DAVtq(++reads * 10, DateTime.UtcNow, (DAQuality)DAQualities.GoodNonspecific);
			var setpoint = new DADoubleServerLeaf("Setpoint", (DAAccessRight)DAAccessRights.Writable);
			setpoint.Write += (sender, e) => written = e.TypedVtq.Value;
			var tank = new DAServerBranch("Tank");
			tank.Nodes.Add(level);
			tank.Nodes.Add(setpoint);
			_server.Nodes.Add(tank);
			_server.Register();
			try
			{
				_server.Component.ComponentBackEnd = new OWComponentBackEnd(_server.ServerDescriptor);
				var client = new NetApiEasyDAClient();
				var serverDescriptor = new ServerDescriptor("http://localhost/" + ProgId);

				DAVtq vtq = client.ReadItem(serverDescriptor, new DAItemDescriptor("Tank.Level"));
				client.WriteItemValue(serverDescriptor, new DAItemDescriptor("Tank.Setpoint"), 2.5);
				var exception = Assert.Throws<OpcException>(() => client.ReadItem(serverDescriptor, new DAItemDescriptor("Tank.Volume")));

				Assert.Equal(10, vtq.Value);
				Assert.Equal(2.5, written);
				Assert.Equal(ResultID.Da.E_UNKNOWN_ITEM_NAME.Code, Assert.IsAssignableFrom<ExternalException>(exception.InnerException).ErrorCode);
			}
			finally
			{
				_server.Component.ComponentBackEnd = null;
				_server.Unregister();
			}
		}

		[Fact]
		public void GoingOnlineEndsInTheLicensingRefusal()
		{
			Exception exception = Record.Exception(() => _server.Online = true);

			LicensingTests.AssertLicensingRefusal(exception);
		}
	}

	// The same setup as EasyDAServerTests, under a ProgID of its own (the stand-in XML-DA server of a URL lives on).
	public class EasyDAServerCopiedNodeTests : IDisposable
	{
		private const string ProgId = "BriviNexTests.EasyDAServerCopy.1";
		private const string VersionIndependentProgId = "BriviNexTests.EasyDAServerCopy";

		private readonly EasyDAServer _server = new EasyDAServer
		{
			ClassRegistration = new DAClassRegistration(Guid.NewGuid(), ProgId, VersionIndependentProgId),
		};

		public EasyDAServerCopiedNodeTests() => OpcWizardServerStandIn.Install();

		public void Dispose()
		{
			_server.Dispose();
			OpcWizardServerStandIn.Uninstall();
			Registry.ClassesRoot.DeleteSubKeyTree(ProgId, false);
			Registry.ClassesRoot.DeleteSubKeyTree(VersionIndependentProgId, false);
		}

		[Fact]
		public void ADAClientReadsACopiedLeaf()
		{
			var level = new DAServerLeaf("Level", VarTypes.I4, (DAAccessRight)DAAccessRights.Readable) { ReadValue = 7 };
			var tank = new DAServerBranch("Tank");
			tank.Nodes.Add((DAServerLeaf)level.Clone());
			_server.Nodes.Add(tank);
			_server.Register();
			try
			{
				_server.Component.ComponentBackEnd = new OWComponentBackEnd(_server.ServerDescriptor);
				var client = new NetApiEasyDAClient();

				DAVtq vtq = client.ReadItem(new ServerDescriptor("http://localhost/" + ProgId), new DAItemDescriptor("Tank.Level"));

				Assert.Equal(7, vtq.Value);
			}
			finally
			{
				_server.Component.ComponentBackEnd = null;
				_server.Unregister();
			}
		}
	}
}
