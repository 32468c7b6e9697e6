/*
 * Lets a property grid pick an Alarms & Events area or source node through a modal dialog that is
 * created on first use with single selection, initialized once, and reused for later edits. Each
 * edit first presets the dialog's server descriptor and then overrides its location, server
 * program and object id one by one from the design context, each starting from the shared
 * RecentValues. It also loads the current node descriptor. A confirmed choice is stored in
 * AERecentValues.NodeDescriptor and returned, and Dispose releases the cached dialog.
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
    /// Editor of Alarms &amp; Events node descriptor.
    /// </summary>
    #region Attribute declarations
    [System.CLSCompliant(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    #endregion
    public class AENodeDescriptorEditor : BaseLib.Forms.Design.FormsUITypeEditor, IDisposable
    {
        #region IDisposable Members

        ~AENodeDescriptorEditor()
        {
            // The finalizer passes false, so the cached dialog is left alone.
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The dialog is disposed at most once and only when called from Dispose(); _disposed
        /// blocks any repeat.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    _aeAreaOrSourceDialog?.Dispose();
                }
                _disposed = true;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _disposed;

        #endregion

        /// <summary>
        /// Called once per cached dialog, after the object initializer has already set MultiSelect;
        /// it only attaches a licensing site whose context adds this editor's type.
        /// </summary>
        protected virtual void InitializeDialog([NotNull] Browsing.AEAreaOrSourceDialog areaOrSourceDialog)
        {
            BaseLib.Diagnostics.Always.RequiresNotNull(areaOrSourceDialog, nameof(areaOrSourceDialog));

            areaOrSourceDialog.Site = new BaseLib.ComponentModel.Internal.LicensingSite(areaOrSourceDialog,
                BaseLib.Licensing.LicensingContext.Empty.AddContextType(this.GetStaticType()));
        }

        [CanBeNull]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Browsing.AEAreaOrSourceDialog _aeAreaOrSourceDialog;

        protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // A null provider returns null, not the value being edited.
            if (provider == null)
            {
                return null;
            }
            if (_aeAreaOrSourceDialog == null)
            {
                // Single selection is set before InitializeDialog, so an override of
                // InitializeDialog sees it and can change it.
                _aeAreaOrSourceDialog = new Browsing.AEAreaOrSourceDialog
                {
                    // Initially we do not support multi-select
                    MultiSelect = false,
                };
                InitializeDialog(_aeAreaOrSourceDialog);
            }

            // Try to find the server descriptor in the context
            // If found, use them on the dialog
            ServerDescriptor serverDescriptor = EasyOpc.Forms.Design.RecentValues.ServerDescriptor;
            // The lookup starts from the shared recent descriptor, and a null outcome keeps the
            // dialog's descriptor.
            provider.FindPropertyValueInContext("ServerDescriptor", ref serverDescriptor);
            if (serverDescriptor != null)
            {
                _aeAreaOrSourceDialog.ServerDescriptor = serverDescriptor;
            }

            // Try to find alternate location, program, and/or object id in the context, or in a preset context
            // (it may be there, too)
            string serverLocation = EasyOpc.Forms.Design.RecentValues.Location;
            // Both lookups write the same variable, so when both names are found the Location
            // result, read second, wins over MachineName.
            provider.FindPropertyValueInContext("MachineName", ref serverLocation);
            provider.FindPropertyValueInContext("Location", ref serverLocation);
            if (serverLocation != null)
            {
                // These writes change fields of the descriptor the dialog holds, possibly the one
                // assigned just above, so the context's separate location, program and object id
                // override its fields. Because each variable starts from a RecentValues entry, a
                // non-null recent value is applied even when the context supplies nothing.
                _aeAreaOrSourceDialog.ServerDescriptor.Location = serverLocation;
            }

            string serverProgId = EasyOpc.Forms.Design.RecentValues.ServerProgram;
            // Applied only when non-null, so a missing value keeps the descriptor's current server
            // program.
            provider.FindPropertyValueInContext("ServerProgram", ref serverProgId);
            if (serverProgId != null)
            {
                _aeAreaOrSourceDialog.ServerDescriptor.ServerProgram = serverProgId;
            }

            string serverClsId = EasyOpc.Forms.Design.RecentValues.ObjectId;
            // Same pattern for the object id: only a non-null result is written into the dialog's
            // descriptor.
            provider.FindPropertyValueInContext("ObjectId", ref serverClsId);
            if (serverClsId != null)
            {
                _aeAreaOrSourceDialog.ServerDescriptor.ObjectId = serverClsId;
            }

            // Load the recent values
            var nodeDescriptor = value as AENodeDescriptor;
            // Non-descriptor values and descriptors whose IsNull is true are not loaded, so the
            // dialog keeps the node from the previous edit.
            if (nodeDescriptor != null && !nodeDescriptor.IsNull)
            {
                _aeAreaOrSourceDialog.NodeDescriptor = nodeDescriptor;
            }

            // Show the dialog
            DialogResult dialogResult = _aeAreaOrSourceDialog.ShowDialog();
            // A non-OK result returns the original value and leaves AERecentValues.NodeDescriptor
            // unchanged.
            if (dialogResult != DialogResult.OK)
            {
                return value;
            }

            // Remember recent values for a next call
            nodeDescriptor = _aeAreaOrSourceDialog.NodeDescriptor;
            // The recent store keeps a new descriptor built from this one, while the caller gets
            // back the dialog's own instance.
            AERecentValues.NodeDescriptor = nodeDescriptor;
            return nodeDescriptor;
        }

        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
