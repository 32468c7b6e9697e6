namespace BriviNex.EasyOpc.DataAccess.LiveMapping.Extensions
{
    /// <summary>
    /// Contains extension methods for the Data Access live mapping.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
