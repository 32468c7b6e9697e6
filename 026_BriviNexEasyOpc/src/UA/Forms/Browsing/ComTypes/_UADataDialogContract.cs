using System;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;


namespace BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes
{
    /// <summary>
    /// Contract for the data dialog. Only StartNodeDescriptor is constrained: it never reads as
    /// null and rejects null when set. The other descriptors and NodeElement may be null.
    /// </summary>
    [ContractClassFor(typeof(_UADataDialog))]
    internal abstract class _UADataDialogContract : _UADataDialog
    {
        public abstract bool IncludeProperties { get; set; }

        public abstract bool ManualNodes { get; set; }

        public abstract bool MultiSelect { get; set; }

        public abstract bool UserPickEndpoint { get; set; }



        /// <summary>
        /// The <see cref="UAEndpointDescriptor" /> passed to the dialog for initial selection.
        /// </summary>
        public abstract UAEndpointDescriptor EndpointDescriptor { get; set; }

        /// <summary>
        /// The <see cref="UANodeDescriptor" /> passed to the dialog for initial selection.
        /// </summary>
        public abstract UANodeDescriptor NodeDescriptor { get; set; }

        /// <summary>
        /// The <see cref="AddressSpace.UANodeElement"/> passed to the dialog for initial selection.
        /// </summary>
        public abstract AddressSpace.UANodeElement NodeElement { get; }

        /// <summary>
        /// The <see cref="UANodeDescriptor"/> specifying where to start browsing.
        /// </summary>
        public UANodeDescriptor StartNodeDescriptor
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UANodeDescriptor>();
                return default(UANodeDescriptor);
            }
            set
            {
                // Input validation
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public abstract string DisplayString { get; }
        public abstract object Tag { get; set; }
        public abstract void Reset();
        public abstract DialogResult ShowDialog(IWin32Window owner = null);
        /// <summary>
        /// The appearance and size members come from a shared form interface and have no conditions
        /// here.
        /// </summary>
        public abstract bool RetainAppearance { get; set; }
        public abstract void RevertAppearance();
        public abstract SizeF SizeFactor { get; set; }
        public abstract string SizeFactorName { get; set; }

        /// <summary>
        /// Explicit implementation, so the interface's GetType resolves to the runtime type.
        /// </summary>
        Type _UADataDialog.GetType()
        {
            return GetType();
        }
    }
}
