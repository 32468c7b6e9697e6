using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Facets
{
    /// <summary>
    /// Inspector facet provider for media text content.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal class ContentToInspectorFacetProvider : IFacetProvider<InspectorFacet>
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="contentFacetProvider"></param>
        /// <param name="inspectorFacetTitle"></param>
        public ContentToInspectorFacetProvider([NotNull] IFacetProvider<IContent> contentFacetProvider,
            [NotNull] string inspectorFacetTitle)
            : this(contentFacetProvider, inspectorFacetTitle, null)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(contentFacetProvider, nameof(contentFacetProvider));
            // Both checks repeat those of the chained constructor, so null is rejected whichever
            // overload is used.
            ContractUtils.RequiresNotNull(inspectorFacetTitle, nameof(inspectorFacetTitle));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="contentFacetProvider"></param>
        /// <param name="inspectorFacetTitle"></param>
        /// <param name="inspectorFacetImage"></param>
        public ContentToInspectorFacetProvider([NotNull] IFacetProvider<IContent> contentFacetProvider,
            [NotNull] string inspectorFacetTitle, [CanBeNull] Image inspectorFacetImage)
            : this(contentFacetProvider, DefaultContentFacetGuid, DefaultInspectorFacetGuid, inspectorFacetTitle,
                inspectorFacetImage)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(contentFacetProvider, nameof(contentFacetProvider));
            ContractUtils.RequiresNotNull(inspectorFacetTitle, nameof(inspectorFacetTitle));
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="contentFacetProvider"></param>
        /// <param name="contentFacetGuid"></param>
        /// <param name="inspectorFacetGuid"></param>
        /// <param name="inspectorFacetTitle"></param>
        /// <param name="inspectorFacetImage"></param>
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "guid")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ContentToInspectorFacetProvider([NotNull] IFacetProvider<IContent> contentFacetProvider,
            Guid contentFacetGuid, Guid inspectorFacetGuid, [NotNull] string inspectorFacetTitle,
            [CanBeNull] Image inspectorFacetImage)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(contentFacetProvider, nameof(contentFacetProvider));
            ContractUtils.RequiresNotNull(inspectorFacetTitle, nameof(inspectorFacetTitle));

            // Every value is stored only here; the shorter overloads pass the default GUIDs and a
            // null image.
            ContentFacetProvider = contentFacetProvider;
            ContentFacetGuid = contentFacetGuid;
            InspectorFacetGuid = inspectorFacetGuid;
            InspectorFacetTitle = inspectorFacetTitle;
            InspectorFacetImage = inspectorFacetImage;
            // The scheme is captured once at construction, so later changes to the current scheme
            // do not reach this provider.
            PresentationScheme = PresentationScheme.GetCurrent();
        }

        #endregion

        #region IFacetProvider<InspectorFacet> Members

        /// <summary>
        /// Gets the facet of a specified type, relevant to the specified object. Returns null if the facet type is not
        /// supported or the object's value is not available.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="facetGuid"></param>
        /// <returns></returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public InspectorFacet GetObjectFacet(object obj, Guid facetGuid)
        {
            // Only this provider's inspector GUID is served; any other GUID yields null rather
            // than an error.
            NoContract.RequiresNotNull(obj, nameof(obj));

            if (facetGuid != InspectorFacetGuid)
                return null;

            // A null content facet means the object has nothing to show, so no inspector facet is
            // produced.
            IContent content = ContentFacetProvider.GetObjectFacet(obj, ContentFacetGuid);
            if (content == null)
                return null;

            ISet<string> contentMediaTypes = content.MediaTypes;
            // The content must offer at least one supported media type, currently only RTF;
            // otherwise null is returned.
            if (!contentMediaTypes.Overlaps(SupportedMediaTypes))
                return null;

            // OK

            return new DelegatedInspectorFacet(
                () => CreateContentControl(content),
                InspectorFacetTitle, InspectorFacetImage);
        }

        /// <summary>
        /// Gets GUIDs of facets defined by this provider that are relevant to the specified object.
        /// The returned collection may be empty.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public ISet<Guid> GetFacetGuids(object obj)
        {
            // Contract ensures
            ContractUtils.EnsuresNotNullResult<ISet<Guid>>();

            // The set always holds the inspector GUID, even for objects that later yield null from
            // GetObjectFacet.
            return new HashSet<Guid> { InspectorFacetGuid };
        }

        #endregion

        #region Overridable Methods

        /// <summary>
        /// Override to create a control representing the specified media text.
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        protected virtual Control CreateContentControl([NotNull] IContent content)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(content, nameof(content));

            // Contract ensures
            ContractUtils.EnsuresNotNullResult<Control>();

            // The bytes are decoded with the system ANSI code page and assigned to Rtf,
            // so RTF markup is rendered.
            string contentText=Encoding.Default.GetString(content.GetValue());
            // A new control is created on every call, and the caller owns and disposes it.
            RichTextBox richTextBox = new RichTextBox()
            {
                Rtf = contentText, 
                Dock = DockStyle.Fill,
                ReadOnly = true,
                BackColor = SystemColors.Control
            };

            return richTextBox;
        }


        #endregion

        #region Invariant

        /// <summary>
        /// The media type set is static, so its invariant is checked at class level.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(SupportedMediaTypes != null);
        }

        /// <summary>
        /// These invariants match the NotNull properties set in the main constructor.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(ContentFacetProvider != null);
            Contract.Invariant(InspectorFacetTitle != null);
            Contract.Invariant(PresentationScheme != null);
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// The facet GUID for the content facet.
        /// </summary>
        public readonly static Guid DefaultContentFacetGuid = new Guid("{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}");

        /// <summary>
        /// The default GUID for the inspector facet.
        /// </summary>
        public readonly static Guid DefaultInspectorFacetGuid = new Guid("{B8C73EF7-4590-4FE4-88F5-99CA37E1034F}");

        /// <summary>
        /// ContentFacetGuid property.
        /// </summary>
        public Guid ContentFacetGuid { get; private set; }

        /// <summary>
        /// ContentFacetProvider property.
        /// </summary>
        [NotNull]
        public IFacetProvider<IContent> ContentFacetProvider { get; private set; }

        /// <summary>
        /// InspectorFacetGuid property.
        /// </summary>
        public Guid InspectorFacetGuid { get; private set; }

        /// <summary>
        /// InspectorFacetImage property.
        /// </summary>
        [CanBeNull]
        public Image InspectorFacetImage { get; private set; }

        /// <summary>
        /// InspectorFacetTitle property.
        /// </summary>
        [NotNull]
        public string InspectorFacetTitle { get; private set; }

        /// <summary>
        /// PresentationScheme property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public PresentationScheme PresentationScheme { get; set; }

        #endregion


        #region Private Data

        /// <summary>
        /// SupportedMediaTypes is declared before RtfMediaType, but a const is resolved at compile
        /// time, so initialization order does not matter.
        /// </summary>
        [NotNull]
        private static readonly ISet<string> SupportedMediaTypes = new HashSet<string> { RtfMediaType };
        private const string RtfMediaType = "application/rtf";

        #endregion
    }
}
