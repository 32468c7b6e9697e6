namespace BriviNex.DotProlog.Parsing.Extensions
{
    /// <summary>
    ///   (Namespace documentation.)
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
