using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Media.Representation;
using BriviNex.BaseLib.OpcAe;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using Contract = BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
    /// <summary>
    /// Content object for <see cref="AEAttributeBrowseNode"/>.
    /// </summary>
    [GeneratedTestCategory("OpcClassic"), GeneratedTestCategory("OpcAlarmsAndEvents")]
    class AEAttributeBrowseNodeContent : ContentObject<AEAttributeBrowseNode>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AEAttributeBrowseNodeContent"/> class.
        /// </summary>
        /// <param name="attributeBrowseNode">
        /// Browse node of type <see cref="AEAttributeBrowseNode"/> representing the
        /// attribute.
        /// </param>
        public AEAttributeBrowseNodeContent([NotNull] AEAttributeBrowseNode attributeBrowseNode) : base(attributeBrowseNode)
        {
            Contract.RequiresNotNull(attributeBrowseNode, nameof(attributeBrowseNode));
        }

        #endregion



        #region Static methods

        /// <summary>
        /// Returns a string of RTF text from the specified <see cref="AEAttributeBrowseNode"/> object.
        /// </summary>
        /// <param name="attributeBrowseNode">
        /// A <see cref="AEAttributeBrowseNode"/> object from which the information is taken.
        /// </param>
        /// <param name="presentationScheme">
        /// A <see cref="PresentationScheme"/> describing how to present various parts of the information.
        /// </param>
        /// <returns>A string of RTF text, containing nicely-formatted information, suitable for tooltip display for this node.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static string GetRichText(
            [NotNull] AEAttributeBrowseNode attributeBrowseNode,
            [NotNull] PresentationScheme presentationScheme)
        {
            Contract.RequiresNotNull(attributeBrowseNode, nameof(attributeBrowseNode));
            Contract.RequiresNotNull(presentationScheme, nameof(presentationScheme));
            Contract.EnsuresNotNullResult<string>();

            var result = new StringBuilder();
            result.RtfText(RepresentationMedia.Header(attributeBrowseNode.Name, true));
            result.AppendLine();
            // The attribute ID indexes the shared metadata table, so an ID missing from that table
            // makes the lookup fail instead of skipping the line.
            result.RtfText(RepresentationMedia.NameAndValue("Type",
                AEUtilities.AttributeOrder.AttributeMetadata[attributeBrowseNode.OpcAttributeId].VariantType.VtToVariantTypeCode().ToString(),
                true, false, false, presentationScheme));
            result.AppendLine();
            // Unlike the condition tooltip, this description is written without a null check and
            // without a closing line break.
            result.RtfText(RepresentationMedia.NameAndValue("Description",
                AEUtilities.AttributeOrder.AttributeMetadata[attributeBrowseNode.OpcAttributeId].Description,
                false, false, false, presentationScheme));
            return result.ToString();
        }

        #endregion



        #region INodeMedia Members

        /// <inheritdoc/>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public override ISet<string> MediaTypes => new HashSet<string>
        {
            "application/rtf"
        };

        /// <inheritdoc/>
        public override object GetMedia(string mediaType, object rendering)
        {
            // RTF is the only media type offered; a rendering that is not a PresentationScheme
            // falls back to the default scheme.
            if (mediaType == "application/rtf")
                return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);

            // Any other media type yields null, which callers must take as "not available".
            return null;
        }

        #endregion
    }
}
