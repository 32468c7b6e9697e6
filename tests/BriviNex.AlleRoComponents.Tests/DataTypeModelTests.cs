using BriviNex.EasyOpc.UA.DataTypeModel.Implementation;
using BriviNex.EasyOpc.UA.DataTypeSchema;
using Xunit;

namespace BriviNex.AlleRoComponents.Tests
{
	// The data types that a data type system makes of the data type infos of a server.
	public class DataTypeModelTests
	{
		[Fact]
		public void AStructureWithAFieldOfItsOwnTypeGivesAFailureAndNoEndlessRecursion()
		{
			var structureTypeInfo = new UAStructureTypeInfo();
			structureTypeInfo.FieldInfos.Add(new UAStructureFieldInfo { Name = "Next", DataTypeInfo = structureTypeInfo });

			var result = new UAXmlSchemaDts().GetDataType(structureTypeInfo);

			Assert.False(result.Succeeded);
		}
	}
}
