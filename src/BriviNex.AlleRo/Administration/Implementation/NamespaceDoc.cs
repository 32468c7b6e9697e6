namespace BriviNex.EasyOpc.UA.Administration.Implementation
{
    /// <summary>
    /// This class is here only to hold namespace-level documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
