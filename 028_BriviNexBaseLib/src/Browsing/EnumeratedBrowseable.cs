using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Standard browseable that provides branches and leaves from enumerated series.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class EnumeratedBrowseable : IBrowseable
    {
        #region ObjectInvariant

        /// <summary>
        /// Both sequences must stay non-null because the browse, HasChildren and Is methods use
        /// them directly.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            Contract.Invariant(this.Branches != null);
            Contract.Invariant(this.Leaves != null);
            // ReSharper restore InvocationIsSkipped
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="leaves">
        /// Leaves exposed by this browseable.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="leaves"/> is a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</para>
        /// </exception>
        public EnumeratedBrowseable([NotNull] IEnumerable<object> leaves)
            : this(Enumerable.Empty<object>(), leaves)
        {
            // Supplies an empty branch series, so a source built this way exposes leaves only.
            ContractUtils.RequiresNotNull(leaves, "leaves");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="branches">
        /// Branches exposed by this browseable.
        /// </param>
        /// <param name="leaves">
        /// Leaves exposed by this browseable.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="branches"/> is a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</para>
        /// -or-
        /// <para><paramref name="leaves"/> is a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</para>
        /// </exception>
        public EnumeratedBrowseable([NotNull] IEnumerable<object> branches, [NotNull] IEnumerable<object> leaves)
            : this(branches, true, leaves, true)
        {
            // Delegates with both preenumeration flags true, which lets HasChildren call Any on
            // the sequences.
            ContractUtils.RequiresNotNull(branches, "branches");
            ContractUtils.RequiresNotNull(leaves, "leaves");
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="branches">
        /// Branches exposed by this browseable.
        /// </param>
        /// <param name="mayPreenumerateBranches">
        /// Value that specifies whether it is OK to not preenumerate the <paramref name="branches"/> enumeration and thus
        /// deferring its enumeration until as late as possible. Use with caution on enumerations that cache the result, e.g. LINQ;
        /// if the child browseables attempt to modify these cached results, an error results (it is caused by the
        /// <see cref="ObjectTransformerBrowseable"/>). Preenumeration of enumerations produced by LINQ can be prohibitively expensive
        /// (although no enumerability errors will occur on preenumeration). Set the parameter to <see langword="true"/> is you are not sure.
        /// </param>
        /// <param name="leaves">
        /// Leaves exposed by this browseable.
        /// </param>
        /// <param name="mayPreenumerateLeaves">
        /// Value that specifies whether it is OK to not preenumerate the <paramref name="leaves"/> enumeration and thus
        /// deferring its enumeration until as late as possible. Use with caution on enumerations that cache the result, e.g. LINQ;
        /// if the child browseables attempt to modify these cached results, an error results (it is caused by the
        /// <see cref="ObjectTransformerBrowseable"/>). Preenumeration of enumerations produced by LINQ can be prohibitively expensive
        /// (although no enumerability errors will occur on preenumeration). Set the parameter to <see langword="true"/> is you are not sure.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="branches"/> is a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</para>
        /// -or-
        /// <para><paramref name="leaves"/> is a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</para>
        /// </exception>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Preenumerate")]
        public EnumeratedBrowseable([NotNull] IEnumerable<object> branches, bool mayPreenumerateBranches, [NotNull] IEnumerable<object> leaves, bool mayPreenumerateLeaves)
        {
            // Null sequences are rejected here; an empty sequence is accepted and simply yields no
            // children.
            ContractUtils.RequiresNotNull(branches, "branches");
            ContractUtils.RequiresNotNull(leaves, "leaves");

            Branches = branches;
            MayPreenumerateBranches = mayPreenumerateBranches;
            Leaves = leaves;
            MayPreenumerateLeaves = mayPreenumerateLeaves;
        }

        /// <summary>
        /// Branches exposed by this browseable.
        /// </summary>
        [NotNull]
        public IEnumerable<object> Branches { get; private set; }

        /// <summary>
        /// Leaves exposed by this browseable.
        /// </summary>
        [NotNull]
        public IEnumerable<object> Leaves { get; private set; }

        /// <summary>
        /// Value that specifies whether it is OK to preenumerate the <see cref="Branches" /> enumeration
        /// and thus deferring its enumeration until as late as possible.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Preenumerate")]
        public bool MayPreenumerateBranches { get; private set; }

        /// <summary>
        /// Value that specifies whether it is OK to preenumerate the <see cref="Leaves" /> enumeration
        /// and thus deferring its enumeration until as late as possible.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Preenumerate")]
        public bool MayPreenumerateLeaves { get; private set; }

        /// <summary>
        /// Browse method that returns branch nodes provided by this browseable and no errors.
        /// </summary>
        /// <param name="parentNode">Tne browse operation is conducted on a list of children of this branch node. (Ignored.)</param>
        /// <param name="nodeFilter">Node filter used to filter browsed leaves. (Ignored.)</param>
        /// <param name="branches">
        /// Output parameter that is assigned a reference to a series of branches.
        /// </param>
        /// <param name="exceptions">
        /// Output parameter that is assigned a reference to a series of exceptions.
        /// </param>
        public void BrowseBranches(object parentNode, object nodeFilter,
            out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            // The stored sequence is handed out as is, not copied, so every browse call
            // re-enumerates it and sees any later change in its source.
            branches = Branches;
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Browse method that returns leaf nodes provided by this browseable and no errors.
        /// </summary>
        /// <param name="parentNode">Tne browse operation is conducted on a list of children of this branch node. (Ignored.)</param>
        /// <param name="nodeFilter">Node filter used to filter browsed leaves. (Ignored.)</param>
        /// <param name="leaves">
        /// Output parameter that is assigned a reference to a series of leaves.
        /// </param>
        /// <param name="exceptions">
        /// Output parameter that is assigned a reference to a series of exceptions.
        /// </param>
        public void BrowseLeaves(object parentNode, object nodeFilter,
            out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            // The same leaf sequence instance is returned on each call, and parentNode and
            // nodeFilter play no part.
            leaves = Leaves;
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Method that always raises an <see cref="ArgumentException"/> exception.
        /// </summary>
        public void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            // Unlike EmptyBrowseable this throws rather than filling the out exception, so callers
            // must be ready for the exception.
            throw new ArgumentException(String.Format(CultureInfo.CurrentCulture,
                // ReSharper disable once LocalizableElement
                "Node of type '{0}' cannot be created by this enumerated browseable.", type), "type");
        }

        /// <summary>
        /// Method that always returns empty enumerable.
        /// </summary>
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
        {
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Method that always returns empty enumerable.
        /// </summary>
        public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
        {
            return Enumerable.Empty<Type>();
        }

        /// <summary>
        /// Determines whether the node has children.
        /// </summary>
        public void HasChildren(object parentNode, out bool parentHasBranches, out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
        {
            // When preenumeration is not allowed, branches are reported as present without
            // touching the sequence, so a node may show as expandable yet browse to nothing. When
            // allowed, Any enumerates at most the first element.
            parentHasBranches = MayPreenumerateBranches ? Branches.Any() : true;
            // Same rule for leaves: true without enumeration unless MayPreenumerateLeaves is set.
            parentHasLeaves = MayPreenumerateLeaves ? Leaves.Any() : true;
            exceptions = Enumerable.Empty<Exception>();
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void InvalidateCache(object parentNode)
        {
            // Nothing.
        }

        /// <summary>
        /// IsBranch method that returns <see langword="true"/> iff the node is one of the <see cref="Branches"/>.
        /// </summary>
        /// <param name="parentNode">Node to which the node in question belongs.</param>
        /// <param name="node">Node.</param>
        /// <returns><see langword="true"/> iff <paramref name="node"/> is contained (by reference) in <see cref="Branches"/>.</returns>
        public bool IsBranch(object parentNode, object node)
        {
            // Reference containment, so an equal but distinct object is not a branch; this
            // enumerates Branches on every call.
            return Branches.ContainsReference(node);
        }

        /// <summary>
        /// IsLeaf method that returns <see langword="true"/> iff the node is one of the <see cref="Leaves"/>.
        /// </summary>
        /// <param name="parentNode">Node to which the node in question belongs.</param>
        /// <param name="node">Node.</param>
        /// <returns><see langword="true"/> iff <paramref name="node"/> is contained (by reference) in <see cref="Leaves"/>.</returns>
        public bool IsLeaf(object parentNode, object node)
        {
            // Also by reference; a node found in both sequences is both branch and leaf.
            return Leaves.ContainsReference(node);
        }

        /// <summary>
        /// Method that returns always returns <see langword="false"/>.
        /// </summary>
        public bool IsSelectable(object parentNode, object node)
        {
            // No node from a fixed list is selectable.
            return false;
        }

        /// <summary>
        /// Match method that specifies that <paramref name="nodeA"/> and <paramref name="nodeB"/> match iff they are reference-equal.
        /// </summary>
        /// <param name="parentNode">ID of root node (NULL).</param>
        /// <param name="nodeA">Node A.</param>
        /// <param name="nodeB">Node B.</param>
        /// <returns><see langword="true"/> iff <paramref name="nodeA"/> and <paramref name="nodeB"/> are reference-equal.
        /// </returns>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            // Reference equals
            return nodeA == nodeB;
        }
    }
}
