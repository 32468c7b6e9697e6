namespace BriviNex.EasyOpc.Analysis
{
    /// <summary>
    /// Holds no members; it exists only to carry the documentation of its namespace.
    /// </summary>
    internal class NamespaceDoc
    {
        // This class is just for the namespace documentation comment.
    }
}
