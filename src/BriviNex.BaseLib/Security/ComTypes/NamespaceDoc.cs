using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Security.ComTypes
{
    /// <summary>
    ///   The namespace provides the types of the <see cref="BriviNex.BaseLib.Security"/> namespace
    ///   that are specifically suited for the use with COM interface.
    /// </summary>
    ///
    [PublicAPI]
    internal class NamespaceDoc
    {
        // We want this explicit declaration for documentation generation purposes.
        public NamespaceDoc()
        {
        }
    }
}
