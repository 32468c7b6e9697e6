using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates.Internal;

/// <summary>
/// This class exists solely for documentation comment purposes.
/// </summary>
internal class NamespaceDoc
{
}
