/*
 * Code Contracts class for the browse node descriptor interface. NodeDescriptor and
 * EndpointDescriptor both promise non-null results from their getters and refuse null in their
 * setters, and Clone also promises a non-null result. AttributeId carries no condition and stays
 * abstract.
 */
using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    [ContractClassFor(typeof(_UABrowseNodeDescriptor))]
    internal abstract class _UABrowseNodeDescriptorContract : _UABrowseNodeDescriptor
    {
        public abstract string DisplayString { get; }
        /// <summary>
        /// Returning null is only a placeholder body; the postcondition line is what binds
        /// implementations.
        /// </summary>
        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        /// <summary>
        /// Description of an UA node.
        /// </summary>
        public UANodeDescriptor NodeDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
                return default(UANodeDescriptor);
            }
            set
            {
                // Input validation
                ContractUtils.RequiresNotNull(value, "value");
            }
        }


        public abstract UAAttributeId AttributeId { get; set; }


        /// <summary>
        /// The UA endpoint descriptor.
        /// </summary>
        public UAEndpointDescriptor EndpointDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
                return default(UAEndpointDescriptor);
            }
            set
            {
                // Input validation
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        Type _UABrowseNodeDescriptor.GetType()
        {
            return GetType();
        }
    }
}
