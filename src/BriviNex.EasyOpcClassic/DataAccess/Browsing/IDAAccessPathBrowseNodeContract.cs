/*
 * Supplies the Code Contracts postconditions for IDAAccessPathBrowseNode. Each getter declares
 * through ContractUtils.EnsuresNotNullResult that its result is never null. The returned default
 * only satisfies the compiler, since this abstract class serves just to carry the contracts.
 */
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.Browsing;

[ContractClassFor(typeof(IDAAccessPathBrowseNode))]
internal abstract class IDAAccessPathBrowseNodeContract : IDAAccessPathBrowseNode
{
    public string AccessPath
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default!;
        }
    }

    public DANodeDescriptor NodeDescriptor
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
            return default!;
        }
    }

    public ServerDescriptor ServerDescriptor
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
            return default!;
        }
    }
}
