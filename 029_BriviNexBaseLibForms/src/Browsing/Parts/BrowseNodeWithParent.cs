/*
 * Models one entry of a browse tree. Each instance wraps a tag object (Node), links to its Parent
 * and owns a list of child entries. It also keeps per-kind state for branches and leaves (filters,
 * update tokens and flags), pending callbacks and error messages. Tree and list items can carry
 * instances in their Tag, and the static helpers unwrap a TreeNode, ListViewItem or bare instance
 * before reading it. StartUpdate issues per-kind update GUIDs that TestUpdate later checks,
 * UpdateNodes merges freshly browsed tags into the children, and EndUpdate fires callbacks for
 * kinds no update was started for. Most tag comparisons go through the private MatchNode, which
 * uses the shared static Browseable when it is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;

#region Using directives

using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
	/// <summary>
	/// A node with parent.
	/// </summary>
	internal class BrowseNodeWithParent
	{
		/// <summary>
		/// Set by the AddNode overloads and cleared by UpdateNodes once a browse returns this
		/// node's tag, together with CanDeleted and IsManuallyAdded.
		/// </summary>
		public bool CanEdited
		{
			get;
			set;
		}

		public bool CanDeleted
		{
			get;
			set;
		}

		/// <summary>
		/// The setter rejects null and always reruns AfterCannotBeBrowsedChangedOrBranchChanged,
		/// even when the same value is assigned again, so setting it can remove or mark children
		/// and reset the update flags.
		/// </summary>
		[NotNull]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
		public BrowseNodeKindBool CannotBeBrowsed
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<BrowseNodeKindBool>();

				return _cannotBeBrowsed;
			}
			set
			{
				ContractUtils.RequiresNotNull(value, "value");

				_cannotBeBrowsed = value;
				AfterCannotBeBrowsedChangedOrBranchChanged();
			}
		}

		/// <summary>
		/// The checks run in a fixed order: hidden always hides, a node seen in the last browse
		/// shows even if marked deleted, and a manually added node shows only when not deleted.
		/// </summary>
		public bool CanViewed
		{
			get
			{
				if (IsHidden)
					return false;
				if (IsLastBrowsed)
					return true;
				if (IsDeleted)
					return false;
				if (IsManuallyAdded)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Same precedence as CanViewed, but a node also qualifies when some visible, non-deleted
		/// descendant is manually added.
		/// </summary>
		public bool CanAddToManuallyAdded
		{
			get
			{
				if (IsHidden)
					return false;
				if (IsLastBrowsed)
					return true;
				if (IsDeleted)
					return false;
				if (IsManuallyAdded)
					return true;
				if (HasManuallyAdded)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Same precedence as CanViewed, but a node also qualifies when a direct child holds a
		/// filter in either slot.
		/// </summary>
		public bool CanAddToFilters
		{
			get
			{
				if (IsHidden)
					return false;
				if (IsLastBrowsed)
					return true;
				if (IsDeleted)
					return false;
				if (IsManuallyAdded)
					return true;
				if (HasChildrenWithFilters)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Hidden wins over selected, so a selected hidden node is not shown among the selected
		/// nodes.
		/// </summary>
		public bool CanViewedInSelected
		{
			get
			{
				if (IsHidden)
					return false;
				if (IsSelected)
					return true;
				return false;
			}
		}

		/// <summary>
		/// Depth-first over all descendants, including hidden and deleted ones, and stops at the
		/// first selected node found.
		/// </summary>
		public bool HasSelected
		{
			[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
			get
			{
				foreach (BrowseNodeWithParent nip in Nodes)
				{
					if (nip != null)
					{
						if (nip.IsSelected)
							return true;

						if (nip.HasSelected)
							return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Recursive, but a hidden or deleted child is skipped together with its whole subtree.
		/// </summary>
		public bool HasManuallyAdded
		{
			[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
			get
			{
				foreach (BrowseNodeWithParent nip in Nodes)
				{
					if (nip != null)
					{
						if (!nip.IsHidden && !nip.IsDeleted)
						{
							if (nip.IsManuallyAdded)
								return true;
							if (nip.HasManuallyAdded)
								return true;
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Looks only at direct children and reads the raw filter slots, so a filter that GetFilter
		/// has not yet loaded from predefined or default values counts as absent.
		/// </summary>
		public bool HasChildrenWithFilters
		{
			[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
			get
			{
				foreach (BrowseNodeWithParent nip in Nodes)
				{
					if (nip != null)
					{
						if (!nip.IsHidden && !nip.IsDeleted)
						{
							if (nip._filter[0] != null)
								return true;
							if (nip._filter[1] != null)
								return true;
						}
					}
				}
				return false;
			}
		}

		[CanBeNull]
		public Guid[] ImageGuids { get => _imageGuids;
			set => _imageGuids = value;
		}

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public bool ImageGuidIsType
		{
			get;
			set;
		}

		/// <summary>
		/// Was this node (and its <see cref="Node"/>) still browsed for the last time this parent was browsed?
		/// </summary>
		public bool IsLastBrowsed
		{
			get;
			private set;
		}

		/// <summary>
		/// Was this node loaded through its corresponding browseable?
		/// </summary>
		public bool WasLoadedThroughBrowseable
		{
			get;
			private set;
		}

		public bool IsDeleted
		{
			get;
			set;
		}

		/// <summary>
		/// True as soon as any message is stored; StartUpdate and ResetErrorMessage clear the
		/// collection.
		/// </summary>
		public bool IsError
		{
			get
			{
				return _errorMessages.Count > 0;
			}
		}

		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		public bool IsHidden
		{
			get;
			set;
		}

		public bool IsManuallyAdded
		{
			get;
			set;
		}

		public bool IsCacheRoot
		{
			get;
			set;
		}

		public bool? IsSelectable
		{
			get;
			set;
		}

		public bool IsSelected
		{
			get;
			set;
		}

		/// <summary>
		/// Only the Type overload of AddNode sets _temporaryType, so only nodes created that way
		/// are temporary.
		/// </summary>
		public bool IsTemporary
		{
			get
			{
				return (_temporaryType != null);
			}
		}

		public bool IsUpdating
		{
			get;
			set;
		}

		public BrowseNodeKinds Kinds
		{
			get
			{
				return _kinds;
			}
			set
			{
				// Only a change of the Branch bit triggers the pruning step; adding or removing
				// other bits just stores the value.
				bool changed = ((_kinds & BrowseNodeKinds.Branch) != (value & BrowseNodeKinds.Branch));
				_kinds = value;
				if (changed)
					AfterCannotBeBrowsedChangedOrBranchChanged();
			}
		}

		/// <summary>
		/// Counts ancestors: a node without Parent is level 0, its child level 1, and so on. The
		/// loop is capped at Int32.MaxValue steps, so the counter cannot overflow.
		/// </summary>
		public int Level
		{
			get
			{
				BrowseNodeWithParent parent = Parent;
				int level = 0;
				while ((parent != null) && (level < Int32.MaxValue))
				{
					parent = parent.Parent;
					level++;
				}
				return level;
			}
		}

		[CanBeNull]
		public object Node
		{
			get;
			private set;
		}

		/// <summary>
		/// Walks up from this node and inserts each tag at the front, stopping at the first
		/// ancestor with a null Node. For example, root (Node null) -&gt; A -&gt; B gives B the
		/// path [A, B]. A new list is built on every call.
		/// </summary>
		[NotNull]
		public IEnumerable<object> NodePath
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();

				BrowseNodeWithParent current = this;
				List<object> result = new List<object>();
				while (current != null && current.Node != null)
				{
					result.Insert(0, current.Node);
					current = current.Parent;
				}
				return result;
			}
		}

		/// <summary>
		/// Returns the live child collection, not a copy; AddNode, RemoveKinds and the pruning step
		/// all change it in place.
		/// </summary>
		[NotNull]
		public Collection<BrowseNodeWithParent> Nodes
		{
			get
			{
				ContractUtils.EnsuresNotNullResult<Collection<BrowseNodeWithParent>>();

				return _nodes;
			}
		}

		[CanBeNull]
		public BrowseNodeWithParent Parent
		{
			get;
			set;
		}

		[CanBeNull]
		public BrowseNodeStyle TreeNodeStyleBackup
		{
			get;
			set;
		}

		public bool TreeNodeWorking
		{
			get;
			set;
		}

		[LocalizationRequired]
		[CanBeNull]
		public string TreeNodeText
		{
			get;
			set;
		}

		public bool TreeNodeDoNotBrowseBeforeExpand
		{
			get;
			set;
		}

		/// <summary>
		/// Only messages with a nonzero Level are stored; the flag records that such messages were
		/// added.
		/// </summary>
		public void AddErrorMessageForOthers([NotNull] IEnumerable<BrowseErrorMessage> errorMessages)
		{
			ContractUtils.RequiresNotNull(errorMessages, "errorMessages");

			AddErrorWithSpecificLevels(errorMessages);
			_errorMessageForOthersChanged = true;
		}

		/// <summary>
		/// Only sets Parent and appends. The node is not taken out of any other collection, and
		/// adding the same node twice is not prevented.
		/// </summary>
		[NotNull]
		public BrowseNodeWithParent AddNode([NotNull] BrowseNodeWithParent nodeWithParent)
		{
			ContractUtils.RequiresNotNull(nodeWithParent, "nodeWithParent");
			ContractUtils.EnsuresNotNullResult<BrowseNodeWithParent>();

			nodeWithParent.Parent = this;
			_nodes.Add(nodeWithParent);

			return nodeWithParent;
		}

		/// <summary>
		/// Kinds is assigned first in the initializer, so its setter may already run the pruning
		/// step, which finds no children yet.
		/// </summary>
		[NotNull]
		public BrowseNodeWithParent AddNode(BrowseNodeKinds kinds, [NotNull] object node, bool manuallyAdded = false, bool canEdited = false, bool canDeleted = false)
		{
			ContractUtils.RequiresNotNull(node, "node");
			ContractUtils.EnsuresNotNullResult<BrowseNodeWithParent>();

			BrowseNodeWithParent tempRefNode = new BrowseNodeWithParent()
			{
				Kinds = kinds,
				Node = node,
				IsManuallyAdded = manuallyAdded,
				CanEdited = canEdited,
				CanDeleted = canDeleted,
			};

			AddNode(tempRefNode);
			return tempRefNode;
		}

		/// <summary>
		/// The visible tag is the type's Name string, while the Type itself is kept in
		/// _temporaryType for GetNodeType. Unlike the tag overload, this one defaults to manually
		/// added, editable and deletable.
		/// </summary>
		[NotNull]
		public BrowseNodeWithParent AddNode(BrowseNodeKinds kinds, [NotNull] Type type, bool manuallyAdded = true, bool canEdited = true, bool canDeleted = true)
		{
			ContractUtils.RequiresNotNull(type, "type");
			ContractUtils.EnsuresNotNullResult<BrowseNodeWithParent>();

			BrowseNodeWithParent tempRefNode = new BrowseNodeWithParent
			{
				Kinds = kinds,
				Node = type.Name,
				IsManuallyAdded = manuallyAdded,
				CanEdited = canEdited,
				CanDeleted = canDeleted,
				_temporaryType = type
			};

			AddNode(tempRefNode);
			return tempRefNode;
		}

		/// <summary>
		/// The three arguments are only null-checked; the work is done by the parameterless
		/// EndUpdate and the result is always true.
		/// </summary>
		public bool EndUpdate([NotNull] Guid[] updateGuid, [NotNull] BrowseErrorCollection errorMessageForBranches, [NotNull] BrowseErrorCollection errorMessageForLeaves)
		{
			ContractUtils.RequiresNotNull(updateGuid, "updateGuid");
			ContractUtils.RequiresNotNull(errorMessageForBranches, "errorMessageForBranches");
			ContractUtils.RequiresNotNull(errorMessageForLeaves, "errorMessageForLeaves");

			EndUpdate();
			return true;
		}

		public void EndUpdate()
		{
			// kinds starts as All and loses Branch or Leaf for each slot whose update GUID is
			// empty. For example, after StartUpdate(Branch, …) the leaf slot is empty, so
			// callbacks registered only for Leaf are removed and invoked.
			BrowseNodeKinds kinds = BrowseNodeKinds.All;
			if (_updateGuid[(int)KindIndex.Branches] == Guid.Empty)
				kinds &= ~BrowseNodeKinds.Branch;
			if (_updateGuid[(int)KindIndex.Leaves] == Guid.Empty)
				kinds &= ~BrowseNodeKinds.Leaf;

			if (kinds != BrowseNodeKinds.All && _callBacks.Count > 0)
			{
				// Matching callbacks are collected first because removing from _callBacks while
				// enumerating it would throw. Each one is removed before any is invoked, so a
				// callback sees the list without itself and can register again.
				List<CallBack> oldCallbacks = new List<CallBack>();
				foreach (CallBack callBack in _callBacks)
				{
					if (callBack != null && (callBack.Kinds & kinds) == 0)
						oldCallbacks.Add(callBack);
				}

				foreach (CallBack callBack in oldCallbacks)
				{
					if (callBack != null)
						_callBacks.Remove(callBack);
				}

				foreach (CallBack callBack in oldCallbacks)
				{
					if (callBack != null)
						callBack.CallBackMethod(callBack.CallPrms, false);
				}
			}
		}

		/// <summary>
		/// Equality is by tag path, compared item by item through MatchNode, not by reference.
		/// </summary>
		[SuppressMessage("BriviNex.Annotations", "CX5001:ArgumentNullness", MessageId = "0#")]
		public override bool Equals(object obj)
		{
			BrowseNodeWithParent nodeToCompare = obj as BrowseNodeWithParent;
			if (nodeToCompare == null)
				return false;
			return MatchNodePath(nodeToCompare.NodePath);
		}

		/// <summary>
		/// Find a child node with the specified tag.
		/// </summary>
		/// <param name="node">The tag. <c>null</c> tag will never be found.</param>
		/// <returns>The node, if found; <c>null</c> if the node was not present.</returns>
		[CanBeNull]
		public BrowseNodeWithParent FindNode([CanBeNull] object node)
		{
			// Searches direct children only and passes this node's tag as the parent for matching.
			// MatchNode treats two nulls as equal, so a null tag returns the first child whose
			// Node is null.
			foreach (BrowseNodeWithParent nip in _nodes)
			{
				if (nip != null && MatchNode(Node, node, nip.Node))
					return nip;
			}
			return null;
		}

		/// <summary>
		/// Find a child node with the specified tag and kinds.
		/// </summary>
		/// <param name="node">The tag. <c>null</c> tag will never be found.</param>
		/// <param name="kinds">The kind of pair to be found.</param>
		/// <returns>The node, if found; <c>null</c> if the node was not present.</returns>
		[CanBeNull]
		public BrowseNodeWithParent FindNode([CanBeNull] object node, BrowseNodeKinds kinds)
		{
			// Kinds must be exactly equal: a child that is both Branch and Leaf is not found when
			// only Branch is requested.
			foreach (BrowseNodeWithParent nip in _nodes)
			{
				if (nip != null && nip.Kinds == kinds && MatchNode(Node, node, nip.Node))
					return nip;
			}
			return null;
		}

		/// <summary>
		/// Find a node with the specified node path, relative to this node.
		/// </summary>
		/// <param name="nodePath">The sequence of nodes that contains the path to the node to be found.</param>
		/// <returns>The node, if found; <c>null</c> if the node was not present.</returns>
		[CanBeNull]
		public BrowseNodeWithParent FindNodePath([NotNull] IEnumerable<object> nodePath)
		{
			ContractUtils.RequiresNotNull(nodePath, "nodePath");

			// Each item is matched among the children of the node found so far. An empty path
			// returns this node itself.
			BrowseNodeWithParent result = this;
			foreach (object node in nodePath)
			{
				BrowseNodeWithParent nextResult = result.FindNode(node);
				if (nextResult == null)
					return null;
				result = nextResult;
			}
			return result;
		}

		/// <summary>
		/// Find all paths starting relative to this node.
		/// </summary>
		/// <param name="nodePaths">Paths to look for. Each sequence of objects indicates a node path relative to this node.</param>
		/// <returns>The found nodes. If a node is not present, it will not be returned.</returns>
		[NotNull]
		public Collection<BrowseNodeWithParent> FindNodePaths([NotNull] IEnumerable<IEnumerable<object>> nodePaths)
		{
			ContractUtils.RequiresNotNull(nodePaths, "nodePaths");
			ContractUtils.EnsuresNotNullResult<Collection<BrowseNodeWithParent>>();

			Collection<BrowseNodeWithParent> result = new Collection<BrowseNodeWithParent>();
			foreach (IEnumerable<object> nodePath in nodePaths)
			{
				BrowseNodeWithParent nodeWithParent = this.FindNodePath(nodePath);
				if (nodeWithParent != null)
					result.Add(nodeWithParent);
			}

			return result;
		}

		[NotNull]
		[LocalizationRequired]
		public string Format([NotNull] IBrowsePresentation browsePresentation, [NotNull] INodePresentation nodePresentation, bool fullPath, BrowseNodesFormViews view)
		{
			ContractUtils.RequiresNotNull(browsePresentation, "browsePresentation");
			ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");
			ContractUtils.EnsuresNotNullResult<string>();

			// A full path is rendered from the tags through ConvertToDisplayString. The
			// single-node form passes this instance so the type can come from _temporaryType.
			if (fullPath)
				return ConvertToDisplayString(browsePresentation, nodePresentation, NodePath);

			return GetNodeDisplayName(browsePresentation, nodePresentation, Node, view, this);
		}

		/// <summary>
		/// XOR of the hashes of non-null path items. Order does not matter and equal items cancel:
		/// [A, B] and [B, A] hash alike, and [A, A] hashes to 0. Starting from 0 gives the same
		/// value as plain XOR for the first item.
		/// </summary>
		public override int GetHashCode()
		{
			IEnumerable<object> nodePath = this.NodePath;
			int result = 0;
			foreach (object x in nodePath)
			{
				if (x != null)
				{
					if (result == 0)
						result = x.GetHashCode();
					else
						result ^= x.GetHashCode();
				}
			}
			return result;
		}

		[CanBeNull]
		public object GetFilter([NotNull] INodePresentation nodePresentation, KindIndex kind, bool loadDefaultFilter, [CanBeNull] Dictionary<object, object>[] predefinedFilters)
		{
			ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");

			// The first call for each kind clears the slot and looks up a predefined filter keyed
			// by this node's path. Later calls, and calls after SetFilter, keep the stored value.
			// predefinedFilters must have an entry at the kind's index.
			if (!_filterIsBrowsed[(int)kind])
			{
				_filterIsBrowsed[(int)kind] = true;
				_filter[(int)kind] = null;

				if (predefinedFilters != null)
				{
					Dictionary<object, object> dictionary = predefinedFilters[(int)kind];
					if (dictionary != null)
					{
						object filterFromDictionary;
						if (dictionary.TryGetValue(this.NodePath, out filterFromDictionary))
							_filter[(int)kind] = filterFromDictionary;
					}
				}
			}

			// The default is requested on every call while the slot is still null, so a default of
			// null is asked for again each time.
			if (loadDefaultFilter)
				if (Node != null && (_filter[(int)kind] == null))
					_filter[(int)kind] = nodePresentation.DefaultFilter(Node);

			return _filter[(int)kind];
		}

		/// <summary>
		/// A type given to AddNode takes precedence over the tag's runtime type, which would only
		/// be string for such nodes.
		/// </summary>
		[CanBeNull]
		public Type GetNodeType()
		{
			if (_temporaryType != null)
				return _temporaryType;

			if (Node == null)
				return null;

			return Node.GetType();
		}

		[NotNull]
		public int[] GetNumberOfChildrenThatAreViewed()
		{
			ContractUtils.EnsuresNotNullResult<int[]>();

			// Index 2 counts every visible, non-deleted, viewable child. Index 0 counts only
			// children whose kinds are exactly Branch, and index 1 only those exactly Leaf, so a
			// child with both kinds adds only to index 2.
			int[] result = new int[3];
			foreach (BrowseNodeWithParent nip in Nodes)
			{
				if (nip != null)
				{
					if (!nip.IsHidden && !nip.IsDeleted)
					{
						if (nip.CanViewed)
						{
							result[2]++;
							switch (nip.Kinds)
							{
								case BrowseNodeKinds.Branch:
									result[0]++;
									break;
								case BrowseNodeKinds.Leaf:
									result[1]++;
									break;
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// The leaf slot is checked before the branch slot. The result is true if the presentation
		/// reports either slot's filter as applied for a requested kind.
		/// </summary>
		public bool IsFilterApplied([NotNull] INodePresentation nodePresentation, BrowseNodeKinds kinds)
		{
			ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");

			if ((kinds & BrowseNodeKinds.Leaf) != 0)
				if (nodePresentation.FilterApplied(this.Node, this._filter[(int)KindIndex.Leaves]))
					return true;

			if ((kinds & BrowseNodeKinds.Branch) != 0)
				if (nodePresentation.FilterApplied(this.Node, this._filter[(int)KindIndex.Branches]))
					return true;

			return false;
		}

		public bool IsFilterApplied([NotNull] INodePresentation nodePresentation, KindIndex kind)
		{
			ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");

			object filter = this._filter[(int)kind];
			if (nodePresentation.FilterApplied(this.Node, filter))
				return true;

			return false;
		}

		/// <summary>
		/// ANDs the flags of the requested kinds only. Kinds with neither Branch nor Leaf return
		/// true.
		/// </summary>
		public bool IsUpdated(BrowseNodeKinds kinds)
		{
			bool result = true;
			if ((kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
				result &= _isUpdated[(int)KindIndex.Branches];

			if ((kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
				result &= _isUpdated[(int)KindIndex.Leaves];
			return result;
		}

		[LocalizationRequired]
		[CanBeNull]
		public string GetErrorMessages(int maxCount)
		{
			// Walks from the newest message back and prepends each one, so the result lists the
			// last maxCount messages oldest first, separated by new lines. For example, m1, m2, m3
			// with maxCount 2 give "m2" newline "m3". A maxCount of 0 gives null, and a negative
			// one never reaches 0, so it includes all messages.
			string result = null;
			for (int i = _errorMessages.Count - 1; i >= 0; i--)
			{
				BrowseErrorMessage browseErrorMessage = _errorMessages[i];
				if (browseErrorMessage != null && browseErrorMessage.Message != null)
				{
					if (maxCount == 0)
						break;
					if (result == null)
						result = browseErrorMessage.MessageText;
					else
						result = browseErrorMessage.MessageText + _errorMessageSeparator + result;
					maxCount--;
				}
			}
			return result;
		}

		[NotNull]
		public List<Exception> GetErrorMessages()
		{
			ContractUtils.EnsuresNotNullResult<List<Exception>>();

			return _errorMessages.Messages();
		}

		/// <summary>
		/// Check whether this node matches expected node.
		/// </summary>
		/// <param name="node">Node to match.</param>
		/// <returns><c>True</c> if this node matches, <c>false</c> otherwise.</returns>
		public bool MatchNode([CanBeNull] object node)
		{
			// A node without Parent is matched with a null parent tag.
			object parentNode = Parent == null ? null : Parent.Node;
			return MatchNode(parentNode, node, this.Node);
		}

		/// <summary>
		/// Check whether node path of this node matches expected node path.
		/// </summary>
		/// <param name="nodePath">Node path to match.</param>
		/// <returns><c>True</c> if this node path matches, <c>false</c> otherwise.</returns>
		public bool MatchNodePath([NotNull] IEnumerable<object> nodePath)
		{
			ContractUtils.RequiresNotNull(nodePath, "nodePath");

			IEnumerable<object> myNodePath = this.NodePath;
			return MatchNodePath(nodePath, myNodePath);
		}

		public static bool MatchNodePath([NotNull] IEnumerable<object> nodePathA, [NotNull] IEnumerable<object> nodePathB)
		{
			ContractUtils.RequiresNotNull(nodePathA, "nodePathA");
			ContractUtils.RequiresNotNull(nodePathB, "nodePathB");

			// Both sequences are copied to lists so they can be counted and indexed. Paths of
			// different length never match. Each pair is compared with the previous item of path B
			// as the parent, and the first pair with null.
			List<object> nodePathAList = new List<object>(nodePathA);
			List<object> nodePathBList = new List<object>(nodePathB);
			if (nodePathAList.Count != nodePathBList.Count)
				return false;
			object parentNodeA = null;
			object parentNodeB = null;
			for (int i = 0; i < nodePathAList.Count; i++)
			{
				object nodeInA = nodePathAList[i];
				object nodeInB = nodePathBList[i];
				if (!MatchNode(parentNodeB, nodeInA, nodeInB))
					return false;
				parentNodeA = nodeInA;
				parentNodeB = nodeInB;
			}
			return true;
		}

		/// <summary>
		/// Determines whether specified node path is valid, i.e. each of its items matches the preceding items.
		/// </summary>
		/// <param name="nodePath">The node path to be checked.</param>
		/// <returns>
		/// <c>True</c> if the specified nodePath is valid, <c>false</c> otherwise.
		/// </returns>
		public static bool NodePathIsValid([NotNull] IEnumerable<object> nodePath)
		{
			ContractUtils.RequiresNotNull(nodePath, "nodePath");

			// Each item after the first is passed to the browseable with its predecessor as both
			// parent and first node. Paths of zero or one items are always valid.
			object parentNode = null;
			foreach (object node in nodePath)
			{
				if (parentNode != null)
					if (!Browseable.MatchNode(parentNode, parentNode, node))
						return false;
				parentNode = node;
			}
			return true;
		}

		public void ResetErrorMessage()
		{
			_errorMessages.Clear();
		}

		public void ResetIsUpdated(KindIndex kind)
		{
			_isUpdated[(int)kind] = false;
		}

		/// <summary>
		/// Null means selectability has not been decided; GetSelectable treats it as not
		/// selectable.
		/// </summary>
		public void ResetSelectable(bool resetchildren)
		{
			IsSelectable = null;

			if (resetchildren)
			{
				foreach (BrowseNodeWithParent child in _nodes)
				{
					if (child != null)
						child.ResetSelectable(true);
				}
			}
		}

		/// <summary>
		/// Recursion goes through all descendants, including hidden and deleted ones, when
		/// resetchildren is set.
		/// </summary>
		public void ResetSelected(bool resetchildren)
		{
			IsSelected = false;

			if (resetchildren)
			{
				foreach (BrowseNodeWithParent child in _nodes)
				{
					if (child != null)
						child.ResetSelected(true);
				}
			}
		}

		public void ResetCallBack(Guid id)
		{
			// At most one callback is removed. The break right after Remove is needed, since
			// continuing to enumerate a list that has been modified throws.
			foreach (CallBack callBack in _callBacks)
			{
				if (callBack != null && callBack.Id == id)
				{
					_callBacks.Remove(callBack);
					break;
				}
			}
		}

		public void ResetLineCallBack(Guid lineGuid, bool children)
		{
			// Removes only the first callback on this node whose parameters carry the line GUID,
			// then repeats on descendants when children is set. The break keeps the lazy query
			// from enumerating the list after it has been modified.
			foreach (CallBack callBack in _callBacks.Where(callBack => callBack != null).Where(callBack => callBack.CallPrms != null).Where(callBack => callBack.CallPrms.LineGuid == lineGuid))
			{
				_callBacks.Remove(callBack);
				break;
			}

			if (children)
			{
				foreach (BrowseNodeWithParent child in _nodes)
				{
					if (child != null)
						child.ResetLineCallBack(lineGuid, true);
				}
			}
		}

		public void ResetLinesCallBack([NotNull] IEnumerable<Guid> lineGuids, bool children)
		{
			ContractUtils.RequiresNotNull(lineGuids, "lineGuids");

			// Like ResetLineCallBack, but matches any GUID in lineGuids, still removing at most
			// one callback per node.
			foreach (CallBack callBack in this._callBacks.Where(callBack => callBack != null).Where(callBack => callBack.CallPrms != null).Where(callBack => lineGuids.Contains(callBack.CallPrms.LineGuid)))
			{
				_callBacks.Remove(callBack);
				break;
			}

			if (children)
			{
				foreach (BrowseNodeWithParent child in _nodes)
				{
					if (child != null)
						child.ResetLinesCallBack(lineGuids, true);
				}
			}
		}

		public void GenerateNewLineGuid(ref Guid lineGuid)
		{
			// Callbacks tied to the old line are dropped across this whole subtree before the
			// caller's variable receives a fresh GUID. An empty GUID skips the drop.
			if (lineGuid != Guid.Empty)
				ResetLineCallBack(lineGuid, true);

			lineGuid = Guid.NewGuid();
		}

		public Guid SetCallBack(BrowseNodeKinds kinds, [NotNull] BrowseNodesCallBackMethod callBackMethod, [CanBeNull] BrowseNodesCallBackParameters callBackParameters)
		{
			ContractUtils.RequiresNotNull(callBackMethod, "callBackMethod");

			// With parameters given, one earlier callback for the same line on this node (not its
			// children) is dropped first. Without them, empty parameters are created. The returned
			// Id is what ResetCallBack takes.
			if (callBackParameters != null)
				ResetLineCallBack(callBackParameters.LineGuid, false);
			else
				callBackParameters = new BrowseNodesCallBackParameters();

			CallBack callBack = new CallBack(callBackMethod) { Kinds = kinds, CallPrms = callBackParameters, Id = Guid.NewGuid() };
			_callBacks.Add(callBack);
			return callBack.Id;
		}

		public void SetFilter([CanBeNull] object filter, KindIndex kind)
		{
			// Marking the slot as browsed stops a later GetFilter from replacing this value with a
			// predefined filter.
			_filter[(int)kind] = filter;
			_filterIsBrowsed[(int)kind] = true;
		}

		/// <summary>
		/// Sets node.
		/// </summary>
		/// <param name="browseable">The data access browseable.</param>
		/// <param name="node">The node to be set.</param>
		public void SetNode([NotNull] IBrowseable browseable, [CanBeNull] object node)
		{
			ContractUtils.RequiresNotNull(browseable, "browseable");

			// Does nothing at the moment.
		}

		[NotNull]
		public Guid[] StartUpdate(BrowseNodeKinds kinds, bool forceUpdate)
		{
			ContractUtils.EnsuresNotNullResult<Guid[]>();

			// Messages are cleared even when the call returns early.
			_errorMessages.Clear();
			// If an update is already running and the requested kinds are flagged as updated, both
			// GUIDs come back empty, so TestUpdate fails for any result of this call.
			if (!forceUpdate && IsUpdating)
				if (IsUpdated(kinds))
					return new[] { Guid.Empty, Guid.Empty };
			if ((kinds & BrowseNodeKinds.Branch) != 0)
			{
				this.ResetIsUpdated(KindIndex.Branches);
				this._updateGuid[(int)KindIndex.Branches] = Guid.NewGuid();
				this._isUpdated[(int)KindIndex.Branches] = true;
			}
			else
			{
				this._updateGuid[(int)KindIndex.Branches] = Guid.Empty;
			}
			if ((kinds & BrowseNodeKinds.Leaf) != 0)
			{
				this.ResetIsUpdated(KindIndex.Leaves);
				this._updateGuid[(int)KindIndex.Leaves] = Guid.NewGuid();
				this._isUpdated[(int)KindIndex.Leaves] = true;
			}
			else
			{
				this._updateGuid[(int)KindIndex.Leaves] = Guid.Empty;
			}
			IsUpdating = true;
			// The stored array itself is returned, not a copy, so writing into it changes what
			// TestUpdate and EndUpdate read.
			return this._updateGuid;
		}

		public bool TestUpdate(KindIndex updateIndex, Guid updateGuid)
		{
			// An empty GUID never matches. Otherwise only the GUID from the latest StartUpdate for
			// that slot matches, so results of an earlier browse are rejected once a new one
			// starts.
			if (updateGuid.Equals(Guid.Empty))
				return false;
			return updateGuid.Equals(this._updateGuid[(int)updateIndex]);
		}

		[LocalizationRequired]
		public override string ToString()
		{
			if (this.Node == null)
				return BrowseNodesControl.GetMessage(null, BrowseNodesTextId.NullNodeDisplayName);

			{
				return this.Node.ToString();
			}
		}

		private void AfterCannotBeBrowsedChangedOrBranchChanged()
		{
			// A node that is a Branch and not marked as unbrowsable only needs its update flags
			// reset so it is browsed again. Otherwise its children are pruned.
			bool modified = false;
			if (!this.CannotBeBrowsed.IsTrue() && (this.Kinds & BrowseNodeKinds.Branch) != 0)
			{
				modified = true;
			}
			else
			{
				Collection<BrowseNodeWithParent> toRemove = new Collection<BrowseNodeWithParent>();
				foreach (BrowseNodeWithParent nip in this._nodes)
				{
					if (nip != null)
					{
						// Only manually added children survive, and only while this node stays a
						// Branch. A child that is itself selected or has a selected descendant is
						// marked deleted rather than removed, so the selection is not lost.
						if (!nip.IsManuallyAdded || (this.Kinds & BrowseNodeKinds.Branch) == 0)
						{
							if (nip.IsSelected || nip.HasSelected)
								nip.IsDeleted = true;
							else
							{
								toRemove.Add(nip);
								modified = true;
							}
						}
					}
				}
				// Removal happens after the loop because _nodes cannot change while it is
				// enumerated.
				foreach (BrowseNodeWithParent nip in toRemove)
					this._nodes.Remove(nip);
			}
			// Both update flags are cleared so that IsUpdated reports false and a later
			// StartUpdate does not return early.
			if (modified)
			{
				ResetIsUpdated(KindIndex.Branches);
				ResetIsUpdated(KindIndex.Leaves);
			}
		}

		/// <summary>
		/// Only deleted direct children are removed: all of them for All, otherwise those whose
		/// kinds equal kindsToRemove exactly. Any that are selected or have a selected descendant
		/// stay.
		/// </summary>
		public void RemoveKinds(BrowseNodeKinds kindsToRemove)
		{
			List<BrowseNodeWithParent> toRemove = new List<BrowseNodeWithParent>();
			foreach (BrowseNodeWithParent nip in _nodes)
			{
				if (nip != null && nip.IsDeleted)
				{
					if (kindsToRemove == BrowseNodeKinds.All || nip.Kinds == kindsToRemove)
					{
						if (!nip.IsSelected && !nip.HasSelected)
							toRemove.Add(nip);
					}
				}
			}
			foreach (BrowseNodeWithParent nip in toRemove)
				_nodes.Remove(nip);
		}

		public void UpdateNodes(
			[CanBeNull] IEnumerable<object> nodes,
			[CanBeNull] Dictionary<object, BrowseNodeKindBool> branchesWithHasChildren,
			BrowseNodeKinds kinds,
			[CanBeNull] Predicate<object> selectableFilter)
		{
			// A null list leaves every child untouched, while an empty list marks all children of
			// these kinds as no longer browsed.
			if (nodes == null)
				return;

			// Child flags for whether a node can be browsed are updated only when the has-children
			// map is supplied.
			bool checkCannotBeBrowsed = (branchesWithHasChildren != null);

			List<object> nodesList = new List<object>(nodes);
			// Tags rejected by the filter are handled as if the browse had not returned them.
			if (selectableFilter != null)
				nodesList = nodesList.FindAll(selectableFilter);

			foreach (BrowseNodeWithParent nip in _nodes)
			{
				if (nip != null)
				{
					// The scan does not stop at a match, so the last matching tag wins. Each
					// matched tag is removed from the list, so with children [A] and tags [A, A]
					// the second A matches and the first is later added as a new child.
					int foundNodeIndex = -1;
					for (int i = 0; i < nodesList.Count; i++)
					{
						// Once a child has come from the browseable, its tag is compared with
						// plain equality; before that, the browseable's MatchNode decides, since
						// manually added tags may carry less information.
						if (nip.WasLoadedThroughBrowseable)
						{
							if (Object.Equals(nodesList[i], nip.Node))
								foundNodeIndex = i;
						}
						else
						{
							if (MatchNode(this.Node, nip.Node, nodesList[i]))
								foundNodeIndex = i;
						}
					}

					if (foundNodeIndex >= 0)
					{
						// We are updating the tag in case some more information became available through an update (compared to when it was added, we obtained less information).
						nip.Node = nodesList[foundNodeIndex];
						nip.IsLastBrowsed = true;
						nip.WasLoadedThroughBrowseable = true;
						nip.IsManuallyAdded = false;
						nip.CanEdited = false;
						nip.CanDeleted = false;
						nip.IsDeleted = false;
						// A tag missing from the map gets a fresh default flag object; otherwise
						// the stored has-children value is inverted. This setter runs the pruning
						// step.
						if (checkCannotBeBrowsed)
						{
							BrowseNodeKindBool hasChildren = null;
							if (nodesList[foundNodeIndex] != null)
								branchesWithHasChildren.TryGetValue(nodesList[foundNodeIndex], out hasChildren);
							nip.CannotBeBrowsed = (hasChildren == null) ? new BrowseNodeKindBool() : hasChildren.Not();
						}
						// Kinds are only added here, so a node found by the branch browse and
						// later by the leaf browse ends up with both.
						nip.Kinds |= kinds;
						nip.ResetSelectable(false);
						nodesList.RemoveAt(foundNodeIndex);
					}
					else
					{
						// The node tag is not present in the tag list anymore.
						if ((nip.Kinds & kinds) != 0)
						{
							// The browsed kinds decide the outcome. A manually added node is kept
							// with only IsLastBrowsed cleared, and so is a node whose kinds equal
							// the browsed kinds exactly. A node with further kinds loses only the
							// browsed bits, and losing Branch reruns the pruning step.
							if (nip.IsManuallyAdded)
							{
								// We are just setting the IsLastBrowsed.
								nip.IsLastBrowsed = false;
							}
							else if (nip.Kinds == kinds)
							{
								// There is only one kind in the node, so we just remove IsLastBrowsed.
								nip.IsLastBrowsed = false;
							}
							else
								nip.Kinds = nip.Kinds & ~kinds;
						}
					}
				}
			}
			// Remaining nodes have to be added to the list.
			foreach (object tag in nodesList)
			{
				// Null tags are skipped. Each new child is not manually added and has
				// IsLastBrowsed set after creation.
				if (tag != null)
				{
					BrowseNodeWithParent newNip = AddNode(kinds, tag, false, false, false);
					if (checkCannotBeBrowsed)
					{
						BrowseNodeKindBool hasChildren;
						// ReSharper disable once PossibleNullReferenceException
						branchesWithHasChildren.TryGetValue(tag, out hasChildren);
						newNip.CannotBeBrowsed = (hasChildren == null) ? new BrowseNodeKindBool() : hasChildren.Not();
					}
					newNip.IsLastBrowsed = true;
				}
			}
		}

		[CanBeNull]
		public static BrowseNodeWithParent AddNodePath([CanBeNull] BrowseNodeWithParent parent, [CanBeNull] IEnumerable<object> nodePath, BrowseNodeKinds kinds, bool manuallyAdded, bool firstNodeMustExist = true)
		{
			// Ensures a chain of children along the path and returns the last one. A null or empty
			// path, or a null parent, yields null, and a null item throws. Example with path [A,
			// B, C]: A and B are looked up or created as plain non-manual Branch nodes, and C uses
			// the given kinds and manual flag, which also sets CanEdited and CanDeleted.
			if (nodePath == null)
				return null;

			BrowseNodeWithParent current = parent;
			BrowseNodeWithParent result = null;
			bool isFirst = true;

			// The path is enumerated once here to count it and again in the loop, so it must give
			// the same items both times.
			int count = nodePath.Count();
			bool tempRefManuallyAdded = false;
			BrowseNodeKinds childKinds = BrowseNodeKinds.Branch;

			foreach (object node in nodePath)
			{
				if (node == null)
					throw new InvalidOperationException(BrowseNodesControl.GetMessage(null, BrowseNodesTextId.ErrSelectedNodePathContainsNullNodeTextFormat));
				if (current == null)
					return null;
				// count reaches 1 at the last item. For a one-item path, the first item therefore
				// already uses the given kinds and flag.
				if (count <= 1)
				{
					tempRefManuallyAdded = manuallyAdded;
					childKinds = kinds;
				}
				result = current.FindNode(node, childKinds);
				// ReSharper disable once PossibleNullReferenceException
				if (isFirst && (result == null))
					if (firstNodeMustExist)
						return null;
				// Creation is skipped only for a missing first item when firstNodeMustExist is
				// set, in which case null was already returned.
				if (result == null)
					result = current.AddNode(childKinds, node, tempRefManuallyAdded, tempRefManuallyAdded, tempRefManuallyAdded);
				count--;
				if (isFirst)
					isFirst = false;
				current = result;
			}
			return result;
		}

		/// <summary>
		/// Performs comparison between two data access nodes, using the specified kinds mask.
		/// </summary>
		/// <param name="nodeX">The first object to compare.</param>
		/// <param name="nodeY">The second object to compare.</param>
		/// <param name="kindsMask">A mask of node kinds; comparison is only performed on kinds specified in this mask.</param>
		/// <returns>
		/// Value that is equal to <c>-1</c> if node X kind is less than node Y kind, <c>0</c> if they
		/// are the same and <c>+1</c> if node X kind is greater than node Y kind.
		/// </returns>
		public static int CompareNodeKinds([CanBeNull] BrowseNodeWithParent nodeX, [CanBeNull] BrowseNodeWithParent nodeY, BrowseNodeKinds kindsMask)
		{
			// Null sorts before any node, and two nulls compare as 0.
			if (nodeX == null)
			{
				if (nodeY != null)
					return -1;
			}
			else
			{
				if (nodeY == null)
					return +1;
			}

			if (nodeX != null)
			{
				// After masking, the Leaf bit is dropped whenever another bit is left, so a node
				// that is both branch and leaf compares like a plain branch. The remaining kinds
				// are then compared by their numeric enum value.
				BrowseNodeKinds kindsX = nodeX.Kinds & kindsMask;
				if ((kindsX & ~BrowseNodeKinds.Leaf) != 0)
					kindsX &= ~BrowseNodeKinds.Leaf;
				BrowseNodeKinds kindsY = nodeY.Kinds & kindsMask;
				if ((kindsY & ~BrowseNodeKinds.Leaf) != 0)
					kindsY &= ~BrowseNodeKinds.Leaf;

				if (kindsX != kindsY)
				{
					if (kindsX < kindsY)
						return -1;
					return +1;
				}
			}
			return 0;
		}

		[LocalizationRequired]
		[NotNull]
		public static string Format([NotNull] IBrowsePresentation browsePresentation, [NotNull] INodePresentation nodePresentation, [CanBeNull] object obj, bool fullPath, BrowseNodesFormViews view)
		{
			ContractUtils.RequiresNotNull(browsePresentation, "browsePresentation");
			ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");
			ContractUtils.EnsuresNotNullResult<string>();

			// obj may be a TreeNode, a ListViewItem or an instance. Only wrapped instances get
			// path or temporary-type handling.
			BrowseNodeWithParent nodeWithParent = GetNodeWithParent(obj);
			if (nodeWithParent == null)
				return GetNodeDisplayName(browsePresentation, nodePresentation, GetNode(obj), view);

			return nodeWithParent.Format(browsePresentation, nodePresentation, fullPath, view);
		}

		[CanBeNull]
		public static object GetFilter([NotNull] INodePresentation nodePresentation, KindIndex kind, [CanBeNull] object obj, bool loadDefault, [CanBeNull] Dictionary<object, object>[] predefinedFilters)
		{
			ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");

			// Returns null for anything that does not unwrap to an instance, without loading
			// defaults.
			BrowseNodeWithParent nodeWithParent = GetNodeWithParent(obj);
			if (nodeWithParent == null)
				return null;
			return nodeWithParent.GetFilter(nodePresentation, kind, loadDefault, predefinedFilters);
		}

		public static BrowseNodeKinds GetKinds([CanBeNull] object obj)
		{
			BrowseNodeWithParent nodeWitParent = GetNodeWithParent(obj);
			// ReSharper disable once ConvertIfStatementToReturnStatement
			if (nodeWitParent != null)
				return nodeWitParent.Kinds;
			return BrowseNodeKinds.None;
		}

		[NotNull]
		public static IEnumerable<IEnumerable<object>> GetManuallyAdded([CanBeNull] BrowseNodeWithParent parent, BrowseNodeKinds anyFromKinds, BrowseNodeKinds requiredKinds, bool allLevels)
		{
			ContractUtils.EnsuresNotNullResult<IEnumerable<IEnumerable<object>>>();

			List<IEnumerable<object>> result = new List<IEnumerable<object>>();
			AddManuallyAddedToList(result, parent, anyFromKinds, requiredKinds, allLevels);
			return result;
		}

		public static void GetFilters([NotNull] Dictionary<object, object> filters, [NotNull] INodePresentation nodePresentation, [CanBeNull] BrowseNodeWithParent parent, BrowseNodeKinds filterKinds, bool allLevels)
		{
			ContractUtils.RequiresNotNull(filters, "filters");
			ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");
			if (parent == null)
				return;
			AddFiltersToDictionary(nodePresentation, filters, parent, filterKinds, allLevels);
		}

		[CanBeNull]
		public static object GetNode([CanBeNull] object obj)
		{
			BrowseNodeWithParent nodeWithParent = GetNodeWithParent(obj);
			if (nodeWithParent == null)
				return null;
			return nodeWithParent.Node;
		}

		[LocalizationRequired]
		[NotNull]
		public static string GetNodeDisplayName([NotNull] IBrowsePresentation browsePresentation, [NotNull] INodePresentation nodePresentation,
			[CanBeNull] object node, BrowseNodesFormViews view, [CanBeNull] BrowseNodeWithParent nodeWithParent = null)
		{
			ContractUtils.RequiresNotNull(browsePresentation, "browsePresentation");
			ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");
			ContractUtils.EnsuresNotNullResult<string>();

			Type type;
			// A wrapped node's type prefers the type given to AddNode over the tag's runtime type.
			if (nodeWithParent == null)
				type = node == null ? null : node.GetType();
			else
				type = nodeWithParent.GetNodeType();

			IPresentationTextProvider presentationTextProvider = browsePresentation as IPresentationTextProvider;
			// The fallbacks run in order: provider text, null-node text, presentation text, the
			// type name, and finally a text for a missing type. Each later one is used only when
			// the earlier ones give nothing.
			if (presentationTextProvider != null)
			{
				string text = presentationTextProvider.GetNodeDisplayName(node, type);
				if (text != null)
					return text;
			}

			// A null tag that the presentation does not treat as a null node gets the generic null
			// text. Otherwise a null tag goes on to GetNodeText.
			if (node == null && (!nodePresentation.IsNullNode(node)))
				return BrowseNodesControl.GetMessage(browsePresentation, BrowseNodesTextId.NullNodeDisplayName);

			Image image;
			Color? color;
			string nodeText;
			nodePresentation.GetNodeText(browsePresentation, node, view, nodeWithParent, out image, out color, out nodeText);
			if (!String.IsNullOrEmpty(nodeText))
				return nodeText;

			Type tempRefType = type;
			if (tempRefType != null)
				return BrowseNodesControl.GetMessage(browsePresentation, BrowseNodesTextId.NodeDisplayName, new object[] { tempRefType.Name });

			return BrowseNodesControl.GetMessage(browsePresentation, BrowseNodesTextId.NodeDisplayName, new object[] { Interop.LString.TypeNullText });
		}

		public static int GetNodeLevel([CanBeNull] object obj)
		{
			// Returns -1 for objects that do not unwrap to an instance.
			BrowseNodeWithParent nodeWitParent = GetNodeWithParent(obj);
			// ReSharper disable once ConvertIfStatementToReturnStatement
			if (nodeWitParent != null)
				return nodeWitParent.Level;
			return -1;
		}

		[NotNull]
		public static IEnumerable<object> GetNodePath([CanBeNull] object obj)
		{
			ContractUtils.EnsuresNotNullResult<IEnumerable<object>>();

			// Wrapped objects return their NodePath; any other object yields a one-element array
			// holding GetNode's result for it.
			BrowseNodeWithParent nodeWithParent = GetNodeWithParent(obj);
			if (nodeWithParent == null)
				return new object[] { GetNode(obj) };

			return nodeWithParent.NodePath;
		}

		[LocalizationRequired]
		[NotNull]
		public static string ConvertToDisplayString([NotNull] IBrowsePresentation browsePresentation, [NotNull] INodePresentation nodePresentation, [NotNull] IEnumerable<object> nodePath)
		{
			ContractUtils.RequiresNotNull(browsePresentation, "browsePresentation");
			ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");
			ContractUtils.RequiresNotNull(nodePath, "nodePath");
			ContractUtils.EnsuresNotNullResult<string>();

			// Separators inside names are replaced by the substitute, so the separator appears
			// only between items. For example, names "a" and "b" become "a", separator, "b".
			StringBuilder sb = new StringBuilder();
			foreach (object node in nodePath)
			{
				if (sb.Length > 0)
					sb.Append(BrowseNodesControl.PathSeparator);
				string nodeDisplayName = GetNodeDisplayName(browsePresentation, nodePresentation, node, BrowseNodesFormViews.SimpleTextView);
				if (nodeDisplayName == null)
					continue;
				sb.Append(nodeDisplayName.Replace(BrowseNodesControl.PathSeparator, BrowseNodesControl.PathSeparatorSubstitute));
			}
			return sb.ToString();
		}


		[CanBeNull]
		public static Type GetNodeType([CanBeNull] object obj)
		{
			BrowseNodeWithParent nodeWitParent = GetNodeWithParent(obj);
			// ReSharper disable once ConvertIfStatementToReturnStatement
			if (nodeWitParent != null)
				return nodeWitParent.GetNodeType();
			return null;
		}

		[CanBeNull]
		public static BrowseNodeWithParent GetNodeWithParent([CanBeNull] object obj)
		{
			// Unwraps a TreeNode or ListViewItem Tag first, so callers can pass either a control
			// item or the instance itself.
			return GetTag(obj) as BrowseNodeWithParent;
		}

		public static bool GetIsNodeSelectable([NotNull] IBrowseable browseable, [CanBeNull] object parentNode, [CanBeNull] object node, [CanBeNull] Predicate<object> selectableFilter)
		{
			ContractUtils.RequiresNotNull(browseable, "browseable");

			// The sentinel NoValidNode is compared by reference and is never selectable.
			if (node == null || node == NoValidNode)
				return false;

			if (selectableFilter != null && (!selectableFilter(node)))
				return false;

			return browseable.IsNodeSelectable(parentNode, node);
		}

		public static bool GetSelectable([NotNull] IBrowseable browseable, [CanBeNull] object obj, BrowseNodeKinds allowedKinds, [CanBeNull] Predicate<object> selectableFilter)
		{
			ContractUtils.RequiresNotNull(browseable, "browseable");

			// For a wrapped node, only an IsSelectable of exactly true counts, so null is treated
			// as false. Other objects need leaves to be allowed and are then checked through
			// GetIsNodeSelectable.
			BrowseNodeWithParent nodeWithParent = GetNodeWithParent(obj);
			if (nodeWithParent == null)
				return ((allowedKinds & BrowseNodeKinds.Leaf) != 0) && GetIsNodeSelectable(browseable, null, GetNode(obj), selectableFilter);
			return nodeWithParent.IsSelectable == true;
		}

		[CanBeNull]
		public static object GetTag([CanBeNull] object obj)
		{
			// Objects that are neither TreeNode nor ListViewItem are returned unchanged.
			object result = obj;
			TreeNode treeNode = obj as TreeNode;
			if (treeNode != null)
			{
				result = treeNode.Tag;
			}
			else
			{
				ListViewItem listViewItem = obj as ListViewItem;
				if (listViewItem != null)
					result = listViewItem.Tag;
			}
			return result;
		}

		public static BrowseNodeKinds RetrieveKinds([NotNull] IBrowseable browseable, [CanBeNull] object parentNode, [CanBeNull] object node)
		{
			ContractUtils.RequiresNotNull(browseable, "browseable");

			// The Branch bit is dropped when the browseable reports the node as one that cannot be
			// browsed. A null flag object keeps it.
			BrowseNodeKinds kinds = browseable.GetBrowseNodeKindsEx(new BrowseTarget { Parent = parentNode, Element = node });
			if (kinds.HasFlag(BrowseNodeKinds.Branch))
			{
				BrowseNodeKindBool hasChildren = browseable.CheckHasChildrenEx(new BrowseTarget { Parent = parentNode, Element = node }).CannotBeBrowsed;
				if (hasChildren != null && hasChildren.IsTrue())
					kinds &= ~BrowseNodeKinds.Branch;
			}
			return kinds;
		}

		[ContractInvariantMethod]
		[UsedImplicitly]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		private void ObjectInvariant()
		{
			// Contract invariants: every internal collection, the separator, the flag object and
			// the shared sentinel stay non-null.
			Contract.Invariant(_callBacks != null);
			Contract.Invariant(_filterIsBrowsed != null);
			Contract.Invariant(_errorMessages != null);
			Contract.Invariant(_errorMessageSeparator != null);
			Contract.Invariant(_filter != null);
			Contract.Invariant(_isUpdated != null);
			Contract.Invariant(_nodes != null);
			Contract.Invariant(_updateGuid != null);
			Contract.Invariant(_cannotBeBrowsed != null);
			Contract.Invariant(BrowseNodeWithParent.NoValidNode != null);
		}

		private int AddErrorWithSpecificLevels([NotNull] IEnumerable<BrowseErrorMessage> errorMessages)
		{
			ContractUtils.RequiresNotNull(errorMessages, "errorMessages");

			// Messages with Level 0 are skipped. The result is the highest Level added, or 0 if
			// none was added.
			int levelCount = 0;
			foreach (BrowseErrorMessage browseErrorMessage in errorMessages)
			{
				if (browseErrorMessage.Level == 0)
					continue;

				_errorMessages.Add(browseErrorMessage);
				if (levelCount < browseErrorMessage.Level)
					levelCount = browseErrorMessage.Level;
			}
			return levelCount;
		}

		private static void AddManuallyAddedToList([NotNull] ICollection<IEnumerable<object>> list, [CanBeNull] BrowseNodeWithParent parent, BrowseNodeKinds anyFromKinds, BrowseNodeKinds requiredKinds, bool allLevels)
		{
			ContractUtils.RequiresNotNull(list, "list");

			// Collects NodePath values of matching children into the caller's list. Without
			// allLevels, only direct children are considered.
			if (parent == null)
				return;
			foreach (BrowseNodeWithParent nip in parent.Nodes)
			{
				if (nip != null)
				{
					if (nip.IsHidden || nip.IsDeleted)
						continue;
					// A child must have all requiredKinds; it is listed when it is also manually
					// added and has at least one of anyFromKinds. With
					// allLevels, the search goes down even below children that did not qualify,
					// but not below hidden, deleted or kind-mismatched ones.
					if ((nip.Kinds & requiredKinds) != requiredKinds)
						continue;
					if (nip.IsManuallyAdded && ((nip.Kinds & anyFromKinds) != 0))
						list.Add(nip.NodePath);
					if (allLevels)
						AddManuallyAddedToList(list, nip, anyFromKinds, requiredKinds, allLevels);
				}
			}
		}

		private static void AddFiltersToDictionary([NotNull] INodePresentation nodePresentation, [NotNull] IDictionary<object, object> dictionary, [CanBeNull] BrowseNodeWithParent parent, BrowseNodeKinds filterKinds, bool allLevels)
		{
			ContractUtils.RequiresNotNull(nodePresentation, "nodePresentation");
			ContractUtils.RequiresNotNull(dictionary, "dictionary");
			// The given node itself is tested, not only its children, before any recursion.
			if (parent == null)
				return;
			if ((parent.Kinds & filterKinds) != 0)
				if (nodePresentation.FilterApplied(parent.Node, parent._filter[(int)KindIndex.Branches]) || nodePresentation.FilterApplied(parent.Node, parent._filter[(int)KindIndex.Leaves]))
				{
					dictionary.Add(parent.NodePath, parent._filter[(int)KindIndex.Branches]);
					dictionary.Add(parent.NodePath, parent._filter[(int)KindIndex.Leaves]);
				}
			if (allLevels)
				foreach (BrowseNodeWithParent nip in parent.Nodes)
				{
					if (nip != null)
						AddFiltersToDictionary(nodePresentation, dictionary, nip, filterKinds, allLevels);
				}
		}

		private static bool MatchNode([CanBeNull] object parentNodeB, [CanBeNull] object nodeA, [CanBeNull] object nodeB)
		{
			// Two nulls match and a single null never does. Without a shared Browseable,
			// Object.Equals decides; otherwise the browseable gets path B's parent tag and both
			// tags.
			if (nodeA == null)
			{
				if (nodeB == null)
					return true;
				return false;
			}
			if (nodeB == null)
				return false;
			if (Browseable == null)
			{
				return Object.Equals(nodeA, nodeB);
			}
			bool result = Browseable.MatchNode(parentNodeB, nodeA, nodeB);
			return result;
		}

		/// <summary>
		/// Shared by all instances and read at each comparison, so setting it changes how every
		/// tree matches tags.
		/// </summary>
		[CanBeNull]
		public static IBrowseable Browseable;

		private bool _errorMessageForOthersChanged;

		/// <summary>
		/// A single shared sentinel object that stands for a node that cannot be selected.
		/// </summary>
		[NotNull]
		[BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
		public static object NoValidNode = new object();

		/// <summary>
		/// One pending notification: the delegate to run, the kinds it waits for, its line
		/// parameters and the Id handed back by SetCallBack.
		/// </summary>
		[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
		public class CallBack
		{
			public CallBack([NotNull] BrowseNodesCallBackMethod callBackmethod)
			{
				ContractUtils.RequiresNotNull(callBackmethod, "callBackmethod");

				CallBackMethod = callBackmethod;
			}

			[NotNull]
			public BrowseNodesCallBackMethod CallBackMethod { get; private set; }

			public BrowseNodeKinds Kinds { get; set; }

			[CanBeNull]
			public BrowseNodesCallBackParameters CallPrms { get; set; }

			public Guid Id { get; set; }

			[ContractInvariantMethod]
			[UsedImplicitly]
			[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
			private void ObjectInvariant()
			{
				Contract.Invariant(this.CallBackMethod != null);
			}
		}

		[NotNull]
		private readonly List<CallBack> _callBacks = new List<CallBack>();

		[NotNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private BrowseNodeKindBool _cannotBeBrowsed = new BrowseNodeKindBool();

		/// <summary>
		/// Marks per kind whether GetFilter already ran its predefined-filter lookup, so the lookup
		/// happens once unless SetFilter already supplied a value.
		/// </summary>
		[NotNull]
		private readonly bool[] _filterIsBrowsed = new bool[2];

		[NotNull]
		private readonly BrowseErrorCollection _errorMessages = new BrowseErrorCollection();

		[NotNull]
		private readonly string _errorMessageSeparator = Environment.NewLine;

		[CanBeNull]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Guid[] _imageGuids;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private BrowseNodeKinds _kinds;

		/// <summary>
		/// Two filter slots indexed by KindIndex, Branches at 0 and Leaves at 1.
		/// </summary>
		[NotNull]
		private readonly object[] _filter = new object[2];

		/// <summary>
		/// Per-kind update flags read by IsUpdated. StartUpdate sets them and the pruning step
		/// clears them.
		/// </summary>
		[NotNull]
		private readonly bool[] _isUpdated = new bool[2];

		[NotNull]
		private readonly Collection<BrowseNodeWithParent> _nodes = new Collection<BrowseNodeWithParent>();

		/// <summary>
		/// The current update GUID per kind, where empty means no update was started for that kind.
		/// </summary>
		[NotNull]
		private readonly Guid[] _updateGuid = { Guid.Empty, Guid.Empty };

		/// <summary>
		/// The values double as indices into the two-element per-kind arrays, so adding a value
		/// would need larger arrays.
		/// </summary>
		public enum KindIndex
		{
			Branches = 0,
			Leaves = 1,
		}

		/// <summary>
		/// Set only by the Type overload of AddNode; it makes IsTemporary true and overrides the
		/// tag's type in GetNodeType.
		/// </summary>
		[CanBeNull]
		private Type _temporaryType;
	}
}
