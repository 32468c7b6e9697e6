/*
 * Declares an internal class in this namespace with no members, fields or behaviour.
 */
namespace BriviNex.BaseLib.ComponentModel.Linking.Internal
{
    internal class NamespaceDoc
    {
    }
}
