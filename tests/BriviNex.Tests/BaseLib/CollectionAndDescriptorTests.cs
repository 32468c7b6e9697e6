using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net.NetworkInformation;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Communication.Ethernet;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Runtime.Serialization;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class CollectionAndDescriptorTests
	{
		[Fact]
		public void Observable_keyed_collection_reports_replace_with_old_item_and_remove_with_index()
		{
			var collection = new SelectorDefinedObservableKeyedCollection<string, Tuple<string, int>>(item => item.Item1)
			{
				Tuple.Create("a", 1), Tuple.Create("b", 2), Tuple.Create("c", 3),
			};
			var events = new List<NotifyCollectionChangedEventArgs>();
			collection.CollectionChanged += (sender, e) => events.Add(e);

			collection[1] = Tuple.Create("x", 4);
			collection.RemoveAt(2);

			Assert.Equal(NotifyCollectionChangedAction.Replace, events[0].Action);
			Assert.Equal("x", ((Tuple<string, int>)events[0].NewItems[0]).Item1);
			Assert.Equal("b", ((Tuple<string, int>)events[0].OldItems[0]).Item1);
			Assert.Equal(1, events[0].NewStartingIndex);
			Assert.Equal(NotifyCollectionChangedAction.Remove, events[1].Action);
			Assert.Equal(2, events[1].OldStartingIndex);
		}

		[Fact]
		public void Range_collection_replaced_by_a_query_over_itself_keeps_the_queried_items()
		{
			var collection = new ObservableRangeCollection<int> { 1, 2, 3 };

			collection.ReplaceRange(collection.Where(item => item != 2));

			Assert.Equal(new[] { 1, 3 }, collection);
		}

		[Fact]
		public void Copies_of_selector_keyed_collections_keep_the_key_comparer()
		{
			var source = new SelectorDefinedKeyedCollection<string, Tuple<string, int>>(item => item.Item1, StringComparer.OrdinalIgnoreCase)
			{
				Tuple.Create("Alpha", 1),
			};
			var observableSource = new SelectorDefinedObservableKeyedCollection<string, Tuple<string, int>>(item => item.Item1, StringComparer.OrdinalIgnoreCase)
			{
				Tuple.Create("Alpha", 1),
			};

			var copy = new SelectorDefinedKeyedCollection<string, Tuple<string, int>>(source);
			var observableCopy = new SelectorDefinedObservableKeyedCollection<string, Tuple<string, int>>(observableSource);

			Assert.True(copy.Contains("ALPHA"));
			Assert.True(observableCopy.Contains("ALPHA"));
		}

		[Fact]
		public void Selector_keyed_collections_still_key_their_items_after_binary_serialization()
		{
			var copy = SerializationUtilities.CloneBinary(new SelectorDefinedKeyedCollection<string, Tuple<string, int>>(item => item.Item1) { Tuple.Create("a", 1) });
			var observableCopy = SerializationUtilities.CloneBinary(new SelectorDefinedObservableKeyedCollection<string, Tuple<string, int>>(item => item.Item1) { Tuple.Create("a", 1) });

			copy.Add(Tuple.Create("b", 2));
			observableCopy.Add(Tuple.Create("b", 2));

			Assert.Equal(2, copy["b"].Item2);
			Assert.Equal(2, observableCopy["b"].Item2);
		}

		[Fact]
		public void Deleting_a_renamed_row_of_a_dictionary_binding_list_removes_its_own_entry()
		{
			var dictionary = new Dictionary<string, object> { ["a"] = 1, ["b"] = 2, ["c"] = 3 };
			var list = new MutableDictionaryBindingList<string, object>(dictionary, "");

			list[0].Key = "x";
			list.RemoveAt(0);

			Assert.Equal(new[] { "b", "c" }, dictionary.Keys.OrderBy(key => key));
		}

		[Fact]
		public void Ethernet_channel_descriptor_survives_binary_serialization()
		{
			var descriptor = new EthernetMessageChannelDescriptor { MacAddress = PhysicalAddress.Parse("01-02-03-04-05-06") };

			var copy = SerializationUtilities.CloneBinary(descriptor);

			Assert.Equal(descriptor.MacAddress, copy.MacAddress);
		}
	}
}
