using System;
using BriviNex.BaseLib.Diagnostics;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class ArgumentCheckTests
	{
		[Fact]
		public void RequiresNotNull_throws_naming_the_argument_it_was_given()
		{
			object connection = null;

			var exception = Assert.Throws<ArgumentNullException>(() => Always.RequiresNotNull(connection));

			Assert.Equal("connection", exception.ParamName);
		}

		[Fact]
		public void Extension_forms_pass_good_values_through_and_reject_null_elements()
		{
			var name = "x";
			Assert.Same(name, name.PassThroughNonNull(nameof(name)));

			var items = new[] { "a", null };
			var exception = Assert.ThrowsAny<ArgumentException>(() => items.RequiresAllNotNull(nameof(items)));
			Assert.Equal("items", exception.ParamName);
		}

		[Fact]
		public void Requires_throws_argument_exception_on_false_condition()
		{
			var count = -1;

			Assert.Throws<ArgumentException>(() => (count >= 0).Requires(nameof(count)));
			(count < 0).Requires(nameof(count));
		}
	}
}
