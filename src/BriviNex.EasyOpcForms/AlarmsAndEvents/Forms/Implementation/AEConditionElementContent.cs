using System.Collections.Generic;
using System.Globalization;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Implementation
{
    /// <summary>
    /// Obtains information about an AE condition.
    /// </summary>
    /// <remarks>
    /// This object contains the same information as the underlying <see cref="AddressSpace.AEConditionElement"/>
    /// object; it makes it possible to generate media types from that information.
    /// </remarks>
    /// <seealso cref="BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace.AEConditionElement"/>
    #region Attribute declarations
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcAlarmsAndEvents")]
    [BriviNex.BaseLib.Annotations.GeneratedTestCategory("OpcClassic")]
    #endregion
    internal class AEConditionElementContent : BriviNex.BaseLib.ContentObject<AddressSpace.AEConditionElement>
    {
        /// <summary>
        /// Initializes a new instance with the given properties.
        /// </summary>
        /// <param name="conditionElement"><see cref="AddressSpace.AEConditionElement"/> containing information about an AE condition.</param>
        /// <param name="context">Optional context for rendering the media.</param>
        public AEConditionElementContent(
            [NotNull] AddressSpace.AEConditionElement conditionElement, [CanBeNull] object context)
            : base(Check.PassThroughNonNull(conditionElement, nameof(conditionElement)))
        {
        }

        /// <summary>
        /// Gets RTF based on given parameters.
        /// </summary>
        /// <param name="conditionElement">Content, as .NET object.</param>
        /// <param name="presentationScheme">Presentation scheme to use.</param>
        /// <returns>RTF as a string.</returns>
        [NotNull]
        public static string GetRichText([NotNull] AddressSpace.AEConditionElement conditionElement,
            [NotNull] BaseLib.Forms.Common.PresentationScheme presentationScheme)
        {
            // Builds a summary of at most four names. For six names A..F it gives "6 total (A, B,
            // C, D, ...)". With exactly five names it gives "5 total (A, B, C, D, ...)". With none
            // it gives "0 total ()".
            var subconditionsBuilder = new StringBuilder();
            subconditionsBuilder.Append(string.Format(CultureInfo.CurrentCulture, "{0} total (",
                conditionElement.SubconditionNames.Length));
            int i = 0;
            foreach (var subconditionName in conditionElement.SubconditionNames)
            {
                // The separator comes before the limit check, so the ellipsis also gets a leading
                // comma.
                if (i != 0)
                {
                    subconditionsBuilder.Append(", ");
                }
                // This is reached only when i is 4, after four names are written, so the fifth and
                // later names are never listed.
                if (i > 3)
                {
                    subconditionsBuilder.Append("...");
                    break;
                }
                subconditionsBuilder.Append(subconditionName);
                i++;
            }
            subconditionsBuilder.Append(")");

            // The result is read with ToString inside the using block, before the builder is
            // disposed.
            using (var builder = new BaseLib.Forms.Common.RichTextBuilder())
            {
                builder
                    .AppendLabel(presentationScheme.LabelStyle, Resource1.OpcAECategoryConditionDialog_Subconditions)
                    .SetStyle(presentationScheme.DataStyle)
                    .AppendText(subconditionsBuilder.ToString())
                    ;

                return builder.ToString();
            }
        }

        /// <summary>
        /// Media types supported by <c>GetMedia</c>.
        /// </summary>
        public override ISet<string> MediaTypes => new HashSet<string>
        {
            "application/rtf"
        };

        /// <summary>
        /// Gets the content in the form of requested media.
        /// </summary>
        /// <param name="mediaType">Media type to get the content in.</param>
        /// <param name="rendering">Specific rendering used to render the content (e.g. presentation scheme).</param>
        /// <returns>
        /// Value in the requested media, or <c>null</c> if media type not supported.
        /// </returns>
        public override object GetMedia(string mediaType, object rendering)
        {
            // Only RTF is produced. A rendering that is not a PresentationScheme, including null,
            // falls back to PresentationScheme.Default.
            if (mediaType == "application/rtf")
                return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);

            // Callers get null for any other media type, as the MediaTypes set lists only RTF.
            return null;
        }
    }
}
