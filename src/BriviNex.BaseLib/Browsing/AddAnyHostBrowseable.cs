using System.Linq;

namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// Adds the "any host" node (<see cref="HostBrowseNode.Any"/>) to the hosts of a base browseable (after
/// <see cref="AddAnyComputerBrowseable"/>).
/// </summary>
[ComVisible(false)]
public class AddAnyHostBrowseable : DelegatingBrowseable
{
	public AddAnyHostBrowseable([NotNull] IBrowseable baseBrowseable)
		: base(Always.PassThroughNonNull(baseBrowseable, nameof(baseBrowseable)))
	{
	}

	public override void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
	{
		base.BrowseLeaves(parentNode, nodeFilter, out IEnumerable<object> baseLeaves, out exceptions);
		leaves = new object[] { HostBrowseNode.Any }.Concat(baseLeaves.Where(leaf => !(leaf is HostBrowseNode { IsAny: true }))).ToList();
	}

	public override void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
	{
		base.HasChildren(parentNode, out parentHasBranches, out _, out exceptions);
		parentHasLeaves = true;
	}

	public override bool IsLeaf(object parentNode, object node) => node is HostBrowseNode { IsAny: true } || base.IsLeaf(parentNode, node);

	public override bool IsMyNode(object parentNode, object node) => node is HostBrowseNode { IsAny: true } || base.IsMyNode(parentNode, node);

	public override bool IsSelectable(object parentNode, object node) => node is HostBrowseNode { IsAny: true } || base.IsSelectable(parentNode, node);
}
