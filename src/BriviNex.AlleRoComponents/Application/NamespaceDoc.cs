namespace BriviNex.EasyOpc.UA.Application
{
    /// <summary>
    /// (Application namespace)
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class NamespaceDoc
    {
    }
}
