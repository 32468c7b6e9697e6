namespace BriviNex.EasyOpc.DataAccess.Internal
{
    /// <summary>
    /// Contains internal types for the Data Access client.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
