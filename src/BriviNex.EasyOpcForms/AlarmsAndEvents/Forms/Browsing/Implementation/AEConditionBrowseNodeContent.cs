/*
 * Wraps an A&E condition browse node as RTF content. The rich text itself is produced by
 * AEConditionElementContent.GetRichText from the node's ConditionElement. GetMedia answers only
 * "application/rtf", taking the presentation scheme from the rendering argument or falling back to
 * the default one.
 */
using System.Collections.Generic;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using BriviNex.EasyOpc.AlarmsAndEvents.Forms.Implementation;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Implementation
{
    /// <summary>
    /// A&amp;E condition browsing node content as IMediaObject. 
    /// </summary>
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcAlarmsAndEvents")]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcClassic")]
    internal class AEConditionBrowseNodeContent : BriviNex.BaseLib.ContentObject<AEConditionBrowseNode>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public AEConditionBrowseNodeContent([NotNull] AEConditionBrowseNode conditionBrowseNode,
            [CanBeNull] object context)
            : base(Check.PassThroughNonNull(conditionBrowseNode, nameof(conditionBrowseNode)))
        {
        }

        /// <summary>
        /// Gets the condition information in the rich text format.
        /// </summary>
        /// <param name="conditionBrowseNode">Condition browse node that represents the A&amp;E condition.</param>
        /// <param name="presentationScheme">A presentation scheme.</param>
        /// <returns></returns>
        [NotNull]
        public static string GetRichText([NotNull] AEConditionBrowseNode conditionBrowseNode,
            [NotNull] PresentationScheme presentationScheme)
        {
            // The node may carry no condition element, so it is checked before formatting.
            var conditionElement = conditionBrowseNode.ConditionElement;
            if (conditionElement != null)
                return AEConditionElementContent.GetRichText(conditionElement, presentationScheme);
            // With no condition element the result is an empty string rather than null, which
            // keeps the NotNull contract.
            return "";
        }

        /// <inheritdoc/>
        public override ISet<string> MediaTypes => new HashSet<string> { "application/rtf" };

        /// <inheritdoc/>
        public override object GetMedia(string mediaType, object rendering)
        {
            if (mediaType == "application/rtf")
            {
                // A rendering that is null or not a PresentationScheme uses
                // PresentationScheme.Default.
                return GetRichText(base.Data, rendering as PresentationScheme ?? PresentationScheme.Default);
            }

            // Unsupported media types, including null, return null.
            return null;
        }
    }
}
