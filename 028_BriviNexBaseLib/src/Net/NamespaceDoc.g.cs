// ReSharper disable CheckNamespace

namespace BriviNex.BaseLib.Net
{
    /// <exclude/>
    class NamespaceDoc
    {
        public NamespaceDoc()
        {
        }
    }
}
