using System;
using BriviNex.EasyOpc.DataAccess;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.Engine;
using Xunit;

namespace BriviNex.EasyOpcClassic.Tests
{
	// Client mode copies, hint leaves and group parameter setters.
	public class DAModeHintAndGroupTests
	{
		[Fact]
		public void CopiedInstanceParametersKeepTheClientMode()
		{
			var original = new EasyDAInstanceParameters();
			original.Mode.AllowSynchronousMethod = false;
			original.Mode.DesiredMethod = DAReadWriteMethod.Synchronous;
			original.Mode.Caller = "App";

			var copy = new EasyDAInstanceParameters(original);

			Assert.False(copy.Mode.AllowSynchronousMethod);
			Assert.Equal(DAReadWriteMethod.Synchronous, copy.Mode.DesiredMethod);
			Assert.Equal("App", copy.Mode.Caller);
		}

		[Fact]
		public void LeafWithoutItemIdIsAHintNotAnItem()
		{
			var leaf = new DANodeElement("Hint", null, "", null, false, true, false);

			Assert.True(leaf.IsHint);
			Assert.False(leaf.IsItem);
		}

		[Fact]
		public void GroupParametersSettersRefuseOutOfRangeValues()
		{
			var groupParameters = new DAGroupParameters(1000);

			Assert.Throws<ArgumentOutOfRangeException>(() => groupParameters.RequestedUpdateRate = -2);
			Assert.Throws<ArgumentOutOfRangeException>(() => groupParameters.PercentDeadband = 150f);
			Assert.Equal(1000, groupParameters.RequestedUpdateRate);
			Assert.Equal(0f, groupParameters.PercentDeadband);
		}
	}
}
