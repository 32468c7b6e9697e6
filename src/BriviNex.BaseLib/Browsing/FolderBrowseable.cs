namespace BriviNex.BaseLib.Browsing;

/// <summary>
/// A browseable that provides output identical to its inner browseable, however presented by a single folder node.
/// </summary>
/// <remarks>
/// <para>
/// An example of such browseable usage is a static list of COM servers under a node called "Local Servers",
/// i.e. <c>Host[@Name='localhost'];Org.OPC.DA.2.0;COM</c>.
/// </para>
/// </remarks>
[ComVisible(false)]
public class FolderBrowseable : ObjectWithInnerBrowseable, IBrowseable
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="innerBrowseable">The inner browseable to be wrapped by this browseable.</param>
	public FolderBrowseable([NotNull] IBrowseable innerBrowseable)
		: base(Always.PassThroughNonNull(innerBrowseable, nameof(innerBrowseable)))
	{
	}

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

		// The folder node itself is never listed by this browseable, so it has to be reached
		// through CreateNode or through another browseable.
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

		leaves = Array.Empty<object>();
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
		Always.RequiresNotNull(parentNode, nameof(parentNode));
		Always.RequiresNotNull(type, nameof(type));
		Always.RequiresNotNull(name, nameof(name));

		// Folder nodes are handled here; any other type is passed to the inner browseable, but
		// only when the parent is a folder node.
		if (type == typeof(FolderBrowseNode))
		{
			// An empty name is reported through the out exception instead of being thrown, unlike
			// an unsupported type, which is thrown below.
			if (name.IsEmpty())
			{
				node = null!;
				exception = new BrowseException("Folder name cannot be empty.").SetErrorId("BriviNex.{376E469F}");
				return;
			}
			// The folder node keeps the parent it was created under, and later calls use it as
			// BaseNode for the inner browseable.
			node = new FolderBrowseNode(parentNode, name);
			exception = null!;
			return;
		}

		// To be propagated to inner node

		var folderBrowseNode = parentNode as FolderBrowseNode;
		if (folderBrowseNode is not null)
		{
			// The inner browseable receives the folder's base node, not the folder node itself, so
			// it never sees FolderBrowseNode instances.
			InnerBrowseable.CreateNode(folderBrowseNode.BaseNode, type, name, out node, out exception);
			return;
		}

		// Reached only for a type other than FolderBrowseNode under a parent that is not a folder
		// node.
		throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "Node of type \"{0}\" cannot be created by this folder browseable.",
			type), nameof(type)).SetErrorId("BriviNex.{86A7EDBA}");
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

		// To be propagated to inner node

		var folderBrowseNode = parentNode as FolderBrowseNode;
		// The inner browseable is consulted only under a folder node; elsewhere the result is just
		// the folder type.
		var innerTypes = folderBrowseNode is not null ? InnerBrowseable.GetAddableBranchTypes(folderBrowseNode.BaseNode, onlyUserAddable) : [];
		// The folder type is always offered last, whatever onlyUserAddable is, so folders can be
		// made under any parent.
		return innerTypes.AppendOne(typeof(FolderBrowseNode));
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

		// To be propagated to inner node

		var folderBrowseNode = parentNode as FolderBrowseNode;
		// Leaf types come only from the inner browseable, and only under a folder node.
		return folderBrowseNode is not null ? InnerBrowseable.GetAddableLeafTypes(folderBrowseNode.BaseNode, onlyUserAddable) : [];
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

		// Both values are false even for a folder node, matching the empty browse results above.
		parentHasBranches = false;
		parentHasLeaves = false;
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

		// Any FolderBrowseNode counts as a branch of this browseable, whatever the parent.
		return node is FolderBrowseNode;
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

		return false;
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

		// Folder nodes are selectable, although they never appear as leaves.
		return node is FolderBrowseNode;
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

		// Matching falls back to object.Equals, so FolderBrowseNode equality decides whether two
		// folder nodes match.
		return object.Equals(nodeA, nodeB);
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
