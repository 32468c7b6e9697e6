/*
 * Contract class for IEndpointBrowseNode that requires every implementation's EndpointDescriptor
 * getter to return non-null; ApplicationName is left abstract and so has no contract.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;


using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary />
    [ContractClassFor(typeof(IEndpointBrowseNode))]
    internal abstract class IEndpointBrowseNodeContract : IEndpointBrowseNode
    {
        public EndpointDescriptor EndpointDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EndpointDescriptor>();
                return default(EndpointDescriptor);
            }
        }


        public abstract string ApplicationName { get; }
    }
}
