using System.Collections.Generic;
using System.Linq;

namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A browseable that hands each branch and leaf its base browseable returns to an action that may modify it, before
/// passing it on.
/// </summary>
[ComVisible(false)]
public class ModifyingBrowseable : DelegatingBrowseable
{
	public ModifyingBrowseable([NotNull] IBrowseable baseBrowseable, [NotNull] Action<object> modifyNode)
		: base(Always.PassThroughNonNull(baseBrowseable, nameof(baseBrowseable)))
	{
		ModifyNode = Always.PassThroughNonNull(modifyNode, nameof(modifyNode));
	}

	/// <summary>
	/// The action applied to each node browsed.
	/// </summary>
	[NotNull]
	public Action<object> ModifyNode { get; }

	public override void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
	{
		base.BrowseBranches(parentNode, nodeFilter, out IEnumerable<object> baseBranches, out exceptions);
		branches = Modify(baseBranches);
	}

	public override void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
	{
		base.BrowseLeaves(parentNode, nodeFilter, out IEnumerable<object> baseLeaves, out exceptions);
		leaves = Modify(baseLeaves);
	}

	[NotNull]
	private IEnumerable<object> Modify([NotNull] IEnumerable<object> nodes)
	{
		var list = nodes.ToList();
		list.ForEach(ModifyNode);
		return list;
	}
}
