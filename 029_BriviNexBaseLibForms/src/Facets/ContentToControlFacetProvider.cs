/*
 * Adapts a provider of IContent facets into a provider of ControlFacet objects. GetObjectFacet
 * answers a request only when its Guid equals ControlFacetGuid. It then asks ContentFacetProvider
 * for the content facet under ContentFacetGuid and wraps that content in a DelegatedControlFacet
 * whose factory calls the overridable CreateContentControl, so no control is built until
 * CreateControl is called on the returned facet. The shorter constructors chain into the
 * five-argument one, adding a null image and then DefaultContentFacetGuid and
 * DefaultControlFacetGuid. ControlFacetTitle and ControlFacetImage are handed unchanged to every
 * facet returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Facets
{
#pragma warning disable 618
    [ComVisible(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
#pragma warning restore 618
    public class ContentToControlFacetProvider : IFacetProvider<ControlFacet>
    {
        public Guid ContentFacetGuid { get; private set; }

        [NotNull]
        public IFacetProvider<IContent> ContentFacetProvider { get; private set; }

        public Guid ControlFacetGuid { get; private set; }

        /// <summary>
        /// Content facet Guid that the two shorter constructors pass on when the caller gives none.
        /// </summary>
        public static readonly Guid DefaultContentFacetGuid = new Guid("{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}");

        /// <summary>
        /// Control facet Guid that the shorter constructors pass on; GetObjectFacet compares each
        /// requested Guid with ControlFacetGuid and answers only on a match.
        /// </summary>
        public static readonly Guid DefaultControlFacetGuid = new Guid("{B8C73EF7-4590-4FE4-88F5-99CA37E1034F}");

        [CanBeNull]
        public Image ControlFacetImage { get; private set; }

        [NotNull]
        public string ControlFacetTitle { get; private set; }

        /// <summary>
        /// The InvalidValue attribute records that null is refused with ArgumentNullException, and
        /// the invariant below also requires a non-null scheme.
        /// </summary>
        [InvalidValue(null, typeof (ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme
        {
            get;
            set;
        }


        /// <summary>
        /// Code Contracts invariant, checked on exit from public members when contract checking is
        /// enabled: the content provider, the title and the scheme must stay non-null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(ContentFacetProvider != null);
            Contract.Invariant(ControlFacetTitle != null);
            Contract.Invariant(PresentationScheme != null);
        }


        /// <summary>
        /// Chains with a null image, and that constructor in turn chains with the two default
        /// Guids.
        /// </summary>
        public ContentToControlFacetProvider(
            [NotNull] IFacetProvider<IContent> contentFacetProvider,
            [NotNull] string controlFacetTitle)
            : this(contentFacetProvider, controlFacetTitle, null)
        {
            ContractUtils.RequiresNotNull(contentFacetProvider, nameof(contentFacetProvider));
            ContractUtils.RequiresNotNull(controlFacetTitle, nameof(controlFacetTitle));
        }

        public ContentToControlFacetProvider(
            [NotNull] IFacetProvider<IContent> contentFacetProvider,
            [NotNull] string controlFacetTitle, [CanBeNull] Image controlFacetImage)
            : this(contentFacetProvider, DefaultContentFacetGuid, DefaultControlFacetGuid, controlFacetTitle, controlFacetImage)
        {
            ContractUtils.RequiresNotNull(contentFacetProvider, nameof(contentFacetProvider));
            ContractUtils.RequiresNotNull(controlFacetTitle, nameof(controlFacetTitle));
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "guid")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        // ReSharper disable once TooManyArguments
        public ContentToControlFacetProvider(
            [NotNull] IFacetProvider<IContent> contentFacetProvider,
            Guid contentFacetGuid, Guid controlFacetGuid,
            [NotNull] string controlFacetTitle, [CanBeNull] Image controlFacetImage)
        {
            ContractUtils.RequiresNotNull(contentFacetProvider, nameof(contentFacetProvider));
            ContractUtils.RequiresNotNull(controlFacetTitle, nameof(controlFacetTitle));
        }


        /// <summary>
        /// Hook for subclasses that builds the control for one content facet. It is called lazily
        /// from the delegate created in GetObjectFacet, once for each CreateControl call on that
        /// facet, and it may return null.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected virtual Control CreateContentControl([NotNull] IContent content)
        {
            ContractUtils.RequiresNotNull(content, nameof(content));
            return null;
        }


        /// <summary>
        /// Returns null when facetGuid differs from ControlFacetGuid or when the content provider
        /// yields no content for obj. Otherwise it builds a new facet on every call, so callers
        /// that need a single facet must keep it themselves.
        /// </summary>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public ControlFacet GetObjectFacet(object obj, Guid facetGuid)
        {
            NoContract.RequiresNotNull(obj, nameof(obj));

            // Specific control facet requested?;
            if (facetGuid != ControlFacetGuid)
                return null;

            // Specific content facet requested? (The content facet does not need a Guid parameter);
            IContent content = ContentFacetProvider.GetObjectFacet(obj, ContentFacetGuid);
            if (content == null)
                return null;

            // The lambda captures content, so CreateContentControl runs only when CreateControl is
            // invoked on the returned facet, and it runs again on each invocation rather than
            // reusing an earlier control.
            return new DelegatedControlFacet(
                () => CreateContentControl(content),
                ControlFacetTitle, ControlFacetImage);
        }

        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public ISet<Guid> GetFacetGuids(object obj)
        {
            ContractUtils.EnsuresNotNullResult<ISet<Guid>>();

            return null;
        }
    }
}
