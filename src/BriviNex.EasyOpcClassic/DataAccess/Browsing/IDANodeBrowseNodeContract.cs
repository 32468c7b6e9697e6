/*
 * Supplies the Code Contracts postconditions for IDANodeBrowseNode. Its NodeDescriptor and
 * ServerDescriptor getters declare non-null results, and their returned default only satisfies the
 * compiler. NodeElement stays abstract with no postcondition, so implementations may return null
 * for it.
 */
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess.Browsing;

[ContractClassFor(typeof(IDANodeBrowseNode))]
internal abstract class IDANodeBrowseNodeContract : IDANodeBrowseNode
{
    public DANodeDescriptor NodeDescriptor
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
            return default!;
        }
    }

    public abstract DANodeElement? NodeElement { get; }

    public ServerDescriptor ServerDescriptor
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
            return default!;
        }
    }
}
