// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Collections.Generic.Internal.Extensions
{
    /// <summary>
    /// Contains internal extension methods for generic collections.
    /// </summary>
    internal class NamespaceDoc    {    }
}
