using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.DataTypeModel.Internal
{
    // ReSharper disable once UnusedType.Global
    class NamespaceDoc
    {
    }
}
