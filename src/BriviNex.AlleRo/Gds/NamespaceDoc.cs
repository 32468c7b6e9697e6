namespace BriviNex.EasyOpc.UA.Gds;

/// <summary>
/// The OPC UA Global Discovery and Certificate Management classes of the <i>EasyOPC .NET</i> library.
/// </summary>
/// <remarks>
/// <para>OPC UA Global Discovery - certificate revocation, state, signing request, renewal, and trust list download.
/// </para>
/// </remarks>
internal class NamespaceDoc
{
    /// <summary>
    /// Initializes a new instance of the <see cref="NamespaceDoc" /> class.
    /// </summary>
    public NamespaceDoc()
    {
    }
}
