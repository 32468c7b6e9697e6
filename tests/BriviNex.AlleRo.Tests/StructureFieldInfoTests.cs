using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// The description of a field of a structured data type, as stored and read back.
	public class StructureFieldInfoTests
	{
		[Fact]
		public void AFieldWithTheDefaultValueRankIsReadBackFromItsSerializedForm()
		{
			var fieldInfo = new UAStructureFieldInfo { Name = "Speed" };
			var formatter = new BinaryFormatter();
			using var stream = new MemoryStream();

			formatter.Serialize(stream, fieldInfo);
			stream.Position = 0;
			var readBack = (UAStructureFieldInfo)formatter.Deserialize(stream);

			Assert.Equal("Speed", readBack.Name);
			Assert.Equal(-1, readBack.ValueRank);
		}
	}
}
