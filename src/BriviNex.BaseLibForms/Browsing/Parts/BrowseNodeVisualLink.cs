using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using System.Windows.Forms;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	/// <summary>
	/// Provides a visual link to the "browse node with parent" object - represents either
	/// a <see cref="TreeNode"/> (if <see cref="ChildNodeInList"/> is <c>null</c>),
	/// or a child node in a <see cref="ListViewItem"/> (if <see cref="ChildNodeInList"/> is not <c>null</c>).
	/// This object can be used as the association object (<see cref="Control.Tag"/> property)
	/// of an element in the tree view (<see cref="TreeNode"/>) or the list view (<see cref="ListViewItem"/>).
	/// </summary>
	internal class BrowseNodeVisualLink : IBrowseNode, IComparable
	{
		// 'IndexInList' value: >= 0: index number in list, -1: node, unknown in list, -2: not initialized

		public int IndexInList { get; set; } = -2;

		/// <summary>
		/// Constructor for a tree node.
		/// </summary>
		/// <param name="visible">Visibility attribute, 1:1 relationship to actual presence in a control.</param>
		/// <exception cref="ArgumentNullException">treeNode is <c>null</c>.</exception>
		public BrowseNodeVisualLink([NotNull] TreeNode treeNode, bool visible) :
			this(Check.PassThroughNonNull(treeNode, nameof(treeNode)), null, visible)
		{
		}

		/// <summary>
		/// Constructor for a child node (of a list view item).
		/// </summary>
		/// <param name="visible">Visibility attribute, 1:1 relationship to actual presence in a control.</param>
		/// <exception cref="ArgumentNullException"><para><paramref name="nodeInList"/> is <c>null</c>.</para>
		/// <para>- or -</para>
		/// <para><paramref name="parentTreeNode"/> is <c>null</c>.</para>
		/// </exception>
		public BrowseNodeVisualLink([NotNull] BrowseNodeWithParent nodeInList, [NotNull] TreeNode parentTreeNode, bool visible) :
			this(Check.PassThroughNonNull(parentTreeNode, nameof(parentTreeNode)), Check.PassThroughNonNull(nodeInList, nameof(nodeInList)), visible)
		{
		}

		/// <summary>
		/// The public constructors have already checked their arguments for null.
		/// </summary>
		private BrowseNodeVisualLink([NotNull] TreeNode treeNode, [CanBeNull] BrowseNodeWithParent child, bool visible)
		{
			this.TreeNode = treeNode;
			this.ChildNodeInList = child;
			this.Visible = visible;
		}

		/// <summary>
		/// The tree node itself, or the parent tree node of the child node in the list.
		/// </summary>
		[NotNull]
		public TreeNode TreeNode { get; }

		/// <summary>
		/// The "browse node with parent" object, representing either a child node of a list item, or a
		/// list item itself - or <c>null</c>
		/// </summary>
		[CanBeNull]
		public BrowseNodeWithParent ChildNodeInList { get; }

		/// <summary>
		/// Visibility attribute, 1:1 relationship to actual presence in a control.
		/// </summary>
		public bool Visible { get; }

		public BrowseNodeWithParent GetNodeWithParent()
		{
			return this.ChildNodeInList ?? BrowseNodeWithParent.GetNodeWithParent(this.TreeNode);
		}

		public string GetText(BrowseNodesTexts browseNodesTexts, INodePresentation nodePresentation)
		{
			// No context path is passed, so display names are built without one.
			BrowseNodePath contextPath = null;
			if (this.ChildNodeInList != null)
				return BrowseNodeWithParent.GetNodeDisplayName(browseNodesTexts, nodePresentation, contextPath,
					BrowseNodesFormView.List, this.ChildNodeInList);
			BrowseNodeWithParent nodeWithParent = BrowseNodeWithParent.GetNodeWithParent(this.TreeNode);
			// A tree node without an associated browse node has no text.
			if (nodeWithParent == null)
				return null;
			return BrowseNodeWithParent.GetNodeDisplayName(browseNodesTexts, nodePresentation, contextPath,
				BrowseNodesFormView.Tree, nodeWithParent);
		}

		public bool Equals([CanBeNull] BrowseNodeVisualLink other)
		{
			if (other == null)
				return false;
			return ((ReferenceEquals(this.TreeNode, other.TreeNode)) &&
				(ReferenceEquals(this.ChildNodeInList, other.ChildNodeInList)));
		}

		public int CompareTo([CanBeNull] object obj)
		{
			// Equality looks only at the tree node and child references, so links differing only
			// in Visible or IndexInList are still ordered below by those fields.
			if (this.Equals(obj))
				return 0;
			if (!(obj is BrowseNodeVisualLink other))
				throw new ArgumentException("obj must be BrowseNodeVisualLink type.").SetErrorId("BriviNex.{2F23DB69}");
			// Compare positions (indexes) of the tree nodes first
			int compareTreeNodeResult = CompareTreeNode(this.TreeNode, other.TreeNode);
			if (compareTreeNodeResult != 0)
				return compareTreeNodeResult;
			// Compare the rest of the fields
			if (this.ChildNodeInList == null)
			{
				// On the same tree node, a link for the tree node itself sorts before any list
				// child, and a visible link before an invisible one.
				if (other.ChildNodeInList == null)
				{
					if (this.Visible == other.Visible)
						return 0;
					if (this.Visible == false)
						return 1;
				}
				return -1;
			}
			if (other.ChildNodeInList == null)
				return 1;
			// Well, we have child items on both sides (hence, need to compare them).
			if (this.IndexInList == other.IndexInList)
			{
				// Indexes already same (either -1 or >= 0),
				if (this.Visible == other.Visible)
					return 0;
				if (this.Visible == false)
					return 1;
				return -1;
			}
			// Index not same (-1 with index value or index value vs -1)
			if ((this.IndexInList >= 0) && (other.IndexInList >= 0))
			{
				if (this.IndexInList <= other.IndexInList)
					return -1;
				return 1;
			}
			if (this.IndexInList >= 0)
				return -1;
			return 1;
		}

		/// <summary>
		/// Orders two tree nodes by their index paths from the top level down, so a parent sorts
		/// before its children and earlier siblings before later ones. Nodes of different tree
		/// views get -2 without their positions being looked at.
		/// </summary>
		private static int CompareTreeNode([NotNull] TreeNode nodeA, [NotNull] TreeNode nodeB)
		{
			if (!ReferenceEquals(nodeA.TreeView, nodeB.TreeView))
				return -2;
			int[] nodeIndexesA = BuildTreeNodeIndexes(nodeA);
			int[] nodeIndexesB = BuildTreeNodeIndexes(nodeB);
			int lengthA = nodeIndexesA.Length;
			int lengthB = nodeIndexesB.Length;
			int testLength = (lengthA < lengthB) ? lengthA : lengthB;
			for (int i = 0; i < testLength; i++)
			{
				if (nodeIndexesA[i] < nodeIndexesB[i])
					return -1;
				if (nodeIndexesA[i] > nodeIndexesB[i])
					return 1;
			}
			// A shared prefix means one node is an ancestor of the other. The shorter path sorts
			// first, so [1] comes before [1, 0].
			if (lengthA < lengthB)
				return -1;
			if (lengthA > lengthB)
				return 1;
			return 0;
		}

		[NotNull]
		private static int[] BuildTreeNodeIndexes([NotNull] TreeNode node)
		{
			List<int> indexes = new List<int>();
			// Every node up to and including the top-level node records its own index. A node at
			// index 1 under a top-level node at index 2, with a child at index 0, gives [2, 1, 0].
			while (node != null)
			{
				indexes.Insert(0, node.Index);
				node = node.Parent;
			}
			return indexes.ToArray();
		}

		[MustUseReturnValue]
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			return obj is BrowseNodeVisualLink equation && Equals(equation);
		}

		[MustUseReturnValue]
		public override int GetHashCode()
		{
			unchecked
			{
				// Visible and IndexInList are left out because Equals ignores them, which keeps
				// equal links on equal hash codes.
				int hashCode = this.TreeNode.GetHashCode();
				if (this.ChildNodeInList != null)
					hashCode = (hashCode * 397) ^ this.ChildNodeInList.GetHashCode();
				return hashCode;
			}
		}

		[MustUseReturnValue]
		public override string ToString()
		{
			if (this.ChildNodeInList == null)
				return "Node: " + this.TreeNode + " Visible: " + this.Visible;
			return "Item: " + this.ChildNodeInList + " Parent: " + this.TreeNode + " Visible: " + this.Visible;
		}
	}
}
