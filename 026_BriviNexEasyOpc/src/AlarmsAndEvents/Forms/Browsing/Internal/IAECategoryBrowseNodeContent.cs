/*
 * Renders an OPC Alarms and Events category browse node as RTF text for tooltip display. GetMedia
 * answers only the application/rtf media type and returns null for any other type. GetRichText
 * builds the text in a fixed order: a header with the category name, the category ID, an optional
 * description, the attribute list, the subcondition list and four capability flags. Attribute
 * types and descriptions come from the shared attribute metadata table, looked up by each
 * attribute ID the node lists.
 */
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
    /// Content object for <see cref="IAECategoryBrowseNode"/>.
    /// </summary>
    [GeneratedTestCategory("OpcClassic"), GeneratedTestCategory("OpcAlarmsAndEvents")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "IAE")]
    class IAECategoryBrowseNodeContent : ContentObject<IAECategoryBrowseNode>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IAECategoryBrowseNodeContent"/> class.
        /// </summary>
        /// <param name="categoryBrowseNode">
        /// Browse node of type <see cref="IAECategoryBrowseNode"/> representing the
        /// event category.
        /// </param>
        public IAECategoryBrowseNodeContent([NotNull] IAECategoryBrowseNode categoryBrowseNode) : base(categoryBrowseNode)
        {
            // The base constructor receives the node before this check runs, so the null test
            // happens after base initialization.
            Contract.RequiresNotNull(categoryBrowseNode, nameof(categoryBrowseNode));
        }

        #endregion



        #region Static methods

        /// <summary>
        /// Returns a string of RTF text from the specified <see cref="IAECategoryBrowseNode"/> object.
        /// </summary>
        /// <param name="categoryBrowseNode">
        /// A <see cref="IAECategoryBrowseNode"/> object from which the information is taken.
        /// </param>
        /// <param name="presentationScheme">
        /// A <see cref="PresentationScheme"/> describing how to present various parts of the information.
        /// </param>
        /// <returns>A string of RTF text, containing nicely-formatted information, suitable for tooltip display for this node.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static string GetRichText(
            [NotNull] IAECategoryBrowseNode categoryBrowseNode,
            [NotNull] PresentationScheme presentationScheme)
        {
            Contract.RequiresNotNull(categoryBrowseNode, nameof(categoryBrowseNode));
            Contract.RequiresNotNull(presentationScheme, nameof(presentationScheme));
            Contract.EnsuresNotNullResult<string>();

            // Each section is appended as an RTF fragment followed by a line break, except the
            // final flag.
            var result = new StringBuilder();
            result.RtfText(RepresentationMedia.Header(
                categoryBrowseNode.Name, true));
            result.AppendLine();

            result.RtfText(RepresentationMedia.NameAndValue("Category ID",
                categoryBrowseNode.OpcCategoryId.ToString(),
                true, false, false, presentationScheme));
            result.AppendLine();
            // Metadata is optional; without it the description line is left out entirely rather
            // than printed empty.
            if (categoryBrowseNode.OpcCategoryMetadata != null)
            {
                result.RtfText(RepresentationMedia.NameAndValue("Description",
                    categoryBrowseNode.OpcCategoryMetadata.Description,
                    false, false, false, presentationScheme));
                result.AppendLine();
            }

            // Each attribute ID is used as a key into AttributeMetadata, since both the type and
            // the description shown are read from that table.
            var attributeIds = categoryBrowseNode.OpcAttributeIds;
            result.RtfText(RepresentationMedia.NameAndValue("Attributes", ""));
            // An empty list prints a single Count line, which reads 0, instead of per-attribute
            // lines.
            if (attributeIds.Length == 0)
            {
                result.RtfText(RepresentationMedia.NameAndValue("Count",
                    attributeIds.Length.ToString()));
                result.AppendLine();
            }
            else
            {
                // For example, two IDs give two indented lines, each showing the ID, type and
                // description joined by separators.
                foreach (int i in attributeIds)
                {
                    result.RtfText(RepresentationMedia.Indent());
                    result.RtfText(RepresentationMedia.NameAndValue("ID", i.ToString()));
                    result.RtfText(RepresentationMedia.Separator());
                    // The stored variant type is converted to a type code before ToString, so the
                    // tooltip shows the code's name.
                    result.RtfText(RepresentationMedia.NameAndValue("type",
                        AEUtilities.AttributeOrder.AttributeMetadata[i].VariantType.VtToVariantTypeCode().ToString(),
                        false, false, false, presentationScheme));
                    result.RtfText(RepresentationMedia.Separator());
                    result.RtfText(RepresentationMedia.NameAndValue("description",
                        AEUtilities.AttributeOrder.AttributeMetadata[i].Description,
                        false, false, false, presentationScheme));
                    result.AppendLine();
                }
            }

            var subconditions = categoryBrowseNode.OpcSubcondition;
            result.RtfText(RepresentationMedia.NameAndValue("Subconditions"));
            // Follows the same pattern as the attributes: no subconditions prints Count 0,
            // otherwise each subcondition gets one indented Name line.
            if (subconditions.Length == 0)
            {
                result.RtfText(RepresentationMedia.NameAndValue("Count",
                    subconditions.Length.ToString()));
                result.AppendLine();
            }
            else
            {
                foreach (var subcondition in subconditions)
                {
                    result.RtfText(RepresentationMedia.Indent());
                    result.RtfText(RepresentationMedia.NameAndValue("Name", subcondition));
                    result.AppendLine();
                }
            }

            // The flags are printed with bool ToString, so each one reads True or False.
            result.RtfText(RepresentationMedia.NameAndValue("ClientCanSetActiveState", categoryBrowseNode.ClientCanSetActiveState.ToString()));
            result.AppendLine();
            result.RtfText(RepresentationMedia.NameAndValue("ClientCanSetAcknowledgedState", categoryBrowseNode.ClientCanSetAcknowledgedState.ToString()));
            result.AppendLine();
            result.RtfText(RepresentationMedia.NameAndValue("ClientCanSetEnabledState", categoryBrowseNode.ClientCanSetEnabledState.ToString()));
            result.AppendLine();
            // No line break follows this last flag.
            result.RtfText(RepresentationMedia.NameAndValue("HasSubconditions", categoryBrowseNode.HasSubconditions.ToString()));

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
            // The comparison is exact and case-sensitive; any other media type, including null,
            // yields null.
            if (mediaType == "application/rtf")
                return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);

            return null;
        }

        #endregion
    }
}
