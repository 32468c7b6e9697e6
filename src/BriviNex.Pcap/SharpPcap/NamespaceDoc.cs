namespace BriviNex.Pcap.SharpPcap;

/// <summary>
/// Packet support using the Sharp Pcap library.
/// </summary>
internal class NamespaceDoc
{
}
