using BriviNex.BaseLib.Runtime.Serialization;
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

			var readBack = SerializationUtilities.CloneBinary(fieldInfo);

			Assert.Equal("Speed", readBack.Name);
			Assert.Equal(-1, readBack.ValueRank);
		}
	}
}
