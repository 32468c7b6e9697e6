using System;
using BriviNex.BaseLib.OperationModel.Generic;
using Xunit;

namespace BriviNex.Tests.BaseLib
{
	public class ValueResultTests
	{
		[Fact]
		public void Failed_result_carries_its_exception_and_no_value()
		{
			var failure = new InvalidOperationException("no connection");

			var result = new ValueResult<int>(null, failure);

			Assert.False(result.Succeeded);
			Assert.Same(failure, result.Exception);
			Assert.Equal(0, result.Value);
			Assert.Same(failure, Assert.Throws<InvalidOperationException>(() => result.ThrowIfFailed()));
		}

		[Fact]
		public void Successful_result_carries_its_value()
		{
			var result = new ValueResult<int>(null, 42);

			Assert.True(result.Succeeded);
			Assert.Null(result.Exception);
			Assert.Equal(42, result.Value);
			result.ThrowIfFailed();
		}
	}
}
