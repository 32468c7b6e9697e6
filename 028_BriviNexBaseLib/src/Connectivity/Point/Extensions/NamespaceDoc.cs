namespace BriviNex.BaseLib.Connectivity.Point.Extensions
{
    // This class contains only XML documentation for the namespace.
    /// <exclude/>
#pragma warning disable 1591 // Disable "Missing XML comment for publicly visible type or member"
    // ReSharper disable once RedundantEmptyClassDeclarationBody
    internal class NamespaceDoc
    {
    }
#pragma warning restore 1591
}
