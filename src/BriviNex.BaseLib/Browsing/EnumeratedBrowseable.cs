using System.Linq;

namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A browseable that browses through an enumerated set of branches and invisible leaves.
/// </summary>
/// <remarks>
/// <para>
/// This browseable can only be instantiated programmatically. Therefore it is not
/// registered in <see cref="BrowseableFactory"/>.
/// </para>
/// </remarks>
[ComVisible(false)]
public class EnumeratedBrowseable : IBrowseable
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="leaves">Leaves to be enumerated.</param>
	public EnumeratedBrowseable([NotNull] IEnumerable<object> leaves)
		: this([], Always.PassThroughNonNull(leaves, nameof(leaves)))
	{
		// The chained constructor has already rejected a null argument, so this second check only
		// restates the precondition.
		Always.RequiresNotNull(leaves, nameof(leaves));
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="branches">Branches to be enumerated.</param>
	/// <param name="leaves">Leaves to be enumerated.</param>
	public EnumeratedBrowseable([NotNull] IEnumerable<object> branches, [NotNull] IEnumerable<object> leaves)
		: this(Always.PassThroughNonNull(branches, nameof(branches)), true,
		Always.PassThroughNonNull(leaves, nameof(leaves)), true)
	{
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="branches">Branches to be enumerated.</param>
	/// <param name="mayPreenumerateBranches">Determines if the enumeration of branches can be pre-enumerated.</param>
	/// <param name="leaves">Leaves to be enumerated.</param>
	/// <param name="mayPreenumerateLeaves">Determines if the enumeration of leaves can be pre-enumerated.</param>
	public EnumeratedBrowseable([NotNull] IEnumerable<object> branches, bool mayPreenumerateBranches,
		[NotNull] IEnumerable<object> leaves, bool mayPreenumerateLeaves)
	{
		// Both sequences are kept by reference, not copied, so later changes to the caller's
		// collections show up in every browse and in IsBranch and IsLeaf.
		Always.RequiresNotNull(branches, nameof(branches));
		Always.RequiresNotNull(leaves, nameof(leaves));

		this.Branches = branches;
		this.Leaves = leaves;
		// When a flag is false the sequence is never enumerated by HasChildren, which then reports
		// children without checking.
		this.MayPreenumerateBranches = mayPreenumerateBranches;
		this.MayPreenumerateLeaves = mayPreenumerateLeaves;
	}

	/// <summary>
	/// Gets the invisible branches.
	/// </summary>
	[NotNull]
	public IEnumerable<object> Branches { get; }

	/// <summary>
	/// Gets the invisible leaves.
	/// </summary>
	[NotNull]
	public IEnumerable<object> Leaves { get; }

	/// <summary>
	/// Determines if the enumeration of branches can be pre-enumerated, that is, enumerated before the possibility of custom stopping.
	/// </summary>
	public bool MayPreenumerateBranches { get; private set; }

	/// <summary>
	/// Determines if the enumeration of leaves can be pre-enumerated, that is, enumerated before the possibility of custom stopping.
	/// </summary>
	public bool MayPreenumerateLeaves { get; private set; }

	/// <summary>
	/// Browses the branches of a parent node using the specified node filter.
	/// Populates the sequence of branches or the exception if available.
	/// Any exceptions that arise during browsing may be ignored by the caller.
	/// </summary>
	/// <param name="parentNode">The parent node to browse the branches from.</param>
	/// <param name="nodeFilter">The filter to apply to the nodes while browsing. May be null.</param>
	/// <param name="branches">When the methods returns, contains the browsed branches or null if browsing failed.</param>
	/// <param name="exceptions">When the method returns, contains any exceptions that occurred during enumeration of the branches,
	/// or empty sequence if there was no problem; if there is a value, should also contain exceptions from exceptions that are not specified.</param>
	public void BrowseBranches(object parentNode, object? nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
	{
		// Every parent gets the same sequences, so the tree is one level deep and repeats under
		// any node the caller expands.
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		// The stored sequence is handed out as is; a lazy sequence is enumerated again on each
		// browse and may yield different items.
		branches = Branches;
		exceptions = Array.Empty<Exception>();
	}

	/// <summary>
	/// Browses the leaves of a parent node using the specified node filter.
	/// Populates the sequence of leaves or the exception if available.
	/// Any exceptions that arise during browsing may be ignored by the caller.
	/// </summary>
	/// <param name="parentNode">The parent node to browse the leaves from.</param>
	/// <param name="nodeFilter">The filter to apply to the nodes while browsing. May be null.</param>
	/// <param name="leaves">When the methods returns, contains the browsed leaves or null if browsing failed.</param>
	/// <param name="exceptions">When the method returns, contains any exceptions that occurred during enumeration of the branches,
	/// or empty sequence if there was no problem; if there is a value, should also contain exceptions from exceptions that are not specified.</param>
	public void BrowseLeaves(object parentNode, object? nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		leaves = Leaves;
		exceptions = Array.Empty<Exception>();
	}

	/// <summary>
	/// Creates a node of the specified type and returns it.
	/// </summary>
	/// <param name="parentNode">The node which will be the parent node of the node that is created.</param>
	/// <param name="type">The type of the node that is added.</param>
	/// <param name="name">The name of the node that is added.</param>
	/// <param name="node">When the methods returns, contains the created node or null if something went wrong.</param>
	/// <param name="exception">When the method returns, contains an exception that occurred during node addition, or null if everything went OK.</param>
	public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
	{
		// Creation is never supported, so after the null checks this method always throws rather
		// than reporting through the out parameters.
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "Node of type \"{0}\" cannot be created by this enumerated browseable.",
			type), nameof(type)).SetErrorId("BriviNex.{E5FCDE1E}");
	}

	/// <summary>
	/// Returns a list of types that can be added to a specific parent node, to the branch level.
	/// </summary>
	/// <param name="parentNode">The parent node, to which the node may eventually be added.</param>
	/// <param name="onlyUserAddable">Determines whether only types that can be added directly by the end users are returned.</param>
	/// <returns>An enumeration of types that may be added to the parent node, to the branch level.</returns>
	public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		return Array.Empty<Type>();
	}

	/// <summary>
	/// Returns a list of types that can be added to a specific parent node, to the leaf level.
	/// </summary>
	/// <param name="parentNode">The parent node, to which the node may eventually be added.</param>
	/// <param name="onlyUserAddable">Determines whether only types that can be added directly by the end users are returned.</param>
	/// <returns>An enumeration of types that may be added to the parent node, to the leaf level.</returns>
	public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		return Array.Empty<Type>();
	}

	/// <summary>
	/// Browses the specified branch node and populates the parentHasChildren flag or the exception if available.
	/// Any exceptions that arise during browsing may be ignored by the caller.
	/// </summary>
	/// <param name="parentNode">The branch node to browse.</param>
	/// <param name="parentHasBranches">When the methods returns, contains true if there is one or more branches under the parent node;
	/// contains false if there are no branches under the parent node; null may be returned in a special case
	/// when HasChildren finds out that the node no longer contains any children.</param>
	/// <param name="parentHasLeaves">When the methods returns, contains true if there is one or more leaves under the parent node;
	/// contains false if there are no leaves under the parent node; null may be returned in a special case
	/// when HasChildren finds out that the node no longer contains any children.</param>
	/// <param name="exceptions">When the method returns, contains any exceptions that occurred during checking for presence of children,
	/// or empty sequence if there was no problem; if there is a value, should also contain exceptions from exceptions that are not specified.</param>
	public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		// With preenumeration allowed, Any() pulls at most one element; without it, true is
		// reported so that no side effects or cost are triggered before the caller can stop.
		parentHasBranches = this.MayPreenumerateBranches ? Branches.Any() : true;
		parentHasLeaves = this.MayPreenumerateLeaves ? Leaves.Any() : true;
		exceptions = Array.Empty<Exception>();
	}

	/// <summary>
	/// Discards all values that are possibly cached by this browseable.
	/// Use this method when you are absolutely sure that cached results are obsolete.
	/// </summary>
	/// <param name="parentNode">The node for which the values should be invalidated.</param>
	public void InvalidateCache(object parentNode)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		// DoNothing
	}

	/// <summary>
	/// Determines if <paramref name="node"/> is a branch.
	/// </summary>
	/// <param name="parentNode">The parent node to test the branch.</param>
	/// <param name="node">The node to test.</param>
	[Pure]
	public bool IsBranch(object parentNode, object node)
	{
		// Membership is by reference, so an equal but distinct object is neither a branch nor a
		// leaf of this browseable.
		Always.RequiresNotNull(node, nameof(node));

		return Branches.ContainsReference(node);
	}

	/// <summary>
	/// Determines if <paramref name="node"/> is a leaf.
	/// </summary>
	/// <param name="parentNode">The parent node to test the leaf.</param>
	/// <param name="node">The node to test.</param>
	[Pure]
	public bool IsLeaf(object parentNode, object node)
	{
		Always.RequiresNotNull(node, nameof(node));

		return Leaves.ContainsReference(node);
	}

	/// <summary>
	/// Determines if <paramref name="node"/> is owned by this browseable.
	/// </summary>
	/// <param name="parentNode">The parent node to test ownership for.</param>
	/// <param name="node">The node to test.</param>
	/// <remarks>
	/// The implementation in Browseable returns IsBranch(node) || IsLeaf(node).
	///
	/// This method is a dual of HasChildren; notice that MultiBrowseable (the only implementation of this interface in the Base Library) then inverts the
	/// results of HasChildren if circumstances permit.
	/// </remarks>
	[Pure]
	public bool IsMyNode(object parentNode, object node)
	{
		Always.RequiresNotNull(node, nameof(node));

		// The leaf test runs first, so a node present in both sequences counts as mine either way
		// and the order only decides which sequence is scanned first.
		return IsLeaf(parentNode, node) || IsBranch(parentNode, node);
	}

	/// <summary>
	/// Determines if <paramref name="node"/> was selectable, that is, if it could be returned from the object picker upon the user's request.
	/// </summary>
	/// <param name="parentNode">The parent node to ask about the selectability.</param>
	/// <param name="node">The node to test.</param>
	[Pure]
	public bool IsSelectable(object parentNode, object node)
	{
		Always.RequiresNotNull(node, nameof(node));

		// No node from this browseable can be picked, even though IsLeaf may report true.
		return false;
	}

	/// <summary>
	/// Compares the specified nodes. The comparison should result in either the nodes being the same in the natural sense;
	/// or that they are branches under a specified parent node.
	/// </summary>
	/// <param name="parentNode">The parent node to do the comparison for.</param>
	/// <param name="nodeA">The first node to compare. May be null.</param>
	/// <param name="nodeB">The second node to compare. May be null.</param>
	/// <returns>True if the nodes match, false otherwise.</returns>
	[Pure]
	public bool MatchNode(object parentNode, object nodeA, object nodeB)
	{
		Always.RequiresNotNull(nodeA, nameof(nodeA));
		Always.RequiresNotNull(nodeB, nameof(nodeB));

		// The == operator on object compares references, matching the reference membership used by
		// IsBranch and IsLeaf.
		return nodeA == nodeB;
	}

	/// <summary>
	/// Notifies this browseable that a new child node has been added.
	/// Applies only to nodes of dynamic character, such as template file nodes, etc.
	/// </summary>
	/// <param name="parentNode">The parent node.</param>
	/// <param name="node">The added child node.</param>
	public void NodeAdded(object parentNode, object node)
	{
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		Always.RequiresNotNull(node, nameof(node));
	}
}
