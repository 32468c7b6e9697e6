using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq.Expressions;
using System.Security.AccessControl;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Testing;

using KindIndex = BriviNex.BaseLib.Forms.Browsing.BrowseNodeWithParent.KindIndex;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Represents a node in the Browser Forms environment,
    /// e.g. in the tree or list.
    /// </summary>
    internal class BrowseNodeWithParent
    {
        #region Public Properties

        /// <summary>
        /// A <see cref="IBrowseable"/> instance to be used.
        /// </summary>
        [CanBeNull] public static IBrowseable Browseable;

        /// <summary>
        /// Gets or sets a value indicating whether this node can be edited.
        /// </summary>
        /// <value>
        /// <c>true</c> if this node can be edited; otherwise, <c>false</c>.
        /// </value>
        public bool CanEdited { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this node can be deleted.
        /// </summary>
        /// <value>
        /// <c>true</c> if this node can be deleted; otherwise, <c>false</c>.
        /// </value>
        public bool CanDeleted { get; set; }

        /// <summary>
        /// Official value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? _cannotBeBrowsed;

        /// <summary>
        /// Whether an error message for others has been added since the last update ended.
        /// </summary>
        private bool _errorMessageForOthersChanged;

        /// <summary>
        /// The type used while there is no node.
        /// </summary>
        [CanBeNull]
        private Type _temporaryType;

        /// <summary>
        /// Gets or sets a value indicating whether the node can be browsed.
        /// </summary>
        /// <value>
        /// <c>true</c> if this node cannot be browsed; otherwise, <c>false</c>.
        /// </value>
        public bool? CannotBeBrowsed
        {
            get
            {
                return _cannotBeBrowsed;
            }
            set
            {
                bool? newValue = value;
                // The reset of children and update flags happens only on an actual change.
                // Assigning the same value twice has no effect.
                if (_cannotBeBrowsed != newValue)
                {
                    _cannotBeBrowsed = newValue;
                    AfterCannotBeBrowsedChangedOrBranchChanged();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this node can be viewed in the standard view.
        /// </summary>
        public bool CanViewed
        {
            // The order of these checks sets priority. Hidden wins over everything, and being last
            // browsed makes a deleted node visible again.
            get
            {
                // Hidden
                if (IsHidden)
                    return false;

                // All-last-browsed made visible
                if (IsLastBrowsed)
                    return true;

                // Deleted
                if (IsDeleted)
                    return false;

                // Manually added always shows.
                if (IsManuallyAdded)
                    return true;

                // A node that is neither last browsed nor manually added is not shown.
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this node can be added to the Manually Added View.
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

                // Unlike CanViewed, a node also qualifies when a visible descendant was added
                // manually, so GetManuallyAdded can reach that descendant.
                if (HasManuallyAdded)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this node can be added to the Filter View.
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

                // Unlike CanViewed, a node also qualifies when one of its direct children has a
                // filter, so AddFiltersToDictionary can reach that child.
                if (HasChildrenWithFilters)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this node can be viewed in the Selected view.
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
        /// Gets a value indicating whether has selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has selected; otherwise, <c>false</c>.
        /// </value>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Useful extension method.")]
        public bool HasSelected
        {
            get
            {
                // Recursive, so the cost grows with the size of the subtree. Nodes is empty for
                // non-branches, which ends the recursion.
                foreach (BrowseNodeWithParent node in Nodes)
                {
                    if (node != null)
                    {
                        if (node.IsSelected)
                            return true;

                        if (node.HasSelected)
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether has the nodes that are manually added.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has manually added; otherwise, <c>false</c>.
        /// </value>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Useful extension method.")]
        public bool HasManuallyAdded
        {
            get
            {
                foreach (BrowseNodeWithParent node in Nodes)
                {
                    // Hidden and deleted children are skipped together with their whole subtrees.
                    if (node != null && !node.IsHidden && !node.IsDeleted)
                    {
                        if (node.IsManuallyAdded)
                            return true;

                        if (node.HasManuallyAdded)
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has children with filters.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has children with filters; otherwise, <c>false</c>.
        /// </value>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Useful extension method.")]
        public bool HasChildrenWithFilters
        {
            get
            {
                foreach (BrowseNodeWithParent node in Nodes)
                {
                    if (node != null && !node.IsHidden && !node.IsDeleted)
                    {
                        // Only direct children are checked, and any stored filter counts,
                        // including one equal to the default filter.
                        if (node._filter[0] != null)
                            return true;

                        if (node._filter[1] != null)
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gets or sets an array of image GUIDs.
        /// </summary>
        [CanBeNull]
        public Guid[] ImageGuids
        {
            get
            {
                return _imageGuids;
            }
            set
            {
                _imageGuids = value;
            }
        }

        /// <summary>
        /// Official value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private Guid[] _imageGuids;

        /// <summary>
        /// Gets a value whether the <see cref="ImageGuids"/> contain type GUIDs.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Useful extension method.")]
        public bool ImageGuidIsType { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance was last browsed.
        /// </summary>
        /// <value>
        /// <c>true</c> if last browsed; otherwise, <c>false</c>.
        /// </value>
        public bool IsLastBrowsed { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this node was loaded through its <see cref="IBrowseable"/> context.
        /// </summary>
        public bool WasLoadedThroughBrowseable { get; private set; }

        /// <summary>
        /// Used in the manually added mode.
        /// Its set to <c>true</c> to soft delete the item.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is deleted; otherwise, <c>false</c>.
        /// </value>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is in an error state.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is in an error state; otherwise, <c>false</c>.
        /// </value>
        public bool IsError
        {
            get
            {
                // Errors of every kind, Other included, count here.
                return _errorMessages.Count > 0;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the node is hidden.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Useful extension method.")]
        public bool IsHidden { get; set; }

        /// <summary>
        /// if node was added manually by the user.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is manually added; otherwise, <c>false</c>.
        /// </value>
        public bool IsManuallyAdded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this node is a cache root.
        /// </summary>
        /// <value>
        /// <c>true</c> if this node is a cache root; otherwise, <c>false</c>.
        /// </value>
        public bool IsCacheRoot { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selectable.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selectable; otherwise, <c>false</c>.
        /// </value>
        public bool? IsSelectable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this node is selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this node is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected { get; set; }

        /// <summary>
        /// Gets a value indicating whether a temporary type is used instead of the <see cref="Node"/>.
        /// </summary>
        public bool IsTemporary
        {
            get
            {
                // A temporary type is kept while Node is null. AddNode with a Type, or
                // SetNode(null), creates one.
                return _temporaryType != null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is updating.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is updating; otherwise, <c>false</c>.
        /// </value>
        public bool IsUpdating { get; set; }

        /// <summary>
        /// Set of kinds for this node.
        /// </summary>
        public BrowseNodeKinds Kinds
        {
            get
            {
                return _kinds;
            }
            set
            {
                // Only a change of the Branch bit matters. Adding or removing the Leaf bit alone
                // leaves the children and update flags untouched.
                bool modifies = (((_kinds & BrowseNodeKinds.Branch) == (value & BrowseNodeKinds.Branch)) == false);
                _kinds = value;
                if (modifies)
                {
                    AfterCannotBeBrowsedChangedOrBranchChanged();
                }
            }
        }

        /// <summary>
        /// Official value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BrowseNodeKinds _kinds;

        /// <summary>
        /// Gets the level of this node (0 is the root).
        /// </summary>
        public int Level
        {
            get
            {
                // The number of ancestors: a node without a parent is level 0, its child is level
                // 1. The int.MaxValue bound only stops the counter from overflowing.
                BrowseNodeWithParent parent = Parent;
                int level = 0;
                while (parent != null && level < int.MaxValue)
                {
                    parent = parent.Parent;
                    level++;
                }
                return level;
            }
        }

        /// <summary>
        /// The node.
        /// </summary>
        [CanBeNull]
        public object Node { get; private set; }

        /// <summary>
        /// Gets the node path.
        /// </summary>
        [NotNull]
        public IEnumerable<object> NodePath
        {
            get
            {
                // The path is built recursively from the root down. A root whose Node is null
                // contributes nothing, so the path of root, A, B is [A, B].
                List<object> result = new List<object>();
                if (Parent != null)
                    result.AddRange(Parent.NodePath);
                else if (Node == null)
                    return Enumerable.Empty<object>();
                // A null Node below the root is replaced by NoValidNode, so the path keeps one
                // element per level.
                result.Add(Node ?? NoValidNode);
                return result;
            }
        }

        /// <summary>
        /// Gets the nodes. Is always empty for non-branch nodes
        /// </summary>
        /// <value>The nodes.</value>
        [NotNull]
        public Collection<BrowseNodeWithParent> Nodes
        {
            get
            {
                // A non-branch returns a new empty collection each time. Items added to it are
                // lost, so use AddNode to add children.
                if ((Kinds & BrowseNodeKinds.Branch) != BrowseNodeKinds.Branch)
                    return new Collection<BrowseNodeWithParent>();
                return _nodes;
            }
        }

        /// <summary>
        /// Parent.
        /// </summary>
        [CanBeNull]
        public BrowseNodeWithParent Parent { get; set; }

        /// <summary>
        /// This stores the style of node prior an update. When update is finished, it is restored.
        /// </summary>
        [CanBeNull]
        public BrowseNodeStyle TreeNodeStyleBackup { get; set; }

        /// <summary>
        /// if true the tree node is working on something in the background.
        /// </summary>
        public bool TreeNodeWorking { get; set; }

        /// <summary>
        /// Gets or sets the tree node's text.
        /// </summary>
        [CanBeNull]
        [LocalizationRequired]
        public string TreeNodeText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the result of the last <see cref="IBrowseable.GetChildren"/> method call is
        /// stored in the <see cref="Nodes"/> collection and
        /// whether to forbid showing this expand box until the update for this tree node succeeds.
        /// </summary>
        public bool TreeNodeDoNotBrowseBeforeExpand { get; set; }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Adds the "error messages for others".
        /// </summary>
        /// <param name="errorMessages">The error messages for others.</param>
        public void AddErrorMessageForOthers
            ([NotNull] IEnumerable<BrowseErrorMessage> errorMessages)
        {
            // We need to remember there was a change. Change notification will then accompany
            // the next call to EndUpdate(), when its changes have been actually stored
            // and thus change notification is more meaningful.
            if (AddErrorWithSpecificLevels(errorMessages) > 0)
                _errorMessageForOthersChanged = true;
        }

        /// <summary>
        /// Adds the node.
        /// </summary>
        /// <param name="nodeWithParent">The node.</param>
        /// <returns></returns>
        [NotNull]
        public BrowseNodeWithParent AddNode([NotNull] BrowseNodeWithParent nodeWithParent)
        {
            // The parent is set before the child is stored, so the child's NodePath and MatchNode
            // see it at once. The node is not removed from any earlier parent.
            nodeWithParent.Parent = this;
            _nodes.Add(nodeWithParent);
            return nodeWithParent;
        }

        [NotNull]
        public BrowseNodeWithParent AddNode
        (
            BrowseNodeKinds kinds,
            [NotNull] object node,
            bool manuallyAdded = false,
            bool canEdited = false,
            bool canDeleted = false
        )
        {
            BrowseNodeWithParent nodeWithParent = new BrowseNodeWithParent();
            nodeWithParent.Kinds = kinds;
            // Kinds is set before Node. Node is still null at that point, so children are not yet
            // involved.
            nodeWithParent.Node = node;
            nodeWithParent.IsManuallyAdded = manuallyAdded;
            nodeWithParent.CanEdited = canEdited;
            nodeWithParent.CanDeleted = canDeleted;
            return AddNode(nodeWithParent);
        }

        /// <summary>
        /// Unlike the object overload, this one defaults to a manual, editable and deletable node.
        /// </summary>
        [NotNull]
        public BrowseNodeWithParent AddNode
        (
            BrowseNodeKinds kinds,
            [NotNull] Type type,
            bool manuallyAdded = true,
            bool canEdited = true,
            bool canDeleted = true
        )
        {
            BrowseNodeWithParent nodeWithParent = new BrowseNodeWithParent();
            nodeWithParent.Kinds = kinds;
            // The Node stays null, and the type stands in for it in GetNodeType and IsTemporary.
            nodeWithParent._temporaryType = type;
            nodeWithParent.IsManuallyAdded = manuallyAdded;
            nodeWithParent.CanEdited = canEdited;
            nodeWithParent.CanDeleted = canDeleted;
            return AddNode(nodeWithParent);
        }

        /// <summary>
        /// Ends the update.
        /// </summary>
        /// <param name="updateGuid">The update unique id.</param>
        /// <param name="errorMessageForBranches">The error for branches.</param>
        /// <param name="errorMessageForLeaves">The error for leaves.</param>
        /// <returns></returns>
        public bool EndUpdate
        (
            [NotNull] Guid[] updateGuid, [NotNull] BrowseErrorCollection errorMessageForBranches,
            [NotNull] BrowseErrorCollection errorMessageForLeaves
        )
        {
            // A change recorded by AddErrorMessageForOthers or StartUpdate is reported here and
            // then cleared. It counts towards the result even when neither update below matches.
            bool anythingChanged = _errorMessageForOthersChanged;
            _errorMessageForOthersChanged = false;

            // Branches
            if (TestUpdate(KindIndex.Branches, updateGuid[0]))
            {
                // Branch errors from the previous update are replaced, not accumulated. Clearing
                // them counts as a change, so a node that recovers from an error still reports a
                // change.
                bool errorBranchesChanged = (_errorMessages.ClearErrors(BrowseErrorKind.Branch) > 0);
                bool errorBranchesAdded = (AddErrorWithSpecificLevels(errorMessageForBranches) > 0);
                if (errorBranchesAdded || errorBranchesChanged)
                {
                    anythingChanged = true;
                }
                // Clearing the GUID marks the branch update as idle. Any later result carrying the
                // same GUID is then ignored.
                _updateGuid[0] = Guid.Empty;
                // The branches only count as updated when no error was stored. A failed update
                // keeps _isUpdated false. StartUpdate then refuses to start a new branch update
                // until the branch errors are cleared, unless the update is forced.
                _isUpdated[0] = !errorBranchesAdded;
            }

            // Leaves
            if (TestUpdate(KindIndex.Leaves, updateGuid[1]))
            {
                // The leaf errors follow the same rules as the branch errors above.
                bool errorLeavesChanged = (_errorMessages.ClearErrors(BrowseErrorKind.Leaf) > 0);
                bool errorLeavesAdded = (AddErrorWithSpecificLevels(errorMessageForLeaves) > 0);
                if (errorLeavesAdded || errorLeavesChanged)
                {
                    anythingChanged = true;
                }
                _updateGuid[1] = Guid.Empty;
                _isUpdated[1] = !errorLeavesAdded;
            }

            return anythingChanged;
        }
        
        /// <summary>
        /// Ends the branch / leaf update.
        /// </summary>
        public void EndUpdate()
        {   
            // Builds the set of kinds that are still being updated: the kinds whose update GUID is
            // Guid.Empty are removed from All.
            BrowseNodeKinds kinds = BrowseNodeKinds.All;

            if (_updateGuid[(int)KindIndex.Branches] == Guid.Empty)
            {
                kinds &= ~BrowseNodeKinds.Branch;
            }
            if (_updateGuid[(int)KindIndex.Leaves] == Guid.Empty)
            {
                kinds &= ~BrowseNodeKinds.Leaf;
            }
            // Only runs when at least one kind has gone idle.
            if (kinds != BrowseNodeKinds.All)
            {
                if (_callBacks.Count > 0)
                {
                    List<BrowseNodeWithParent.CallBack> callBacksToDelete = new List<BrowseNodeWithParent.CallBack>();
                    foreach (BrowseNodeWithParent.CallBack callBack in _callBacks)
                    {
                        // A callback is due once none of its kinds is still being updated. A
                        // callback with Kinds None always matches this test.
                        if (callBack != null && (callBack.Kinds & kinds) == BrowseNodeKinds.None)
                        {
                            callBacksToDelete.Add(callBack);
                        }
                    }
                    // Due callbacks are removed from _callBacks before any of them is invoked.
                    // This avoids changing the list while it is enumerated, and lets a callback
                    // register a new one on this node without it being removed straight away.
                    foreach (BrowseNodeWithParent.CallBack callBack in callBacksToDelete)
                    {
                        if (callBack != null)
                        {
                            _callBacks.Remove(callBack);
                        }
                    }
                    foreach (BrowseNodeWithParent.CallBack callBack in callBacksToDelete)
                    {
                        if (callBack != null)
                        {
                            // The second argument is always false on this path.
                            callBack.CallBackMethod(callBack.CallPrms, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> instances are considered equal.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>
        /// true if the objects are equal; otherwise, false.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override bool Equals([CanBeNull] object obj)
        {
            BrowseNodeWithParent other = obj as BrowseNodeWithParent;
            if (other == null)
            {
                return false;
            }
            return MatchNodePath(other.NodePath);
        }

        /// <summary>
        /// Finds the node with the node matching the node path passed in.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        [CanBeNull]
        public BrowseNodeWithParent FindNode([CanBeNull] object node)
        {
            foreach (BrowseNodeWithParent nodeWithParent in _nodes)
            {
                if (nodeWithParent == null)
                    continue;

                // Matching uses this node as the parent of the candidate child.
                if (MatchNode(Node, node, nodeWithParent.Node))
                    return nodeWithParent;
            }
            return null;
        }

        /// <summary>
        /// Finds the node with the node and kind.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="kinds">The kinds.</param>
        /// <returns></returns>
        [CanBeNull]
        public BrowseNodeWithParent FindNode([CanBeNull] object node, BrowseNodeKinds kinds)
        {
            foreach (BrowseNodeWithParent nodeWithParent in _nodes)
            {
                if (nodeWithParent == null)
                    continue;

                // The kinds must be equal exactly. A node with Branch and Leaf is not found when
                // only Branch is asked for.
                if (nodeWithParent.Kinds != kinds)
                    continue;

                if (MatchNode(Node, node, nodeWithParent.Node))
                    return nodeWithParent;
            }
            return null;
        }

        /// <summary>
        /// Finds the node withs specified node path.
        /// </summary>
        /// <param name="nodePath">The node path.</param>
        /// <returns></returns>
        [CanBeNull]
        public BrowseNodeWithParent FindNodePath([NotNull] IEnumerable<object> nodePath)
        {
            BrowseNodeWithParent nodeWithParent = this;
            // Each element of the path is a child of the previous one, starting under this node.
            // The node itself is not part of the path. An empty path returns this node.
            foreach (object node in nodePath)
            {
                nodeWithParent = nodeWithParent.FindNode(node);
                if (nodeWithParent == null)
                    return null;
            }
            return nodeWithParent;
        }

        /// <summary>
        /// Finds node paths.
        /// </summary>
        /// <param name="nodePaths">The node paths.</param>
        /// <returns></returns>
        [NotNull]
        public Collection<BrowseNodeWithParent> FindNodePaths
        (
            [NotNull] IEnumerable<IEnumerable<object>> nodePaths
        )
        {
            Collection<BrowseNodeWithParent> result = new Collection<BrowseNodeWithParent>();
            foreach (IEnumerable<object> nodePath in nodePaths)
            {
                // Null paths and paths that are not found are skipped, so the result can be
                // shorter than the input.
                if (nodePath == null)
                    continue;

                BrowseNodeWithParent nodeWithParent = FindNodePath(nodePath);
                if (nodeWithParent != null)
                {
                    result.Add(nodeWithParent);
                }
            }
            return result;
        }

        /// <summary>
        /// Formats the node with the presentation's format.
        /// </summary>
        /// <param name="browsePresentation">Browse presentation.</param>
        /// <param name="nodePresentation">The node presentation.</param>
        /// <param name="fullPath">if set to <c>true</c> [full path].</param>
        /// <param name="view">The view.</param>
        /// <returns></returns>
        [NotNull]
        [LocalizationRequired]
        public string Format
        (
            [NotNull] IBrowsePresentation browsePresentation,
            [NotNull] INodePresentation nodePresentation,
            bool fullPath,
            BrowseNodesFormViews view
        )
        {
            if (fullPath)
            {
                return ConvertToDisplayString(browsePresentation, nodePresentation, NodePath);
            }
            return GetNodeDisplayName(browsePresentation, nodePresentation, Node, view, this);
        }

        /// <summary>
        /// Gets the hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // This code has to be fast
            int hashCode = 0;

            // NodePath builds a new list up to the root on every call.
            IEnumerable<object> nodePath = NodePath;
            {
                // Iterate through the object in nodePath
                foreach (object node in nodePath)
                {
                    if (node != null)
                    {
                        // Get the hashcode of the new object.
                        int nodeHashCode = node.GetHashCode();

                        // Combine the hashcodes of the nodes using XOR.
                        if (hashCode == 0)
                            hashCode = nodeHashCode;
                        else
                            hashCode ^= nodeHashCode;
                    }
                }
            }
            return hashCode;
        }

        /// <summary>
        /// Gets the filter.
        /// </summary>
        /// <param name="nodePresentation">The node presentation.</param>
        /// <param name="kind">The kind.</param>
        /// <param name="loadDefaultFilter">if set to <c>true</c>, load default filter.</param>
        /// <param name="predefinedFilters">The predefined filters.</param>
        /// <returns></returns>
        [CanBeNull]
        public object GetFilter
        (
            [NotNull] INodePresentation nodePresentation,
            KindIndex kind,
            bool loadDefaultFilter,
            [CanBeNull] Dictionary<object, object>[] predefinedFilters
        )
        {
            object newFilter;
            // The predefined filter is used only once, while no filter has been browsed or set and
            // no default was requested. A null entry counts as no filter.
            if (!_filterIsBrowsed[(int)kind] && !loadDefaultFilter && Node != null
                && predefinedFilters != null && predefinedFilters[(int)kind].TryGetValue(Node, out newFilter)
                && newFilter != null)
            {
                _filter[(int)kind] = newFilter;
                _filterIsBrowsed[(int)kind] = true;
            }
            // This also runs when loadDefaultFilter is true, so the stored filter is always
            // replaced. With a null Node the filter stays null and the default is asked for again
            // on the next call.
            if (!_filterIsBrowsed[(int)kind] || loadDefaultFilter)
            {
                _filter[(int)kind] = null;
                if (Node != null)
                {
                    switch (kind)
                    {
                        case KindIndex.Branches:
                            _filter[(int)kind] = nodePresentation.GetDefaultBranchFilter(Node);
                            break;
                        case KindIndex.Leaves:
                            _filter[(int)kind] = nodePresentation.GetDefaultLeafFilter(Node);
                            break;
                    }
                    _filterIsBrowsed[(int)kind] = true;
                }
            }
            return _filter[(int)kind];
        }

        /// <summary>
        /// Gets the type of the node.
        /// </summary>
        /// <returns></returns>
        [CanBeNull]
        public Type GetNodeType()
        {
            if (_temporaryType != null)
                return _temporaryType;
            if (Node == null)
                return null;
            return Node.GetType();
        }

        /// <summary>
        /// Gets the number of viewed children that are branches and leaves.
        /// </summary>
        [NotNull]
        public int[] GetNumberOfChildrenThatAreViewed()
        {
            // -1 means "not known". Non-branches have no children, and kinds that are not updated
            // are not counted.
            if ((Kinds & BrowseNodeKinds.Branch) != BrowseNodeKinds.Branch)
                return new[] { -1, -1 };

            // If current node is not updated then don't count anything
            int[] result = new[] {_isUpdated[0]?0:-1, _isUpdated[1]?0:-1};

            foreach (BrowseNodeWithParent nodeWithParent in _nodes)
            {
                if (nodeWithParent == null)
                    continue;

                if (!nodeWithParent.CanViewed)
                    continue;

                // A child with both Branch and Leaf counts once in each slot.
                if (result[0] >= 0 && (nodeWithParent.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                {
                    result[0]++;
                }
                if (result[1] >= 0 && (nodeWithParent.Kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
                {
                    result[1]++;
                }
            }
            return result;
        }

        /// <summary>
        /// Determines whether this node has a set filter.
        /// </summary>
        /// <param name="nodePresentation">The node presentation.</param>
        /// <param name="kinds">The kind.</param>
        /// <returns>
        ///   <c>true</c> if the specified filter kinds is applied; otherwise, <c>false</c>.
        /// </returns>
        public bool IsFilterApplied([NotNull] INodePresentation nodePresentation, BrowseNodeKinds kinds)
        {
            // Leaf is checked even when Branch already returned true, since the result is an OR.
            bool modifies = false;
            if ((kinds & BrowseNodeKinds.Branch) != 0)
                modifies = IsFilterApplied(nodePresentation, KindIndex.Branches);
            if ((kinds & BrowseNodeKinds.Leaf) != 0)
                modifies |= IsFilterApplied(nodePresentation, KindIndex.Leaves);
            return modifies;
        }

        /// <summary>
        /// Determines whether this node has a set filter.
        /// </summary>
        /// <param name="nodePresentation">The node presentation.</param>
        /// <param name="kind">The kind.</param>
        /// <returns>
        ///   <c>true</c> if the specified filter kind is applied; otherwise, <c>false</c>.
        /// </returns>
        public bool IsFilterApplied([NotNull] INodePresentation nodePresentation, KindIndex kind)
        {
            // Without a browsed filter or a Node, nothing counts as applied. Otherwise the filter
            // is applied when it differs from the default by object.Equals.
            if (_filterIsBrowsed[(int)kind] && Node != null)
            {
                switch (kind)
                {
                    case KindIndex.Branches:
                        return !Equals(_filter[(int)kind], nodePresentation.GetDefaultBranchFilter(Node));
                    case KindIndex.Leaves:
                        return !Equals(_filter[(int)kind], nodePresentation.GetDefaultLeafFilter(Node));
                }
            }
            return false;
        }

        /// <summary>
        /// Is the node updated?
        /// </summary>
        /// <returns></returns>
        public bool IsUpdated(BrowseNodeKinds kinds)
        {
            // Kinds that are not asked for do not count, so None returns true.
            bool update = true;
            if ((kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                update &= _isUpdated[(int)KindIndex.Branches];
            if ((kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
                update &= _isUpdated[(int)KindIndex.Leaves];
            return update;
        }

        /// <summary>
        /// Gets the error messages
        /// </summary>
        /// <param name="maxCount">Maximum number of messages.</param>
        /// <returns></returns>
        [CanBeNull]
        [LocalizationRequired]
        public string GetErrorMessages(int maxCount)
        {
            string resultString = null;
            // The loop walks from the newest message backwards and prepends each text, so the
            // result keeps the original order but holds only the newest maxCount messages.
            // Example: texts m1, m2, m3 with maxCount 2 give "m2" and "m3" on separate lines.
            // maxCount 0 returns null, and a negative value never reaches 0, so every message is
            // kept.
            for (int index = _errorMessages.Count - 1; index >= 0; index--)
            {
                BrowseErrorMessage message = _errorMessages[index];
                // The check is on Message, but the text used is MessageText.
                if (message == null || message.Message == null)
                    continue;
                if (maxCount == 0) break;
                if (resultString == null)
                {
                    resultString = message.MessageText;
                }
                else
                {
                    resultString = message.MessageText + _errorMessageSeparator + resultString;
                }
                maxCount--;
            }
            return resultString;
        }

        /// <summary>
        /// Gets the error messages.
        /// </summary>
        /// <returns></returns>
        [NotNull]
        public List<Exception> GetErrorMessages()
        {
            List<Exception> result = new List<Exception>();
            if (_errorMessages.Count > 0)
            {
                foreach (BrowseErrorMessage message in _errorMessages)
                {
                    // Messages without an exception are wrapped, so the caller always gets one
                    // exception per stored message.
                    result.Add(message.Exception ?? new BrowseNodesException(message));
                }
            }
            return result;
        }

        /// <summary>
        /// Determines wheter the <see cref="Node"/> value matches a specified node, from browseable's point of view.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public bool MatchNode([CanBeNull] object node)
        {
            object parentNode = (Parent == null) ? null : Parent.Node;
            return MatchNode(parentNode, node, Node);
        }

        /// <summary>
        /// Function to determine if node path matches.
        /// </summary>
        /// <param name="nodePath"></param>
        /// <returns></returns>
        public bool MatchNodePath([NotNull] IEnumerable<object> nodePath)
        {
            return MatchNodePath(NodePath, nodePath);
        }

        /// <summary>
        /// Determines whether node paths a single node path match.
        /// </summary>
        /// <param name="nodePathA">The node path A.</param>
        /// <param name="nodePathB">The node path B.</param>
        /// <returns></returns>
        public static bool MatchNodePath([NotNull] IEnumerable<object> nodePathA, [NotNull] IEnumerable<object> nodePathB)
        {
            // Paths of different length never match. The counts are checked first, so the
            // ElementAt loop below stays in range.
            if (nodePathA.Count() != nodePathB.Count())
                return false;
            // Without a Browseable only plain Equals is used, element by element.
            if (Browseable == null)
                return Enumerable.SequenceEqual(nodePathA, nodePathB);
            // The first element is compared with a null parent. Each later element is compared
            // under the element before it in nodePathA.
            object parentNode = null;
            // Count and ElementAt enumerate the sequences again on every pass, so long or lazily
            // computed paths cost quadratic time.
            for (int index = 0; index < nodePathA.Count(); index++)
            {
                object node = nodePathA.ElementAt(index);
                if (MatchNode(parentNode, nodePathB.ElementAt(index), node) == false)
                    return false;
                parentNode = node;
            }
            return true;
        }

        /// <summary>
        /// Resets the error messages.
        /// </summary>
        public void ResetErrorMessage()
        {
            _errorMessages.Clear();
        }

        /// <summary>
        /// Only the updated flag is cleared. A running update GUID and any stored errors stay as
        /// they are.
        /// </summary>
        public void ResetIsUpdated(KindIndex kind)
        {
            _isUpdated[(int)kind] = false;
        }

        /// <summary>
        /// Resets the selectable.
        /// </summary>
        /// <param name="resetchildren">if set to <c>true</c> then the children will also be reset.</param>
        public void ResetSelectable(bool resetchildren)
        {
            IsSelectable = null;
            if (resetchildren)
            {
                foreach (BrowseNodeWithParent nodeWithParent in _nodes)
                {
                    if (nodeWithParent != null)
                        nodeWithParent.ResetSelectable(true);
                }
            }
        }

        /// <summary>
        /// Resets the selected status.
        /// </summary>
        /// <param name="resetchildren">if set to <c>true</c> then the children will also be reset.</param>
        public void ResetSelected(bool resetchildren)
        {
            IsSelected = false;
            if (resetchildren)
            {
                foreach (BrowseNodeWithParent nodeWithParent in _nodes)
                {
                    if (nodeWithParent != null)
                        nodeWithParent.ResetSelected(true);
                }
            }
        }

        /// <summary>
        /// Resets the CallBackMethod.
        /// </summary>
        /// <param name="id">The call back id.</param>
        public void ResetCallBack(Guid id)
        {
            // Returning right after the removal avoids enumerating a modified list, so only the
            // first callback with that id is removed.
            foreach (BrowseNodeWithParent.CallBack callBack in _callBacks)
            {
                if (callBack != null && callBack.Id == id)
                {
                    _callBacks.Remove(callBack);
                    return;
                }
            }
        }

        /// <summary>
        /// Resets the line call back.
        /// </summary>
        /// <param name="lineGuid">The line unique id.</param>
        /// <param name="children">if set to <c>true</c> then to reset children as well.</param>
        public void ResetLineCallBack(Guid lineGuid, bool children)
        {
            // The break is needed because _callBacks is changed inside the loop. Only one matching
            // callback per node is removed.
            foreach (BrowseNodeWithParent.CallBack callBack in _callBacks.Where(delegate(BrowseNodeWithParent.CallBack callBack)
                { return callBack != null; }).Where(delegate(BrowseNodeWithParent.CallBack callBack)
                { return callBack.CallPrms != null; }).Where(delegate(BrowseNodeWithParent.CallBack callBack)
                { return callBack.CallPrms.LineGuid == lineGuid; }))
            {
                _callBacks.Remove(callBack);
                break;
            }

            // Each child is handled under the same rule: at most one matching callback.
            if (children)
            {
                // Process children recursively
                foreach (BrowseNodeWithParent nodeWithParent in _nodes)
                {
                    if (nodeWithParent != null)
                        nodeWithParent.ResetLineCallBack(lineGuid, true);
                }
            }
        }

        /// <summary>
        /// Like ResetLineCallBack, this removes at most one callback per node, whichever comes
        /// first in the list and matches any of the given GUIDs.
        /// </summary>
        public void ResetLinesCallBack([NotNull] IEnumerable<Guid> lineGuids, bool children)
        {
            foreach (BrowseNodeWithParent.CallBack callBack in _callBacks.Where(delegate(BrowseNodeWithParent.CallBack callBack)
                { return callBack != null; }).Where(delegate(BrowseNodeWithParent.CallBack callBack)
                { return callBack.CallPrms != null; }).Where(delegate(BrowseNodeWithParent.CallBack callBack)
                { return lineGuids.Contains(callBack.CallPrms.LineGuid); }))
            {
                _callBacks.Remove(callBack);
                break;
            }

            if (children)
            {
                // Process children recursively
                foreach (BrowseNodeWithParent nodeWithParent in _nodes)
                {
                    if (nodeWithParent != null)
                        nodeWithParent.ResetLinesCallBack(lineGuids, true);
                }
            }
        }

        /// <summary>
        /// Resets the line unique id and calls the <see cref="ResetLineCallBack(Guid, bool)"/> if a line GUID existed.
        /// </summary>
        /// <param name="lineGuid"></param>
        public void GenerateNewLineGuid(ref Guid lineGuid)
        {
            // Reset callbacks of previous line guid to force a new line to happen.
            if (lineGuid != Guid.Empty)
            {
                // Callbacks waiting under the old line GUID are removed from this node and its
                // subtree, so their results are never delivered to the new line.
                ResetLineCallBack(lineGuid, true);
            }
            lineGuid = Guid.NewGuid();
        }

        /// <summary>
        /// Sets a callback.
        /// </summary>
        /// <param name="kinds">The kinds.</param>
        /// <param name="callBackMethod">The call back.</param>
        /// <param name="callBackParameters">The call back parameters.</param>
        /// <returns></returns>
        public Guid SetCallBack
        (
            BrowseNodeKinds kinds, [NotNull] BrowseNodesCallBackMethod callBackMethod,
            [CanBeNull] BrowseNodesCallBackParameters callBackParameters
        )
        {
            // The returned id is what ResetCallBack takes.
            Guid callBackId = Guid.NewGuid();
            _callBacks.Add
            (
                new CallBack(callBackMethod)
                {
                    CallPrms = callBackParameters,
                    Id = callBackId,
                    Kinds = kinds,
                }
            );
            return callBackId;
        }

        /// <summary>
        /// Sets the filter.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <param name="kind">The set kind.</param>
        public void SetFilter([CanBeNull] object filter, KindIndex kind)
        {
            // A null filter still counts as set, so GetFilter will not replace it with a
            // predefined or default filter.
            _filter[(int)kind] = filter;
            _filterIsBrowsed[(int)kind] = true;
        }

        /// <summary>
        /// Sets the node.
        /// </summary>
        /// <param name="browseable"></param>
        /// <param name="node">The node.</param>
        public void SetNode([NotNull] IBrowseable browseable, [CanBeNull] object node)
        {
            // Store the node type "in case we wanted to clear the node"
            Type type = GetNodeType();

            Node = node;
            if (node != null)
                _temporaryType = null;
            else if (_temporaryType == null)
                _temporaryType = type;

            // A new node invalidates everything derived from the old one: update state, errors,
            // images and cached selectability.
            _isUpdated[0] = false;
            _isUpdated[1] = false;
            ResetErrorMessage();
            _imageGuids = null;
            IsSelectable = null;
            if (node != null)
            {
                // Setting Kinds can already remove children if the Branch bit changes. Resetting
                // CannotBeBrowsed afterwards can then do the same again.
                Kinds = RetrieveKinds(browseable, ((Parent == null) ? null : Parent.Node), node);
            }
            // When it was already null, this assignment does nothing.
            CannotBeBrowsed = null;
        }

        /// <summary>
        /// Prepares this node for an update.
        /// </summary>
        /// <param name="kinds">The kinds.</param>
        /// <param name="forceUpdate"></param>
        /// <returns>The unique ID of the update.</returns>
        [NotNull]
        public Guid[] StartUpdate(BrowseNodeKinds kinds, bool forceUpdate)
        {
            Guid guid = Guid.NewGuid();
            // A kind that is not started is reported as Guid.Empty, which EndUpdate's TestUpdate
            // rejects. When both kinds start, they share the same GUID.
            Guid[] result = new[] { Guid.Empty, Guid.Empty };

            // Branches
            if ((kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
            {
                // Forcing first discards the updated state, so the check below cannot skip an
                // already updated kind.
                if (forceUpdate)
                {
                    _isUpdated[(int)KindIndex.Branches] = false;
                }
                if (_isUpdated[(int)KindIndex.Branches] == false)
                {
                    // The && binds tighter than ||. A forced update always starts. Otherwise it
                    // starts only when no branch update is running and no branch error is stored.
                    // A failed branch therefore stays failed until it is forced or its errors are
                    // cleared.
                    if (forceUpdate || _updateGuid[(int)KindIndex.Branches] == Guid.Empty
                        && _errorMessages.AnyErrors(BrowseErrorKind.Branch) == false)
                    {
                        _updateGuid[(int)KindIndex.Branches] = guid;
                        result[(int)KindIndex.Branches] = guid;
                    }
                }
            }

            // Leaves
            if ((kinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf)
            {
                if (forceUpdate)
                {
                    _isUpdated[(int)KindIndex.Leaves] = false;
                }
                if (_isUpdated[(int)KindIndex.Leaves] == false)
                {
                    if (forceUpdate || _updateGuid[(int)KindIndex.Leaves] == Guid.Empty
                        && _errorMessages.AnyErrors(BrowseErrorKind.Leaf) == false)
                    {
                        _updateGuid[(int)KindIndex.Leaves] = guid;
                        result[(int)KindIndex.Leaves] = guid;
                    }
                }
            }

            // Clear errors that are not important for local browser components.
            if (_errorMessages.ClearErrors(BrowseErrorKind.Other) > 0)
                _errorMessageForOthersChanged = true;

            return result;
        }

        /// <summary>
        /// Check if the update is okay or not.
        /// </summary>
        /// <param name="updateIndex"></param>
        /// <param name="updateGuid"></param>
        /// <returns></returns>
        public bool TestUpdate(KindIndex updateIndex, Guid updateGuid)
        {
            // Guid.Empty means "no update started". Rejecting it means an idle slot, which also
            // holds Guid.Empty, is never treated as a match.
            if (updateGuid.Equals(Guid.Empty))
                return false;
            return updateGuid.Equals(_updateGuid[(int)updateIndex]);
        }

        /// <summary>
        /// Returns the text of the node.
        /// </summary>
        /// <returns></returns>
        [LocalizationRequired]
        public override string ToString()
        {
            // A node without a Node shows the localized null-node text instead of throwing.
            if (Node == null)
                return BrowseNodesControl.GetMessage(null, BrowseNodesTextId.NullNodeDisplayName, null);
            return Node.ToString();
        }

        /// <summary>
        /// Removes the deleted child nodes of the given kinds that are neither selected nor contain selected nodes.
        /// </summary>
        /// <param name="kindsToRemove">The kinds to remove.</param>
        public void RemoveKinds(BrowseNodeKinds kindsToRemove)
        {
            List<BrowseNodeWithParent> nodesToRemove = new List<BrowseNodeWithParent>();
            foreach (BrowseNodeWithParent nodeWithParent in _nodes)
            {
                if (nodeWithParent == null || !nodeWithParent.IsDeleted)
                    continue;
                // Apart from All, the kinds must be equal exactly.
                if (kindsToRemove != BrowseNodeKinds.All && nodeWithParent.Kinds != kindsToRemove)
                    continue;
                // Deleted nodes that are still selected, or hold a selection, are kept so the
                // selection is not lost.
                if (!nodeWithParent.IsSelected && !nodeWithParent.HasSelected)
                    nodesToRemove.Add(nodeWithParent);
            }
            // Removal happens in a second loop because _nodes cannot change while it is
            // enumerated.
            foreach (BrowseNodeWithParent nodeWithParent in nodesToRemove)
            {
                _nodes.Remove(nodeWithParent);
            }
        }

        /// <summary>
        /// Updates the child nodes with the nodes that have been browsed.
        /// </summary>
        /// <param name="nodes">The browsed nodes.</param>
        /// <param name="hasChildren">For each browsed node, whether it has children.</param>
        /// <param name="kinds">The kinds.</param>
        /// <param name="selectableFilter">The selectable filter.</param>
        public void UpdateNodes
        (
            [CanBeNull] IEnumerable<object> nodes, [CanBeNull] bool[] hasChildren, BrowseNodeKinds kinds,
            [CanBeNull] Predicate<object> selectableFilter
        )
        {
            if (nodes == null)
                return;

            // hasChildren is aligned with the unfiltered nodes, index by index. If the array is
            // shorter than the list, the extra nodes count as having children, so they stay
            // browsable. Example: nodes [a, b, c] with hasChildren [true, false] marks only b as a
            // node without children.
            List<object> nodesWithoutChildren = new List<object>();
            bool hasChildrenKnown = (hasChildren != null);
            if (hasChildrenKnown)
            {
                // nodes is enumerated with Count and ElementAt on each pass, so it must give the
                // same sequence every time it is enumerated.
                for (int index = 0; index < nodes.Count(); index++)
                {
                    if (index < hasChildren.Length && !hasChildren[index])
                        nodesWithoutChildren.Add(nodes.ElementAt(index));
                }
            }

            // A browsed node rejected by selectableFilter is never matched or added here. An
            // existing child that matched it is handled as not found.
            List<object> newNodes = new List<object>(nodes);
            if (selectableFilter != null)
                newNodes = newNodes.FindAll(selectableFilter);

            foreach (BrowseNodeWithParent nodeWithParent in _nodes)
            {
                if (nodeWithParent == null)
                    continue;

                int foundIndex = -1;
                // The loop does not stop at the first match, so when several browsed nodes match,
                // the last one wins.
                for (int index = 0; index < newNodes.Count; index++)
                {
                    // Once this node's children came from the browseable, plain Equals is used.
                    // Otherwise Browseable.MatchNode decides, so a placeholder added by hand can
                    // be matched to its browsed counterpart.
                    if (WasLoadedThroughBrowseable)
                    {
                        if (Equals(newNodes[index], nodeWithParent.Node))
                            foundIndex = index;
                    }
                    else if (MatchNode(Node, nodeWithParent.Node, newNodes[index]))
                    {
                        foundIndex = index;
                    }
                }

                if (foundIndex >= 0)
                {
                    // The matched child takes the browsed instance and stops being a manual,
                    // editable or deleted entry, since the browseable now provides it.
                    nodeWithParent.Node = newNodes[foundIndex];
                    nodeWithParent.IsLastBrowsed = true;
                    nodeWithParent.WasLoadedThroughBrowseable = true;
                    nodeWithParent.IsManuallyAdded = false;
                    nodeWithParent.CanEdited = false;
                    nodeWithParent.CanDeleted = false;
                    nodeWithParent.IsDeleted = false;
                    if (hasChildrenKnown)
                        nodeWithParent.CannotBeBrowsed = nodesWithoutChildren.Contains(newNodes[foundIndex]);
                    // Kinds are OR'ed, so a node reached by both a branch and a leaf browse keeps
                    // both bits.
                    nodeWithParent.Kinds |= kinds;
                    nodeWithParent.ResetSelectable(false);
                    // Each browsed node is used for at most one existing child. Whatever remains
                    // in newNodes is added as new below.
                    newNodes.RemoveAt(foundIndex);
                }
                else if ((nodeWithParent.Kinds & kinds) != 0)
                {
                    // A child that was not found but shares the browsed kinds is handled in one of
                    // three ways. A manually added child stays but loses its last-browsed status.
                    // A child that had exactly these kinds also stays but loses that status, so
                    // CanViewed hides it. A child that has other kinds as well only loses these
                    // bits.
                    if (nodeWithParent.IsManuallyAdded)
                        nodeWithParent.IsLastBrowsed = false;
                    else if (nodeWithParent.Kinds == kinds)
                        nodeWithParent.IsLastBrowsed = false;
                    else
                        nodeWithParent.Kinds = nodeWithParent.Kinds & ~kinds;
                }
            }

            foreach (object node in newNodes)
            {
                if (node == null)
                    continue;

                // New nodes are never manual, editable or deletable, and IsLastBrowsed makes them
                // visible in CanViewed.
                BrowseNodeWithParent nodeWithParent = AddNode(kinds, node, false, false, false);
                if (hasChildrenKnown)
                    nodeWithParent.CannotBeBrowsed = nodesWithoutChildren.Contains(node);
                nodeWithParent.IsLastBrowsed = true;
            }
        }

        /// <summary>
        /// Adds the nodes of a node path under the given parent, reusing the existing ones.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="nodePath">The node path.</param>
        /// <param name="kinds">The kinds of the last node.</param>
        /// <param name="manuallyAdded">Whether the last node is manually added.</param>
        /// <param name="firstNodeMustExist">if set to <c>true</c>, the first node must already exist.</param>
        /// <returns>The node for the last element of the path.</returns>
        [CanBeNull]
        public static BrowseNodeWithParent AddNodePath
        (
            [CanBeNull] BrowseNodeWithParent parent, [CanBeNull] IEnumerable<object> nodePath, BrowseNodeKinds kinds,
            bool manuallyAdded, bool firstNodeMustExist = true
        )
        {
            if (nodePath == null)
                return null;

            BrowseNodeWithParent currentParent = parent;
            BrowseNodeWithParent nodeWithParent = null;
            bool isFirst = true;
            // The count is used to recognise the last element. Only the last element gets the
            // requested kinds and manual flag; the nodes before it are searched and created as
            // plain, non-manual branches.
            int remaining = nodePath.Count();
            bool nodeManuallyAdded = false;
            BrowseNodeKinds nodeKinds = BrowseNodeKinds.Branch;
            foreach (object node in nodePath)
            {
                // A null element throws. A null parent, either at the start or after a failed
                // step, returns null.
                if (node == null)
                    throw new InvalidOperationException(BrowseNodesControl.GetMessage(null, BrowseNodesTextId.ErrSelectedNodePathContainsNullNodeTextFormat, null));
                if (currentParent == null)
                    return null;

                // The last node gets the requested kinds.
                if (remaining <= 1)
                {
                    nodeManuallyAdded = manuallyAdded;
                    nodeKinds = kinds;
                }

                nodeWithParent = currentParent.FindNode(node, nodeKinds);
                // With firstNodeMustExist, the path must start at an existing child, and nothing
                // is created when it does not.
                if (isFirst && nodeWithParent == null && firstNodeMustExist)
                    return null;
                if (nodeWithParent == null)
                    nodeWithParent = currentParent.AddNode(nodeKinds, node, nodeManuallyAdded, nodeManuallyAdded, nodeManuallyAdded);

                remaining--;
                isFirst = false;
                currentParent = nodeWithParent;
            }
            // For an empty path, null is returned and nothing is created.
            return nodeWithParent;
        }

        /// <summary>
        /// Compares the kinds of two nodes.
        /// </summary>
        /// <param name="nodeX">The first node.</param>
        /// <param name="nodeY">The second node.</param>
        /// <param name="kindsMask">The kinds to take into account.</param>
        /// <returns></returns>
        public static int CompareNodeKinds([CanBeNull] BrowseNodeWithParent nodeX, [CanBeNull] BrowseNodeWithParent nodeY, BrowseNodeKinds kindsMask)
        {
            // Null sorts first, and two nulls are equal. The block below only runs when both nodes
            // are non-null.
            if (nodeX == null)
            {
                if (nodeY != null)
                    return -1;
            }
            else if (nodeY == null)
            {
                return 1;
            }

            if (nodeX != null)
            {
                BrowseNodeKinds kindsX = nodeX.Kinds & kindsMask;
                // The Leaf bit is dropped whenever another masked bit is set, so Branch|Leaf sorts
                // like Branch. The order then follows the numeric enum values.
                if ((kindsX & ~BrowseNodeKinds.Leaf) != 0)
                    kindsX &= ~BrowseNodeKinds.Leaf;
                BrowseNodeKinds kindsY = nodeY.Kinds & kindsMask;
                if ((kindsY & ~BrowseNodeKinds.Leaf) != 0)
                    kindsY &= ~BrowseNodeKinds.Leaf;
                if (kindsX != kindsY)
                    return (kindsX < kindsY) ? -1 : 1;
            }
            return 0;
        }

        /// <summary>
        /// Formats the node associated with an object.
        /// </summary>
        [NotNull]
        [LocalizationRequired]
        public static string Format
        (
            [NotNull] IBrowsePresentation browsePresentation,
            [NotNull] INodePresentation nodePresentation,
            [CanBeNull] object obj,
            bool fullPath,
            BrowseNodesFormViews view
        )
        {
            // Tree nodes and list items are unwrapped through their Tag first.
            BrowseNodeWithParent nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent == null)
                return BrowseNodesControl.GetMessage(null, BrowseNodesTextId.NullNodeWithParent, null);
            return nodeWithParent.Format(browsePresentation, nodePresentation, fullPath, view);
        }

        /// <summary>
        /// Gets the filter of the node associated with an object.
        /// </summary>
        [CanBeNull]
        public static object GetFilter
        (
            [NotNull] INodePresentation nodePresentation,
            KindIndex kind,
            [CanBeNull] object obj,
            bool loadDefault,
            [CanBeNull] Dictionary<object, object>[] predefinedFilters
        )
        {
            BrowseNodeWithParent nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent != null)
                return nodeWithParent.GetFilter(nodePresentation, kind, loadDefault, predefinedFilters);
            return null;
        }

        /// <summary>
        /// Gets the kinds of the node associated with an object.
        /// </summary>
        public static BrowseNodeKinds GetKinds([CanBeNull] object obj)
        {
            BrowseNodeWithParent nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent != null)
                return nodeWithParent.Kinds;
            return BrowseNodeKinds.None;
        }

        /// <summary>
        /// Gets the node paths of the manually added nodes.
        /// </summary>
        [NotNull]
        public static IEnumerable<IEnumerable<object>> GetManuallyAdded
        (
            [CanBeNull] BrowseNodeWithParent parent, BrowseNodeKinds anyFromKinds, BrowseNodeKinds requiredKinds, bool allLevels
        )
        {
            if (parent == null)
                return Enumerable.Empty<IEnumerable<object>>();

            List<IEnumerable<object>> result = new List<IEnumerable<object>>();
            AddManuallyAddedToList(result, parent, anyFromKinds, requiredKinds, allLevels);
            return result;
        }

        /// <summary>
        /// Gets the applied filters into a dictionary.
        /// </summary>
        public static void GetFilters
        (
            [NotNull] Dictionary<object, object> filters, [NotNull] INodePresentation nodePresentation,
            [CanBeNull] BrowseNodeWithParent parent, BrowseNodeKinds filterKinds, bool allLevels
        )
        {
            if (parent == null)
                return;

            AddFiltersToDictionary(nodePresentation, filters, parent, filterKinds, allLevels);
        }

        /// <summary>
        /// Gets the node associated with an object.
        /// </summary>
        [CanBeNull]
        public static object GetNode([CanBeNull] object obj)
        {
            BrowseNodeWithParent nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent != null)
                return nodeWithParent.Node;
            return null;
        }

        /// <summary>
        /// Gets the display name of a node.
        /// </summary>
        [LocalizationRequired]
        [NotNull]
        public static string GetNodeDisplayName
        (
            [NotNull] IBrowsePresentation browsePresentation,
            [NotNull] INodePresentation nodePresentation,
            [CanBeNull] object node,
            BrowseNodesFormViews view,
            [CanBeNull] BrowseNodeWithParent nodeWithParent = null
        )
        {
            // An explicit node wins over the node wrapper's Node. Without either, the name is the
            // empty string.
            object displayedNode = node ?? ((nodeWithParent == null) ? null : nodeWithParent.Node);
            if (displayedNode == null)
                return "";

            string displayName = nodePresentation.GetDisplayName(displayedNode, view);
            if (displayName != null)
                return displayName;

            // With a wrapper, its type is used, including a temporary type while Node is null. The
            // format string gets an empty type name when no type is known.
            Type type = (nodeWithParent == null) ? displayedNode.GetType() : nodeWithParent.GetNodeType();
            string format = BrowseNodesControl.GetMessage(browsePresentation, BrowseNodesTextId.UnknownNodeDisplayNameTextFormat, null);
            string typeName = (type != null) ? (nodePresentation.GetTypeName(type) ?? type.Name) : "";
            return string.Format(CultureInfo.CurrentCulture, format, typeName);
        }

        /// <summary>
        /// Gets the level of the node associated with an object.
        /// </summary>
        public static int GetNodeLevel([CanBeNull] object obj)
        {
            BrowseNodeWithParent nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent != null)
                return nodeWithParent.Level;
            // -1 means there is no node wrapper, since a root is level 0.
            return -1;
        }

        /// <summary>
        /// Gets the node path of the node associated with an object.
        /// </summary>
        [NotNull]
        public static IEnumerable<object> GetNodePath([CanBeNull] object obj)
        {
            // Same as GetNodeWithParent. An unknown object gives an empty path, not null.
            object tag = GetTag(obj);
            BrowseNodeWithParent nodeWithParent = tag as BrowseNodeWithParent;
            if (nodeWithParent != null)
                return nodeWithParent.NodePath;
            return Enumerable.Empty<object>();
        }

        /// <summary>
        /// Converts a node path to a display string.
        /// </summary>
        [LocalizationRequired]
        [NotNull]
        public static string ConvertToDisplayString
        (
            [NotNull] IBrowsePresentation browsePresentation,
            [NotNull] INodePresentation nodePresentation,
            [NotNull] IEnumerable<object> nodePath
        )
        {
            List<string> elements = new List<string>();
            foreach (object node in nodePath)
            {
                string element;
                if (node == null)
                {
                    // The null-node format gets an empty string as its argument.
                    element = string.Format(CultureInfo.CurrentCulture,
                        BrowseNodesControl.GetMessage(browsePresentation, BrowseNodesTextId.NullNodeDisplayNameInPathTextFormat, null),
                        "");
                }
                else
                {
                    Type type = node.GetType();
                    // The type name falls back to a localized text built from the CLR type name.
                    string typeName = nodePresentation.GetTypeName(type)
                        ?? BrowseNodesControl.GetMessage(browsePresentation, BrowseNodesTextId.UnknownTypeNameTextFormat, new object[] { type.Name });
                    string displayName = nodePresentation.GetDisplayName(node, BrowseNodesFormViews.None);
                    element = string.Format(CultureInfo.CurrentCulture,
                        BrowseNodesControl.GetMessage(browsePresentation, BrowseNodesTextId.NodeBrowseNameInPathTextFormat, null),
                        typeName, displayName);
                }
                elements.Add(element);
            }
            // BrowsePath joins the elements.
            return new BrowsePath(elements).ToString();
        }

        /// <summary>
        /// Gets the type of the node associated with an object.
        /// </summary>
        [CanBeNull]
        public static Type GetNodeType([CanBeNull] object obj)
        {
            BrowseNodeWithParent nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent != null)
                return nodeWithParent.GetNodeType();
            return null;
        }

        /// <summary>
        /// Gets the node associated with an object, such as a tree node or list view item.
        /// </summary>
        [CanBeNull]
        public static BrowseNodeWithParent GetNodeWithParent([CanBeNull] object obj)
        {
            return GetTag(obj) as BrowseNodeWithParent;
        }

        /// <summary>
        /// Determines whether a node is selectable.
        /// </summary>
        public static bool GetIsNodeSelectable
        (
            [NotNull] IBrowseable browseable, [CanBeNull] object parentNode, [CanBeNull] object node,
            [CanBeNull] Predicate<object> selectableFilter
        )
        {
            // A null filter makes every node non-selectable. It does not mean "no filtering".
            if (selectableFilter == null)
                return false;
            if (node == null)
                return false;
            // Both the browseable and the filter must agree.
            bool selectable = browseable.IsSelectable(parentNode, node) && selectableFilter(node);
            return selectable;
        }

        /// <summary>
        /// Determines whether the node associated with an object is selectable, and caches the result.
        /// </summary>
        public static bool GetSelectable
        (
            [NotNull] IBrowseable browseable, [CanBeNull] object obj, BrowseNodeKinds allowedKinds,
            [CanBeNull] Predicate<object> selectableFilter
        )
        {
            BrowseNodeWithParent nodeWithParent = GetNodeWithParent(obj);
            if (nodeWithParent == null)
                return false;

            // The result is cached in IsSelectable. The cache is cleared by ResetSelectable,
            // SetNode and UpdateNodes, so a changed filter or allowed kinds only take effect after
            // one of these.
            if (nodeWithParent.IsSelectable == null)
            {
                // A null Node returns false without caching it, so the check runs again once a
                // node is set.
                if (nodeWithParent.Node == null)
                    return false;
                nodeWithParent.IsSelectable = (nodeWithParent.Kinds & allowedKinds) != 0
                    && GetIsNodeSelectable(browseable, (nodeWithParent.Parent == null) ? null : nodeWithParent.Parent.Node,
                        nodeWithParent.Node, selectableFilter);
            }
            return nodeWithParent.IsSelectable.Value;
        }

        /// <summary>
        /// Gets the tag of a tree node or list view item, or the object itself.
        /// </summary>
        [CanBeNull]
        public static object GetTag([CanBeNull] object obj)
        {
            // Objects that are neither a TreeNode nor a ListViewItem are returned unchanged, so a
            // BrowseNodeWithParent can be passed directly.
            object tag = obj;
            TreeNode treeNode = obj as TreeNode;
            if (treeNode != null)
            {
                tag = treeNode.Tag;
            }
            else
            {
                ListViewItem listViewItem = obj as ListViewItem;
                if (listViewItem != null)
                    tag = listViewItem.Tag;
            }
            return tag;
        }

        /// <summary>
        /// Retrieves the kinds of a node from the browseable.
        /// </summary>
        public static BrowseNodeKinds RetrieveKinds([NotNull] IBrowseable browseable, [CanBeNull] object parentNode, [CanBeNull] object node)
        {
            if (node == null)
                return BrowseNodeKinds.None;
            // A node can be both a branch and a leaf. A null node has no kinds and the browseable
            // is not asked.
            return (browseable.IsBranch(parentNode, node) ? BrowseNodeKinds.Branch : BrowseNodeKinds.None)
                | (browseable.IsLeaf(parentNode, node) ? BrowseNodeKinds.Leaf : BrowseNodeKinds.None);
        }

        /// <summary>
        /// Official value.
        /// </summary>
        [NotNull]
        private readonly List<CallBack> _callBacks = new List<CallBack>();

        /// <summary>
        /// Whether the filter has been browsed or set.
        /// </summary>
        [NotNull]
        private readonly bool[] _filterIsBrowsed = new bool[2];

        /// <summary>
        /// Error messages.
        /// </summary>
        [NotNull]
        private readonly BrowseErrorCollection _errorMessages = new BrowseErrorCollection();

        /// <summary>
        /// Error message separator.
        /// </summary>
        [NotNull]
        private readonly string _errorMessageSeparator = Environment.NewLine;

        /// <summary>
        /// The filter being set or browsed.
        /// </summary>
        [NotNull]
        private readonly object[] _filter = new object[2];

        /// <summary>
        /// Are the leaves and branches updated.
        /// </summary>
        [NotNull]
        private readonly bool[] _isUpdated = new[]{false, false};

        /// <summary>
        /// The nodes.
        /// </summary>
        [NotNull]
        private readonly Collection<BrowseNodeWithParent> _nodes = new Collection<BrowseNodeWithParent>();

        /// <summary>
        /// The unique update ids, if not set we are idle.
        /// </summary>
        [NotNull]
        private readonly Guid[] _updateGuid = new[] { Guid.Empty, Guid.Empty };

        /// <summary>
        /// Objects that are returned when nodes are not valid.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public static object NoValidNode = new object();

        /// <summary>
        /// A pending notification, removed either by id or line GUID, or when EndUpdate finds all
        /// its kinds idle.
        /// </summary>
        public class CallBack
        {
            public CallBack([NotNull] BrowseNodesCallBackMethod callBackmethod)
            {
                CallBackMethod = callBackmethod;
            }

            [NotNull]
            public BrowseNodesCallBackMethod CallBackMethod { get; private set; }

            public BrowseNodeKinds Kinds { get; set; }

            [CanBeNull]
            public BrowseNodesCallBackParameters CallPrms { get; set; }

            public Guid Id { get; set; }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Resets the update state, or removes the child nodes, after the browsability or the branch kind has changed.
        /// </summary>
        private void AfterCannotBeBrowsedChangedOrBranchChanged()
        {
            // Runs whenever the branch bit or CannotBeBrowsed changes. A branch that may still be
            // browsed only needs its update flags reset so that it is browsed again. In every
            // other case the children no longer belong here and are removed.
            bool resetUpdated = false;
            if ((CannotBeBrowsed == null || !CannotBeBrowsed.Value) && (Kinds & BrowseNodeKinds.Branch) != 0)
            {
                resetUpdated = true;
            }
            else
            {
                Collection<BrowseNodeWithParent> nodesToRemove = new Collection<BrowseNodeWithParent>();
                foreach (BrowseNodeWithParent nodeWithParent in _nodes)
                {
                    if (nodeWithParent == null)
                        continue;
                    // Manually added children survive only while this node is still a branch. Once
                    // the branch bit is gone, they are removed like any other child.
                    if (nodeWithParent.IsManuallyAdded && (Kinds & BrowseNodeKinds.Branch) != 0)
                        continue;

                    // Selected nodes are only soft deleted.
                    if (nodeWithParent.IsSelected || nodeWithParent.HasSelected)
                    {
                        nodeWithParent.IsDeleted = true;
                    }
                    else
                    {
                        nodesToRemove.Add(nodeWithParent);
                        // Hard removal changes what the node holds, so both update flags are reset
                        // further down and the next browse starts fresh.
                        resetUpdated = true;
                    }
                }
                // Removal happens in a second loop because removing items from _nodes while
                // enumerating it would throw.
                foreach (BrowseNodeWithParent nodeWithParent in nodesToRemove)
                {
                    _nodes.Remove(nodeWithParent);
                }
            }

            if (resetUpdated)
            {
                ResetIsUpdated(KindIndex.Branches);
                ResetIsUpdated(KindIndex.Leaves);
            }
        }

        /// <summary>
        /// Adds the error with the specific level.
        /// </summary>
        /// <param name="errorMessages">The error messages.</param>
        /// <returns></returns>
        private int AddErrorWithSpecificLevels([NotNull] IEnumerable<BrowseErrorMessage> errorMessages)
        {
            int numberOfErrorsAdded = 0;
            foreach (BrowseErrorMessage message in errorMessages)
            {
                // Only code contract violations and browsing exceptions are stored. Other levels
                // are skipped and not counted, so the return value counts stored messages only.
                if (message == null) continue;
                switch (message.Level)
                {
                    case BrowseErrorLevel.CodeContractViolation:
                    case BrowseErrorLevel.BrowsingException:
                        break;

                    default:
                        continue;
                }
                _errorMessages.Add(message);
                numberOfErrorsAdded++;
            }
            return numberOfErrorsAdded;
        }

        /// <summary>
        /// Adds the manually added to list.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="parent"></param>
        /// <param name="anyFromKinds">The any from kinds.</param>
        /// <param name="requiredKinds">The required kinds.</param>
        /// <param name="allLevels">if set to <c>true</c> includes all levels.</param>
        private static void AddManuallyAddedToList
        (
            [NotNull] ICollection<IEnumerable<object>> list, [CanBeNull] BrowseNodeWithParent parent, BrowseNodeKinds anyFromKinds,
            BrowseNodeKinds requiredKinds, bool allLevels
        )
        {
            if (parent == null)
                return;

            foreach (BrowseNodeWithParent nodeWithParent in parent.Nodes)
            {
                if (nodeWithParent == null)
                    continue;
                // Hidden and deleted nodes stop the descent. The check allows nodes that are only
                // ancestors of manual ones through, but only nodes that are themselves manual are
                // listed.
                if (!nodeWithParent.CanAddToManuallyAdded)
                    continue;
                // A node is listed when it has any of anyFromKinds and all of requiredKinds.
                if ((nodeWithParent.Kinds & anyFromKinds) != 0
                    && ((nodeWithParent.Kinds & requiredKinds) == requiredKinds)
                    && nodeWithParent.IsManuallyAdded)
                {
                    list.Add(nodeWithParent.NodePath);
                }
                if (allLevels && (nodeWithParent.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                {
                    AddManuallyAddedToList(list, nodeWithParent, anyFromKinds, requiredKinds, allLevels);
                }
            }
        }

        /// <summary>
        /// Adds the filter to a dictionary.
        /// </summary>
        /// <param name="nodePresentation">The node presentation.</param>
        /// <param name="dictionary">The dictionary.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="filterKinds">The kind.</param>
        /// <param name="allLevels">if set to <c>true</c> includes all levels.</param>
        private static void AddFiltersToDictionary
        (
            [NotNull] INodePresentation nodePresentation, [NotNull] IDictionary<object, object> dictionary,
            [CanBeNull] BrowseNodeWithParent parent, BrowseNodeKinds filterKinds, bool allLevels
        )
        {
            if (parent == null)
                return;

            foreach (BrowseNodeWithParent nodeWithParent in parent.Nodes)
            {
                if (nodeWithParent == null)
                    continue;
                if (!nodeWithParent.CanAddToFilters)
                    continue;

                // Only filters that differ from the default are collected. GetFilter with
                // loadDefaultFilter false keeps the stored filter.
                if ((filterKinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch
                    && nodeWithParent.IsFilterApplied(nodePresentation, BrowseNodeKinds.Branch))
                {
                    object filter = nodeWithParent.GetFilter(nodePresentation, KindIndex.Branches, false, null);
                    if (filter != null && nodeWithParent.Node != null)
                    {
                        // Filters are keyed by Node. Branch and leaf filters of one node share a
                        // key, so the leaf filter overwrites the branch filter.
                        if (dictionary.ContainsKey(nodeWithParent.Node))
                        {
                            // When multiple instances of a same node are added, there is no way for the parent
                            // to determine which filter to use; the last one wins.
                            dictionary[nodeWithParent.Node] = filter;
                        }
                        else
                        {
                            dictionary.Add(nodeWithParent.Node, filter);
                        }
                    }
                }
                if ((filterKinds & BrowseNodeKinds.Leaf) == BrowseNodeKinds.Leaf
                    && nodeWithParent.IsFilterApplied(nodePresentation, BrowseNodeKinds.Leaf))
                {
                    object filter = nodeWithParent.GetFilter(nodePresentation, KindIndex.Leaves, false, null);
                    if (filter != null && nodeWithParent.Node != null)
                    {
                        if (dictionary.ContainsKey(nodeWithParent.Node))
                        {
                            // When multiple instances of a same node are added, there is no way for the parent
                            // to determine which filter to use; the last one wins.
                            dictionary[nodeWithParent.Node] = filter;
                        }
                        else
                        {
                            dictionary.Add(nodeWithParent.Node, filter);
                        }
                    }
                }
                // The descent only continues through children that pass CanAddToFilters.
                if (allLevels && (nodeWithParent.Kinds & BrowseNodeKinds.Branch) == BrowseNodeKinds.Branch)
                {
                    AddFiltersToDictionary(nodePresentation, dictionary, nodeWithParent, filterKinds, allLevels);
                }
            }
        }

        /// <summary>
        /// Determines wheter the <paramref name="nodeA"/> value matches <paramref name="nodeB"/>,
        /// from <see cref="Browseable"/>'s point of view.
        /// </summary>
        /// <param name="parentNodeB">The node that is the parent of node B.</param>
        /// <param name="nodeA">The node A.</param>
        /// <param name="nodeB">The node B.</param>
        /// <returns></returns>
        private static bool MatchNode([CanBeNull] object parentNodeB, [CanBeNull] object nodeA, [CanBeNull] object nodeB)
        {
            // Two nulls match, and null never matches a non-null node. The null checks come first,
            // so Browseable.MatchNode is only called with two non-null nodes.
            if (nodeA == null)
            {
                if (nodeB == null)
                    return true;
                return false;
            }

            // nodeA is not null below this line.
            if (nodeB == null)
                return false;
            if (Browseable == null)
                return Equals(nodeA, nodeB);

            return Browseable.MatchNode(parentNodeB, nodeA, nodeB);
        }

        #endregion Private Methods

        /// <summary>
        /// Determines the kind of filter.
        /// </summary>
        public enum KindIndex
        {
            /// <summary>
            /// The index of the filter of branches.
            /// </summary>
            Branches,

            /// <summary>
            /// The index of the filter of leaves
            /// </summary>
            Leaves,
        }
    }
}
