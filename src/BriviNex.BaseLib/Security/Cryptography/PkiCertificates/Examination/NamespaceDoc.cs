using JetBrains.Annotations;

// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Examination
{
    /// <summary>
    ///   The namespace provides types related to examination of PKI certificate information.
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
