/*
 * Defines an internal sealed marker attribute with no members or data.
 */
namespace System.Runtime.CompilerServices
{
    internal sealed class IsReadOnlyAttribute : Attribute { }
}
