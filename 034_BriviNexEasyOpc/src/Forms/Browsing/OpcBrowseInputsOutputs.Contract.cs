/*
 * Contract class for _OpcBrowseInputsOutputs. CurrentNodeDescriptor promises a non-null value on
 * get and requires one on set, and SelectionDescriptors promises a non-null collection, so callers
 * may read both without null checks.
 */
using System;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    [ContractClassFor(typeof(_OpcBrowseInputsOutputs))]
    abstract class OpcBrowseInputsOutputsContract : _OpcBrowseInputsOutputs
    {
        #region Object Model

        public abstract string DisplayString { [Pure] get; }

        #endregion

        #region _OpcBrowseInputsOutputs Interface Implementation

        Type _OpcBrowseInputsOutputs.GetType() // to avoid warning CC1032 whenever GetType() is used
        {
            return this.GetType();
        }

        public OpcBrowseNodeDescriptor CurrentNodeDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseNodeDescriptor>();
                return default(OpcBrowseNodeDescriptor);
            }
            // A null assignment fails this precondition, which keeps the getter's non-null promise
            // attainable by simply storing the assigned value.
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }


        /// <summary>
        /// No setter is declared, so the contract constrains only the returned collection.
        /// </summary>
        public OpcBrowseNodeDescriptorCollection SelectionDescriptors
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseNodeDescriptorCollection>();
                return default(OpcBrowseNodeDescriptorCollection);
            }
        }

        #endregion
    }
}
