using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Delegates all calls to a specified browseable. Use as the base class for specialized browseable wrappers.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class DelegatingBrowseable : IBrowseable
    {
        #region ObjectInvariant

        /// <summary>
        /// Checked by the Code Contracts rewriter after each public member; every delegating call
        /// below dereferences BaseBrowseable without its own null check, so this invariant is what
        /// keeps them safe.
        /// </summary>
        [ContractInvariantMethod, SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode"), UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable InvocationIsSkipped
            Contract.Invariant(this.BaseBrowseable != null);
            // ReSharper restore InvocationIsSkipped
        }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="baseBrowseable">
        ///    Base browseable to which all calls are delegated.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="baseBrowseable"/> is a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</para>
        /// </exception>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public DelegatingBrowseable([NotNull] IBrowseable baseBrowseable)
        {
            // A null base is rejected here because no member of this class can work without one.
            ContractUtils.RequiresNotNull(baseBrowseable, "baseBrowseable");
            this.BaseBrowseable = baseBrowseable;
        }

        /// <summary>
        /// Base browseable to which all calls are delegated.
        /// </summary>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public IBrowseable BaseBrowseable { get; private set; }

        /// <summary>
        /// Invokes the browse method in the base browseable object.
        /// </summary>
        public virtual void BrowseBranches(object parentNode, object nodeFilter,
            out IEnumerable<object> branches, out IEnumerable<Exception> exceptions)
        {
            // Both out parameters come straight from the base, so a subclass that overrides this
            // inherits whatever laziness or error series the base returns.
            this.BaseBrowseable.BrowseBranches(parentNode, nodeFilter, out branches, out exceptions);
        }

        /// <summary>
        /// Invokes the browse method in the base browseable object.
        /// </summary>
        public virtual void BrowseLeaves(object parentNode, object nodeFilter,
            out IEnumerable<object> leaves, out IEnumerable<Exception> exceptions)
        {
            // Leaves and exceptions are passed through unchanged; subclasses such as
            // LeavesToBranchesBrowseable call this via base to get the untransformed leaves.
            this.BaseBrowseable.BrowseLeaves(parentNode, nodeFilter, out leaves, out exceptions);
        }

        /// <summary>
        /// Invokes the browse method in the base browseable object.
        /// </summary>
        public virtual void CreateNode(object parentNode, Type type, string name, out object node, out Exception exception)
        {
            // Node creation is left entirely to the base, including how it reports failure through
            // the exception out parameter.
            this.BaseBrowseable.CreateNode(parentNode, type, name, out node, out exception);
        }

        /// <summary>
        /// Invokes the method in the base browseable object.
        /// </summary>
        public virtual IEnumerable<Type> GetAddableBranchTypes(object parentNode, bool onlyUserAddable)
        {
            return this.BaseBrowseable.GetAddableBranchTypes(parentNode, onlyUserAddable);
        }

        /// <summary>
        /// Invokes the method in the base browseable object.
        /// </summary>
        public virtual IEnumerable<Type> GetAddableLeafTypes(object parentNode, bool onlyUserAddable)
        {
            return this.BaseBrowseable.GetAddableLeafTypes(parentNode, onlyUserAddable);
        }

        /// <summary>
        /// Invokes the method in the base browseable object.
        /// </summary>
        public virtual void HasChildren(object parentNode, out bool parentHasBranches,
            out bool parentHasLeaves, out IEnumerable<Exception> exceptions)
        {
            // All three outputs come from the base in one call, so overrides that split branches
            // from leaves must call this rather than the two browse methods.
            this.BaseBrowseable.HasChildren(parentNode, out parentHasBranches, out parentHasLeaves, out exceptions);
        }

        /// <summary>
        /// Invokes the method in the base browseable object.
        /// </summary>
        public virtual void InvalidateCache(object parentNode)
        {
            this.BaseBrowseable.InvalidateCache(parentNode);
        }

        /// <summary>
        /// Invokes the method in the base browseable object.
        /// </summary>
        public virtual bool IsBranch(object parentNode, object node)
        {
            return this.BaseBrowseable.IsBranch(parentNode, node);
        }

        /// <summary>
        /// Invokes the method in the base browseable object.
        /// </summary>
        public virtual bool IsLeaf(object parentNode, object node)
        {
            return this.BaseBrowseable.IsLeaf(parentNode, node);
        }

        /// <summary>
        /// Invokes the method in the base browseable object.
        /// </summary>
        public virtual bool IsSelectable(object parentNode, object node)
        {
            return this.BaseBrowseable.IsSelectable(parentNode, node);
        }

        /// <summary>
        /// Invokes the method in the base browseable object.
        /// </summary>
        public virtual bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            // What counts as the same node is decided by the base, so wrappers keep the base's
            // notion of identity unless they override this.
            return this.BaseBrowseable.MatchNode(parentNode, nodeA, nodeB);
        }

        public virtual bool IsMyNode(object parentNode, object node)
        {
            return this.BaseBrowseable.IsMyNode(parentNode, node);
        }

        public virtual void NodeAdded(object parentNode, object node)
        {
            this.BaseBrowseable.NodeAdded(parentNode, node);
        }
    }
}
