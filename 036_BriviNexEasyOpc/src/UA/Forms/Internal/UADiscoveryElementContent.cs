namespace BriviNex.EasyOpc.UA.Forms.Internal
{
    using System.Collections.Generic;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Forms;
    using BriviNex.BaseLib.Forms.Common;
    using BriviNex.BaseLib.Media;
    using BriviNex.EasyOpc.UA.Discovery;

    /// <summary>
    /// A content journalist representation for a UA Discovery element.
    /// </summary>
    [GeneratedTestCategory("OpcUA")]
    internal class UADiscoveryElementContent : ContentObject<UADiscoveryElement>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UADiscoveryElementContent"/> class.
        /// </summary>
        /// <param name="discoveryElement">The UA Discovery element.</param>
        public UADiscoveryElementContent(
            [NotNull] UADiscoveryElement discoveryElement)
            : base(Check.PassThroughNonNull(discoveryElement, nameof(discoveryElement)))
        {
        }

        /// <summary>
        /// Gets the rich text presenting the <see cref="UADiscoveryElement"/>.
        /// </summary>
        /// <param name="discoveryElement">The object to produce the content for.</param>
        /// <param name="includeAddress">if set to <c>true</c>, include the address.</param>
        /// <param name="includeApplicationNameAndType">if set to <c>true</c>, include the
        /// application name and type.</param>
        /// <param name="includeApplicationCapabilities">if set to <c>true</c>, include the
        /// application capabilities.</param>
        /// <param name="includeApplicationIdentification">if set to <c>true</c>, include the
        /// application identification.</param>
        /// <param name="includeConnectionDetails">if set to <c>true</c>, include the
        /// connection details.</param>
        /// <param name="presentationScheme">The presentation scheme.</param>
        /// <returns>The rich text.</returns>
        [NotNull]
        public static string GetRichText([NotNull] UADiscoveryElement discoveryElement,
            bool includeAddress, bool includeApplicationNameAndType, bool includeApplicationCapabilities,
            bool includeApplicationIdentification, bool includeConnectionDetails,
            [NotNull] PresentationScheme presentationScheme)
        {
            // The builder is disposed when the block ends, so the text is read out with ToString
            // before leaving it.
            using (var richTextBuilder = new RichTextBuilder())
            {
                if (includeAddress)
                {
                    richTextBuilder
                        .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UAEndpointNodePresentation_DiscoveryUriLabel)
                        .SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(discoveryElement.DiscoveryUriString);
                }
                // A blank line is added only when the address is followed by one of the
                // application groups. Connection details alone do not count, so they follow the
                // address line directly.
                if (includeAddress &&
                    (includeApplicationNameAndType || includeApplicationCapabilities || includeApplicationIdentification))
                {
                    richTextBuilder.AppendTextLine();
                }
                if (includeApplicationNameAndType)
                {
                    richTextBuilder
                        .SetStyle(presentationScheme.LabelStyle).AppendText("Application name:\t\t")
                        .SetStyle(presentationScheme.DataStyle).AppendTextLine(discoveryElement.ApplicationOrServerName);
                    richTextBuilder
                        .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UAEndpointNodePresentation_ApplicationTypeLabel)
                        .SetStyle(presentationScheme.DataStyle).AppendTextLine(discoveryElement.ApplicationType.ToString());
                }
                if (includeApplicationCapabilities)
                {
                    richTextBuilder
                        .SetStyle(presentationScheme.LabelStyle).AppendText("Server capabilities:\t\t")
                        .SetStyle(presentationScheme.DataStyle).AppendTextLine(string.Join(", ", discoveryElement.ServerCapabilities));
                }
                if (includeApplicationIdentification)
                {
                    richTextBuilder
                        .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UAEndpointNodePresentation_ProductUriLabel)
                        .SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(discoveryElement.ProductUriString);
                    richTextBuilder
                        .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UAEndpointNodePresentation_ApplicationUriLabel)
                        .SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(discoveryElement.ApplicationUriString);
                }
                if (includeConnectionDetails)
                {
                    richTextBuilder
                        .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UAEndpointNodePresentation_DiscoveryProfileUriLabel)
                        .SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(discoveryElement.DiscoveryProfileUriString);
                    richTextBuilder
                        .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.UAEndpointNodePresentation_GatewayUriLabel)
                        .SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(discoveryElement.GatewayServerUriString);
                }
                // The text is read out while the builder is still in scope, before it is disposed.
                return richTextBuilder.ToString();
            }
        }

        /// <summary>
        /// Gets the collection of media types that this object provides.
        /// </summary>
        /// <value>
        /// The media types.
        /// </value>
        public override ISet<string> MediaTypes
        {
            // A new set is returned on every call, so a caller may change it without affecting
            // this object.
            get { return new HashSet<string> {"application/rtf"}; }
        }

        /// <summary>
        /// Tries to get the specified media type, for this object, in the specified rendering.
        /// </summary>
        /// <param name="mediaType">Type of the media.</param>
        /// <param name="rendering">The rendering.</param>
        /// <returns>
        /// The requested media; can be <c>null</c> when the object does not support this media type.
        /// </returns>
        public override object GetMedia(string mediaType, object rendering)
        {
            switch (mediaType)
            {
                case "application/rtf":
                    // The capability section is never part of this media. The rendering is used
                    // only if it is a PresentationScheme, otherwise the default scheme is used.
                    return GetRichText(Data, true, true, false, true, true,
                        rendering as PresentationScheme ?? PresentationScheme.Default);
                default:
                    // An unknown media type gives null instead of an exception, as the contract of
                    // this method says.
                    return null;
            }
        }
    }
}
