/*
 * Contract class for _OpcBrowseOutputs. CurrentNodeElement promises a non-null element on get and
 * requires one on set. SelectionElements is declared getter-only and promises a non-null
 * OpcBrowseNodeElementCollection. The returned defaults are placeholders so the getters compile;
 * only the ContractUtils calls state the contract.
 */
using System;
using System.Diagnostics.Contracts;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    [ContractClassFor(typeof(_OpcBrowseOutputs))]
    abstract class OpcBrowseOutputsContract : _OpcBrowseOutputs
    {
        #region Object Model

        public abstract string DisplayString { [Pure] get; }

        #endregion

        #region _OpcBrowseOutputs Interface Implementation

        Type _OpcBrowseOutputs.GetType() // to avoid warning CC1032 whenever GetType() is used
        {
            return this.GetType();
        }

        public OpcBrowseNodeElement CurrentNodeElement
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseNodeElement>();
                return default(OpcBrowseNodeElement);
            }
            // Rejecting null on set keeps the getter's non-null promise attainable by storing the
            // assigned value.
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        public OpcBrowseNodeElementCollection SelectionElements
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseNodeElementCollection>();
                return default(OpcBrowseNodeElementCollection);
            }
        }

        #endregion
    }
}
