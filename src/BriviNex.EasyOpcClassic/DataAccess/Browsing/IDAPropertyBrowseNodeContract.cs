/*
 * Supplies the Code Contracts postconditions for IDAPropertyBrowseNode. The node, property and
 * server descriptor getters each declare a non-null result, and their returned default only
 * satisfies the compiler. PropertyElement stays abstract without a postcondition, which matches
 * implementations that leave it null when no element is available.
 */
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess.AddressSpace;

namespace BriviNex.EasyOpc.DataAccess.Browsing;

[ContractClassFor(typeof(IDAPropertyBrowseNode))]
internal abstract class IDAPropertyBrowseNodeContract : IDAPropertyBrowseNode
{
    public DANodeDescriptor NodeDescriptor
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DANodeDescriptor>();
            return default!;
        }
    }

    public DAPropertyDescriptor PropertyDescriptor
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<DAPropertyDescriptor>();
            return default!;
        }
    }

    public abstract DAPropertyElement? PropertyElement { get; }

    public ServerDescriptor ServerDescriptor
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
            return default!;
        }
    }
}
