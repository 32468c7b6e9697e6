namespace BriviNex.EasyOpc.DataAccess.Engine
{
    /// <summary>
    /// A dummy class holding namespace-specific documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
