namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates
{
    /// <summary>
    /// Public PKI certificate types.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Classes in this namespace form the explicit part of the BriviNex BaseLib PKI Certificates API.
    /// <seealso cref="Internal"/> namespace is a deliberate counter-part that provides internal concrete implementations.
    /// </para>
    /// <para>
    /// In contrast to the <see cref="System.Security.Cryptography.X509Certificates"/> namespace,
    /// types in this namespace are not sealed, can be serialized
    /// and provide a complete list of public .NET properties for easier analysis with any (.NET) debugger.
    /// </para>
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
