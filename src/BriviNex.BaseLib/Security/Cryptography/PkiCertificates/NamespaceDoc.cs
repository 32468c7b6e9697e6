namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates
{
    /// <summary>
    /// NamespaceDoc class for BriviNex.BaseLib.Security.Cryptography.PkiCertificates.
    /// </summary>
    class NamespaceDoc
    {
    }
}
