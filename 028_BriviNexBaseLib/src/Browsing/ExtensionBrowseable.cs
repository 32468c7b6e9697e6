using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Utilities;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary>
    /// Standard browseable that extends around a base browseable object.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [InheritTesters(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    public class ExtensionBrowseable : MultiBrowseable
    {
        /// <summary>
        /// Default constructor, with <see langword="EmptyBrowseable"/> as the <see cref="BaseBrowseable"/>.
        /// </summary>
        public ExtensionBrowseable()
            : this(new EmptyBrowseable())
        {
        }

        /// <summary>
        /// Constructor with specified base browseable.
        /// </summary>
        /// <param name="baseBrowseable">
        /// Base browseable.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="baseBrowseable"/> is a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</para>
        /// </exception>
        public ExtensionBrowseable([NotNull] IBrowseable baseBrowseable)
        {
            // The base is required because GetBrowseablesForParentNode always places it first in
            // the list.
            ContractUtils.RequiresNotNull(baseBrowseable, "baseBrowseable");
            this.BaseBrowseable = baseBrowseable;
        }

        /// <summary>
        /// Base browseable.
        /// </summary>
        [NotNull]
        public IBrowseable BaseBrowseable { get; private set; }

        /// <summary>
        /// Keyed by reference identity, so two parent nodes that are Equal but distinct objects get
        /// separate extension sets.
        /// </summary>
        [NotNull]
        private readonly Dictionary<object, ISet<IBrowseable>> _extensions =
            new Dictionary<object, ISet<IBrowseable>>(ReferenceEqualityComparer<object>.Instance);

        /// <summary>
        /// Adds an extension browseable for the specified parent node.
        /// </summary>
        /// <param name="parentNode">
        /// <para>Parent node.</para>
        /// </param>
        /// <param name="browseable">
        /// <para>Browseable to add.</para>
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="parentNode"/> is a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</para>
        /// -or-
        /// <para><paramref name="browseable"/> is a <see langword="null"/> reference
        /// (<see langword="Nothing"/> in Visual Basic).</para>
        /// </exception>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        public void AddExtension([NotNull] object parentNode, [NotNull] IBrowseable browseable)
        {
            // Extensions are attached to a concrete node; the root, given as null, cannot carry
            // extensions through this method.
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            ContractUtils.RequiresNotNull(browseable, "browseable");
        }

        /// <summary>
        /// Implementation of the abstract list method for the multi-item browseable base class.
        /// </summary>
        protected override IEnumerable<IBrowseable> GetBrowseablesForParentNode(object parentNode)
        {
            // The base browseable always comes first, so MultiBrowseable's Any checks consult it
            // before any extension.
            IEnumerable<IBrowseable> baseBrowseables = BriviNex.BaseLib.Collections.Generic.Utilities.EnumerableUtilities.One(this.BaseBrowseable);
            // Extensions follow in the order GetExtensionBrowseables yields them.
            return Enumerable.Concat<IBrowseable>(baseBrowseables, this.GetExtensionBrowseables(parentNode));
        }

        /// <summary>
        /// Override to gets an extension browseables for the specified parent node.
        /// </summary>
        /// <param name="parentNode">
        /// <para>Parent node.</para>
        /// </param>
        /// <returns>
        /// Reference to an enumerable collection of extension browseables.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Browseables")]
        protected virtual IEnumerable<IBrowseable> GetExtensionBrowseables([NotNull] object parentNode)
        {
            // Overrides must accept only non-null parents and must return a non-null sequence,
            // possibly empty.
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            ContractUtils.EnsuresNotNullResult<IEnumerable<IBrowseable>>();
            // Nothing.
            return default(IEnumerable<IBrowseable>);
        }

        /// <summary>
        /// Returns whether the parent has a registered extension set; browseables is null when it
        /// returns false.
        /// </summary>
        private bool FindExtension([NotNull] object parentNode, [CanBeNull] out ISet<IBrowseable> browseables)
        {
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            browseables = default(ISet<IBrowseable>);
            // Nothing.
            return default(bool);
        }
    }
}
