/*
 * Declares the Code Contracts conditions for the _OpcBrowseDialog interface. The ContractClassFor
 * attribute ties this abstract class to the interface, and the contract tools attach the
 * ContractUtils calls in its member bodies to every implementation of that interface. The returned
 * defaults exist only so the getters compile. The Mode, Inputs, InputsOutputs and Outputs getters
 * each state a non-null result, and the members left abstract carry no conditions.
 */
using System;
using System.Diagnostics.Contracts;
using System.Windows.Forms;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.DataAccess;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    [ContractClassFor(typeof(_OpcBrowseDialog))]
    abstract class OpcBrowseDialogContract : _OpcBrowseDialog
    {
        #region Object Model

        public abstract string DisplayString { [Pure] get; }

        public abstract object Tag { get; set; }

        public abstract void Reset();

        public abstract DialogResult ShowDialog(
            IWin32Window owner = null);

        #endregion

        #region _OpcBrowseDialog Interface Implementation

        /// <summary>
        /// Inside this explicit implementation, this.GetType() resolves to Object.GetType and not
        /// back to the interface member, so the call does not recurse.
        /// </summary>
        Type _OpcBrowseDialog.GetType() // to avoid warning CC1032 whenever GetType() is used
        {
            return this.GetType();
        }

        public OpcBrowseMode Mode
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseMode>();
                return default(OpcBrowseMode);
            }
        }

        public OpcBrowseInputs Inputs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseInputs>();
                return default(OpcBrowseInputs);
            }
        }

        public OpcBrowseInputsOutputs InputsOutputs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseInputsOutputs>();
                return default(OpcBrowseInputsOutputs);
            }
        }

        public OpcBrowseOutputs Outputs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<OpcBrowseOutputs>();
                return default(OpcBrowseOutputs);
            }
        }

        public abstract bool Simulated { get; set; }

        #endregion
    }
}
