#if CONTRACTS_FULL // Contract Class
namespace BriviNex.BaseLib.Forms.ComTypes
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Contract class for the <see cref="_SizableCommonDialog"/> interface.
    /// </summary>
    [ContractClassFor(typeof(_SizableCommonDialog))]
    internal abstract class SizableCommonDialogContract : _SizableCommonDialog
    {
        #region Interface _FormCommonDialog

        /// <summary>
        /// Gets a display string.
        /// </summary>
        public abstract string DisplayString { get; }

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
        /// Gets or sets a flag indicating whether the appearance (size, state (e.g. minimized), position)
        /// of the dialog is retained between invocations of the <see cref="ShowDialog"/> method.
        /// </summary>
        public abstract bool RetainAppearance { get; set; }

        /// <summary>
        /// Reverts appearance (size, state (e.g. minimized), position)
        /// of the dialog to default values.
        /// </summary>
        public abstract void RevertAppearance();

        #endregion

        #region Interface _SizableCommonDialog

        /// <summary>
        /// Gets or sets the size factor.
        /// </summary>
        public abstract SizeF SizeFactor { get; set; }

        /// <summary>
        /// Gets or sets the name of the size factor.
        /// </summary>
        public abstract string SizeFactorName { get; set; }

        #endregion

        #region Protected Constructors

        /// <summary>
        /// Creates an instance.
        /// </summary>
        protected SizableCommonDialogContract()
        {
        }

        #endregion

        #region Reflection

        Type _SizableCommonDialog.GetType()
        {
            return this.GetType();
        }

        #endregion

    } // class SizableCommonDialogContract
}
#endif
