using System;
using BriviNex.BaseLib.Licensing;
using BriviNex.EasyOpc.UA;
using BriviNex.EasyOpc.UA.OperationModel;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// The client's own pipeline (EasyUAClientCore arranges the licensing segments in front of the engine).
	// No licence key exists and the built-in trial is past its degrade date, so an operation must end in the
	// licensing refusal, before any connection to a server is attempted.
	public class LicensingTests
	{
		[Fact]
		public void ReadValueThroughTheClientPipelineEndsInTheLicensingRefusal()
		{
			var client = new EasyUAClientCore();

			var exception = Assert.Throws<UAException>(() => client.ReadValue(
				new UAEndpointDescriptor("opc.tcp://localhost:4840/BriviNex/AlleRo/Tests"),
				new UANodeDescriptor("nsu=http://brivinex.com/AlleRo/Tests/;s=Value")));

			Exception inner = exception.InnerException;
			while (inner is not null and not LicensingException)
				inner = inner.InnerException;
			Assert.IsAssignableFrom<LicensingException>(inner);
		}
	}
}
