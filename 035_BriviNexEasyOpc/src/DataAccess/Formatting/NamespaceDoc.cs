namespace BriviNex.EasyOpc.DataAccess.Formatting
{
    /// <summary>
    /// A dummy class holding namespace-specific documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
