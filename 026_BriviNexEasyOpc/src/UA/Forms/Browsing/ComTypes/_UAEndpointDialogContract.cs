/*
 * Code Contracts class for the endpoint dialog interface. EndpointDescriptor is guarded both ways:
 * non-null on read, null refused on write. DiscoveryHost promises a non-null string on read, but
 * its setter states no precondition, so an implementation that accepts a null assignment must
 * still return a non-null string afterwards. The remaining dialog and appearance members stay
 * abstract.
 */
using System;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.EasyOpc.UA.Discovery;


namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    [ContractClassFor(typeof(_UAEndpointDialog))]
    internal abstract class _UAEndpointDialogContract : _UAEndpointDialog
    {
        /// <summary>
        /// The <see cref="UAEndpointDescriptor" /> passed to the dialog for initial selection.
        /// </summary>
        public UAEndpointDescriptor EndpointDescriptor
        {
            get
            {
                // Only the postcondition counts; the default return is there for the compiler.
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
                return default(UAEndpointDescriptor);
            }
            set
            {
                // Input validation
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public string DiscoveryHost
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return default(String);
            }
            // Empty body: no precondition on the assigned host.
            set { }
        }

        /// <summary>
        /// The <see cref="Discovery.UAApplicationElement" /> passed to the dialog for initial selection.
        /// </summary>
        public abstract UAApplicationElement ApplicationElement { get; }

        public abstract string DisplayString { get; }
        public abstract object Tag { get; set; }
        public abstract void Reset();
        public abstract DialogResult ShowDialog(IWin32Window owner = null);
        public abstract bool RetainAppearance { get; set; }
        public abstract void RevertAppearance();
        public abstract SizeF SizeFactor { get; set; }
        public abstract string SizeFactorName { get; set; }

        /// <summary>
        /// Forwards to Object.GetType rather than recursing.
        /// </summary>
        Type _UAEndpointDialog.GetType()
        {
            return GetType();
        }
    }
}
