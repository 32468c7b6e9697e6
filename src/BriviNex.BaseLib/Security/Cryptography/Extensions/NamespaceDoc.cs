using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Security.Cryptography.Extensions
{
    /// <summary>
    ///   The namespace provides extension methods (mostly) related to cryptography and security,
    ///   such as public key infrastructure (PKI), defined in <see cref="BriviNex.BaseLib.Security.Cryptography"/> namespace.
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
