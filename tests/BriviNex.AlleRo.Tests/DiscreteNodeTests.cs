using BriviNex.EasyOpc.UA.DataAccess;
using Xunit;

namespace BriviNex.AlleRo.Tests
{
	// The state text that a multi-state discrete node shows for its value.
	public class DiscreteNodeTests
	{
		[Fact]
		public void AMultiStateValueJustBelowTheTableLengthGivesTheLastState()
		{
			var node = new UAMultiStateDiscreteNode<double, double>
			{
				EnumStrings = new[] { "Off", "Starting", "Running" },
				Value = 2.7,
			};

			Assert.Equal("Running", node.CurrentState);
		}
	}
}
