namespace BriviNex.EasyOpc.Forms.Implementation
{
    using System.Collections.Generic;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Forms;
    using BriviNex.BaseLib.Forms.Common;
    using BriviNex.BaseLib.Media;

    /// <summary>
    /// A content journalist representation for an OPC server descriptor.
    /// </summary>
    [GeneratedTestCategory("OpcClassic")]
    internal class ServerDescriptorContent : BriviNex.BaseLib.ContentObject<ServerDescriptor>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServerDescriptorContent"/> class.
        /// </summary>
        /// <param name="serverDescriptor">The OPC server descriptor.</param>
        public ServerDescriptorContent(
            [NotNull] ServerDescriptor serverDescriptor)
            : base(Check.PassThroughNonNull(serverDescriptor, nameof(serverDescriptor)))
        {
        }

        /// <summary>
        /// Gets the rich text presenting the <see cref="ServerDescriptor"/>.
        /// </summary>
        /// <param name="serverDescriptor">The object to produce the content for.</param>
        /// <param name="presentationScheme">The presentation scheme.</param>
        /// <returns>The rich text.</returns>
        [NotNull]
        public static string GetRichText([NotNull] ServerDescriptor serverDescriptor, [NotNull] PresentationScheme presentationScheme)
        {
            // The builder is disposed when the block ends, so the text is read out with ToString
            // before leaving it.
            using (var richTextBuilder = new RichTextBuilder())
            {
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.ServerDescriptorContent_GetRichText_TechnologyLabel)
                    .SetStyle(presentationScheme.DataStyle).AppendTextLine(serverDescriptor.Technology.GetDisplayText());
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.ServerDescriptorContent_GetRichText_LocationLabel)
                    .SetStyle(presentationScheme.DataStyle).AppendCopyableTextLine(serverDescriptor.Location);
                // The server class is shown only for Da20. For any other technology the label
                // stays, with an empty value after it.
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.ServerDescriptorContent_GetRichText_ServerClassLabel)
                    .SetStyle(presentationScheme.CodeStyle)
                        .AppendCopyableTextLine(serverDescriptor.Technology == OpcTechnologies.Da ? serverDescriptor.ServerClass : "");
                // The URL is the last entry, so it is appended without a line break at the end.
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(Resource1.ServerDescriptorContent_GetRichText_UrlLabel)
                    .SetStyle(presentationScheme.CodeStyle).AppendCopyableText(serverDescriptor.UrlString);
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
