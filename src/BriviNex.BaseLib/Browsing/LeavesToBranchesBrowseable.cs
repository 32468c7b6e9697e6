using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Browseable that transforms leaves into branches when they are of the specified types.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    public partial class LeavesToBranchesBrowseable : DelegatingBrowseable
    {
        #region ObjectInvariant

        /// <summary>
        /// _types must stay non-null because ShouldTransformType enumerates it on every call.
        /// </summary>
        [ContractInvariantMethod, SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode"), UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            Contract.Invariant(this._types != null);
            // ReSharper restore InvocationIsSkipped
        }

        #endregion

        /// <summary>
        /// Specifies whether to keep original leaves (those whose types are not specified in <see cref="Types"/>) as leaves.
        /// </summary>
        public bool KeepOriginalLeaves { get; private set; }

        /// <summary>
        /// Collection of types that will be transformed from leaves to branches.
        /// </summary>
        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly HashSet<Type> _types;

        /// <summary>
        /// Reference to a collection of types that will be transformed from leaves to branches.
        /// </summary>
#pragma warning disable 1591
        [NotNull]
#pragma warning restore 1591
        public HashSet<Type> Types
        {
            get
            {
                // Promises callers a non-null set.
                ContractUtils.EnsuresNotNullResult<HashSet<Type>>();
                return _types;
            }
        }

        /// <summary>
        /// Adds a type to the list of types that will be transformed from leaves to branches.
        /// </summary>
        /// <param name="type">Type to add.</param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="type"/> is a <see langword="null"/> reference (<see langword="Nothing"/> in Visual Basic).</para>
        /// </exception>
        public void AddType([NotNull] Type type)
        {
            // A null type is rejected because ShouldTransformType would call methods on it.
            ContractUtils.RequiresNotNull(type, "type");
            _types.Add(type);
        }

        /// <inheritdoc/>
        public override void BrowseBranches(object parentNode, object nodeFilter,
            out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            // Browse base branches as they are, without any transformations
            IEnumerable<object> baseBranches;
            // The base browse is called twice, once for branches and once for leaves, because
            // leaves of chosen types are shown as branches.
            IEnumerable<Exception> baseBranchExceptions;
            base.BrowseBranches(parentNode, nodeFilter, out baseBranches, out baseBranchExceptions);

            // Browse leaves as they are, without transformations
            IEnumerable<object> baseLeaves;
            IEnumerable<Exception> baseLeafExceptions;
            // Called through base so the unfiltered leaves are returned, not the filtered ones
            // from the override below.
            base.BrowseLeaves(parentNode, nodeFilter, out baseLeaves, out baseLeafExceptions);

            // Enumerate base leaves that should be branched instead
            IEnumerable<object> leavesToBranches = baseLeaves
                .Where(baseLeaf => this.ShouldTransformType(baseLeaf.GetType()));

            // Concat is lazy: the type test runs each time the result is enumerated, and a null
            // leaf would throw there on GetType.
            branches = baseBranches.Concat(leavesToBranches);
            // Errors from both base calls are merged so none are lost.
            exceptions = baseBranchExceptions.Concat(baseLeafExceptions);
        }

        /// <inheritdoc/>
        public override void BrowseLeaves(object parentNode, object nodeFilter,
            out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            // Browse leaves as they are, without transformations
            IEnumerable<object> baseLeaves;
            // Exceptions come straight from the base; the filter below cannot add any.
            base.BrowseLeaves(parentNode, nodeFilter, out baseLeaves, out exceptions);

            // With KeepOriginalLeaves a transformed node appears both as branch and as leaf;
            // without it, it appears only as branch.
            leaves = this.KeepOriginalLeaves
                ? baseLeaves
                : baseLeaves.Where(baseLeaf => !this.ShouldTransformType(baseLeaf.GetType()));
        }

        /// <inheritdoc/>
        public override IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            // Retrieve addable branch types as they are, without transformations
            IEnumerable<Type> baseAddableBranchTypes = base.GetAddableBranchTypes(parentNode, onlyUserAddable);

            // And fake the addable leaf types
            IEnumerable<Type> baseAddableLeafTypes = base.GetAddableLeafTypes(parentNode, onlyUserAddable);
            // Leaf types that are shown as branches must also be addable as branches, keeping
            // creation consistent with browsing.
            IEnumerable<Type> faketedAddableLeafTypes = baseAddableLeafTypes
                .Where(this.ShouldTransformType);

            // All done
            return baseAddableBranchTypes.Union(faketedAddableLeafTypes);
        }

        /// <inheritdoc/>
        public override IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            // Get addable types as they are, without transformations
            IEnumerable<Type> addableLeafTypes = base.GetAddableLeafTypes(parentNode, onlyUserAddable);

            // Mirrors BrowseLeaves: transformed types stop being addable leaves unless originals
            // are kept.
            if (!this.KeepOriginalLeaves)
            {
                return addableLeafTypes.Where(baseLeafType => !this.ShouldTransformType(baseLeafType));
            }
            return addableLeafTypes;
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public override void HasChildren(object parentNode, out bool parentHasBranches,
            out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
        {
            // Null parent is rejected here, so the root cannot be queried through this override.
            NoContract.RequiresNotNull(parentNode, "parentNode");
            bool baseHasBranches;
            bool baseHasLeaves;
            base.HasChildren(parentNode, out baseHasBranches, out baseHasLeaves, out exceptions);
            // Any base leaf might be of a transformed type, so having leaves is enough to report
            // branches; this can report branches that browse to none.
            parentHasBranches = baseHasBranches || baseHasLeaves;
            // Left unchanged even when leaves are removed, so it may overstate leaves.
            parentHasLeaves = baseHasLeaves;
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public override bool IsBranch(object parentNode, object node)
        {
            // Null nodes are rejected because node.GetType is called below.
            NoContract.RequiresNotNull(node, "node");
            // First let's ask the base browseable class
            var baseResult = base.IsBranch(parentNode, node);
            // The base answer wins first, so the type test runs only for nodes the base does not
            // call branches.
            if (baseResult)
            {
                return true;
            }

            // Otherwise, we need to calculate exactly...
            return this.ShouldTransformType(node.GetType());
        }

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public override bool IsLeaf(object parentNode, object node)
        {
            NoContract.RequiresNotNull(node, "node");
            // Only nodes the base calls leaves count, and transformed types only when originals are kept.
            return base.IsLeaf(parentNode, node)
                && (this.KeepOriginalLeaves || !this.ShouldTransformType(node.GetType()));
        }

        /// <summary>
        /// True when the type derives from, or is assignable to, any listed type, so subclasses and
        /// implementers are transformed too; with an empty set nothing is.
        /// </summary>
        private bool ShouldTransformType([NotNull] Type typeToTest)
        {
            // Callers pass GetType results or addable types, which are never null.
            ContractUtils.RequiresNotNull(typeToTest, "typeToTest");
            if (this._exactTypesOnly)
                return this._types.Contains(typeToTest);
            // ReSharper disable ExplicitCallerInfoArgument
            return this._types.Any(c => TypeUtilities.IsSubclassOf(typeToTest, c))
                || this._types.Any(type => type.IsAssignableFrom(typeToTest));
            // ReSharper restore ExplicitCallerInfoArgument
        }
    }
}
