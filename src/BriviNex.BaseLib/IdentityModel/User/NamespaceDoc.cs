/*
 * Declares an empty internal class in this namespace, with no members.
 */
namespace BriviNex.BaseLib.IdentityModel.User
{
    internal class NamespaceDoc
    {
    }
}
