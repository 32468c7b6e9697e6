using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BriviNex.EasyOpc.AlarmsAndEvents.Engine;
using BriviNex.EasyOpc.AlarmsAndEvents.Graphs;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// The A&E client mode inside the instance parameters, whose acknowledger ID is what the client acknowledges
	// conditions with.
	public class AEClientModeTests
	{
		private static EasyAEInstanceParameters ParametersWithAcknowledger(string acknowledgerId)
		{
			var instanceParameters = new EasyAEInstanceParameters();
			instanceParameters.Mode.AcknowledgerId = acknowledgerId;
			return instanceParameters;
		}

		[Fact]
		public void ClonedInstanceParametersKeepTheAcknowledgerId()
		{
			var clone = (EasyAEInstanceParameters)ParametersWithAcknowledger("Operator7").Clone();

			Assert.Equal("Operator7", clone.Mode.AcknowledgerId);
		}

		[Fact]
		public void InstanceParametersSurviveABinaryRoundTrip()
		{
			var formatter = new BinaryFormatter();
			using (var stream = new MemoryStream())
			{
				formatter.Serialize(stream, ParametersWithAcknowledger("Operator7"));
				stream.Position = 0;

				var copy = (EasyAEInstanceParameters)formatter.Deserialize(stream);

				Assert.Equal("Operator7", copy.Mode.AcknowledgerId);
			}
		}

		[Fact]
		public void AFailedBrowsePositionStaysFailedThroughABinaryRoundTrip()
		{
			var stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, new AENodeTreePosition { BrowseException = new System.Exception("x") });
			stream.Position = 0;

			Assert.False(((AENodeTreePosition)new BinaryFormatter().Deserialize(stream)).BrowseSucceeded);

			stream = new MemoryStream();
			new BinaryFormatter().Serialize(stream, new BriviNex.EasyOpc.DataAccess.Graphs.DANodeTreePosition { BrowseException = new System.Exception("x") });
			stream.Position = 0;
			Assert.False(((BriviNex.EasyOpc.DataAccess.Graphs.DANodeTreePosition)new BinaryFormatter().Deserialize(stream)).BrowseSucceeded);
		}
	}
}
