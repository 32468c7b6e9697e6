namespace BriviNex.BaseLib.Composition.Utilities
{
    /// <summary>
    /// Contains utility classes for composition.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
