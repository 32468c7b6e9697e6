using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Xml.Serialization.Extensions
{
    /// <exclude/>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
