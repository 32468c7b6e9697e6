/*
 * Declares the Code Contracts postconditions for the browse dialog interface: the Mode, Inputs,
 * InputsOutputs and Outputs getters promise a non-null result. The class is abstract and tied to
 * the interface by ContractClassFor, so its bodies are never run directly; the contract tools copy
 * the checks into implementing classes. Members that carry no condition stay abstract.
 */
using System;
using System.Diagnostics.Contracts;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    [ContractClassFor(typeof(_UABrowseDialog))]
    internal abstract class _UABrowseDialogContract : _UABrowseDialog
    {
        /// <summary>
        /// The browse mode.
        /// </summary>
        public UABrowseMode Mode
        {
            get
            {
                // Only this call matters; the default return below just lets the getter compile.
                ContractUtils.EnsuresNotNullResult<UABrowseMode>();
                return default(UABrowseMode);
            }
        }


        /// <summary>
        /// Browsing dialog inputs.
        /// </summary>
        public UABrowseInputs Inputs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseInputs>();
                return default(UABrowseInputs);
            }
        }


        /// <summary>
        /// Browsing dialog inputs and outputs.
        /// </summary>
        public UABrowseInputsOutputs InputsOutputs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseInputsOutputs>();
                return default(UABrowseInputsOutputs);
            }
        }


        /// <summary>
        /// Browsing dialog outputs.
        /// </summary>
        public UABrowseOutputs Outputs
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UABrowseOutputs>();
                return default(UABrowseOutputs);
            }
        }


        public abstract bool Simulated { get; set; }

        public abstract string DisplayString { get; }
        public abstract object Tag { get; set; }
        public abstract void Reset();
        public abstract DialogResult ShowDialog(IWin32Window owner = null);

        /// <summary>
        /// Inside an explicit interface implementation the simple name GetType binds to
        /// Object.GetType, not back to this member, so the call does not recurse and yields the
        /// runtime type.
        /// </summary>
        Type _UABrowseDialog.GetType()
        {
            return GetType();
        }
    }
}
