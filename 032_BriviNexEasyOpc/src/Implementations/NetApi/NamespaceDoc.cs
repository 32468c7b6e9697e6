namespace BriviNex.EasyOpc.Implementations.NetApi
{
    /// <summary>
    /// This namespace contains the implementation of the
    /// OPC-DA functions in via OPC Net API.
    /// </summary>
    class NamespaceDoc
    {
    }
}
