using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib
{
    /// <exclude />
    class NamespaceDoc
    {
    }
}
