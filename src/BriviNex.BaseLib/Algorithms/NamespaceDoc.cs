namespace BriviNex.BaseLib.Algorithms
{
    /// <summary>
    /// Holds only the namespace documentation. It has no members.
    /// </summary>
    class NamespaceDoc
    {
        // Placeholder for the namespace documentation.
    }
}
