/*
 * Contract class for INodeIdentification. GetNodeId requires a node and promises a non-null id,
 * and ValidateNodeId requires a non-null id to check.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;



using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary />
    [ContractClassFor(typeof(INodeIdentification))]
    internal abstract class INodeIdentificationContract : INodeIdentification
    {
        #region Methods


        /// <summary />
        public string GetNodeId(object node)
        {
            ContractUtils.RequiresNotNull(node, "node");
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }


        /// <summary />
        public bool ValidateNodeId(string nodeId, out string errorMessage)
        {
            ContractUtils.RequiresNotNull(nodeId, "nodeId");
            // C# requires an out parameter to be assigned before the method returns, even in a
            // contract body.
            errorMessage = null;
            return default(bool);
        }
        #endregion
    }

}
