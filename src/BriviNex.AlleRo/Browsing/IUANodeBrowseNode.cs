using System;
using System.Runtime.InteropServices;
using System.Drawing.Design;
using JetBrains.Annotations;
using Opc.Ua;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// The content facet is named by an assembly-qualified string, so a change to that assembly's
    /// name, version or key breaks the lookup without any compile error.
    /// </summary>
    [ComVisible(false)]
    [Facet("BriviNex.EasyOpc.UA.Forms.Internal.IUANodeBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.53.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    public interface IUANodeBrowseNode
    {
        /// <summary>
        ///   Gets <see cref="UANodeDescriptor"/> object identifying the node of the address space represented by this browse node.</summary>
        [NotNull]
        UANodeDescriptor NodeDescriptor { get; }

        /// <summary>
        ///   Gets <see cref="UANodeElement"/> object representing the node of the address space represented by this browse node.</summary>
        [CanBeNull]
        UANodeElement NodeElement { get; }

        /// <summary>
        ///   Gets the <see cref="UAEndpointDescriptor"/> object representing the endpoint this browse node is part of.</summary>
        [NotNull]
        UAEndpointDescriptor EndpointDescriptor { get; }

    }
}
