using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Graphs.Internal;
using Xunit;

namespace BriviNex.Tests.BaseLib
{
	public class ForestTraversalTests
	{
		[Fact]
		public void A_node_with_its_own_path_has_the_children_whose_paths_follow_it()
		{
			var paths = new[] { new[] { "a" }, new[] { "a", "b" }, new[] { "a", "c" }, new[] { "d" } };
			using (var root = new GroupedPathForestTraverser<string>(paths, EqualityComparer<string>.Default, prefix => prefix.Last()))
			{
				Assert.True(root.MoveNext());
				Assert.Equal("a", root.Current);
				var children = new List<string>();
				using (IForestTraverser<string> child = root.GetChildTraverser())
				{
					while (child.MoveNext())
						children.Add(child.Current);
				}
				Assert.Equal(new[] { "b", "c" }, children);
			}
		}
	}
}
