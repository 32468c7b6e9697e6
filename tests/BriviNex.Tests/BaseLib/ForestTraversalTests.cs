using System.Collections.Generic;
using System.Linq;
using BriviNex.BaseLib.Graphs.Internal;
using BriviNex.BaseLib.NodeSpace;
using BriviNex.BaseLib.NodeSpace.Internal;
using BriviNex.BaseLib.ObjectSpace;
using IBranchBackEnd = BriviNex.BaseLib.ObjectSpace.IBranchBackEnd;
using LeafFrontEnd = BriviNex.BaseLib.ObjectSpace.LeafFrontEnd;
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
	
		[Fact]
		public void A_named_branch_with_named_children_gets_back_ends_when_added_under_a_back_end()
		{
			var root = new BranchFrontEnd("root") { BranchBackEnd = new BranchBackEndStub("root") };
			var branch = new BranchFrontEnd("a");
			var leaf = new LeafFrontEnd("b");
			branch.Nodes.Add(leaf);

			root.Nodes.Add(branch);

			Assert.Equal("a", branch.BranchBackEnd.Name);
			Assert.Equal("b", leaf.LeafBackEnd.Name);
		}

		private sealed class BranchBackEndStub : IBranchBackEnd, ILeafBackEnd
		{
			public BranchBackEndStub(string name) => Name = name;

			public string Name { get; }
			public IEnumerable<INodeBackEnd> NodeBackEndList => Enumerable.Empty<INodeBackEnd>();
			public event System.EventHandler<NodeRejectedErrorEventArgs> NodeRejectedError { add { } remove { } }

			public IBranchBackEnd AddBranch(string name) => new BranchBackEndStub(name);
			public ILeafBackEnd AddLeaf(string name) => new BranchBackEndStub(name);
			public INodeBackEnd AddNode(NodeFrontEnd nodeFrontEnd) => null;
			public void RemoveAllNodes() { }
			public void RemoveBranch(string name) { }
			public void RemoveLeaf(string name) { }
			public void RemoveNode(string name) { }
			public void Dispose() { }
		}
	}
}
