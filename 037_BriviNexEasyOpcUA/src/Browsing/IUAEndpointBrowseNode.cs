using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    ///   Represents a node in the browse tree used by <see cref="UAEndpointBrowser"/>,
    ///   and also a node in the browse tree exposed through the COM API.</summary>
    [ComVisible(false)]
    public interface IUAEndpointBrowseNode
    {
        /// <summary>
        ///   Gets the application name of the endpoint, if known (could be null).</summary>
        [CanBeNull]
        string ApplicationName { get; }

        /// <summary>
        ///   Gets or sets a <see cref="UAEndpointBrowseType"/> value specifying what exactly is being browsed with this browse node in case
        ///   the browse node contains an endpoint (see also <see cref="EndpointDescriptor"/>).</summary>
        UAEndpointBrowseType EndpointBrowseType { get; set; }

        /// <summary>
        ///   Gets <see cref="UADiscoveryElement"/> representing the endpoint, if any (could be null).</summary>
        [CanBeNull]
        UADiscoveryElement DiscoveryElement { get; }

        /// <summary>
        ///   Gets the <see cref="UAEndpointDescriptor"/> object representing the endpoint related to this browse node.</summary>
        [NotNull]
        UAEndpointDescriptor EndpointDescriptor { get; }

        /// <summary>
        ///   Returns a copy of the browse node.</summary>
        [NotNull]
        IUAEndpointBrowseNode Duplicate();
    }
}
