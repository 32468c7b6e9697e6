/*
 * Declares an empty, sealed, internal marker attribute that carries no data or behavior.
 */
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
