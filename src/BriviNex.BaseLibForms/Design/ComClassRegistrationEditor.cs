using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop.Database;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Runtime;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Design
{
    /// ------------------------------------------------------------------------------------------------
    /// <summary>
    /// Allows the user to view details on a <see cref="ComClassRegistration"/>.
    /// </summary>
    /// ------------------------------------------------------------------------------------------------
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [CLSCompliant(false)]
    [ComVisible(false)]
    public class ComClassRegistrationEditor : FormsUITypeEditor, IDisposable
    {
        #region Construction and Destruction

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Frees the unmanaged resources before the object is reclaimed by the garbage collector.
        /// </summary>
        /// --------------------------------------------------------------------------------------------
        ~ComClassRegistrationEditor()
        {
            // Finalization passes false, so the dialog, a managed object, is not touched from the
            // finalizer.
            Dispose(false);
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        /// --------------------------------------------------------------------------------------------
        public void Dispose()
        {
            Dispose(true);
            // After explicit disposal the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Protected Methods

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Releases the unmanaged resources used by the object and optionally releases
        /// the managed resources.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> to release both managed and unmanaged
        /// resources; <c>false</c> to release only unmanaged resources.</param>
        /// --------------------------------------------------------------------------------------------
        protected virtual void Dispose(bool disposing)
        {
            // Guarded so that repeated Dispose calls release the dialog only once.
            if (!_disposed)
            {
                if (disposing)
                {
                    // Release all managed resources here
                    _comClassRegistrationDialog?.Dispose();
                }
                // Release all unmanaged resources here

                _disposed = true;
            }
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Initializes any non-standard state of the dialog.
        /// </summary>
        /// <param name="comClassRegistrationDialog">The COM class registration dialog.</param>
        /// --------------------------------------------------------------------------------------------
        protected virtual void InitializeDialog([NotNull] ComClassRegistrationDialog comClassRegistrationDialog)
        {
            Always.RequiresNotNull(comClassRegistrationDialog, nameof(comClassRegistrationDialog));

            // Read-only makes the dialog a viewer of the registration.
            comClassRegistrationDialog.ReadOnly = true;
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Creates a new instance of the dialog.
        /// </summary>
        /// <returns>
        /// A new instance of the dialog.
        /// </returns>
        /// --------------------------------------------------------------------------------------------
        [NotNull]
        protected virtual ComClassRegistrationDialog NewDialog()
        {
            return new ComClassRegistrationDialog();
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Implements mid-level functionality of <see cref="FormsUITypeEditor.UnsafeEditValue(System.ComponentModel.ITypeDescriptorContext,System.IServiceProvider,object)"/>.
        /// </summary>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="provider">
        /// The provider.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The changed value.
        /// </returns>
        /// <remarks>
        /// Any exceptions thrown are caught by <see cref="ExceptionUtilities.TryWrapFilterExceptions(Action,bool)"/>.
        /// </remarks>
        /// --------------------------------------------------------------------------------------------
        protected override object UnsafeEditValue(ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            if (provider == null)
            {
                // Without a provider no dialog is shown and null is returned, not the incoming
                // value.
                return null;
            }

            // The dialog is created once, kept for later edits and released by Dispose.
            // InitializeDialog runs only when the dialog is created.
            ComClassRegistrationDialog comClassRegistrationDialog = _comClassRegistrationDialog;
            if (comClassRegistrationDialog == null)
            {
                comClassRegistrationDialog = NewDialog();
                _comClassRegistrationDialog = comClassRegistrationDialog;
                InitializeDialog(comClassRegistrationDialog);
            }

            {
                // A value that is not a ComClassRegistration clears the registration the dialog
                // held from the previous edit.
                if (value is ComClassRegistration comClassRegistration)
                {
                    comClassRegistrationDialog.ComClassRegistration = comClassRegistration;
                }
                else
                {
                    comClassRegistrationDialog.Reset();
                }
            }

            // Shown without an owner or an editor service.
            if (comClassRegistrationDialog.ShowDialog() != DialogResult.OK)
            {
                // Any result other than OK returns the incoming value unchanged.
                return value;
            }

            return comClassRegistrationDialog.ComClassRegistration;
        }

        /// --------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets an unchecked value indicating the editing style of the Edit property.
        /// </summary>
        /// <param name="context">
        /// An <see cref="ITypeDescriptorContext" /> that can be used to gain additional context information.</param>
        /// <returns>
        /// The edit style
        /// </returns>
        /// <remarks>
        /// Any exceptions thrown are caught by <see cref="ExceptionUtilities.TryWrapFilterExceptions(Action,bool)"/>.
        /// </remarks>
        /// --------------------------------------------------------------------------------------------
        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        #endregion

        #region Private Fields

        private bool _disposed;
        // ReSharper disable once RedundantNameQualifier
        [CanBeNull]
        private ComClassRegistrationDialog _comClassRegistrationDialog;

        #endregion
    }
}
