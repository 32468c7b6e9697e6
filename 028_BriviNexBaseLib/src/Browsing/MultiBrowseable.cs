using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Base class for multiple browseable implementations.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(MultiBrowseableContract))]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public abstract partial class MultiBrowseable : IBrowseable
    {
        /// <summary>
        /// Gets the list of browseable objects to be used for specified parent node.
        /// </summary>
        /// <param name="parentNode">
        /// Parent node specifying in which context to combine the multiple browseable objects.
        /// Cannot be <see langword="null"/>.
        /// </param>
        /// <returns>
        /// The list of browseable objects for the specified parent node.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Browseables")]
        protected abstract IEnumerable<IBrowseable> GetBrowseablesForParentNode([NotNull] object parentNode);

        /// <summary>
        /// Implementation of the corresponding interface method.
        /// </summary>
        public bool IsBranch(object parentNode, object node)
        {
            // Handle "top-level" case separately
            if (parentNode == null)
            {
                // The root always counts as a branch and never as a leaf, whatever the combined
                // sources say.
                return true;
            }
            // A node is a branch if any combined source says so; an empty list of sources gives
            // false.
            return this.GetBrowseablesForParentNode(parentNode).Any(browseable => browseable.IsBranch(parentNode, node));
        }

        /// <summary>
        /// Implementation of the corresponding interface method.
        /// </summary>
        public bool IsLeaf(object parentNode, object node)
        {
            // Handle "top-level" case separately
            if (parentNode == null)
            {
                // Root case is decided here, so GetBrowseablesForParentNode is never called with
                // null.
                return false;
            }
            // Any source claiming the node as a leaf is enough.
            return this.GetBrowseablesForParentNode(parentNode).Any(browseable => browseable.IsLeaf(parentNode, node));
        }

        /// <summary>
        /// Implementation of the corresponding interface method.
        /// </summary>
        public bool IsSelectable(object parentNode, object node)
        {
            // Handle "top-level" case separately
            if (parentNode == null)
            {
                // Root nodes are always selectable.
                return true;
            }
            // Selectable if any source allows it.
            return this.GetBrowseablesForParentNode(parentNode).Any(browseable => browseable.IsSelectable(parentNode, node));
        }

        /// <summary>
        /// Implementation of the corresponding interface method.
        /// </summary>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            // Handle "top-level" case separately
            if (parentNode == null)
            {
                // No matching at root level; nodes directly under null never match, even the same
                // node.
                return false;
            }
            // A match from any source is enough, so the loosest source decides.
            return this.GetBrowseablesForParentNode(parentNode).Any(browseable => browseable.MatchNode(parentNode, nodeA, nodeB));
        }
    }

    /// <summary>
    /// Code contract for the <see cref="MultiBrowseable"/> class.
    /// </summary>
    [ContractClassFor(typeof(MultiBrowseable))]
#pragma warning disable 67
#pragma warning disable 169
    internal abstract class MultiBrowseableContract : MultiBrowseable
    {
        #region abstract methods

        /// <summary>
        /// Contract only: it states the rules every override must keep and is never run as a real
        /// implementation.
        /// </summary>
        protected override IEnumerable<IBrowseable> GetBrowseablesForParentNode(object parentNode)
        {
            // The base class handles the null root itself and only calls this with a parent.
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            // Overrides must return a sequence, possibly empty, never null.
            ContractUtils.EnsuresNotNullResult<IEnumerable<IBrowseable>>();
            // Every element must be non-null because callers invoke methods on each without
            // checking.
            ContractUtils.Ensures(Contract.Result<IEnumerable<IBrowseable>>().All(browseable => browseable != null));
            // The return value is irrelevant here; the contract rewriter uses only the stated
            // conditions.
            return default(IEnumerable<IBrowseable>);
        }

        #endregion
    }
#pragma warning restore 169
#pragma warning restore 67
}
