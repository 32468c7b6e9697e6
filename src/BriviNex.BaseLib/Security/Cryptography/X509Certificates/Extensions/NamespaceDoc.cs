/*
 * Declares an empty class, with no members, inside this namespace.
 */
namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions
{
class NamespaceDoc
{
}

} // namespace BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions
