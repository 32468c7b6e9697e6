/*
 * Supplies the content for a network node in an OPC UA host-browsing tree: it hands the node and
 * an optional context to the shared host node content and overrides only the localhost description
 * text.
 */
namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics;
    using BriviNex.BaseLib.Forms.Browsing.Specialized.Internal;
    using BriviNex.EasyOpc.UA.Browsing.Internal;

    internal class UANetworkBrowseNodeContent : HostBrowseNodeContent
    {
        public UANetworkBrowseNodeContent(
                [NotNull] UANetworkBrowseNode networkBrowseNode,
                [CanBeNull] object context)
            : base(Check.PassThroughNonNull(networkBrowseNode, nameof(networkBrowseNode)), context)
        {
        }

        /// <summary>
        /// A fixed English string, not taken from resources.
        /// </summary>
        protected override string GetLocalhostText()
        {
            return "Represents a local OPC UA network.";
        }
    }
}
