// ReSharper disable CheckNamespace

namespace BriviNex.BaseLib.Portable
{
    /// <exclude/>
    class NamespaceDoc
    {
        public NamespaceDoc()
        {
        }
    }
}
