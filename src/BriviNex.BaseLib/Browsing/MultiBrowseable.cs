using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A browseable that combines several browseables, chosen for each parent node by the derived class.
/// </summary>
/// <remarks>
/// The children of a parent node are the children given by all browseables for that parent, in their order. A node is
/// a branch, leaf, selectable or matching when any of the browseables says so. A <c>null</c> parent stands for the
/// top level, whose nodes are always selectable branches.
/// </remarks>
[ComVisible(false)]
public abstract class MultiBrowseable : IBrowseable, IFormattable
{
	#region Abstract methods

	/// <summary>
	/// Gets the browseables that handle the children of the specified parent node.
	/// </summary>
	/// <param name="parentNode">The parent node.</param>
	/// <param name="forNodeCreation">Whether the browseables are wanted for creating a node under the parent.</param>
	/// <returns>The browseables, in the order they are asked.</returns>
	[NotNull, ItemNotNull]
	protected abstract IEnumerable<IBrowseable> GetBrowseablesForParentNode([NotNull] object parentNode, bool forNodeCreation);

	#endregion

	#region IBrowseable Members

	/// <inheritdoc />
	public void BrowseBranches(object parentNode, object nodeFilter,
		out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		var branchList = new List<object>();
		var exceptionList = new List<Exception>();
		foreach (IBrowseable browseable in GetBrowseablesForParentNode(parentNode, false))
		{
			browseable.BrowseBranches(parentNode, nodeFilter, out var someBranches, out var someExceptions);
			branchList.AddRange(someBranches);
			exceptionList.AddRange(someExceptions);
		}

		branches = branchList;
		exceptions = exceptionList;
	}

	/// <inheritdoc />
	public void BrowseLeaves(object parentNode, object nodeFilter,
		out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		var leafList = new List<object>();
		var exceptionList = new List<Exception>();
		foreach (IBrowseable browseable in GetBrowseablesForParentNode(parentNode, false))
		{
			browseable.BrowseLeaves(parentNode, nodeFilter, out var someLeaves, out var someExceptions);
			leafList.AddRange(someLeaves);
			exceptionList.AddRange(someExceptions);
		}

		leaves = leafList;
		exceptions = exceptionList;
	}

	/// <inheritdoc />
	public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// The node is created by the first browseable that can add nodes of the type under the parent.
		foreach (IBrowseable browseable in GetBrowseablesForParentNode(parentNode, true))
		{
			if (browseable.GetAddableBranchTypes(parentNode, false).Contains(type) ||
				browseable.GetAddableLeafTypes(parentNode, false).Contains(type))
			{
				browseable.CreateNode(parentNode, type, name, out node, out exception);
				return;
			}
		}

		node = null;
		exception = new NotSupportedException($"Node of type \"{type}\" cannot be created under this parent node.");
	}

	/// <inheritdoc />
	public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		return GetBrowseablesForParentNode(parentNode, true)
			.SelectMany(browseable => browseable.GetAddableBranchTypes(parentNode, onlyUserAddable))
			.Distinct()
			.ToList();
	}

	/// <inheritdoc />
	public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		return GetBrowseablesForParentNode(parentNode, true)
			.SelectMany(browseable => browseable.GetAddableLeafTypes(parentNode, onlyUserAddable))
			.Distinct()
			.ToList();
	}

	/// <inheritdoc />
	public void HasChildren(object parentNode, out bool parentHasBranches,
		out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		parentHasBranches = false;
		parentHasLeaves = false;
		var exceptionList = new List<Exception>();
		foreach (IBrowseable browseable in GetBrowseablesForParentNode(parentNode, false))
		{
			browseable.HasChildren(parentNode, out bool hasBranches, out bool hasLeaves, out var someExceptions);
			parentHasBranches |= hasBranches;
			parentHasLeaves |= hasLeaves;
			exceptionList.AddRange(someExceptions);
		}

		exceptions = exceptionList;
	}

	/// <inheritdoc />
	public void InvalidateCache(object parentNode)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		foreach (IBrowseable browseable in GetBrowseablesForParentNode(parentNode, false))
			browseable.InvalidateCache(parentNode);
	}

	/// <inheritdoc />
	public bool IsBranch(object parentNode, object node)
	{
		// The top level is always a branch.
		if (parentNode is null)
			return true;

		return GetBrowseablesForParentNode(parentNode, false).Any(browseable => browseable.IsBranch(parentNode, node));
	}

	/// <inheritdoc />
	public bool IsLeaf(object parentNode, object node)
	{
		if (parentNode is null)
			return false;

		return GetBrowseablesForParentNode(parentNode, false).Any(browseable => browseable.IsLeaf(parentNode, node));
	}

	/// <inheritdoc />
	public bool IsMyNode(object parentNode, object node)
	{
		if (parentNode is null)
			return true;

		return GetBrowseablesForParentNode(parentNode, false).Any(browseable => browseable.IsMyNode(parentNode, node));
	}

	/// <inheritdoc />
	public bool IsSelectable(object parentNode, object node)
	{
		if (parentNode is null)
			return true;

		return GetBrowseablesForParentNode(parentNode, false).Any(browseable => browseable.IsSelectable(parentNode, node));
	}

	/// <inheritdoc />
	public bool MatchNode(object parentNode, object nodeA, object nodeB)
	{
		if (parentNode is null)
			return false;

		return GetBrowseablesForParentNode(parentNode, false).Any(browseable => browseable.MatchNode(parentNode, nodeA, nodeB));
	}

	/// <inheritdoc />
	public void NodeAdded(object parentNode, object node)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		Always.RequiresNotNull(node, nameof(node));

		// Only the browseables that own the node are told about it.
		foreach (IBrowseable browseable in GetBrowseablesForParentNode(parentNode, true))
		{
			if (browseable.IsMyNode(parentNode, node))
				browseable.NodeAdded(parentNode, node);
		}
	}

	#endregion

	#region IFormattable Members

	/// <summary>
	/// Formats the browseable; the "S" (short) and default formats give its type name.
	/// </summary>
	/// <param name="format">The format.</param>
	/// <param name="formatProvider">The format provider.</param>
	[NotNull]
	public virtual string ToString(string? format, IFormatProvider? formatProvider) => GetType().Name;

	/// <inheritdoc />
	public override string ToString() => ToString(null, null);

	#endregion
}
