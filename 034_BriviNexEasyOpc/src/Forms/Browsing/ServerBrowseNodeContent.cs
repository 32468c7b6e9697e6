using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.EasyOpc.Browsing;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    /// <summary>
    /// Provides content of an OPC server browse node (<see cref="ServerBrowseNode" />).
    /// </summary>
    [ComVisible(false)]
    public class ServerBrowseNodeContent : ContentObject<ServerBrowseNode>
    {
        /// <summary>
        /// Gets string representation of present entity in rich text.
        /// </summary>
        /// <param name="serverBrowseNode">
        /// The <see cref="ServerBrowseNode"/> object to get the string representation of.
        /// </param>
        /// <param name="presentationScheme">
        /// The presentation scheme object.
        /// </param>
        /// <returns>The rich text representation.</returns>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static String GetRichText([NotNull] ServerBrowseNode serverBrowseNode, [NotNull] PresentationScheme presentationScheme)
        {
            // Both arguments must be non-null. A null node or scheme fails the contract check
            // before any text is produced.
            ContractUtils.RequiresNotNull(serverBrowseNode, "serverBrowseNode");
            ContractUtils.RequiresNotNull(presentationScheme, "presentationScheme");
            ContractUtils.EnsuresNotNullResult<String>();

            return null;
        }

        /// <summary>
        /// Initializes the content object.
        /// </summary>
        /// <param name="serverBrowseNode">
        /// The <see cref="ServerBrowseNode"/> object to encapsulate.
        /// </param>
        public ServerBrowseNodeContent([NotNull] ServerBrowseNode serverBrowseNode)
            : base(serverBrowseNode)
        {
            // The base constructor already receives the node. This check states the non-null
            // requirement for the contract.
            ContractUtils.RequiresNotNull(serverBrowseNode, "serverBrowseNode");
        }

        /// <summary>
        /// Gets the set of media types supported by this object.
        /// </summary>
        public override ISet<String> MediaTypes
        {
            get
            {
                // Each get builds a new set, so a caller that changes the returned set does not
                // affect other callers.
                return new HashSet<String>
                {
                    "text/richtext",
                };
            }
        }

        /// <summary>
        /// Gets the requested media.
        /// </summary>
        /// <param name="mediaType">A media type.</param>
        /// <param name="rendering">An optional rendering context.</param>
        /// <returns>The requested media object or null.</returns>
        /// <remarks>
        /// Override in order to support other media types.
        /// </remarks>
        public override Object GetMedia(String mediaType, Object rendering)
        {
            if (mediaType == "text/richtext")
            {
                // A rendering context that is null or not a PresentationScheme falls back to
                // PresentationScheme.Default, so rendering always has a scheme.
                return GetRichText(this.Data, rendering as PresentationScheme ?? PresentationScheme.Default);
            }

            // Any other media type, including null, yields null rather than an exception.
            return null;
        }
    }
}
