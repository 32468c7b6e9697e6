using BriviNex.EasyOpc.UA.DataTypeModel;
using BriviNex.EasyOpc.UA.Generic;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// Clones of client settings and data objects: a clone is of the same type, holds the same values, and shares no
	// mutable part with its source.
	public class CloneTests
	{
		[Fact]
		public void ANamespaceRedirectionAddedToAClonedOpcBinaryDtsParametersLeavesTheSourceUnchanged()
		{
			var parameters = new UAOpcBinaryDtsParameters();
			var clone = (UAOpcBinaryDtsParameters)parameters.Clone();

			clone.NamespaceRedirectionDictionary["http://brivinex.com/AlleRo/Tests/Old"] = "http://brivinex.com/AlleRo/Tests/New";

			Assert.False(parameters.NamespaceRedirectionDictionary.ContainsKey("http://brivinex.com/AlleRo/Tests/Old"));
		}

		[Fact]
		public void TypedAttributeDataClonesToTheSameTypedValue()
		{
			var attributeData = new UAAttributeData<int>(42);

			var clone = Assert.IsType<UAAttributeData<int>>(attributeData.Clone());

			Assert.Equal(42, clone.TypedValue);
		}
	}
}
