using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Media;
using BriviNex.EasyOpc.UA.Browsing.Internal.PubSub;
using BriviNex.EasyOpc.UA.PubSub.Configuration.Utilities;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.PubSub.Internal
{
    /// <summary>
    ///  Represents the media content of <see cref="UADataSetFolderBrowseNode" />.
    /// </summary>
    /// <seealso cref="UADataSetFolderBrowseNodeContentDocumentation#Overview">class UADataSetFolderBrowseNodeContent (overview)</seealso>

    [ComVisible(false)]
    public class UADataSetFolderBrowseNodeContent : BriviNex.BaseLib.ContentObject<UADataSetFolderBrowseNode>
    {
        #region Constructors and Destructors

        /// <summary>
        ///  Initializes a new instance of the <see cref="UADataSetFolderBrowseNodeContent" /> class.
        /// </summary>
        /// <param name="dataSetFolderBrowseNode">
        ///  UA DataSet folder browse node.
        /// </param>
        /// <param name="context">
        ///  The context in which this object was retrieved, typically the same context argument with which the media
        ///  was retrieved.
        /// </param>
        public UADataSetFolderBrowseNodeContent([NotNull] UADataSetFolderBrowseNode dataSetFolderBrowseNode, [CanBeNull] object context)
            : base(dataSetFolderBrowseNode.PassThroughNonNull(nameof(dataSetFolderBrowseNode)))
        {
        }

        #endregion

        #region Overrides of BriviNex.BaseLib.ContentObject<UADataSetFolderBrowseNode>

        /// <summary>
        /// A new set is returned on each access, so a caller can modify it without affecting this
        /// object. It lists only RTF, matching the single case in GetMedia.
        /// </summary>
        public override ISet<string> MediaTypes => new HashSet<string>() {"application/rtf"};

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

            // Any media type other than "application/rtf" returns null instead of throwing.
            switch (mediaType)
            {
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

            // The builder is disposed when the block ends, so the text must be taken with ToString
            // inside the block.
            using (var richTextBuilder = new RichTextBuilder())
            {
                // The output is a single labeled line. The tab after the label separates the label
                // from the folder path text.
                richTextBuilder
                    .AppendLabel(presentationScheme.LabelStyle, "DataSet folder path:\t")
                        .SetStyle(presentationScheme.DataStyle).AppendCopyableTextLine(UAPubSubConfigurationUtilities.MakeDataSetFolderPathString(Data.FolderPath));
                return richTextBuilder.ToString();
            }
        }

        #endregion
    }
}
