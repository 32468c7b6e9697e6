// ReSharper disable once CheckNamespace
namespace Microsoft.CodeAnalysis
{
    /// <summary>
    /// Compilers recognise this type by its full name, so keep the namespace.
    /// </summary>
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
