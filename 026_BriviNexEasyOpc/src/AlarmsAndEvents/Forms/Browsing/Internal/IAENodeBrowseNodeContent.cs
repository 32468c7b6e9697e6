/*
 * Wraps one IAENodeBrowseNode as content that can be requested in RTF form. MediaTypes advertises
 * only "application/rtf"; GetMedia answers that type by calling GetRichText with the wrapped node,
 * and GetRichText lets the node write its own details into a DetailsRichTextBuilder styled by a
 * PresentationScheme.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
    //============================================================================================================
    // RESPONSIBILITIES
    //
    // Provides the content for a tooltip on a tree node.
    //
    // ANALYSIS
    // Immutable. Thread safe under the assumption that the underlying data is not modified.
    //============================================================================================================

    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    [GeneratedTestCategory("OpcClassic")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="IAE")]
    internal class IAENodeBrowseNodeContent : ContentObject<IAENodeBrowseNode>
    {
        #region Construction

        // ----------------------------------------------------------------------
        public IAENodeBrowseNodeContent([NotNull] IAENodeBrowseNode nodeBrowseNode)
            : base(nodeBrowseNode)
        {
            // The base constructor runs first, so the node has already been passed to the base
            // class when this check runs.
            ContractUtils.RequiresNotNull(nodeBrowseNode, nameof(nodeBrowseNode));
        }

        #endregion

        #region Public Methods

        // ----------------------------------------------------------------------
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static string GetRichText([NotNull] IAENodeBrowseNode nodeBrowseNode, [NotNull] PresentationScheme presentationScheme)
        {
            ContractUtils.RequiresNotNull(nodeBrowseNode, nameof(nodeBrowseNode));
            ContractUtils.RequiresNotNull(presentationScheme, nameof(presentationScheme));
            ContractUtils.EnsuresNotNullResult<string>();

            DetailsRichTextBuilder richTextBuilder = new DetailsRichTextBuilder(presentationScheme);
            // The node decides which details appear; this method only supplies the styled builder
            // and returns its text.
            nodeBrowseNode.AppendDetailsRichText(richTextBuilder);
            return richTextBuilder.ToString();
        }

        #endregion

        #region ContentObject<IAENodeBrowseNode> Overrides

        // ----------------------------------------------------------------------
        public override ISet<string> MediaTypes
        {
            // A new set is built on every access, so a caller that changes the returned set does
            // not affect later results.
            get { return new HashSet<string> { "application/rtf" }; }
        }

        // ----------------------------------------------------------------------
        public override object GetMedia(string mediaType, object rendering)
        {
            // The comparison is exact and case-sensitive, so "Application/RTF" gets null. A
            // rendering that is not a PresentationScheme, null included, falls back to
            // PresentationScheme.Default.
            if (mediaType == "application/rtf")
                return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);
            // Null is the answer for every media type other than the one advertised.
            return null;
        }

        #endregion
    }
}
