using System;
using BriviNex.BaseLib.Licensing;
using BriviNex.EasyOpc;
using BriviNex.EasyOpc.AlarmsAndEvents;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.OperationModel;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// The components' own pipelines (EasyDAClientCore / EasyAEClientCore arrange the licensing wrappers in front of
	// the .NET API and native clients). No licence key exists and the built-in trial is past its degrade date, so an
	// operation must end in the licensing refusal, before any server is contacted. The native (COM) engine
	// (App_Web_BriviNex.EasyOpcClassicRaw, a Windows-only mixed-mode assembly) is not present here, so the native
	// client is switched off in the instance parameters and the pipeline consists of the .NET API client only.
	public class LicensingTests
	{
		internal static void AssertLicensingRefusal(Exception exception)
		{
			for (Exception inner = exception; inner != null; inner = inner.InnerException)
				if (inner is LicensingException)
					return;
			Assert.Fail("No LicensingException in the chain: " + exception);
		}

		[Fact]
		public void EasyDAClientReadEndsInTheLicensingRefusal()
		{
			using (var client = new EasyDAClient())
			{
				client.InstanceParameters.EnableNativeClient = false;
				var exception = Assert.Throws<OpcException>(() => client.ReadItem(Servers.Da("Licensing"), new DAItemDescriptor("Demo.Int32")));
				AssertLicensingRefusal(exception);
			}
		}

		[Fact]
		public void EasyDAClientCoreWriteEndsInTheLicensingRefusal()
		{
			using (var client = new EasyDAClientCore())
			{
				client.InstanceParameters.EnableNativeClient = false;
				var exception = Assert.Throws<OpcException>(() => client.WriteItemValue(Servers.Da("Licensing"), new DAItemDescriptor("Demo.Int32"), 1));
				AssertLicensingRefusal(exception);
			}
		}

		[Fact]
		public void EasyAEClientBrowseEndsInTheLicensingRefusal()
		{
			using (var client = new EasyAEClient())
			{
				client.InstanceParameters.EnableNativeClient = false;
				var exception = Assert.Throws<OpcException>(() => client.BrowseAreas(Servers.Ae("StandIn.AE.Licensing"), new AENodeDescriptor("Plant")));
				AssertLicensingRefusal(exception);
			}
		}
	}
}
