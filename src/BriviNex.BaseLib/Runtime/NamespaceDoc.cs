using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Runtime
{
    /// <summary>
    ///   The namespace provides functionality related to the runtime services provided by .NET, such as type conversions.
    /// </summary>
    [PublicAPI]
    internal class NamespaceDoc
    {
        // We want this explicit declaration for documentation generation purposes.
        public NamespaceDoc()
        {
        }
    }
}
