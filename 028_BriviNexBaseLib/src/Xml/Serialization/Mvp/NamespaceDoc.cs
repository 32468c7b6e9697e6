using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Xml.Serialization.Mvp
{
    /// <exclude/>
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
