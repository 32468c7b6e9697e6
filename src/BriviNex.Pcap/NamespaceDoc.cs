namespace BriviNex.Pcap;

/// <summary>
/// Basic building blocks on top of the standard Pcap protocol stack.
/// </summary>
internal class NamespaceDoc
{
}
