using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    ///   Defines an interface of a node in the reduced UA type system created as a result of endpoint browsing.
    /// </summary>
    [ComVisible(false)]
    [ContractClass(typeof(IUAEndpointBrowseNodeContract))]
    public interface IUAEndpointBrowseNode
    {
        /// <summary>
        ///   Gets the endpoint descriptor of the endpoint associated with the node.
        /// </summary>
        [NotNull]
        UAEndpointDescriptor EndpointDescriptor { get; }

        /// <summary>
        ///   Gets an application element for the node.
        /// </summary>
        [CanBeNull]
        UAApplicationElement ApplicationElement { get; }

        /// <summary>
        ///   Returns a duplicate of this node.
        /// </summary>
        /// <returns> Duplicate of this node. </returns>
        [NotNull]
        IUAEndpointBrowseNode Duplicate();
    }
}
