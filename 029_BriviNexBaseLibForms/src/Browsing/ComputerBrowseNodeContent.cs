using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Acts as a content provider for items of type <see cref="ComputerBrowseNode"/>.
    /// </summary>
    /// <exclude />
    [ComVisible(false)]
    public class ComputerBrowseNodeContent : ContentObject<ComputerBrowseNode>
    {
        #region Construction

        /// <summary>
        /// Creates an instance of <see cref="ComputerBrowseNodeContent"/>.
        /// </summary>
        /// <param name="computerBrowseNode"> A <see cref="ComputerBrowseNode"/> object.
        /// </param>
        public ComputerBrowseNodeContent([NotNull] ComputerBrowseNode computerBrowseNode)
            : base(computerBrowseNode)
        {
            // Runs after the base constructor has already received the argument, so a null node is
            // reported here rather than by the base.
            ContractUtils.RequiresNotNull(computerBrowseNode, nameof(computerBrowseNode));
        }

        #endregion

        #region Main Implementation

        /// <summary>
        /// Gets a rich-text displaying information about specified computer browse node.
        /// </summary>
        /// <param name="computerBrowseNode"> A <see cref="ComputerBrowseNode"/> object.
        /// </param>
        /// <param name="presentationScheme"> A <see cref="PresentationScheme"/> object.
        /// </param>
        /// <returns> A string. </returns>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        // ReSharper disable once UnusedMember.Global
        public static string GetRichText([NotNull] ComputerBrowseNode computerBrowseNode,
            [NotNull] PresentationScheme presentationScheme)
        {
            // Both arguments are required; the scheme is used twice, once as the scheme and once
            // to build the style sheet.
            ContractUtils.RequiresNotNull(computerBrowseNode, nameof(computerBrowseNode));
            ContractUtils.RequiresNotNull(presentationScheme, nameof(presentationScheme));
            ContractUtils.EnsuresNotNullResult<string>();

            // The style sheet is derived from the same scheme, so both renderings of the node
            // share one look.
            return BriviNex.BaseLib.Forms.Extensions.ComputerBrowseNodeExtension.ToLongDisplay(
                computerBrowseNode, presentationScheme, presentationScheme.ToStyleSheet());
        }

        #endregion

        #region ContentObject Overrides

        /// <summary>
        /// Specifies the media types the item can provide.
        /// </summary>
        /// <value> Sequence of media type strings. </value>
        public override System.Collections.Generic.ISet<string> MediaTypes
        {
            get
            {
                // A new set on every read, so a caller that edits the returned set changes nothing
                // here.
                return new HashSet<string>
                {
                    "text/richtext",
                };
            }
        }

        /// <summary>
        /// Gets a media object of specified type.
        /// </summary>
        /// <param name="mediaType"> The desired media type - a <see cref="ContentMediaTypes"/> constant.
        /// </param>
        /// <param name="rendering"> Native object based on which the rendering shall be provided. </param>
        /// <returns> An object containing the requested media object. </returns>
        public override object GetMedia(string mediaType, object rendering)
        {
            // Ordinal string comparison; any other media type, including a differently cased one,
            // yields null.
            if (mediaType == "text/richtext")
            {
                // A rendering that is not a PresentationScheme, or is null, falls back to the
                // default scheme instead of failing.
                return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);
            }

            return null;
        }

        #endregion
    }
}
