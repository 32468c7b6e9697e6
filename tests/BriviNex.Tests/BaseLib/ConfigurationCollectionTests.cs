using System;
using BriviNex.BaseLib.Configuration;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class ConfigurationCollectionTests
	{
		[Fact]
		public void Clone_copies_each_cloneable_item_and_keeps_the_rest_shared()
		{
			var item = new Item { Text = "a" };
			var plain = new object();
			var collection = new ConfigurationCollection<object> { item, plain };

			var clone = (ConfigurationCollection<object>)collection.Clone();
			((Item)clone[0]).Text = "b";

			Assert.Equal(2, clone.Count);
			Assert.NotSame(item, clone[0]);
			Assert.Equal("a", item.Text);
			Assert.Same(plain, clone[1]);
		}

		private sealed class Item : ICloneable
		{
			public string Text;

			public object Clone() => new Item { Text = Text };
		}
	}
}
