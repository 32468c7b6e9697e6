namespace BriviNex.BaseLib.Security.Cryptography;

/// <summary>
/// The <b>BriviNex.BaseLib.Security.Cryptography</b> namespace is a collection of classes that supplement what is available in the .NET Framework
/// in the <b>System.Security.Cryptography</b> namespace.
/// </summary>
internal class NamespaceDoc
{
}
