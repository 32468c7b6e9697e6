namespace BriviNex.EasyOpc.UA.DataAccess.ComTypes
{
    /// <summary>Contains helper types for OPC-UA DA COM interoperability.</summary>
    internal class NamespaceDoc
    {
    }
}
