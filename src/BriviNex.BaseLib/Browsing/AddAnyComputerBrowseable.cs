using System.Linq;

namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A browseable that adds the "any computer" node (<see cref="ComputerBrowseNode.Any"/>) in front of the computer
/// leaves of the browseable it wraps.
/// </summary>
[ComVisible(false)]
public class AddAnyComputerBrowseable : DelegatingBrowseable
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="baseBrowseable">The browseable of the computers.</param>
	public AddAnyComputerBrowseable([NotNull] IBrowseable baseBrowseable)
		: base(Always.PassThroughNonNull(baseBrowseable, nameof(baseBrowseable)))
	{
	}

	public override void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
	{
		base.BrowseLeaves(parentNode, nodeFilter, out IEnumerable<object> baseLeaves, out exceptions);
		leaves = new object[] { ComputerBrowseNode.Any }.Concat(baseLeaves.Where(leaf => !(leaf is ComputerBrowseNode { IsAny: true }))).ToList();
	}

	public override void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
	{
		base.HasChildren(parentNode, out parentHasBranches, out _, out exceptions);
		parentHasLeaves = true;
	}

	public override bool IsLeaf(object parentNode, object node) => node is ComputerBrowseNode { IsAny: true } || base.IsLeaf(parentNode, node);

	public override bool IsMyNode(object parentNode, object node) => node is ComputerBrowseNode { IsAny: true } || base.IsMyNode(parentNode, node);

	public override bool IsSelectable(object parentNode, object node) => node is ComputerBrowseNode { IsAny: true } || base.IsSelectable(parentNode, node);
}
