/*
 * Empty internal class marked InternalOnlyNamespace, with both arguments set to true.
 */
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.DataTypeModel.Implementation
{
    [InternalOnlyNamespace(true, true)]
    internal class NamespaceDoc
    {
    }
}
