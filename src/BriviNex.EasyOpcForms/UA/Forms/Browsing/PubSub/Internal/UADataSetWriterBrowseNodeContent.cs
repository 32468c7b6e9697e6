using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal
{
    /// <summary>
    ///  Represents the media content of <see cref="UADataSetWriterBrowseNode" />.
    /// </summary>
    /// <seealso cref="UADataSetWriterBrowseNodeContentDocumentation#Overview">class UADataSetWriterBrowseNodeContent (overview)</seealso>

    [ComVisible(false)]
    public class UADataSetWriterBrowseNodeContent : BriviNex.BaseLib.ContentObject<UADataSetWriterBrowseNode>
    {
        #region Constructors and Destructors

        /// <summary>
        ///  Initializes a new instance of the <see cref="UADataSetWriterBrowseNodeContent" /> class.
        /// </summary>
        /// <param name="dataSetFolderBrowseNode">
        ///  UA DataSet writer browse node.
        /// </param>
        /// <param name="context">
        ///  The context in which this object was retrieved, typically the same context argument with which the media
        ///  was retrieved.
        /// </param>
        public UADataSetWriterBrowseNodeContent([NotNull] UADataSetWriterBrowseNode dataSetFolderBrowseNode, [CanBeNull] object context)
            : base(dataSetFolderBrowseNode.PassThroughNonNull(nameof(dataSetFolderBrowseNode)))
        {
        }

        #endregion

        #region Overrides of BriviNex.BaseLib.ContentObject<UADataSetWriterBrowseNode>

        /// <summary>
        /// A new set is returned on each access, and it lists only RTF, matching the single case in
        /// GetMedia.
        /// </summary>
        public override ISet<string> MediaTypes => new HashSet<string>() { "application/rtf" };

        /// <summary>
        ///  Gets media of specified type.
        /// </summary>
        /// <param name="mediaType">
        ///  Type of the media.
        /// </param>
        /// <param name="rendering">
        ///  The object with configuration for this media content. This would typically be a
        ///  <see cref="BriviNex.BaseLib.Forms.Common.PresentationScheme" /> object.
        /// </param>
        /// <returns>
        ///  The media, or <b>null</b>, if the media could not be retrieved.
        /// </returns>
        public override object GetMedia(string mediaType, object rendering)
        {
            mediaType.RequiresNotNull(nameof(mediaType));

            switch (mediaType)
            {
                // Any other media type returns null instead of throwing.
                case "application/rtf":
                    // A rendering that is not a PresentationScheme, including null, falls back to
                    // PresentationScheme.Default.
                    var presentationScheme = rendering as PresentationScheme ?? PresentationScheme.Default;
                    return GetRichText(presentationScheme);
            }
            return null;
        }

        /// <summary>
        ///  Gets content in rich text format (RTF).
        /// </summary>
        /// <returns>
        ///  Content in RTF.
        /// </returns>
        [NotNull]
        public string GetRichText([NotNull] PresentationScheme presentationScheme)
        {
            presentationScheme.RequiresNotNull(nameof(presentationScheme));

            // The wrapped element is read once, and every line below takes its values from this
            // same object.
            UADataSetWriterElement dataSetWriterElement = Data.Wrapped;
            using (var richTextBuilder = new RichTextBuilder())
            {
                const string enabledText = "Enabled:\t";
                const string dataSetWriterIdText = "Dataset writer Id:\t";
                const string publishedDataSetNameText = "Published dataset name:\t";
                const string dataSetFieldContentMaskText = "Dataset field content mask:\t";
                const string transportParametersText = "Transport parameters:\t";

                // All five labels are measured because every line is always written, so the values
                // line up in one column.
                richTextBuilder.SetHangingIndentBy(presentationScheme.LabelStyle.Font, enabledText, dataSetWriterIdText, publishedDataSetNameText, dataSetFieldContentMaskText, transportParametersText);

                // The Enabled flag and the content mask are written as plain text lines, while the
                // writer Id and the dataset name are copyable.
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(enabledText).SetStyle(presentationScheme.DataStyle).AppendTextLine(dataSetWriterElement.Enabled.ToYesOrNoStringCapitalized());

                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(dataSetWriterIdText).SetStyle(presentationScheme.DataStyle).AppendCopyableTextLine(dataSetWriterElement.DataSetWriterId.ToString());

                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(publishedDataSetNameText).SetStyle(presentationScheme.DataStyle).AppendCopyableTextLine(dataSetWriterElement.PublishedDataSetName);

                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(dataSetFieldContentMaskText).SetStyle(presentationScheme.DataStyle).AppendTextLine(dataSetWriterElement.DataSetFieldContentMask.ToString());

                // This last entry uses AppendText, not AppendTextLine, so the content ends without
                // a trailing line break. When TransportParameters is null, null is passed instead
                // of calling ToString.
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(transportParametersText).SetStyle(presentationScheme.DataStyle).AppendText(dataSetWriterElement.TransportParameters?.ToString());

                return richTextBuilder.ToString();
            }
        }

        #endregion
    }
}
