// ReSharper disable once CheckNamespace
namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Empty marker type in the compiler's namespace, kept internal so it is not visible to other
    /// assemblies.
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
