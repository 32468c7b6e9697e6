namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// Utility class to denote UADP NetworkMessage types as constants.
/// </summary>
internal static class UadpNetworkMessageTypes
{
	/// <summary>
	/// NetworkMessage depicting a DataSetMessage.
	/// </summary>
	public const int DataSetMessage = 0;

	/// <summary>
	/// NetworkMessage depicting a discovery probe.
	/// </summary>
	public const int DiscoveryProbePayload = 1;

	/// <summary>
	/// NetworkMessage depicting a discovery announcement.
	/// </summary>
	public const int DiscoveryAnnouncementPayload = 2;
}
