namespace BriviNex.EasyOpc.DataAccess.Browsing
{
    /// <summary>
    ///   Contains types for browsing OPC-DA nodes, access paths and properties.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
