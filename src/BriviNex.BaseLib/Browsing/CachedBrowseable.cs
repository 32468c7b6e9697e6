using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A browseable that remembers the branches and leaves its base browseable gives for each parent node (and node
/// filter), until the cache of the parent node is invalidated.
/// </summary>
[ComVisible(false)]
public class CachedBrowseable : DelegatingBrowseable
{
	/// <summary>
	/// Initializes a new instance over the specified base browseable.
	/// </summary>
	/// <param name="baseBrowseable">The browseable whose results are cached.</param>
	public CachedBrowseable([NotNull] IBrowseable baseBrowseable)
		: base(baseBrowseable)
	{
	}

	/// <inheritdoc />
	public override void BrowseBranches(object parentNode, object nodeFilter,
		out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
	{
		(branches, exceptions) = GetOrBrowse(_branchCache, parentNode, nodeFilter, (out IEnumerable<object> nodes, out IEnumerable<Exception> errors) =>
			base.BrowseBranches(parentNode, nodeFilter, out nodes, out errors));
	}

	/// <inheritdoc />
	public override void BrowseLeaves(object parentNode, object nodeFilter,
		out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
	{
		(leaves, exceptions) = GetOrBrowse(_leafCache, parentNode, nodeFilter, (out IEnumerable<object> nodes, out IEnumerable<Exception> errors) =>
			base.BrowseLeaves(parentNode, nodeFilter, out nodes, out errors));
	}

	/// <inheritdoc />
	public override void InvalidateCache(object parentNode)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		lock (_serialize)
		{
			Remove(_branchCache, parentNode);
			Remove(_leafCache, parentNode);
		}

		base.InvalidateCache(parentNode);
	}

	/// <inheritdoc />
	public override void NodeAdded(object parentNode, object node)
	{
		// The children of the parent have changed.
		InvalidateCache(parentNode);
		base.NodeAdded(parentNode, node);
	}

	private delegate void BrowseFunction(out IEnumerable<object> nodes, out IEnumerable<Exception> exceptions);

	private (IEnumerable<object>, IEnumerable<Exception>) GetOrBrowse(
		[NotNull] Dictionary<(object, object), (IEnumerable<object>, IEnumerable<Exception>)> cache,
		[NotNull] object parentNode, [CanBeNull] object nodeFilter, [NotNull] BrowseFunction browseFunction)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		var key = (parentNode, nodeFilter);
		lock (_serialize)
		{
			if (cache.TryGetValue(key, out var cached))
				return cached;
		}

		browseFunction(out var nodes, out var exceptions);
		var result = ((IEnumerable<object>)nodes.ToList(), (IEnumerable<Exception>)exceptions.ToList());
		// Results with errors are not kept, so that the next browse tries again.
		if (!result.Item2.Any())
		{
			lock (_serialize)
				cache[key] = result;
		}

		return result;
	}

	private static void Remove([NotNull] Dictionary<(object, object), (IEnumerable<object>, IEnumerable<Exception>)> cache,
		[NotNull] object parentNode)
	{
		foreach (var key in cache.Keys.Where(key => Equals(key.Item1, parentNode)).ToList())
			cache.Remove(key);
	}

	[NotNull]
	private readonly object _serialize = new();

	[NotNull]
	private readonly Dictionary<(object, object), (IEnumerable<object>, IEnumerable<Exception>)> _branchCache = new();

	[NotNull]
	private readonly Dictionary<(object, object), (IEnumerable<object>, IEnumerable<Exception>)> _leafCache = new();
}
