/*
 * Code Contracts class for IBrowseable. Each body only states the interface's preconditions and
 * postconditions, which the contract tooling applies to every implementation, so the returned
 * defaults carry no meaning. Methods that take a parent require it to be non-null, and the two
 * type queries also promise a non-null sequence. The node queries require only the node.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;


using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Browsing
{
    /// <summary />
    [ContractClassFor(typeof(IBrowseable))]
    internal abstract class IBrowseableContract : IBrowseable
    {
        public IEnumerable<Type> GetAddableBranchTypes(object parentNode)
        {
            // The parent whose addable child types are asked for must be non-null.
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            ContractUtils.EnsuresNotNullResult<IEnumerable<Type>>();
            return default(IEnumerable<Type>);
        }


        public IEnumerable<Type> GetAddableLeafTypes(object parentNode)
        {
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
            ContractUtils.EnsuresNotNullResult<IEnumerable<Type>>();
            return default(IEnumerable<Type>);
        }

        public void InvalidateCache(object parentNode)
        {
            ContractUtils.RequiresNotNull(parentNode, "parentNode");
        }

        /// <summary>
        /// Only the node is required here; parentNode is not checked, so implementations must
        /// accept a null parent.
        /// </summary>
        public bool IsBranch(object parentNode, object node)
        {
            ContractUtils.RequiresNotNull(node, "node");
            return default(bool);
        }

        public bool IsLeaf(object parentNode, object node)
        {
            ContractUtils.RequiresNotNull(node, "node");
            return default(bool);
        }

        public bool IsSelectable(object parentNode, object node)
        {
            ContractUtils.RequiresNotNull(node, "node");
            return default(bool);
        }

        /// <summary>
        /// Both compared nodes must be non-null, while the parent is again left unchecked.
        /// </summary>
        public bool MatchNode(object parentNode, object nodeA, object nodeB)
        {
            ContractUtils.RequiresNotNull(nodeA, "nodeA");
            ContractUtils.RequiresNotNull(nodeB, "nodeB");
            return default(bool);
        }
    }
}
