namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A browseable in which nodes are members of an enum type.
/// </summary>
[ComVisible(false)]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class EnumMemberBrowseable<TEnum> : IBrowseable
	where TEnum : struct
{
	/// <summary>
	/// Constructor.
	/// </summary>
	public EnumMemberBrowseable()
		: this(true)
	{
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="active">True if this browseable should be active; false if it should be inactive.</param>
	public EnumMemberBrowseable(bool active)
	{
		// An inactive browseable still answers HasChildren from the enum type, but BrowseLeaves
		// returns nothing.
		this.Active = active;
	}

	/// <summary>
	/// A Boolean value representing if this browseable is active; it may be inactive e.g. if the location node was not specified in the current context.
	/// </summary>
	public bool Active { get; set; }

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
		Always.RequiresNotNull(parentNode, nameof(parentNode));

		branches = Array.Empty<object>();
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

		exceptions = Array.Empty<Exception>();

		// The same list object is returned on both paths, so the inactive case yields an empty
		// list instead of null.
		var list = new List<EnumMemberBrowseNode<TEnum>>();

		if (!Active)
		{
			// Return empty enumeration
			leaves = list;
			return;
		}

		// Enum.GetValues returns one entry per declared name, so two names with the same value
		// give two equal nodes that MatchNode treats as matching.
		var enumerationValues = Enum.GetValues(typeof (TEnum));
		int cnt = enumerationValues.GetLength(0);
		for (int i = 0; i < cnt; i++)
		{
			// The cast cannot fail because the array holds boxed TEnum values; the null-forgiving
			// operator only silences the nullable warning.
			var enumValue = (TEnum) enumerationValues.GetValue(i)!;
			list.Add(new EnumMemberBrowseNode<TEnum>(enumValue));
		}

		leaves = list;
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
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// Creation is never supported, so after the null checks this method always throws.
		throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "Node of type \"{0}\" cannot be created by this enum member browseable.",
			type), nameof(type)).SetErrorId("BriviNex.{76B21A01}");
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

		// The enum node type is listed only when types that users cannot add are asked for, yet
		// CreateNode still rejects every type.
		return onlyUserAddable ? Array.Empty<Type>() : new[]{typeof(EnumMemberBrowseNode<TEnum>)};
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

		// Branches are never produced, matching BrowseBranches.
		parentHasBranches = false;
		var array = Enum.GetValues(typeof(TEnum));
		// This does not look at Active, so an inactive browseable can report leaves while
		// BrowseLeaves returns none.
		parentHasLeaves = array.Length != 0;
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
		Always.RequiresNotNull(node, nameof(node));

		return false;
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

		// Any node of this generic type counts as a leaf regardless of the parent, including nodes
		// built elsewhere.
		return node is EnumMemberBrowseNode<TEnum>;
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

		return node is EnumMemberBrowseNode<TEnum>;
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

		var enumMemberNodeA = nodeA as EnumMemberBrowseNode<TEnum>;
		var enumMemberNodeB = nodeB as EnumMemberBrowseNode<TEnum>;
		if ((enumMemberNodeA is not null) && (enumMemberNodeB is not null))
		{
			// Nodes match by enum value, so separate node instances made by separate browses of
			// the same member are treated as the same node.
			return enumMemberNodeA.Value.Equals(enumMemberNodeB.Value);
		}

		// A node of another type never matches, even when it is the same reference as the other
		// argument.
		return false;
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
