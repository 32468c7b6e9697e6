namespace BriviNex.EasyOpc.UA.AddressSpace.Parsing.Implementation
{
    /// <summary>
    /// Contains all implementation details for OPC-UA node ID parsing and manipulation.
    /// </summary>
    class NamespaceDoc
    {
    }
}
