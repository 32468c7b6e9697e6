/*
 * Declares an empty, memberless internal class in this namespace.
 */
using BriviNex.BaseLib.DataTypeModel.Extensions;

namespace BriviNex.BaseLib.DataTypeModel.Extensions
{
    internal class NamespaceDoc
    {
    }
}
