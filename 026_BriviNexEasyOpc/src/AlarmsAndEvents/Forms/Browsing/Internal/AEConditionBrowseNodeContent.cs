using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Media.Representation;
using BriviNex.EasyOpc.AlarmsAndEvents.Browsing;
using Contract = BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing.Internal
{
    /// <summary>
    /// Content object for <see cref="AEConditionBrowseNode"/>.
    /// </summary>
    [GeneratedTestCategory("OpcClassic"), GeneratedTestCategory("OpcAlarmsAndEvents")]
    class AEConditionBrowseNodeContent : ContentObject<AEConditionBrowseNode>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AEConditionBrowseNodeContent"/> class.
        /// </summary>
        /// <param name="conditionBrowseNode">
        /// Browse node of type <see cref="AEConditionBrowseNode"/> representing the
        /// event condition.
        /// </param>
        public AEConditionBrowseNodeContent([NotNull] AEConditionBrowseNode conditionBrowseNode) : base(conditionBrowseNode)
        {
            Contract.RequiresNotNull(conditionBrowseNode, nameof(conditionBrowseNode));
        }

        #endregion



        #region Static methods

        /// <summary>
        /// Returns a string of RTF text from the specified <see cref="AEConditionBrowseNode"/> object.
        /// </summary>
        /// <param name="conditionBrowseNode">
        /// A <see cref="AEConditionBrowseNode"/> object from which the information is taken.
        /// </param>
        /// <param name="presentationScheme">
        /// A <see cref="PresentationScheme"/> describing how to present various parts of the information.
        /// </param>
        /// <returns>A string of RTF text, containing nicely-formatted information, suitable for tooltip display for this node.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static string GetRichText(
            [NotNull] AEConditionBrowseNode conditionBrowseNode,
            [NotNull] PresentationScheme presentationScheme)
        {
            Contract.RequiresNotNull(conditionBrowseNode, nameof(conditionBrowseNode));
            Contract.RequiresNotNull(presentationScheme, nameof(presentationScheme));
            Contract.EnsuresNotNullResult<string>();

            var result = new StringBuilder();
            // The header holds the condition name; the category ID line always follows it.
            result.RtfText(RepresentationMedia.Header(
                conditionBrowseNode.Name, true));
            result.AppendLine();

            result.RtfText(RepresentationMedia.NameAndValue("Category ID",
                conditionBrowseNode.ConditionElement.CategoryId.ToString(),
                true, false, false, presentationScheme));
            result.AppendLine();

            // The description line is skipped when the server gave none, so the tooltip never
            // shows an empty value.
            if (conditionBrowseNode.ConditionElement.ComponentInfo.Description != null)
            {
                result.RtfText(RepresentationMedia.NameAndValue("Description",
                        conditionBrowseNode.ConditionElement.ComponentInfo.Description,
                        false, false, false, presentationScheme));
                result.AppendLine();
            }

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
