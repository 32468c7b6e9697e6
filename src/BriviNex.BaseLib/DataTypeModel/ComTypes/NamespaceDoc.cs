/*
 * An empty internal class with no members in this namespace.
 */
namespace BriviNex.BaseLib.DataTypeModel.ComTypes
{
    internal class NamespaceDoc
    {
    }
}
