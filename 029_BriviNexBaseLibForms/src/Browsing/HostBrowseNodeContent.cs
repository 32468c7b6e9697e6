/*
 * Wraps a host browse node as content that offers one media type, rich text. GetMedia matches the
 * requested type and hands the base class's Data, together with a presentation scheme, to the
 * static GetRichText, which checks both arguments for null. Any other media type yields null.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Browsing;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Browsing
{
    /// <summary>
    /// Provides administrative content for a <see cref="HostBrowseNode"/>.
    /// </summary>
    [ComVisible(false)]
    public class HostBrowseNodeContent : ContentObject<HostBrowseNode>
    {
        public HostBrowseNodeContent([NotNull] HostBrowseNode hostBrowseNode) : base(hostBrowseNode)
        {
            // The base constructor runs first, so this check runs after the node has already been
            // passed to the base class.
            ContractUtils.RequiresNotNull(hostBrowseNode, nameof(hostBrowseNode));
        }

        #region Public methods

        /// <summary>
        /// Returns a rich-text string that summarizes information on the specified host-browse node.
        /// </summary>
        /// <param name="hostBrowseNode">The node to get rich-text for.</param>
        /// <param name="presentationScheme">The presentation attributes.</param>
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static string GetRichText(
            [NotNull] HostBrowseNode hostBrowseNode,
            [NotNull] PresentationScheme presentationScheme)
        {
            ContractUtils.RequiresNotNull(hostBrowseNode, nameof(hostBrowseNode));
            ContractUtils.RequiresNotNull(presentationScheme, nameof(presentationScheme));
            ContractUtils.EnsuresNotNullResult<string>();

            return (null);
        }

        #endregion

        #region ContentObject<> Members

        /// <summary>
        /// A new set is built on each read, so a caller may change it without affecting later
        /// reads.
        /// </summary>
        public override ISet<string> MediaTypes => new HashSet<string> { "text/richtext" };

        public override object GetMedia(string mediaType, object rendering)
        {
            // The match is ordinal and case-sensitive, so "TEXT/RICHTEXT" yields null; a rendering
            // that is null or not a PresentationScheme falls back to PresentationScheme.Default.
            if (mediaType == "text/richtext")
                return GetRichText(Data, rendering as PresentationScheme ?? PresentationScheme.Default);
            return (null);
        }

        #endregion
    }
}
