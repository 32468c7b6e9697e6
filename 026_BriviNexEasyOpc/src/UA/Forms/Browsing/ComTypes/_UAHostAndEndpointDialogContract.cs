using System;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Network;
using BriviNex.EasyOpc.UA.Discovery;


namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    /// <summary>
    /// Contract for the host-and-endpoint dialog. Only EndpointDescriptor is constrained: it never
    /// reads as null and rejects null when set. HostElement and ApplicationElement may be null.
    /// </summary>
    [ContractClassFor(typeof(_UAHostAndEndpointDialog))]
    internal abstract class _UAHostAndEndpointDialogContract : _UAHostAndEndpointDialog
    {
        /// <summary>
        /// Determines whether to use manual nodes (such as <see cref="HostElement" />), instead of using
        /// descriptors (such as
        /// <see
        ///     cref="UABrowseNodeDescriptor.EndpointDescriptor" />
        ///     ) in the input and output parameters.
        /// </summary>
        public abstract bool ManualNodes { get; set; }

        /// <summary>
        /// The <see cref="UAEndpointDescriptor" /> passed to the dialog for initial selection.
        /// </summary>
        public UAEndpointDescriptor EndpointDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UAEndpointDescriptor>();
                return default(UAEndpointDescriptor);
            }
            set
            {
                // Input validation
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// The <see cref="HostElement" /> passed to the dialog for initial selection.
        /// </summary>
        public abstract HostElement HostElement { get; }

        /// <summary>
        /// The <see cref="UAApplicationElement" /> initial element.
        /// </summary>
        public abstract UAApplicationElement ApplicationElement { get; }

        public abstract string DisplayString { get; }
        public abstract object Tag { get; set; }
        public abstract void Reset();
        public abstract DialogResult ShowDialog(IWin32Window owner = null);
        /// <summary>
        /// Appearance and sizing members have no conditions here.
        /// </summary>
        public abstract bool RetainAppearance { get; set; }
        public abstract void RevertAppearance();
        public abstract SizeF SizeFactor { get; set; }
        public abstract string SizeFactorName { get; set; }

        /// <summary>
        /// Explicit implementation, so the interface's GetType resolves to the runtime type.
        /// </summary>
        Type _UAHostAndEndpointDialog.GetType()
        {
            return GetType();
        }
    }
}
