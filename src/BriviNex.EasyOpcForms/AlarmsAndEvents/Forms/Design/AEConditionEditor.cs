/*
 * Lets a property grid pick a condition name through a modal dialog that is created on first use,
 * initialized once, and reused by later edits of the same editor instance. Each edit presets the
 * server descriptor and the category id from the design context, both starting from the shared
 * recent values, and the condition name from the current property value. The dialog's condition
 * name is returned only when the user confirms, and it is also stored in
 * AERecentValues.ConditionName. Unlike the category and attribute editors, this initialization
 * leaves the dialog's multi-select setting as it is.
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
    /// Editor of condition in Alarms &amp; Events.
    /// </summary>
    #region Attribute declarations
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    #endregion
    public class AEConditionEditor : BaseLib.Forms.Design.FormsUITypeEditor, IDisposable
    {
        #region IDisposable Members

        ~AEConditionEditor()
        {
            // Passing false keeps the finalizer from reaching into the cached dialog.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The dialog is released once, and only on the disposing path; later calls find _disposed
        /// set and do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _aeCategoryConditionDialog?.Dispose();
                }
                _disposed = true;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _disposed;

        #endregion

        /// <summary>
        /// Runs once per cached dialog and gives it a licensing site whose context includes this
        /// editor's type; unlike the other editors, it does not set MultiSelect.
        /// </summary>
        protected virtual void InitializeDialog([NotNull] Browsing.AECategoryConditionDialog conditionDialog)
        {
            BaseLib.Diagnostics.Always.RequiresNotNull(conditionDialog, nameof(conditionDialog));

            conditionDialog.Site = new BaseLib.ComponentModel.Internal.LicensingSite(conditionDialog,
                BaseLib.Licensing.LicensingContext.Empty.AddContextType(this.GetStaticType()));
        }

        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Browsing.AECategoryConditionDialog _aeCategoryConditionDialog;

        protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A null provider returns null, not the incoming value.
            if (provider == null)
            {
                return null;
            }
            if (_aeCategoryConditionDialog == null)
            {
                _aeCategoryConditionDialog = new Browsing.AECategoryConditionDialog();
                InitializeDialog(_aeCategoryConditionDialog);
            }

            // Try to find the server descriptor in the context
            // If found, use them on the dialog
            ServerDescriptor serverDescriptor = EasyOpc.Forms.Design.RecentValues.ServerDescriptor;
            // The lookup can only replace the shared recent descriptor it starts from; a null
            // outcome keeps the dialog's descriptor.
            provider.FindPropertyValueInContext("ServerDescriptor", ref serverDescriptor);
            if (serverDescriptor != null)
            {
                _aeCategoryConditionDialog.ServerDescriptor = serverDescriptor;
            }

            // Try to find the category id in the context, or in a preset context (it may be there, too)
            long categoryId = AERecentValues.CategoryId;
            // Either property name may supply the category; a resulting zero is taken as no
            // category, and the dialog keeps its earlier one.
            provider.FindPropertyValueInContext(new[] { "CategoryId", "AECategoryId" }, ref categoryId);
            if (categoryId != 0)
            {
                _aeCategoryConditionDialog.CategoryId = categoryId;
            }
            
            // Load the recent values
            var conditionName = value as string;
            // Non-string values and names that IsEmpty reports as empty are not loaded, so the
            // dialog shows the condition left from the previous edit.
            if (conditionName != null && !conditionName.IsEmpty())
            {
                _aeCategoryConditionDialog.ConditionName = conditionName;
            }

            // Show the dialog
            DialogResult dialogResult = _aeCategoryConditionDialog.ShowDialog();
            // A non-OK result hands back the original value and leaves the recent condition name
            // unchanged.
            if (dialogResult != DialogResult.OK)
            {
                return value;
            }

            // Remember recent values for a next call
            conditionName = _aeCategoryConditionDialog.ConditionName;
            // No validation here, so whatever the dialog reports, null included, becomes the
            // recent condition name.
            AERecentValues.ConditionName = conditionName;
            return conditionName;
        }

        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
