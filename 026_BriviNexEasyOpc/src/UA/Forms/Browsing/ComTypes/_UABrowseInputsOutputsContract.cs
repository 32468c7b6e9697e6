using System;
using System.Diagnostics.Contracts;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    /// <summary>
    /// Contract for the dialog's in/out state. Clone must return non-null. CurrentNodeDescriptor
    /// never reads as null and rejects null when set. SelectionDescriptors is read-only and never
    /// null.
    /// </summary>
    [ContractClassFor(typeof(_UABrowseInputsOutputs))]
    internal abstract class _UABrowseInputsOutputsContract : _UABrowseInputsOutputs
    {
        public abstract string DisplayString { get; }

        public object Clone()
        {
            ContractUtils.EnsuresNotNullResult<object>();
            return null;
        }

        /// <summary>
        /// The OPC UA node to be preselected when the dialog is shown.
        /// </summary>
        public UABrowseNodeDescriptor CurrentNodeDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseNodeDescriptor>();
                return default(UABrowseNodeDescriptor);
            }
            set
            {
                // Input validation
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// The node descriptors to be preselected when the dialog is shown.
        /// </summary>
        public UABrowseNodeDescriptorCollection SelectionDescriptors
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseNodeDescriptorCollection>();
                return default(UABrowseNodeDescriptorCollection);
            }
        }

        Type _UABrowseInputsOutputs.GetType()
        {
            return GetType();
        }
    }
}
