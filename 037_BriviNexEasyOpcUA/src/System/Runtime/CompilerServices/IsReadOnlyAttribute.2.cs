/*
 * Declares an empty internal marker attribute, with all warnings disabled from here on.
 */
#pragma warning disable

namespace System.Runtime.CompilerServices
{
    internal sealed class IsReadOnlyAttribute : Attribute
    {
    }
}
