using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Extensions
{
    /// <summary>
    ///   The namespace provides extension methods related to PKI certificates, stores and file formats.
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
