namespace BriviNex.EasyOpc.Forms.Implementation
{
    using System.Collections.Generic;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Forms.Common;
    using BriviNex.BaseLib.Media;
    using BriviNex.EasyOpc.DataAccess;

    /// <summary>
    /// A content journalist representation for an OPC server element.
    /// </summary>
    [GeneratedTestCategory("OpcClassic")]
    internal class ServerElementContent : BriviNex.BaseLib.ContentObject<ServerElement>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServerElementContent"/> class.
        /// </summary>
        /// <param name="serverElement">The OPC server element.</param>
        public ServerElementContent(
            [NotNull] ServerElement serverElement)
            : base(Check.PassThroughNonNull(serverElement, nameof(serverElement)))
        {
        }

        /// <summary>
        /// Gets the rich text presenting the <see cref="ServerElement"/>.
        /// </summary>
        /// <param name="serverElement">The object to produce the content for.</param>
        /// <param name="presentationScheme">The presentation scheme.</param>
        /// <returns>The rich text.</returns>
        [NotNull]
        public static string GetRichText([NotNull] ServerElement serverElement, [NotNull] PresentationScheme presentationScheme)
        {
            // The builder is disposed when the block ends, so the text is read out with ToString
            // before leaving it.
            using (var richTextBuilder = new RichTextBuilder())
            {
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.ServerElementContent_GetRichText_TechnologyLabel)
                    .SetStyle(presentationScheme.DataStyle).AppendTextLine(serverElement.Technology.GetDisplayText());
                // The labels from here on come from the EasyOpc.Forms resource class, not from the
                // Internal one, which only holds the technology label.
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(EasyOpc.Forms.Resource1.OpcServerDialog_ImplementsLabel)
                    .SetStyle(presentationScheme.DataStyle).AppendTextLine(serverElement.ServerCategories.ToString());
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(EasyOpc.Forms.Resource1.OpcServerDialog_VendorLabel)
                    .SetStyle(presentationScheme.DataStyle).AppendTextLine(serverElement.Vendor);
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(EasyOpc.Forms.Resource1.OpcServerDialog_ProgIdLabel)
                    .SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(serverElement.ProgId);
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(EasyOpc.Forms.Resource1.OpcServerDialog_VersionIndependentProgIdLabel)
                    .SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(serverElement.VersionIndependentProgId);
                // The "B" format writes the Guid in braces, as 32 hex digits with hyphens.
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(EasyOpc.Forms.Resource1.OpcServerDialog_ClsidLabel)
                    .SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(serverElement.Clsid.ToString("B"));
                // The URL is the last entry, so it is appended without a line break at the end.
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(EasyOpc.Forms.Resource1.OpcServerDialog_UrlLabel)
                    .SetStyle(presentationScheme.CodeStyle).AppendCopyableText(serverElement.UrlString);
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
                    // A rendering that is not a PresentationScheme, including null, falls back to
                    // the default scheme.
                    return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);
                default:
                    return null;
            }
        }
    }
}
