using System.Diagnostics.CodeAnalysis;
#if !BRIVINEX_PRODUCTINFO_COMPILATION
#endif
using System.Runtime.InteropServices;
using System.ServiceModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Navigation;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Browsing
{
    [ComVisible(false)]
    [ContractClass(typeof(IDAAccessPathBrowseNodeContract))]
    public interface IDAAccessPathBrowseNode
    {
        [NotNull]
        string AccessPath { get; }

        [NotNull]
        DANodeDescriptor NodeDescriptor { get; }

        [NotNull]
        ServerDescriptor ServerDescriptor { get; }
    }
}
