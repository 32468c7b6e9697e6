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
    /// Represents a combination object model and visual content of a <see cref="ComputerBrowseNode"/>.
    /// </summary>
    [ComVisible(false)]
    public class ComputerBrowseNodeContent : ContentObject<ComputerBrowseNode>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="ComputerBrowseNodeContent"/> with specified parameters.
        /// </summary>
        /// <param name="computerBrowseNode">The browse node.</param>
        /// <param name="context">Rendering context to use.</param>
        public ComputerBrowseNodeContent([NotNull] ComputerBrowseNode computerBrowseNode, [CanBeNull] object context)
            : base(Always.PassThroughNonNull(computerBrowseNode, nameof(computerBrowseNode)))
        {
        }

        /// <summary>
        /// Gets rich text representation of specified computer browse node.
        /// </summary>
        /// <returns>
        /// Rich text.
        /// </returns>
        [NotNull]
        public static string GetRichText([NotNull] ComputerBrowseNode computerBrowseNode,
            [NotNull] PresentationScheme presentationScheme)
        {
            // Both arguments are checked before the builder is created, so a null fails before any
            // rich text is built.
            Always.RequiresNotNull(computerBrowseNode, nameof(computerBrowseNode));
            Always.RequiresNotNull(presentationScheme, nameof(presentationScheme));

            using (var richTextBuilder = new RichTextBuilder())
            {
                // IsAny is tested first, so a node flagged as both any and local shows the "any
                // computer" text. Only a node that is neither gets a label and a copyable machine
                // name.
                if (computerBrowseNode.IsAny)
                {
                    richTextBuilder
                        .SetStyle(presentationScheme.TextStyle)
                        .AppendTextLine(Resource1.ComputerBrowseNodeContent_GetRichText_AnyComputer);
                }
                else if (computerBrowseNode.IsLocal)
                {
                    richTextBuilder
                        .SetStyle(presentationScheme.TextStyle)
                        .AppendTextLine(Resource1.ComputerBrowseNodeContent_GetRichText_LocalComputer);
                }
                else
                {
                    richTextBuilder
                        .AppendLabel(presentationScheme.LabelStyle, Resource1.ComputerBrowseNodeContent_GetRichText_MachineNameLabel)
                        .SetStyle(presentationScheme.DataStyle)
                        .AppendCopyableTextLine(computerBrowseNode.MachineName);
                }

                // Read out inside the using block, before the builder is disposed.
                return richTextBuilder.ToString();
            }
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
                return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);

            // Any other media type yields null rather than an exception.
            return null;
        }
    }
}
