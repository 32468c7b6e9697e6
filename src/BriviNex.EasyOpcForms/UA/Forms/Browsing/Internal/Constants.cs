using BriviNex.BaseLib.Forms.Browsing.Parts;

namespace BriviNex.EasyOpc.UA.Forms.Browsing.Internal
{
    /// <summary>
    /// Values shared by the OPC UA browsing presentations.
    /// </summary>
    internal static class Constants
    {
        /// <summary>
        /// What is refreshed on a discovery server (host, network) node when the way it is browsed or displayed
        /// changes: its information, and its children with the whole subtree below.
        /// </summary>
        public const BrowseNodeInformationTypes UADiscoveryServerNetworkBrowseNodeInformationTypes =
            BrowseNodeInformationTypes.NodeInformation | BrowseNodeInformationTypes.Children | BrowseNodeInformationTypes.LevelsBelow;
    }
}
