// ReSharper disable once CheckNamespace
namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Empty marker type that lets read-only attribute metadata be emitted, kept internal to this
    /// assembly.
    /// </summary>
    internal sealed class IsReadOnlyAttribute : Attribute
    {
    }
}
