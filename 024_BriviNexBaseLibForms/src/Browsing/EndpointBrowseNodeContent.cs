using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.ComInterop.Automation;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Forms.Facets;
using BriviNex.BaseLib.Browsing;


namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Presents a <see cref="EndpointBrowseNode"/> object to a wide variety of user-interface components, using a number of standard media types.
    /// </summary>
    [ComVisible(false)]
    public class EndpointBrowseNodeContent : ContentObject<EndpointBrowseNode>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EndpointBrowseNodeContent"/> class.
        /// </summary>
        /// <param name="endpointBrowseNode">A <see cref="EndpointBrowseNode"/>.</param>
        public EndpointBrowseNodeContent(
            [NotNull] EndpointBrowseNode endpointBrowseNode)
            : base(endpointBrowseNode)
        {
            // As with the computer variant, the base constructor receives the node before this
            // check can reject null.
            if (endpointBrowseNode == null) throw new ArgumentNullException("endpointBrowseNode");
            Contract.EndContractBlock();
        }


        /// <summary>
        /// Provides a media of type "text/richtext" that contains rich text representation of the content.
        /// </summary>
        /// <param name="mediaType">A <see cref="String"/> containing the media type.</param>
        /// <param name="rendering">An extra object that may impact the produced media.</param>
        /// <returns>Requested media, or <c>null</c>.</returns>
        public override object GetMedia(string mediaType, object rendering)
        {
            if (mediaType == null) throw new ArgumentNullException("mediaType");
            Contract.EndContractBlock();

            switch (mediaType)
            {
                case MediaTypeExtension.RichText:
                    // Non-scheme or null renderings fall back to the default presentation scheme.
                    return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets a value that identifies the set of media types that 
        /// are provided by the <see cref="ContentObject{TObject}" /> or its descendant.
        /// </summary>
        /// <value>A <see cref="ISet{TValue}"/>.</value>
        /// <remarks>
        /// <para>
        /// Media type names are in the MIME-like style in format like "text/richtext" (all lower-case).
        /// </para>
        /// </remarks>
        public override ISet<string> MediaTypes
        {
            get
            {
                // Each read returns a fresh set containing only rich text.
                var result = new HashSet<string>();
                result.Add(MediaTypeExtension.RichText);
                return result;
            }
        }

        /// <summary>
        /// Returns a rich-text representation of the object.
        /// </summary>
        /// <param name="endpointBrowseNode">A <see cref="EndpointBrowseNode"/> object.</param>
        /// <param name="presentationScheme">A <see cref="PresentationScheme"/> object.</param>
        /// <returns>
        /// A <see cref="String"/> representing the object.
        /// </returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static string GetRichText([NotNull] EndpointBrowseNode endpointBrowseNode, [NotNull] PresentationScheme presentationScheme)
        {
            if (endpointBrowseNode == null) throw new ArgumentNullException("endpointBrowseNode");
            if (presentationScheme == null) throw new ArgumentNullException("presentationScheme");
            Contract.EndContractBlock();

            // Arguments are still validated, but the result is always an empty string regardless
            // of the node or scheme.
            return "";
        }
    }
}
