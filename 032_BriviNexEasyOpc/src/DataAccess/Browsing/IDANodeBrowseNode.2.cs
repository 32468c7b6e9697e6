using System;
using System.Diagnostics.CodeAnalysis;
#if !BRIVINEX_PRODUCTINFO_COMPILATION
#endif
using System.Runtime.InteropServices;
using System.ServiceModel;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Navigation;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Media;

namespace BriviNex.EasyOpc.DataAccess.Browsing
{
    [ComVisible(false)]
    [Facet("BriviNex.EasyOpc.DataAccess.Forms.Browsing.Internal.IDANodeBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [ContractClass(typeof(IDANodeBrowseNodeContract))]
    public interface IDANodeBrowseNode
    {
        [NotNull]
        DANodeDescriptor NodeDescriptor { get; }

        [CanBeNull]
        AddressSpace.DANodeElement NodeElement { get; }

        [NotNull]
        ServerDescriptor ServerDescriptor { get; }
    }
}
