using JetBrains.Annotations;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Facets
{
    /// <summary>
    /// An object that provides an <see cref="InspectorFacet"/> based on content received from another <see cref="IFacetProvider{TFacet}"/> that is passed in the constructor.
    /// </summary>
    internal class ContentToInspectorFacetProvider : IFacetProvider<InspectorFacet>
    {
        /// <summary>
        /// The <see cref="Guid"/> for the content facet.
        /// </summary>
        /// <exclude/>
        [PublicAPI]
        public static readonly Guid DefaultContentFacetGuid = FacetGuids.View;

        /// <summary>
        /// The <see cref="Guid"/> for the <see cref="InspectorFacet"/>.
        /// </summary>
        /// <exclude/>
        [PublicAPI]
        public static readonly Guid DefaultInspectorFacetGuid = FacetGuids.Info;

        /// <summary>
        /// This is the one media type the provider renders. GetObjectFacet checks against the set
        /// below, so the constant and the set have to stay in step.
        /// </summary>
        private const string RtfMediaType = "application/rtf";

        /// <summary>
        /// GetObjectFacet returns no facet unless the content offers at least one of these types.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        private static readonly ISet<string> SupportedMediaTypes = new HashSet<string>
        {
            RtfMediaType,
        };

        /// <summary>
        /// Never null: the constructor sets the default and the property setter rejects null.
        /// </summary>
        [NotNull]
        private PresentationScheme _presentationScheme;

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentToInspectorFacetProvider"/> class.
        /// </summary>
        /// <param name="contentFacetProvider">The <see cref="IFacetProvider{TFacet}"/> that provides the <see cref="IContent"/> used to render the <see cref="InspectorFacet"/>.</param>
        /// <param name="inspectorFacetTitle">The title for the <see cref="InspectorFacet"/> to be received via the <see cref="GetObjectFacet"/> method.</param>
        [PublicAPI]
        public ContentToInspectorFacetProvider([NotNull] IFacetProvider<IContent> contentFacetProvider,
            [NotNull] string inspectorFacetTitle)
            : this(Check.PassThroughNonNull(contentFacetProvider, nameof(contentFacetProvider)),
                Check.PassThroughNonNull(inspectorFacetTitle, nameof(inspectorFacetTitle)), null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentToInspectorFacetProvider"/> class.
        /// </summary>
        /// <param name="contentFacetProvider">The <see cref="IFacetProvider{TFacet}"/> that provides the <see cref="IContent"/> used to render the <see cref="InspectorFacet"/>.</param>
        /// <param name="inspectorFacetTitle">The title for the <see cref="InspectorFacet"/> to be received via the <see cref="GetObjectFacet"/> method.</param>
        /// <param name="inspectorFacetImage">The <see cref="Image"/> to be used in the <see cref="InspectorFacet"/> to be received via the <see cref="GetObjectFacet"/> method.</param>
        [PublicAPI]
        public ContentToInspectorFacetProvider([NotNull] IFacetProvider<IContent> contentFacetProvider,
            [NotNull] string inspectorFacetTitle, [CanBeNull] Image inspectorFacetImage)
            : this(Check.PassThroughNonNull(contentFacetProvider, nameof(contentFacetProvider)),
                DefaultContentFacetGuid, DefaultInspectorFacetGuid,
                Check.PassThroughNonNull(inspectorFacetTitle, nameof(inspectorFacetTitle)), inspectorFacetImage)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentToInspectorFacetProvider"/> class.
        /// </summary>
        /// <param name="contentFacetProvider">The <see cref="IFacetProvider{TFacet}"/> that provides the <see cref="IContent"/> used to render the <see cref="InspectorFacet"/>.</param>
        /// <param name="contentFacetGuid">The <see cref="Guid"/> for the content provided by the <see cref="IFacetProvider{TFacet}"/>.</param>
        /// <param name="inspectorFacetGuid">The <see cref="Guid"/> for the <see cref="InspectorFacet"/>. You should use <see cref="DefaultInspectorFacetGuid"/>.</param>
        /// <param name="inspectorFacetTitle">The title for the <see cref="InspectorFacet"/> to be received via the <see cref="GetObjectFacet"/> method.</param>
        /// <param name="inspectorFacetImage">The <see cref="Image"/> to be used in the <see cref="InspectorFacet"/> to be received via the <see cref="GetObjectFacet"/> method.</param>
        [PublicAPI]
        public ContentToInspectorFacetProvider([NotNull] IFacetProvider<IContent> contentFacetProvider, Guid contentFacetGuid, Guid inspectorFacetGuid, [NotNull] string inspectorFacetTitle, [CanBeNull] Image inspectorFacetImage)
        {
            ContentFacetGuid = contentFacetGuid;
            ContentFacetProvider = contentFacetProvider;
            InspectorFacetGuid = inspectorFacetGuid;
            InspectorFacetImage = inspectorFacetImage;
            InspectorFacetTitle = inspectorFacetTitle;
            // The scheme starts as the default and can be replaced later through the property.
            _presentationScheme = PresentationScheme.Default;
        }

        /// <summary>
        /// The <see cref="Guid"/> for the content provided by the provider passed in the constructor.
        /// </summary>
        [PublicAPI]
        public Guid ContentFacetGuid { get; private set; }

        /// <summary>
        /// The <see cref="IFacetProvider{TFacet}"/> that provides the <see cref="IContent"/> used to render the <see cref="InspectorFacet"/>.
        /// </summary>
        [PublicAPI]
        [NotNull]
        public IFacetProvider<IContent> ContentFacetProvider { get; }

        /// <summary>
        /// The <see cref="Guid"/> for the <see cref="InspectorFacet"/>.
        /// </summary>
        [PublicAPI]
        public Guid InspectorFacetGuid { get; private set; }

        /// <summary>
        /// <see cref="Image"/> of the <see cref="InspectorFacet"/>.
        /// </summary>
        [PublicAPI]
        [CanBeNull]
        public Image InspectorFacetImage { get; private set; }

        /// <summary>
        /// Title of the <see cref="InspectorFacet"/>.
        /// </summary>
        [PublicAPI]
        [NotNull]
        public string InspectorFacetTitle { get; }

        /// <summary>
        /// A <see cref="PresentationScheme"/> that will be passed to the content provider (given the specific media type) to create the actual content.
        /// </summary>
        [PublicAPI]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public PresentationScheme PresentationScheme
        {
            get { return _presentationScheme; }
            // Null is rejected here, which keeps the field's not-null rule true.
            set { _presentationScheme = Check.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Creates (and optionally populates) the control that will receive the content based on the media types of the content and data.
        /// </summary>
        /// <param name="content">The content that was provided by the <see cref="IFacetProvider{TFacet}"/> that was passed to the constructor.</param>
        /// <returns>The resulting control.</returns>
        [NotNull]
        protected virtual Control CreateContentControl([NotNull] IContent content)
        {
            // Only RTF is rendered richly; any other content falls through to a plain text box
            // with a fallback message.
            if (content.MediaTypes.Contains(RtfMediaType))
            {
                // The media object for RTF is expected to be a string; any other type makes this
                // cast throw.
                string rtf = (string)content.GetMedia(RtfMediaType, PresentationScheme);
                RichTextBox richTextBox = null;
                // If setting the RTF fails, the new control is disposed before the exception goes
                // on, so a failed build leaks no window handle.
                try
                {
                    richTextBox = new RichTextBox();
                    richTextBox.SafeSetRtf(rtf);
                }
                catch (Exception)
                {
                    richTextBox?.Dispose();
                    throw;
                }

                // On success the caller owns the returned control and is responsible for disposing
                // it.
                return richTextBox;
            }

            // This branch is reached only when an override or direct call passes content without
            // RTF, because GetObjectFacet filters out such content first.
            return new TextBox { Text = Resource1.ContentToInspectorFacetProvider_CreateContentControl_NoSupportedMediaTypeAvailable };
        }

        /// <exclude/>
        [PublicAPI]
        public InspectorFacet GetObjectFacet(object obj, Guid facetGuid, object context)
        {
            // Any other facet GUID gets null, so callers may ask this provider for facets it does
            // not serve.
            if (facetGuid != InspectorFacetGuid)
                return null;
            // Content is looked up with the content GUID, not the GUID that was asked for.
            IContent content = ContentFacetProvider.GetObjectFacet(obj, ContentFacetGuid, context);
            if (content == null)
                return null;
            // Returning null here means no inspector facet is offered for content this provider
            // cannot render.
            if (!content.MediaTypes.Overlaps(SupportedMediaTypes))
                return null;
            // The control is built lazily, once for every CreateControl call, using the content
            // captured now; the presentation scheme in effect at that later call is the one used.
            return new DelegatedInspectorFacet(() => CreateContentControl(content),
                InspectorFacetTitle, InspectorFacetImage);
        }

        /// <exclude/>
        [PublicAPI]
        public ISet<Guid> GetFacetGuids(object obj)
        {
            // The inspector GUID is always reported, whatever the object, even when GetObjectFacet
            // would later return null for it.
            GuidSet result = new GuidSet();
            result.Add(InspectorFacetGuid);
            return result;
        }
    }
}
