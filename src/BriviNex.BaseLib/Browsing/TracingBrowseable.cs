/*
 * Wraps another browseable and forwards each overridden browsing call to the delegating base
 * class, writing one trace line before the call with the arguments and one after it with the
 * outcome. Each method checks its required arguments first, so a null argument fails before any
 * trace line is written or any call is forwarded. Returned sequences are turned into text with
 * string.Join, and the addable-type methods first copy their result into a list.
 */
using System;
using System.Collections.Generic;

using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Extensions;


namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// A  browseable implementation that wraps another browseable and produces tracing messages
    /// for each type method and property call.
    /// </summary>
    /// <remarks>
    /// This is a good tool for various learning, exploratory, and miscellaneous situations.
    /// Tracing is performed to the tracer specified by
    /// <see cref="BriviNex.BaseLib.Diagnostics.Managed.ManagedTracer.Instance"/>.
    /// </remarks>
    [ComVisible(false)]
    public class TracingBrowseable : DelegatingBrowseable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="innerBrowseable"><see cref="IBrowseable"/> that is wrapped.</param>
        public TracingBrowseable([NotNull] IBrowseable innerBrowseable)
            : base(Diagnostics.Always.PassThroughNonNull(innerBrowseable, nameof(innerBrowseable)))
        {            
        }

        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        private static void TraceLine([NotNull] string message)
        {
            // Every wrapper instance writes to this single static tracer instance, so output from
            // several wrapped browseables ends up interleaved in one stream.
            Diagnostics.Managed.ManagedTracer.Instance.SafeWriteLine(message);
        }

        /// <inheritdoc/>
        public override void BrowseBranches(object parentNode, object? nodeFilter, out IEnumerable<object> branches, out IEnumerable<Exception?>? exceptions)
        {
            // A null parentNode fails here, so no "arguments" line is written for a call that
            // never reaches the inner browseable.
            Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Nodes are formatted with their ToString, and a null nodeFilter appears as empty
            // text, e.g. "BrowseBranches arguments: root, ".
            TraceLine($"{nameof(BrowseBranches)} arguments: {parentNode}, {nodeFilter}");
            base.BrowseBranches(parentNode, nodeFilter, out branches, out exceptions);
            // Each triple brace writes a literal brace around the joined items, so branches [A, B]
            // with null exceptions trace as "BrowseBranches at return: {A, B}, {}"; the join
            // enumerates the out sequence before the caller receives it.
            TraceLine($"{nameof(BrowseBranches)} at return: {{{string.Join(", ", branches)}}}, {{{string.Join(", ", exceptions ?? Enumerable.Empty<Exception?>())}}}");
        }

        /// <inheritdoc/>
        public override void BrowseLeaves(object parentNode, object? nodeFilter, out IEnumerable<object> leaves, out IEnumerable<Exception?>? exceptions)
        {
            Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            TraceLine($"{nameof(BrowseLeaves)} arguments: {parentNode}, {nodeFilter}");
            base.BrowseLeaves(parentNode, nodeFilter, out leaves, out exceptions);
            // Same layout as the branches trace: a null exceptions sequence is replaced by an
            // empty one and shows as "{}".
            TraceLine($"{nameof(BrowseLeaves)} at return: {{{string.Join(", ", leaves)}}}, {{{string.Join(", ", exceptions ?? Enumerable.Empty<Exception?>())}}}");
        }

        /// <inheritdoc/>
        public override void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            // CreateNode requires parentNode, type and name, and checks all three before tracing.
            Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));
            Diagnostics.Always.RequiresNotNull(type, nameof(type));
            Diagnostics.Always.RequiresNotNull(name, nameof(name));

            TraceLine($"{nameof(CreateNode)} arguments: {parentNode}, {type}, {name}");
            base.CreateNode(parentNode, type, name, out node, out exception);
            // When node or exception is null, that slot is empty text, so a successful call traces
            // as "CreateNode at return: node, ".
            TraceLine($"{nameof(CreateNode)} at return: {node}, {exception}");
        }

        /// <inheritdoc/>
        public override IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            // Only parentNode is written here; onlyUserAddable is forwarded to the base call but
            // does not appear in the trace.
            TraceLine($"{nameof(GetAddableBranchTypes)} arguments: {parentNode}");
            // Copying into a list enumerates the inner sequence once, so the traced items and the
            // items returned to the caller come from that one pass.
            var list = base.GetAddableBranchTypes(parentNode, onlyUserAddable).ToList();
            TraceLine("GetAddableBranchTypes result: {" + string.Join(", ", list) + "}");
            return list;
        }

        /// <inheritdoc/>
        public override IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            TraceLine($"{nameof(GetAddableLeafTypes)} arguments: {parentNode}");
            var list = base.GetAddableLeafTypes(parentNode, onlyUserAddable).ToList();
            TraceLine("GetAddableLeafTypes result: {" + string.Join(", ", list) + "}");
            return list;
        }

        /// <inheritdoc/>
        public override void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception?>? exceptions)
        {
            Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            TraceLine($"{nameof(HasChildren)} arguments: {parentNode}");
            base.HasChildren(parentNode, out parentHasBranches, out parentHasLeaves, out exceptions);
            // The two flags print as True or False, e.g. "HasChildren at return: True, False, {}"
            // when no exceptions were reported.
            TraceLine($"{nameof(HasChildren)} at return: {parentHasBranches}, {parentHasLeaves}, {{{string.Join(", ", exceptions ?? Enumerable.Empty<Exception?>())}}}");
        }

        /// <inheritdoc/>
        public override void InvalidateCache(object parentNode)
        {
            Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));

            TraceLine($"{nameof(InvalidateCache)} arguments: {parentNode}");
            base.InvalidateCache(parentNode);
            // A void call still gets a closing line, so a reader can pair each entry with its exit
            // and see calls that threw in between.
            TraceLine($"{nameof(InvalidateCache)} returned");
        }

        /// <inheritdoc/>
        public override bool IsBranch(object parentNode, object node)
        {
            // Only node is checked here, so a null parentNode is forwarded and appears as empty
            // text in the trace.
            Diagnostics.Always.RequiresNotNull(node, nameof(node));

            TraceLine($"{nameof(IsBranch)} arguments: {parentNode}, {node}");
            var result = base.IsBranch(parentNode, node);
            TraceLine($"{nameof(IsBranch)} result: {result}");
            return result;
        }

        /// <inheritdoc/>
        public override bool IsLeaf(object parentNode, object node)
        {
            Diagnostics.Always.RequiresNotNull(node, nameof(node));

            TraceLine($"{nameof(IsLeaf)} arguments: {parentNode}, {node}");
            var result = base.IsLeaf(parentNode, node);
            TraceLine($"{nameof(IsLeaf)} result: {result}");
            return result;
        }

        /// <inheritdoc/>
        public override bool IsMyNode(object? parentNode, object node)
        {
            // parentNode is declared nullable for IsMyNode, so only node is required.
            Diagnostics.Always.RequiresNotNull(node, nameof(node));

            TraceLine($"{nameof(IsMyNode)} arguments: {parentNode}, {node}");
            var result = base.IsMyNode(parentNode, node);
            TraceLine($"{nameof(IsMyNode)} result: {result}");
            return result;
        }

        /// <inheritdoc/>
        public override bool IsSelectable(object parentNode, object node)
        {
            Diagnostics.Always.RequiresNotNull(node, nameof(node));

            TraceLine($"{nameof(IsSelectable)} arguments: {parentNode}, {node}");
            var result = base.IsSelectable(parentNode, node);
            TraceLine($"{nameof(IsSelectable)} result: {result}");
            return result;
        }

        /// <inheritdoc/>
        public override bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            // Both compared nodes must be non-null, while parentNode is passed through unchecked.
            Diagnostics.Always.RequiresNotNull(nodeA, nameof(nodeA));
            Diagnostics.Always.RequiresNotNull(nodeB, nameof(nodeB));

            TraceLine($"{nameof(MatchNode)} arguments: {parentNode}, {nodeA}, {nodeB}");
            var result = base.MatchNode(parentNode, nodeA, nodeB);
            TraceLine($"{nameof(MatchNode)} result: {result}");
            return result;
        }

        /// <inheritdoc/>
        public override void NodeAdded(object parentNode, object node)
        {
            // Both parentNode and node are required before the addition is traced and forwarded.
            Diagnostics.Always.RequiresNotNull(parentNode, nameof(parentNode));
            Diagnostics.Always.RequiresNotNull(node, nameof(node));

            TraceLine($"{nameof(NodeAdded)} arguments: {parentNode}, {node}");
            base.NodeAdded(parentNode, node);
            TraceLine($"{nameof(NodeAdded)} returned");
        }
    }
}
