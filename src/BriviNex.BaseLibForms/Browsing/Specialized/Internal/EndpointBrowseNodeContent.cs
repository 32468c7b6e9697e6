using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;

namespace BriviNex.BaseLib.Forms.Browsing.Specialized.Internal
{
    /// <summary>
    /// Represents a combination object model and visual content of a <see cref="IEndpointBrowseNode"/>.
    /// </summary>
    [ComVisible(false)]
    public class EndpointBrowseNodeContent : ContentObject<IEndpointBrowseNode>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="EndpointBrowseNodeContent"/> with specified parameters.
        /// </summary>
        /// <param name="endpointBrowseNode">The endpoint browse node.</param>
        /// <param name="context">Rendering context to use.</param>
        public EndpointBrowseNodeContent([NotNull] IEndpointBrowseNode endpointBrowseNode, [CanBeNull] object context)
            : base(Always.PassThroughNonNull(endpointBrowseNode, nameof(endpointBrowseNode)))
        {
        }

        /// <summary>
        /// Gets a set of media types supported by this instance.
        /// </summary>
        /// <returns>
        /// A set of media types. The enumeration will never have a zero length.
        /// </returns>
        public override ISet<string> MediaTypes =>
            new HashSet<string>(new[] { "application/rtf" });

        /// <summary>
        /// Gets a particular media representation of this instance.
        /// </summary>
        /// <param name="mediaType">The media type to get, in a standard format.</param>
        /// <param name="rendering">The rendering settings to use. If <c>null</c>, use default settings.</param>
        /// <returns>
        /// Media matching the specified media type and rendering settings, provided they are supported;
        /// otherwise, <c>null</c>.
        /// </returns>
        public override object GetMedia(string mediaType, object rendering)
        {
            Always.RequiresNotNull(mediaType, nameof(mediaType));

            // This is the only supported type and matches MediaTypes. A rendering that is not a
            // PresentationScheme, null included, falls back to PresentationScheme.Default.
            if (mediaType == "application/rtf")
                return GetRichText(rendering as PresentationScheme ?? PresentationScheme.Default);

            // Any other media type yields null rather than an exception.
            return null;
        }

        /// <summary>
        /// Gets rich text representation of specified endpoint browse node.
        /// </summary>
        /// <returns>
        /// Rich text.
        /// </returns>
        [NotNull]
        public virtual string GetRichText([NotNull] PresentationScheme presentationScheme)
        {
            // Checked before the builder is created, so a null scheme fails before any rich text
            // is built.
            Always.RequiresNotNull(presentationScheme, nameof(presentationScheme));

            using (var richTextBuilder = new RichTextBuilder())
            {
                // The URL is written in code style and can be copied. The cast throws
                // InvalidCastException when the node's descriptor is not a ResourceDescriptor.
                richTextBuilder
                    .AppendLabel(presentationScheme.LabelStyle, GetUrlLabel())
                    .SetStyle(presentationScheme.CodeStyle)
                    .AppendCopyableTextLine(((ResourceDescriptor)Data.EndpointDescriptor).UrlString);

                // Read out inside the using block, before the builder is disposed.
                return richTextBuilder.ToString();
            }
        }

        /// <summary>
        /// Gets the URL label.
        /// </summary>
        /// <value>
        /// The URL label.
        /// </value>
        [NotNull]
        protected virtual string GetUrlLabel()
        {
            // The trailing tab separates the label from the URL that follows it in the rich text.
            return "Endpoint URL:\t";
        }
    }
}
