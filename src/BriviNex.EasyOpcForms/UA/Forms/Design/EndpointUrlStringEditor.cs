using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Browsing;
using BriviNex.BaseLib.Forms.Design;
using BriviNex.BaseLib.Forms.Design.Utilities;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Licensing.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Forms.Browsing;
using BriviNex.BaseLib.Extensions.Internal;

namespace BriviNex.EasyOpc.UA.Forms.Design
{
    #region Class EndpointUrlStringEditor

    /// <summary>
    /// <see cref="UAEndpointDescriptor.UrlString"/> editor.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class EndpointUrlStringEditor : FormsUITypeEditor, IDisposable
    {
        //                 C O N S T R U C T O R S / D E S T R U C T O R

        #region Constructors/Destructors

        #region Dispose Pattern

        #region Destructor

        /// <summary>
        /// Destructor.
        /// </summary>
        ~EndpointUrlStringEditor()
        {
            // Finalize (destructor) should be implemented only when necessary (see docs)
            Dispose(false);
        }

        #endregion


        #region Dispose

        /// <summary>
        /// Releases all resources used by this object.
        /// </summary>
        public void Dispose()
        {
            // This object will be cleaned up by the Dispose method
            // Therefore, calling GC.SuppressFinalize to take this object off the finalization queue
            // and prevent finalization code for this object from executing a second time.
            Dispose(true);
            // After the managed cleanup, the finalizer has nothing left to do.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Protected Dispose

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _disposed;


        /// <summary>
        /// Releases the unmanaged resources used by this object, and optionally also the
        /// managed resources.
        /// </summary>
        /// <param name="disposing"> <c>true</c> to release both managed and unmanaged resources; <c>false</c> to
        /// release only the unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // The _disposed flag makes repeated Dispose calls no-ops.
            if (!_disposed)
            {
                if (disposing)
                {
                    // The dialog is touched only on the disposing path. On the finalizer path it
                    // is left alone.
                    _endpointDialog?.Dispose();
                }
                _disposed = true;
            }
        }

        #endregion

        #endregion

        #endregion

        //                 P R O T E C T E D   M E T H O D S

        /// <summary>
        /// Initializes an endpoint dialog before it is used to edit a value in <see cref="UnsafeEditValue"/>.
        /// </summary>
        /// 
        /// <remarks>
        /// Descendants may override this method, insert custom initialization, but do not forget to call <c>base</c>.
        /// </remarks>
        /// 
        /// <param name="endpointDialog">
        /// The <see cref="UAEndpointDialog"/> to initialize.
        /// </param>
        /// 
        /// <seealso cref="UnsafeEditValue"/>
        protected virtual void InitializeDialog([NotNull] UAEndpointDialog endpointDialog)
        {
            Always.RequiresNotNull(endpointDialog, nameof(endpointDialog));

            // Site it just in case we need it.
            // We use the LicensingSite, since there are already licensed components on the form.
            endpointDialog.Site = new LicensingSite(endpointDialog, LicensingContext.Empty.AddContextType(this.GetStaticType()));
        }

        //                 P R O T E C T E D   O V E R R I D E S

        protected override object UnsafeEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Exit immediately if we have no provider.
            if (provider == null)
                return null;

            // A null provider makes the edit return null. The dialog is created once and reused
            // across edits, so it keeps state between them; Dispose releases it.
            if (_endpointDialog == null)
            {
                // Create the dialog
                _endpointDialog = new UAEndpointDialog();
                InitializeDialog(_endpointDialog);
            }

            // The host starts from the recent host and is passed by ref, so a DiscoveryHost or
            // Host property found in the context can replace it. It is applied only when non-null.
            string host = RecentValues.Host;
            // ReSharper disable once ExceptionNotDocumented
            DesignUtilities.FindPropertyValueInContext(provider, new[] { "DiscoveryHost", "Host" }, ref host);
            if (host != null)
                _endpointDialog.DiscoveryHost = host;

            // If the value passed-in is of kind [UAEndpoint(url)], initialize the dialog to this value
            if (value is string valueString)
                if (!string.IsNullOrEmpty(valueString))
            {
                // A null or empty string leaves the dialog showing its previous endpoint. The cast
                // relies on UAEndpointDescriptor's explicit conversion from string.
                _endpointDialog.EndpointDescriptor = (UAEndpointDescriptor)valueString;
            }

            // Show the dialog
            if (_endpointDialog.ShowDialog() != DialogResult.OK)
                return value;

            // Update recent values
            UAEndpointDescriptor endpointDescriptor = _endpointDialog.EndpointDescriptor;
            // This is reached only on OK; cancelling returns the incoming value unchanged. The
            // chosen endpoint is remembered for later edits.
            RecentValues.EndpointDescriptor = endpointDescriptor;

            // Return the edited value
            return endpointDescriptor.UrlString;
        }

        /// <summary>
        /// A modal style makes the property grid open a dialog for this value.
        /// </summary>
        protected override UITypeEditorEditStyle UnsafeGetEditStyle(ITypeDescriptorContext context)
        {
            // Done
            return UITypeEditorEditStyle.Modal;
        }

        //                 P R I V A T E   F I E L D S

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private UAEndpointDialog _endpointDialog;
    }
    #endregion
}
