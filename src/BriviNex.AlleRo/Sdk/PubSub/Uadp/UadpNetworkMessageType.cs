namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Uadp;

/// <summary>
/// The types of a UADP NetworkMessage (bits 2 to 4 of ExtendedFlags2).
/// </summary>
internal static class UadpNetworkMessageType
{
	/// <summary>A NetworkMessage with DataSetMessage payload.</summary>
	public const byte DataSetMessage = 0;

	/// <summary>A NetworkMessage with DataSetMessage payload.</summary>
	public const byte DataSet = DataSetMessage;

	/// <summary>A discovery request (probe) NetworkMessage.</summary>
	public const byte DiscoveryProbe = 1;

	/// <summary>A discovery response (announcement) NetworkMessage.</summary>
	public const byte DiscoveryAnnouncement = 2;

	/// <summary>The discovery NetworkMessage that publishers send and subscribers receive: the discovery response.</summary>
	public const byte Discovery = DiscoveryAnnouncement;
}
