/*
 * Lets a property grid pick an Alarms & Events category id through a modal dialog that is created
 * on first use, initialized once, and cached for every later edit by this editor instance. Each
 * edit presets the dialog's server descriptor from the design context, starting from the shared
 * RecentValues, and its current category id, then shows it. On OK the chosen id goes into
 * AERecentValues.CategoryId, which the attribute and condition editors read as their starting
 * category. Dispose releases the cached dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Licensing.Extensions;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Design
{
    /// <summary>
    /// Editor of Alarms &amp; Events category.
    /// </summary>
    #region Attribute declarations
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    #endregion
    public class AECategoryEditor : BaseLib.Forms.Design.FormsUITypeEditor, IDisposable
    {
        #region IDisposable Members

        ~AECategoryEditor()
        {
            // Passing false skips the cached dialog, which may already have been finalized when
            // this runs.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The dialog is disposed only on the disposing path and at most once; _disposed is set
        /// even when the finalizer calls this.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _aeCategoryDialog?.Dispose();
                }
                _disposed = true;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _disposed;

        #endregion

        /// <summary>
        /// Called once after construction; the licensing site carries this editor's type in its
        /// context, and single selection keeps the result a single category id.
        /// </summary>
        protected virtual void InitializeDialog([NotNull] Browsing.AECategoryDialog categoryDialog)
        {
            BaseLib.Diagnostics.Always.RequiresNotNull(categoryDialog, nameof(categoryDialog));

            categoryDialog.Site = new BaseLib.ComponentModel.Internal.LicensingSite(categoryDialog,
                BaseLib.Licensing.LicensingContext.Empty.AddContextType(this.GetStaticType()));

            // Initially we do not support multi-select
            categoryDialog.MultiSelect = false;
        }

        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Browsing.AECategoryDialog _aeCategoryDialog;

        protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // No provider means no context, and the method answers null rather than echoing the
            // incoming value.
            if (provider == null)
            {
                return null;
            }
            if (_aeCategoryDialog == null)
            {
                _aeCategoryDialog = new Browsing.AECategoryDialog();
                InitializeDialog(_aeCategoryDialog);
            }

            // Try to find the server descriptor in the context
            // If found, use them on the dialog
            ServerDescriptor serverDescriptor = EasyOpc.Forms.Design.RecentValues.ServerDescriptor;
            // Starts from the shared recent descriptor; a null result after the lookup leaves the
            // dialog's current descriptor unchanged.
            provider.FindPropertyValueInContext("ServerDescriptor", ref serverDescriptor);
            if (serverDescriptor != null)
            {
                _aeCategoryDialog.ServerDescriptor = serverDescriptor;
            }

            // Load the recent values
            var categoryId = value as long?;
            // Only a boxed nonzero long is loaded; for example, a boxed 0L or a boxed int leaves
            // the dialog on the category chosen in an earlier edit.
            if (categoryId.HasValue && categoryId.Value != 0)
            {
                _aeCategoryDialog.CategoryId = categoryId.Value;
            }

            // Show the dialog
            DialogResult dialogResult = _aeCategoryDialog.ShowDialog();
            // A non-OK result returns the original value and does not touch AERecentValues.
            if (dialogResult != DialogResult.OK)
            {
                return value;
            }

            // Remember recent values for a next call
            categoryId = _aeCategoryDialog.CategoryId;
            // The setter may throw ArgumentOutOfRangeException for an id it rejects, in which case
            // nothing is returned.
            AERecentValues.CategoryId = categoryId.Value;
            return categoryId.Value;
        }

        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
