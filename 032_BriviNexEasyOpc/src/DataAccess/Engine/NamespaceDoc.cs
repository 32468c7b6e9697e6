/*
 * Declares an internal class with no members, fields or behavior, so nothing constructs or calls
 * it here.
 */
namespace BriviNex.EasyOpc.DataAccess.Engine
{
    internal class NamespaceDoc
    {
    }
}
