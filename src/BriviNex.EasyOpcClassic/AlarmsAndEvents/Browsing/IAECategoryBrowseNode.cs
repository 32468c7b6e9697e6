using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.AlarmsAndEvents.AddressSpace;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Browsing
{
    /// <summary>
    /// Interface to a category-type AE address space node
    /// </summary>
    [ContractClass(typeof(IAECategoryBrowseNodeContract))]
    public interface IAECategoryBrowseNode
    {
        /// <summary>
        /// Gets the information about an OPC-A&amp;E category.
        /// </summary>
        AECategoryElement CategoryElement { get; }

        /// <summary>
        /// Gets the event category ID.
        /// </summary>
        long CategoryId { get; }

        /// <summary>
        /// Gets the OPC server descriptor.
        /// </summary>
        ServerDescriptor ServerDescriptor { get; }
    }


    /// <summary>
    /// Contract class for type <see cref="IAECategoryBrowseNode" />.
    /// </summary>
    [ContractClassFor(typeof(IAECategoryBrowseNode))]
    internal abstract class IAECategoryBrowseNodeContract : IAECategoryBrowseNode
    {
        /// <summary>
        /// Left abstract, so no contract is imposed on CategoryElement; implementations may return
        /// null.
        /// </summary>
        public abstract AECategoryElement CategoryElement { get; }

        public abstract long CategoryId { get; }

        public ServerDescriptor ServerDescriptor
        {
            get
            {
                // Every implementation of IAECategoryBrowseNode must return a non-null
                // ServerDescriptor; the return below only satisfies the compiler.
                ContractUtils.EnsuresNotNullResult<ServerDescriptor>();
                return default(ServerDescriptor);
            }
        }
    }
}
