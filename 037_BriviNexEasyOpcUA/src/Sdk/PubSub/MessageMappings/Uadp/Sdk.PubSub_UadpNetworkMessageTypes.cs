/*
 * Integer codes for UADP network message kinds: 0 for dataset messages, 1 for discovery probes and
 * 2 for discovery announcements.
 */
namespace BriviNex.EasyOpc.UA.Sdk.PubSub.MessageMappings.Uadp
{
static class UadpNetworkMessageTypes
{
    ///////////////////////////////////////////////////////////////////////
    #region Constants

    public const int DataSetMessage = 0;
    public const int DiscoveryProbePayload = 1;
    public const int DiscoveryAnnouncementPayload = 2;

    #endregion
}

}
