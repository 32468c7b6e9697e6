using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Xml.Linq.Extensions
{
    /// <exclude/>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
