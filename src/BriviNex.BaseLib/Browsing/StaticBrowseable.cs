using System.Collections.Generic;
using System.Linq;

namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A browseable over a fixed tree: the branches and leaves added under each parent node (parents are matched by
/// <see cref="object.Equals(object)"/>).
/// </summary>
[ComVisible(false)]
public class StaticBrowseable : IBrowseable
{
	/// <summary>
	/// Adds a branch under the given parent node.
	/// </summary>
	public void AddBranch([NotNull] object parentNode, [NotNull] object branch)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		Always.RequiresNotNull(branch, nameof(branch));
		GetChildren(_branches, parentNode).Add(branch);
	}

	/// <summary>
	/// Adds a leaf under the given parent node.
	/// </summary>
	public void AddLeaf([NotNull] object parentNode, [NotNull] object leaf)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		Always.RequiresNotNull(leaf, nameof(leaf));
		GetChildren(_leaves, parentNode).Add(leaf);
	}

	public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
	{
		branches = Find(_branches, parentNode).ToList();
		exceptions = Enumerable.Empty<Exception>();
	}

	public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
	{
		leaves = Find(_leaves, parentNode).ToList();
		exceptions = Enumerable.Empty<Exception>();
	}

	public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
	{
		throw new ArgumentException($"Node of type \"{type}\" cannot be created by a static browseable.", nameof(type));
	}

	public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable) => Enumerable.Empty<Type>();

	public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable) => Enumerable.Empty<Type>();

	public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
	{
		parentHasBranches = Find(_branches, parentNode).Any();
		parentHasLeaves = Find(_leaves, parentNode).Any();
		exceptions = Enumerable.Empty<Exception>();
	}

	public void InvalidateCache(object parentNode)
	{
	}

	public bool IsBranch(object parentNode, object node) => Contains(_branches, parentNode, node);

	public bool IsLeaf(object parentNode, object node) => Contains(_leaves, parentNode, node);

	public bool IsMyNode(object parentNode, object node) => IsBranch(parentNode, node) || IsLeaf(parentNode, node);

	public bool IsSelectable(object parentNode, object node) => true;

	public bool MatchNode(object parentNode, object nodeA, object nodeB) => Equals(nodeA, nodeB);

	public void NodeAdded(object parentNode, object node)
	{
	}

	[NotNull]
	private static List<object> GetChildren([NotNull] List<KeyValuePair<object, List<object>>> table, [NotNull] object parentNode)
	{
		lock (table)
		{
			foreach (var entry in table)
				if (Equals(entry.Key, parentNode))
					return entry.Value;
			var children = new List<object>();
			table.Add(new KeyValuePair<object, List<object>>(parentNode, children));
			return children;
		}
	}

	[NotNull]
	private static IEnumerable<object> Find([NotNull] List<KeyValuePair<object, List<object>>> table, [CanBeNull] object parentNode)
	{
		lock (table)
			return table.Where(entry => Equals(entry.Key, parentNode)).SelectMany(entry => entry.Value).ToList();
	}

	private static bool Contains([NotNull] List<KeyValuePair<object, List<object>>> table, [CanBeNull] object parentNode, [CanBeNull] object node)
	{
		lock (table)
			return parentNode == null
				? table.Any(entry => entry.Value.Contains(node))
				: Find(table, parentNode).Contains(node);
	}

	[NotNull] private readonly List<KeyValuePair<object, List<object>>> _branches = new();

	[NotNull] private readonly List<KeyValuePair<object, List<object>>> _leaves = new();
}
