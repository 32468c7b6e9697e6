using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    /// <summary>
    /// Interface to a node-type AE address space node
    /// </summary>
    [ContractClass(typeof(IAENodeBrowseNodeContract))]
    public interface IAENodeBrowseNode
    {
        /// <summary>
        /// Gets the OPC-A&amp;E node descriptor.
        /// </summary>
        AENodeDescriptor NodeDescriptor { get; }

        /// <summary>
        /// Gets the information about the OPC-A&amp;E node.
        /// </summary>
        AENodeElement NodeElement { get; }

        /// <summary>
        /// Gets the OPC server descriptor.
        /// </summary>
        ServerDescriptor ServerDescriptor { get; }
    }


    /// <summary>
    /// Contract class for type <see cref="IAENodeBrowseNode" />.
    /// </summary>
    [ContractClassFor(typeof(IAENodeBrowseNode))]
    internal abstract class IAENodeBrowseNodeContract : IAENodeBrowseNode
    {
        public AENodeDescriptor NodeDescriptor
        {
            get
            {
                // Implementations must never return a null NodeDescriptor; the default return
                // exists only so the contract class compiles.
                ContractUtils.EnsuresNotNullResult<AENodeDescriptor>();
                return default(AENodeDescriptor);
            }
        }

        /// <summary>
        /// No postcondition is placed on NodeElement, so implementations may return null.
        /// </summary>
        public abstract AENodeElement NodeElement { get; }

        public ServerDescriptor ServerDescriptor
        {
            get
            {
                // Every implementation must return a non-null ServerDescriptor.
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return default(ServerDescriptor);
            }
        }
    }
}
