using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Xaml.Schema
{
    /// <exclude/>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
