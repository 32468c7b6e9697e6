/*
 * Declares one empty internal class with no members or behavior.
 */
namespace BriviNex.BaseLib.IdentityModel.User.ComTypes
{
    class NamespaceDoc
    {
    }
}
