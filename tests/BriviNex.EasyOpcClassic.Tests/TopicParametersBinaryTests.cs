using BriviNex.EasyOpc.DataAccess.Engine;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// Binary round trip of EasyDATopicParameters.
	public class TopicParametersBinaryTests
	{
		[Fact]
		public void TopicParametersKeepTheirValuesThroughABinaryRoundTrip()
		{
			var original = new EasyDATopicParameters
			{
				TopicRetrialDelay = 12345,
				FastestManualUpdateRate = 40,
				LowestManualPercentDeadband = 5.0f,
				ExactManualGroupMatch = false,
			};

			EasyDATopicParameters copy = DAPointsAndBrowsingTests.RoundTrip(original);

			Assert.Equal(12345, copy.TopicRetrialDelay);
			Assert.Equal(40, copy.FastestManualUpdateRate);
			Assert.Equal(5.0f, copy.LowestManualPercentDeadband);
			Assert.False(copy.ExactManualGroupMatch);
			Assert.True(original.Equals(copy));
		}
	}
}
