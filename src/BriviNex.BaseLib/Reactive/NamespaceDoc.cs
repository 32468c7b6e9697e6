namespace BriviNex.BaseLib.Reactive
{
    /// <summary>
    /// Namespace-specific documentation.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
