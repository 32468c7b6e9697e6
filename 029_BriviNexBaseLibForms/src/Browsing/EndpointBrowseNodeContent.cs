using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Extensions;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Acts as a content provider for items of type <see cref="EndpointBrowseNode"/>.
    /// </summary>
    /// <exclude />
    [ComVisible(false)]
    public class EndpointBrowseNodeContent : ContentObject<EndpointBrowseNode>
    {
        #region Construction

        /// <summary>
        /// Creates an instance of <see cref="EndpointBrowseNodeContent"/>.
        /// </summary>
        /// <param name="endpointBrowseNode"> A <see cref="EndpointBrowseNode"/> object.
        /// </param>
        public EndpointBrowseNodeContent([NotNull] EndpointBrowseNode endpointBrowseNode)
            : base(endpointBrowseNode)
        {
            // Runs after the base constructor has already received the argument, so a null node is
            // reported here rather than by the base.
            ContractUtils.RequiresNotNull(endpointBrowseNode, nameof(endpointBrowseNode));
        }

        #endregion

        #region Main Implementation

        /// <summary>
        /// Gets a rich-text displaying information about specified endpoint browse node.
        /// </summary>
        /// <param name="endpointBrowseNode"> A <see cref="EndpointBrowseNode"/> object.
        /// </param>
        /// <param name="presentationScheme"> A <see cref="PresentationScheme"/> object.
        /// </param>
        /// <returns> A string. </returns>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        // ReSharper disable once UnusedMember.Global
        public static string GetRichText([NotNull] EndpointBrowseNode endpointBrowseNode,
            [NotNull] PresentationScheme presentationScheme)
        {
            // Both arguments are required; the scheme is used twice, once as the scheme and once
            // to build the style sheet.
            ContractUtils.RequiresNotNull(endpointBrowseNode, nameof(endpointBrowseNode));
            ContractUtils.RequiresNotNull(presentationScheme, nameof(presentationScheme));
            ContractUtils.EnsuresNotNullResult<string>();

            // The style sheet is derived from the same scheme, so both renderings of the node
            // share one look.
            return endpointBrowseNode.ToLongDisplay(
                presentationScheme, presentationScheme.ToStyleSheet());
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
