using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Navigation.Internal;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.Forms.Navigation
{
	/// <summary>
	/// A browseable over a navigable (<see cref="INavigable"/>): the nodes are <see cref="NavigableBrowseNode"/>-s, and
	/// the branches of a node are the target nodes of its references in the directions of its direction filter. There are
	/// no leaves, and nodes cannot be added.
	/// </summary>
	[ComVisible(false)]
	internal class NavigableToBrowseable : IBrowseable
	{
		public NavigableToBrowseable([NotNull] INavigable navigable)
		{
			_navigable = Always.PassThroughNonNull(navigable, nameof(navigable));
		}

		public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
		{
			Always.RequiresNotNull(parentNode, nameof(parentNode));

			branches = Enumerable.Empty<object>();
			exceptions = Enumerable.Empty<Exception>();
			if (!(parentNode is NavigableBrowseNode parentBrowseNode))
				return;

			var result = new List<object>();
			var exceptionList = new List<Exception>();
			INavigableNode navigableNode = parentBrowseNode.NavigableNode;
			object referenceFilter = _navigable.CreateNodeReferenceFilter(navigableNode);
			foreach (NavigableReferenceDirections direction in new[] { NavigableReferenceDirections.Forward, NavigableReferenceDirections.Inverse, NavigableReferenceDirections.Subsidiary })
			{
				if ((parentBrowseNode.DirectionFilter & direction) == 0)
					continue;
				ValueResult<IReadOnlyList<INavigableReference>> referencesResult =
					_navigable.GetNodeReferences(navigableNode, direction, referenceFilter ?? new object());
				if (referencesResult == null)
					continue;
				if (referencesResult.Exception != null)
				{
					exceptionList.Add(referencesResult.Exception);
					continue;
				}
				foreach (INavigableReference reference in referencesResult.Value ?? Array.Empty<INavigableReference>())
				{
					INavigableNode targetNode = _navigable.GetReferenceTargetNode(reference);
					if (targetNode != null)
						result.Add(new NavigableBrowseNode(targetNode, direction, parentBrowseNode) { References = new[] { reference } });
				}
			}
			branches = result;
			exceptions = exceptionList;
		}

		public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
		{
			Always.RequiresNotNull(parentNode, nameof(parentNode));

			leaves = Enumerable.Empty<object>();
			exceptions = Enumerable.Empty<Exception>();
		}

		public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
		{
			node = null;
			exception = new NotSupportedException("Nodes cannot be created in a navigable browse.");
		}

		public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable) => Enumerable.Empty<Type>();

		public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable) => Enumerable.Empty<Type>();

		public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
		{
			// Whether a node has references is found only by asking for them.
			BrowseBranches(parentNode, null, out IEnumerable<object> branches, out exceptions);
			parentHasBranches = branches.Any();
			parentHasLeaves = false;
		}

		public void InvalidateCache(object parentNode)
		{
		}

		public bool IsBranch(object parentNode, object node) => node is NavigableBrowseNode;

		public bool IsLeaf(object parentNode, object node) => false;

		public bool IsMyNode(object parentNode, object node) => node is NavigableBrowseNode;

		public bool IsSelectable(object parentNode, object node) => node is NavigableBrowseNode;

		public bool MatchNode(object parentNode, object nodeA, object nodeB)
		{
			return nodeA is NavigableBrowseNode browseNodeA && nodeB is NavigableBrowseNode browseNodeB &&
			       Equals(browseNodeA.NavigableNode, browseNodeB.NavigableNode);
		}

		public void NodeAdded(object parentNode, object node)
		{
		}

		[NotNull]
		private readonly INavigable _navigable;
	}
}
