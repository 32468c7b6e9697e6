using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal
{
    /// <summary>
    /// The <i>BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal</i> namespace contains internal classes
    /// related to group of X.509 certificates or single certificate in the chain.
    /// </summary>
    [CompilerGenerated]
    class NamespaceDoc
    {
    }
}
