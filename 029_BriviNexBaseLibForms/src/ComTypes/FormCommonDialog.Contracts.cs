#if CONTRACTS_FULL // Contract Class
namespace BriviNex.BaseLib.Forms.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Windows.Forms;

    /// <summary>
    /// Contract class for the <see cref="_FormCommonDialog"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_FormCommonDialog))]
    internal abstract class FormCommonDialogContract : _FormCommonDialog
    {
        #region Interface _FormCommonDialog

        /// <summary>
        /// Gets a display string.
        /// </summary>
        public abstract string DisplayString { get; }

        #region RetainAppearance

        /// <summary>
        /// Gets or sets a flag indicating whether the appearance (size, state (e.g. minimized), position)
        /// of the dialog is retained between invocations of the <see cref="ShowDialog"/> method.
        /// </summary>
        public abstract bool RetainAppearance { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets an object that can be used to store an arbitrary additional data.
        /// </summary>
        public abstract object Tag { get; set; }

        /// <summary>
        /// Resets all memorized properties.
        /// </summary>
        public abstract void Reset();

        /// <summary>
        /// Shows the dialog in a modal fashion.
        /// </summary>
        /// <param name="owner">
        /// The top-level window that owns this modal dialog box.
        /// </param>
        /// <returns>
        /// The dialog result value indicating whether the dialog was accepted by the user.
        /// </returns>
        public abstract DialogResult ShowDialog(IWin32Window owner = null);

        /// <summary>
        /// Reverts appearance (size, state (e.g. minimized), position)
        /// of the dialog to default values.
        /// </summary>
        public abstract void RevertAppearance();

        #endregion

        #region Protected Constructors

        /// <summary>
        /// Creates an instance.
        /// </summary>
        protected FormCommonDialogContract()
        {
        }

        #endregion

        #region Reflection

        Type _FormCommonDialog.GetType()
        {
            return this.GetType();
        }

        #endregion

    } // class FormCommonDialogContract
}
#endif
