namespace BriviNex.EasyOpc.DataAccess.OperationModel.Formatting
{
    /// <summary>
    /// A dummy class holding namespace-specific documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
