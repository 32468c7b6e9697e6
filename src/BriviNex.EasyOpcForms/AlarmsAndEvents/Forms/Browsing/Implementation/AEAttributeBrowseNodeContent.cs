/*
 * Wraps an A&E attribute browse node so that it can render itself as rich text (RTF). GetMedia is
 * the entry point. For "application/rtf" it passes the node held by the base class to GetRichText,
 * along with a presentation scheme taken from the rendering argument. GetRichText writes one
 * styled line: a label, then the attribute ID in decimal, then the same ID as eight-digit hex in
 * parentheses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation
{
    /// <summary>
    /// A&amp;E attribute browsing node content as IMediaObject. 
    /// </summary>
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcAlarmsAndEvents")]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcClassic")]
    internal class AEAttributeBrowseNodeContent : BriviNex.BaseLib.ContentObject<AEAttributeBrowseNode>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AEAttributeBrowseNodeContent([NotNull] AEAttributeBrowseNode attributeBrowseNode,
            [CanBeNull] object context)
            : base(Check.PassThroughNonNull(attributeBrowseNode, nameof(attributeBrowseNode)))
        {
        }

        /// <summary>
        /// Gets the attribute information in the rich text format.
        /// </summary>
        /// <param name="attributeBrowseNode">Attribute browse node that represents the A&amp;E attribute.</param>
        /// <param name="presentationScheme">A presentation scheme.</param>
        /// <returns></returns>
        [NotNull]
        public static string GetRichText([NotNull] AEAttributeBrowseNode attributeBrowseNode,
            [NotNull] PresentationScheme presentationScheme)
        {
            // The using block disposes the builder, but only after ToString has already produced
            // the result string.
            using (var builder = new RichTextBuilder())
            {
                // The label is written in LabelStyle, and SetStyle then switches to DataStyle for
                // everything after it, including the plain " (" and ")". For example, AttributeId
                // 255 gives "255 (0x000000FF)", because X8 pads to eight uppercase hex digits.
                builder
                    .AppendLabel(presentationScheme.LabelStyle,
                        Resource1.OpcAEAttributesDialog_AttributeIdLabel)
                    .SetStyle(presentationScheme.DataStyle)
                    .AppendCopyableText(String.Format(CultureInfo.CurrentCulture, "{0}",
                        attributeBrowseNode.AttributeId), commandAfterTheText: false)
                    .AppendText(" (")
                    .AppendCopyableText(String.Format(CultureInfo.CurrentCulture, "0x{0:X8}",
                        attributeBrowseNode.AttributeId), commandAfterTheText: false)
                    .AppendText(")");
                // The RTF must be read here, while the builder is still alive inside the using
                // block.
                return builder.ToString();
            }
        }

        /// <inheritdoc/>
        public override ISet<string> MediaTypes => new HashSet<string> { "application/rtf" };

        /// <inheritdoc/>
        public override object GetMedia(string mediaType, object rendering)
        {
            // The comparison is an exact, case-sensitive string match, and it matches the only
            // type listed in MediaTypes.
            if (mediaType == "application/rtf")
            {
                // A rendering that is null or not a PresentationScheme falls back to
                // PresentationScheme.Default.
                return GetRichText(base.Data, rendering as PresentationScheme ?? PresentationScheme.Default);
            }

            // Any other media type, including null, yields null instead of an exception.
            return null;
        }
    }
}
