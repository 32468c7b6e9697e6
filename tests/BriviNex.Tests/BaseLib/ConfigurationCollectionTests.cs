using System;
using System.Linq;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Configuration.Abstract;
using BriviNex.BaseLib.Configuration.Abstract.Internal;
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
	
		[Fact]
		public void A_service_removed_from_the_compositor_takes_its_parts_and_part_types_along()
		{
			var kept = new ServiceStub(new Item());
			var removed = new ServiceStub(new Uri("http://localhost"));
			var compositor = new ConfigurationServiceCompositor { kept, removed };

			compositor.TryRemove(removed);

			Assert.Equal(new[] { typeof(Item) }, compositor.PartTypes);
			Assert.Equal(new[] { typeof(Item) }, compositor.ConfigurationParts.Select(part => part.GetType()));
		}

		private sealed class ServiceStub : IConfigurationService
		{
			public ServiceStub(object part)
			{
				ConfigurationParts = new ConfigurationPartCollection { part };
				PartTypes = new[] { part.GetType() };
			}

			public ConfigurationPartCollection ConfigurationParts { get; set; }
			public System.Collections.Generic.IEnumerable<Type> PartTypes { get; }
			public bool RestartNeeded { get; set; }
			public event EventHandler ConfigurationPartsChanged { add { } remove { } }
		}
	}
}
