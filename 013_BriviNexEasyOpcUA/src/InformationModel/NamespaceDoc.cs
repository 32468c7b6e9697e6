namespace BriviNex.EasyOpc.UA.InformationModel
{
    /// <summary>
    /// Namespace documentation class.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
