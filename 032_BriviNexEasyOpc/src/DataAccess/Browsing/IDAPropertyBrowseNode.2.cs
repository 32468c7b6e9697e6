using System;
using System.ComponentModel;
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
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess.Browsing
{
    [ComVisible(false)]
    [Facet("BriviNex.EasyOpc.DataAccess.Forms.Browsing.Internal.IDAPropertyBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    [ContractClass(typeof(IDAPropertyBrowseNodeContract))]
    public interface IDAPropertyBrowseNode
    {
        [NotNull]
        DANodeDescriptor NodeDescriptor { get; }

        [NotNull]
        DAPropertyDescriptor PropertyDescriptor { get; }

        [CanBeNull]
        DAPropertyElement PropertyElement { get; }

        [NotNull]
        ServerDescriptor ServerDescriptor { get; }
    }
}
