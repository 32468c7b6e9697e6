using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Facets;
using BriviNex.BaseLib.Media;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    ///   Defines an interface of a node in the reduced UA type system created as a result of browsing.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IUANodeBrowseNodeContract))]
    [Facet(
        "BriviNex.EasyOpc.UA.Forms.Internal.IUANodeBrowseNodeContent, BriviNex.EasyOpcForms, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409",
        typeof(IContent), "{A1DB0591-3E22-43A2-A072-2B76C04BE0C0}")]
    public interface IUANodeBrowseNode
    {
        /// <summary>
        ///   Gets the endpoint descriptor of the endpoint associated with the node.
        /// </summary>
        [NotNull]
        UAEndpointDescriptor EndpointDescriptor { get; }

        /// <summary>
        ///   Gets a descriptor of the node.
        /// </summary>
        [NotNull]
        UANodeDescriptor NodeDescriptor { get; }

        /// <summary>
        ///   Gets a node element for the node.
        /// </summary>
        [CanBeNull]
        UANodeElement NodeElement { get; }
    }
}
