using System;
using JetBrains.Annotations;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Forms.Browsing.Specialized;

namespace BriviNex.BaseLib.Forms.Design
{
    /// <summary>
    /// Computer name editor.
    /// Types can be associated with this editor by applying the <see cref="P:System.ComponentModel.EditorAttribute"/>
    /// to either the type itself or to its properties.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [CLSCompliant(false)]
    public class ComputerNameEditor: FormsUITypeEditor, IDisposable
    {
        // Disposability

        private bool _disposed;

        /// <summary>
        /// Finalizer (Destructor).
        /// </summary>
        ~ComputerNameEditor()
        {
            // Resource cleanup
            Dispose(false);
        }

        /// <summary>
        /// Releases the unmanaged resources and optionally releases the managed resources.
        /// </summary>
        public void Dispose()
        {
            // The finalizer is suppressed only after disposal ran, so an exception in
            // Dispose(true) still leaves it to run later.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the unmanaged resources and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // If you need thread safety, use a lock around these  
            // operations, as well as in your methods that use the resource. 
            if (!_disposed)
            {
                // The dialog is managed, so it is only touched on the Dispose() path and never
                // from the finalizer.
                if (disposing) {
                    // Dispose managed resources.
                    _computerBrowserDialog?.Dispose();
                }

                // The flag makes repeated Dispose calls harmless.
                _disposed = true;
            }
        }

        // Internal state

        /// <summary>
        /// Computer browser.
        /// </summary>
        [CanBeNull]
        private ComputerBrowserDialog _computerBrowserDialog;

        /// <summary>
        /// Initializes the dialog box.
        /// </summary>
        /// <param name="computerBrowserDialog">The dialog box to make initialization on.</param>
        protected virtual void InitializeDialog([NotNull] ComputerBrowserDialog computerBrowserDialog)
        {
            // Overrides that call the base get this null check; the base itself does no further
            // setup.
            BaseLib.Diagnostics.Always.RequiresNotNull(computerBrowserDialog, nameof(computerBrowserDialog));

            // Intentionally left empty.
        }

        /// <summary>
        /// Given an object and a service provider, obtains the user's interaction with a user interface to obtain a new value for the specified object.
        /// </summary>
        /// <param name="context">A type descriptor context interface.</param>
        /// <param name="provider">A service provider object.</param>
        /// <param name="value">The value to edit.</param>
        /// <returns>
        /// <para>The new value of the specified object.</para>
        /// <para>If the object was not modified, the <see cref="M:System.Drawing.Design.UITypeEditor.EditValue(System.IServiceProvider,System.Object)"/> method returns the same object.</para>
        /// </returns>
        protected override Object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {
            // Values
            if (provider == null)
            {
                // Without a service provider the editor returns null rather than the incoming
                // value, so the property is cleared.
                return null;
            }

            // Retrieve the computer browser dialog.
            ComputerBrowserDialog dialog = _computerBrowserDialog;
            // The dialog is created on first use only and then kept for later edits, so it is
            // disposed together with the editor.
            if (dialog == null)
            {
                // InitializeDialog runs once, right after creation, so overrides that customise
                // the dialog are not re-applied on later edits.
                dialog = new ComputerBrowserDialog();
                _computerBrowserDialog = dialog;

                // Initialize the dialog for the first time.
                InitializeDialog(dialog);
            }

            // Show the dialog box
            if (dialog.ShowDialog() != DialogResult.OK) {
                // Cancelling the dialog returns the incoming value unchanged and leaves
                // RecentValues untouched.
                return value;
            }

            // Do any post-dialog processing (if needed) here
            string result = dialog.SelectedName;
            // The recent computer name is recorded only after a confirmed choice, and it is the
            // same string that is returned.
            RecentValues.ComputerName = result;
            return result;
        }

        /// <summary>
        /// Gets the editor style by calling the <see cref="M:System.Drawing.Design.UITypeEditor.GetEditStyle(System.ComponentModel.ITypeDescriptorContext)"/> method.
        /// </summary>
        /// <returns>
        /// A protected or virtual (<b>Overridable</b>) implementation of the <see cref="M:System.Drawing.Design.UITypeEditor.GetEditStyle(System.ComponentModel.ITypeDescriptorContext)"/> method.
        /// </returns>
        /// <param name="context">
        /// An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> .
        /// </param>
        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
