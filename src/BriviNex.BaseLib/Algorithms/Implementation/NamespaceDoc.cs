namespace BriviNex.BaseLib.Algorithms.Implementation
{
    /// <summary>
    /// Holds documentation for the Implementation namespace only.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
