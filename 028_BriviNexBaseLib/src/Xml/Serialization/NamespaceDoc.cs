using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Xml.Serialization
{
    /// <exclude/>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
