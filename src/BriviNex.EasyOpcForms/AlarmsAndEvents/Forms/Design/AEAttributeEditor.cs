/*
 * Lets a property grid pick an Alarms & Events attribute id through a modal dialog.
 * UnsafeEditValue creates the dialog on first use, runs InitializeDialog on it once, and keeps it
 * for later edits, so a selection the dialog holds carries over between edits. Before showing it,
 * the method presets the server descriptor and category id from the design context, starting from
 * the shared RecentValues and AERecentValues, and then the current attribute id. An accepted
 * choice is written to AERecentValues.AttributeId and returned, and Dispose releases the cached
 * dialog.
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
    /// Editor of Alarms &amp; Events attribute.
    /// </summary>
    #region Attribute declarations
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    #endregion
    public class AEAttributeEditor : BaseLib.Forms.Design.FormsUITypeEditor, IDisposable
    {
        #region IDisposable Members

        ~AEAttributeEditor()
        {
            // Finalizer path: passing false keeps the cached dialog, a managed object that may
            // already be finalized, from being touched.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed guard means repeated calls dispose the dialog at most once; the flag is
        /// set on both the disposing and the finalizer path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _aeAttributeDialog?.Dispose();
                }
                _disposed = true;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _disposed;

        #endregion

        /// <summary>
        /// Runs once, right after the cached dialog is created, and overrides can extend it. It
        /// gives the dialog a licensing site whose context adds this editor's type, and turns off
        /// multi-select so a single attribute id comes back.
        /// </summary>
        protected virtual void InitializeDialog([NotNull] Browsing.AEAttributeDialog attributeDialog)
        {
            BaseLib.Diagnostics.Always.RequiresNotNull(attributeDialog, nameof(attributeDialog));

            attributeDialog.Site = new BaseLib.ComponentModel.Internal.LicensingSite(attributeDialog,
                BaseLib.Licensing.LicensingContext.Empty.AddContextType(this.GetStaticType()));

            // Initially we do not support multi-select
            attributeDialog.MultiSelect = false;
        }

        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Browsing.AEAttributeDialog _aeAttributeDialog;

        protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // With no service provider there is no context to read, so null is returned rather
            // than the incoming value.
            if (provider == null)
            {
                return null;
            }
            if (_aeAttributeDialog == null)
            {
                _aeAttributeDialog = new Browsing.AEAttributeDialog();
                InitializeDialog(_aeAttributeDialog);
            }

            // Try to find the server descriptor in the context
            // If found, use them on the dialog
            ServerDescriptor serverDescriptor = EasyOpc.Forms.Design.RecentValues.ServerDescriptor;
            // The variable starts at the shared recent descriptor, so the lookup replaces it only
            // if the call assigns it; a null result leaves the dialog's descriptor as it was.
            provider.FindPropertyValueInContext("ServerDescriptor", ref serverDescriptor);
            if (serverDescriptor != null)
            {
                _aeAttributeDialog.ServerDescriptor = serverDescriptor;
            }

            // Try to find the category id in the context, or in a preset context (it may be there, too)
            long categoryId = AERecentValues.CategoryId;
            // Zero counts as no category, so the dialog then keeps whatever category it held from
            // an earlier edit.
            provider.FindPropertyValueInContext(new[] { "CategoryId", "AECategoryId" }, ref categoryId);
            if (categoryId != 0)
            {
                _aeAttributeDialog.CategoryId = categoryId;
            }

            // Load the recent values
            var attributeId = value as long?;
            // The as long? cast only accepts a boxed long: a boxed int 5 yields null and a boxed
            // 0L yields 0, and both leave the dialog's previous attribute id in place.
            if (attributeId.HasValue && attributeId.Value != 0)
            {
                _aeAttributeDialog.AttributeId = attributeId.Value;
            }

            // Show the dialog
            DialogResult dialogResult = _aeAttributeDialog.ShowDialog();
            // Cancel or any other non-OK result returns the incoming value unchanged and leaves
            // AERecentValues as it was.
            if (dialogResult != DialogResult.OK)
            {
                return value;
            }

            // Remember recent values for a next call
            attributeId = _aeAttributeDialog.AttributeId;
            // The setter checks the id and throws ArgumentOutOfRangeException for one it rejects,
            // which ends the edit before the value is returned.
            AERecentValues.AttributeId = attributeId.Value;
            return attributeId.Value;
        }

        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
