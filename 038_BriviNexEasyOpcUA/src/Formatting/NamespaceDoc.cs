using System.Runtime.CompilerServices;

namespace BriviNex.EasyOpc.UA.Formatting
{
    /// <exclude/>
    internal class NamespaceDoc
    {
    }
}
