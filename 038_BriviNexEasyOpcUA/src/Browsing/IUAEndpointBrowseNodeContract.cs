using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.Discovery;

namespace BriviNex.EasyOpc.UA.Browsing
{
    /// <summary>
    /// Code Contracts class for IUAEndpointBrowseNode. The rewriter copies the postconditions
    /// declared here into every implementation. The bodies never run, so the default return values
    /// are placeholders. ApplicationElement stays abstract and so carries no contract.
    /// </summary>
    [ContractClassFor(typeof(IUAEndpointBrowseNode))]
    internal abstract class IUAEndpointBrowseNodeContract : IUAEndpointBrowseNode
    {
        #region ApplicationElement

        /// <summary>
        /// Describes the application.
        /// </summary>

        public abstract UAApplicationElement ApplicationElement { get; }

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
                // Every implementation must return a non-null endpoint descriptor.
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
                // Contract end

                return default(UAEndpointDescriptor);
            }
        }

        #endregion

        #region Duplicate()

        /// <summary>
        /// Creates a copy of the current object.
        /// </summary>
        /// <returns>
        /// A new copy of the endpoint browse node.
        /// </returns>
        /// <remarks>
        /// <para>
        /// The method provides <b>IUAEndpointBrowseNode</b> return value, but the returned object is of the actual class
        /// of the original object, which implements the <b>IUAEndpointBrowseNode</b> interface.
        /// </para>
        /// </remarks>

        public IUAEndpointBrowseNode Duplicate()
        {
            // Duplicate must never return null, whatever the concrete class.
            ContractUtils.EnsuresNotNullResult<IUAEndpointBrowseNode>();
            // Contract end

            return default(IUAEndpointBrowseNode);
        }

        #endregion
    }
}
