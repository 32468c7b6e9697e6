namespace BriviNex.Pcap.Internal;

/// <summary>
/// Internal implementation classes.
/// </summary>
internal class NamespaceDoc
{
}
