using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.Engine;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// Round trips and comparisons of the DA parameter objects.
	public class ParameterTests
	{
		[Fact]
		public void GroupParametersSurviveABinaryRoundTrip()
		{
			var original = new DAGroupParameters(500, 2.5f, 1033);

			var formatter = new BinaryFormatter();
			DAGroupParameters copy;
			using (var stream = new MemoryStream())
			{
				formatter.Serialize(stream, original);
				stream.Position = 0;
				copy = (DAGroupParameters)formatter.Deserialize(stream);
			}

			Assert.Equal(500, copy.RequestedUpdateRate);
			Assert.Equal(2.5f, copy.PercentDeadband);
			Assert.Equal(1033, copy.Locale);
		}

		[Fact]
		public void TopicParametersThatDifferInLowestManualPercentDeadbandAreNotEqual()
		{
			var other = new EasyDATopicParameters { LowestManualPercentDeadband = 5.0f };

			Assert.False(new EasyDATopicParameters().Equals(other));
		}

		[Fact]
		public void TopicParametersKeepLowestManualPercentDeadbandThroughXml()
		{
			var original = new EasyDATopicParameters { LowestManualPercentDeadband = 5.0f };

			var serializer = new XmlSerializer(typeof(EasyDATopicParameters));
			EasyDATopicParameters copy;
			using (var writer = new StringWriter())
			{
				serializer.Serialize(writer, original);
				using (var reader = new StringReader(writer.ToString()))
					copy = (EasyDATopicParameters)serializer.Deserialize(reader);
			}

			Assert.Equal(5.0f, copy.LowestManualPercentDeadband);
		}
	}
}
