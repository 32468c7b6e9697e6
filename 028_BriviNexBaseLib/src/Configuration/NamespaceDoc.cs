namespace BriviNex.BaseLib.Configuration
{
#pragma warning disable 1591 // Disable "Missing XML comment for publicly visible type or member"
    /// <exclude/> // This class contains only XML documentation for the namespace.
    // ReSharper disable once RedundantEmptyClassDeclarationBody
    internal class NamespaceDoc
    {
    }
#pragma warning restore 1591
}
