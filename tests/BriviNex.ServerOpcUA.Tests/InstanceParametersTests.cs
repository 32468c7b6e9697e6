using System.IO;
using System.Xml.Serialization;
using BriviNex.EasyOpc.UA.Engine;
using Xunit;

namespace BriviNex.ServerOpcUA.Tests
{
	/// <summary>The instance parameters of the server.</summary>
	public class InstanceParametersTests
	{
		[Fact]
		public void ResetReturnsTheLocalSettingsToTheirDefaults()
		{
			var instanceParameters = new EasyUAServerInstanceParameters
			{
				MinimumSamplingInterval = 2000,
				ParallelPolling = false,
				RestrictDiagnosticsVisibility = true,
			};

			instanceParameters.Reset();

			Assert.Equal(EasyUAServerInstanceParameters.DefaultMinimumSamplingInterval, instanceParameters.MinimumSamplingInterval);
			Assert.Equal(EasyUAServerInstanceParameters.DefaultParallelPolling, instanceParameters.ParallelPolling);
			Assert.False(instanceParameters.RestrictDiagnosticsVisibility);
		}

		[Fact]
		public void XmlRoundTripKeepsTheLocalSettings()
		{
			var original = new EasyUAServerInstanceParameters { MinimumSamplingInterval = 2000, ParallelPolling = false, RestrictDiagnosticsVisibility = true };
			var serializer = new XmlSerializer(typeof(EasyUAServerInstanceParameters));
			var writer = new StringWriter();
			serializer.Serialize(writer, original);

			Assert.Equal(original, serializer.Deserialize(new StringReader(writer.ToString())));
		}
	}
}
