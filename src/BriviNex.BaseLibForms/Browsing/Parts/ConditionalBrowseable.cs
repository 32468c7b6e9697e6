using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Browsing.Parts
{
    /// <summary>
    /// Delegates browsing to one of two <see cref="IBrowseable"/> instances, depending on the type of the node involved.
    /// </summary>
    internal class ConditionalBrowseable : IBrowseable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConditionalBrowseable"/> class.
        /// </summary>
        public ConditionalBrowseable([NotNull] Predicate<Type> typeCondition, [NotNull] IBrowseable trueBrowseable, [NotNull] IBrowseable falseBrowseable)
        {
            // No argument checks are made here; the invariant only asserts the predicate in debug
            // checks, and a null browseable would fail only when a call is routed to it.
            _typeCondition = typeCondition;
            TrueBrowseable = trueBrowseable;
            FalseBrowseable = falseBrowseable;
        }

        /// <summary>
        /// Gets the true browseable.
        /// </summary>
        /// <value>
        /// The true browseable.
        /// </value>
        [NotNull]
        public IBrowseable TrueBrowseable { get; }

        /// <summary>
        /// Gets the false browseable.
        /// </summary>
        /// <value>
        /// The false browseable.
        /// </value>
        [NotNull]
        public IBrowseable FalseBrowseable { get; }

        /// <summary>
        /// Receives the runtime type of the node that decides the route, or the requested type in
        /// CreateNode. True selects TrueBrowseable, false selects FalseBrowseable.
        /// </summary>
        [NotNull]
        private readonly Predicate<Type> _typeCondition;

        /// <summary>
        /// Returns branches of the specified node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="nodeFilter">References a filter which can be used to filter the branches returned. Can be null.</param>
        /// <param name="branches">The method returns result in this parameter.</param>
        /// <param name="exceptions">The method returns exceptions encountered in this parameter.</param>
        public void BrowseBranches(object parentNode, object nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            // Routing uses the parent's runtime type, so a null parentNode throws
            // NullReferenceException before either browseable is asked. The same holds for every
            // method that calls GetType on an argument.
            if (_typeCondition(parentNode.GetType()))
                TrueBrowseable.BrowseBranches(parentNode, nodeFilter, out branches, out exceptions);
            else
                FalseBrowseable.BrowseBranches(parentNode, nodeFilter, out branches, out exceptions);
        }

        /// <summary>
        /// Returns leaves of the specified node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="nodeFilter">References a filter which can be used to filter the leaves returned. Can be null.</param>
        /// <param name="leaves">The method returns result in this parameter.</param>
        /// <param name="exceptions">The method returns exceptions encountered in this parameter.</param>
        public void BrowseLeaves(object parentNode, object nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            if (_typeCondition(parentNode.GetType()))
                TrueBrowseable.BrowseLeaves(parentNode, nodeFilter, out leaves, out exceptions);
            else
                FalseBrowseable.BrowseLeaves(parentNode, nodeFilter, out leaves, out exceptions);
        }

        /// <summary>
        /// Creates a new node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="type">The type of the new node.</param>
        /// <param name="name">The name which should be applied to the new node.</param>
        /// <param name="node">The created node is returned here.</param>
        /// <param name="exception">The exception, if any, is returned here.</param>
        public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            // Unlike the other members, this routes on the requested type rather than on the
            // parent, so a child of one kind can be created under a parent that the other
            // browseable handles.
            if (_typeCondition(type))
                TrueBrowseable.CreateNode(parentNode, type, name, out node, out exception);
            else
                FalseBrowseable.CreateNode(parentNode, type, name, out node, out exception);
        }

        /// <summary>
        /// Retrieves types of child branches which the user is able to add to the specified parent node, or all such types.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="onlyUserAddable"><b>True</b> if only types that can be added by the user are desired, or <b>false</b> if this limitation is not wanted.</param>
        /// <returns>
        /// Returns the types if possible, or null if there are no types (or in some situations, if the concept of adding types is not supported at all).
        /// </returns>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            // The result comes straight from the chosen browseable, including a null return
            // meaning no addable types.
            return _typeCondition(parentNode.GetType()) ? TrueBrowseable.GetAddableBranchTypes(parentNode, onlyUserAddable) : FalseBrowseable.GetAddableBranchTypes(parentNode, onlyUserAddable);
        }

        /// <summary>
        /// Retrieves types of child leaves which the user is able to add to the specified parent node, or all such types.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="onlyUserAddable"><b>True</b> if only types that can be added by the user are desired, or <b>false</b> if this limitation is not wanted.</param>
        /// <returns>
        /// Returns the types if possible, or null if there are no types (or in some situations, if the concept of adding types is not supported at all).
        /// </returns>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            return _typeCondition(parentNode.GetType()) ? TrueBrowseable.GetAddableLeafTypes(parentNode, onlyUserAddable) : FalseBrowseable.GetAddableLeafTypes(parentNode, onlyUserAddable);
        }

        /// <summary>
        /// Determines if the specified parent node can have child branches or leaves.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="parentHasBranches">The method returns here if branches can exist.</param>
        /// <param name="parentHasLeaves">The method returns here if leaves can exist.</param>
        /// <param name="exceptions">The method returns exceptions encountered in this parameter.</param>
        public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
        {
            if (_typeCondition(parentNode.GetType()))
                TrueBrowseable.HasChildren(parentNode, out parentHasBranches, out parentHasLeaves, out exceptions);
            else
                FalseBrowseable.HasChildren(parentNode, out parentHasBranches, out parentHasLeaves, out exceptions);
        }

        /// <summary>
        /// Invalidates browse cache for a node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        public void InvalidateCache(object parentNode)
        {
            if (_typeCondition(parentNode.GetType()))
                TrueBrowseable.InvalidateCache(parentNode);
            else
                FalseBrowseable.InvalidateCache(parentNode);
        }

        /// <summary>
        /// Determines if the specified node is a branch of the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="node">The node.</param>
        /// <returns>Returns <b>true</b> if the <c>node</c> is a branch below <c>parentNode</c>, otherwise <b>false</b>.</returns>
        public bool IsBranch(object parentNode, object node)
        {
            // Routes on the child node's type, not the parent's, so the browseable that owns the
            // node answers even when the parent belongs to the other one.
            return _typeCondition(node.GetType()) ? TrueBrowseable.IsBranch(parentNode, node) : FalseBrowseable.IsBranch(parentNode, node);
        }

        /// <summary>
        /// Determines if the specified node is a leaf of the specified parent node.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="node">The node.</param>
        /// <returns>Returns <b>true</b> if the <c>node</c> is a leaf below <c>parentNode</c>, otherwise <b>false</b>.</returns>
        public bool IsLeaf(object parentNode, object node)
        {
            return _typeCondition(node.GetType()) ? TrueBrowseable.IsLeaf(parentNode, node) : FalseBrowseable.IsLeaf(parentNode, node);
        }

        /// <summary>
        /// Determines if the node specified is something this instance cares about.
        /// </summary>
        /// <param name="parentNode">The parent node of the <c>node</c>. The value can be relevant or irrelevant, depending on the implementation.</param>
        /// <param name="node">The node.</param>
        /// <returns>
        /// Returns <b>true</b> if the <c>node</c> is either a branch or a leaf below <c>parentNode</c>, otherwise <b>false</b>.
        /// </returns>
        public bool IsMyNode(object parentNode, object node)
        {
            // Leaf is tested first and short-circuits, so IsBranch runs only for nodes that are
            // not leaves. Both checks route on the node's own type, and each costs one predicate
            // call.
            return IsLeaf(parentNode, node) || IsBranch(parentNode, node);
        }

        /// <summary>
        /// Determines if the <paramref name="node"/> object is selectable by the user.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="node">The node.</param>
        public bool IsSelectable(object parentNode, object node)
        {
            return _typeCondition(node.GetType()) ? TrueBrowseable.IsSelectable(parentNode, node) : FalseBrowseable.IsSelectable(parentNode, node);
        }

        /// <summary>
        /// Determines if the two node objects are considered equal.
        /// </summary>
        /// <param name="parentNode">The parent node of nodes <c>nodeA</c> and <c>nodeB</c>.</param>
        /// <param name="nodeA">The node.</param>
        /// <param name="nodeB">The other node.</param>
        /// <returns>
        /// Returns true if the two nodes are considered equal.
        /// </returns>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            // If either node satisfies the condition, TrueBrowseable decides. FalseBrowseable sees
            // only pairs where both nodes fail it, so a mixed pair is never compared by
            // FalseBrowseable.
            return (_typeCondition(nodeA.GetType()) || _typeCondition(nodeB.GetType())) ? TrueBrowseable.MatchNode(parentNode, nodeA, nodeB) : FalseBrowseable.MatchNode(parentNode, nodeA, nodeB);
        }

        /// <summary>
        /// A new node was added into the browse tree by the user.
        /// </summary>
        /// <param name="parentNode">The parent node.</param>
        /// <param name="node">The new node.</param>
        public void NodeAdded(object parentNode, object node)
        {
            // Notification goes to the browseable chosen by the new node's type, which can differ
            // from the one that browses its parent.
            if (_typeCondition(node.GetType()))
                TrueBrowseable.NodeAdded(parentNode, node);
            else
                FalseBrowseable.NodeAdded(parentNode, node);
        }

        //// Invariant

        [UsedImplicitly]
        private void ObjectInvariant()
        {
            DebugCheck.NotNull(_typeCondition);
        }
    }
}
