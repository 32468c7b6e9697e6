/*
 * An inspector facet whose control comes from a delegate given at construction, which lets a
 * caller such as ContentToInspectorFacetProvider put off building the control until CreateControl
 * is called.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Facets
{
    /// <summary>
    /// Delegate-enabled class for <see cref="InspectorFacet"/>.
    /// </summary>
    [PublicAPI]
    internal class DelegatedInspectorFacet : InspectorFacet
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [PublicAPI]
        public DelegatedInspectorFacet([NotNull] Func<Control> createControlFunc,
            [NotNull] string title)
            : this(Check.PassThroughNonNull(createControlFunc, nameof(createControlFunc)),
                Check.PassThroughNonNull(title, nameof(title)), null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [PublicAPI]
        public DelegatedInspectorFacet([NotNull] Func<Control> createControlFunc,
            [NotNull] string title, [CanBeNull] Image image)
            : base(Check.PassThroughNonNull(title, nameof(title)), image)
        {
            // Only stored; nothing is built until CreateControl runs the delegate.
            CreateControlFunc = createControlFunc;
        }

        /// <summary>
        /// The <see cref="Func{TResult}"/> delegate with which <see cref="CreateControl"/> is implemented.
        /// </summary>
        [PublicAPI]
        [NotNull]
        public Func<Control> CreateControlFunc { get; }

        /// <exclude/>
        [PublicAPI]
        public override Control CreateControl()
        {
            // Runs the delegate on every call with no caching, so with
            // ContentToInspectorFacetProvider each call builds a new RichTextBox or TextBox, and
            // this facet keeps no reference to it.
            return CreateControlFunc();
        }
    }
}
