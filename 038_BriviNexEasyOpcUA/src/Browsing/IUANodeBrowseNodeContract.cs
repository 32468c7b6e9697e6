using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// Contract class for IUANodeBrowseNode. Its postconditions are woven into every
    /// implementation, and the placeholder bodies never run. NodeElement is left abstract because
    /// it may legitimately be null.
    /// </summary>
    [ContractClassFor(typeof(IUANodeBrowseNode))]
    internal abstract class IUANodeBrowseNodeContract : IUANodeBrowseNode
    {
        #region NodeDescriptor

        /// <summary>
        /// Gets the node descriptor.
        /// </summary>
        /// <value>
        /// A <b>UANodeDescriptor</b> object.
        /// </value>

        public UANodeDescriptor NodeDescriptor
        {
            get
            {
                // Implementations must always supply a node descriptor.
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
                // Contract end

                return default(UANodeDescriptor);
            }
        }

        #endregion

        #region NodeElement

        /// <summary>
        /// Object representing the node.
        /// </summary>
        /// <value>
        /// A <b>UANodeElement</b> object or <c>null</c>.
        /// </value>

        public abstract UANodeElement NodeElement { get; }

        #endregion

        #region EndpointDescriptor

        /// <summary>
        /// Gets the endpoint descriptor.
        /// </summary>
        /// <value>
        /// A <b>UAEndpointDescriptor</b> object.
        /// </value>

        public UAEndpointDescriptor EndpointDescriptor
        {
            get
            {
                // The same non-null guarantee applies to the endpoint descriptor.
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
                // Contract end

                return default(UAEndpointDescriptor);
            }
        }

        #endregion
    }
}
