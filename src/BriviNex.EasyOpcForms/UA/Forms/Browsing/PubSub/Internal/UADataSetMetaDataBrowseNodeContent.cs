using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.BaseLib.Utilities;
using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Utilities;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal
{
    /// <summary>
    ///  Represents the media content of <see cref="UADataSetMetaDataBrowseNode" />.
    /// </summary>
    /// <seealso cref="UADataSetMetaDataBrowseNodeContentDocumentation#Overview">class UADataSetMetaDataBrowseNodeContent (overview)</seealso>

    [ComVisible(false)]
    public class UADataSetMetaDataBrowseNodeContent : BriviNex.BaseLib.ContentObject<UADataSetMetaDataBrowseNode>
    {
        #region Constructors and Destructors

        /// <summary>
        ///  Initializes a new instance of the <see cref="UADataSetMetaDataBrowseNodeContent" /> class.
        /// </summary>
        /// <param name="dataSetFolderBrowseNode">
        ///  UA DataSet metadata browse node.
        /// </param>
        /// <param name="context">
        ///  The context in which this object was retrieved, typically the same context argument with which the media
        ///  was retrieved.
        /// </param>
        public UADataSetMetaDataBrowseNodeContent([NotNull] UADataSetMetaDataBrowseNode dataSetFolderBrowseNode, [CanBeNull] object context)
            : base(dataSetFolderBrowseNode.PassThroughNonNull(nameof(dataSetFolderBrowseNode)))
        {
        }

        #endregion

        #region Overrides of BriviNex.BaseLib.ContentObject<UADataSetMetaDataBrowseNode>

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

            using (var richTextBuilder = new RichTextBuilder())
            {
                const string nameText = "Name:\t";
                const string descriptionText = "Description:\t";
                const string configurationVersion = "Configuration version:\t";
                const string dataSetClassIdText = "DataSet class Id:\t";

                var data = Data.Wrapped;
                // The hanging indent is sized from the labels. The class Id label takes part only
                // when that line will be written; otherwise null is passed in its place.
                richTextBuilder.SetHangingIndentBy(presentationScheme.LabelStyle.Font, nameText, descriptionText, configurationVersion, data.HasDataSetClassId ? dataSetClassIdText : null);

                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(nameText).SetStyle(presentationScheme.DataStyle).AppendCopyableTextLine(data.Name);

                // The description is appended as plain text, while the name and version are
                // appended as copyable text.
                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(descriptionText).SetStyle(presentationScheme.DataStyle).AppendTextLine(data.Description);

                richTextBuilder
                    .SetStyle(presentationScheme.LabelStyle).AppendText(configurationVersion).SetStyle(presentationScheme.DataStyle).AppendCopyableTextLine(data.ConfigurationVersion.ToString());

                // This must use the same condition as the indent setup above, so the measured
                // labels and the written lines agree.
                if (data.HasDataSetClassId)
                {
                    // The class Id is written in CodeStyle rather than DataStyle.
                    richTextBuilder
                        .SetStyle(presentationScheme.LabelStyle).AppendText(dataSetClassIdText).SetStyle(presentationScheme.CodeStyle).AppendCopyableTextLine(data.DataSetClassIdString);
                }

                return richTextBuilder.ToString();
            }
        }

        #endregion
    }
}
