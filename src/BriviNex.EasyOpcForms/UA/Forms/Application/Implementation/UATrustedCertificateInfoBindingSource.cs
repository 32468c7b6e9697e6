using System.ComponentModel;
using JetBrains.Annotations;
using System.Windows.Forms;
using BriviNex.BaseLib.ComponentModel.Internal;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
    /// <summary>
    /// A binding source over the trusted certificate infos that the presenter fills, sortable by their columns.
    /// </summary>
    internal class UATrustedCertificateInfoBindingSource : BindingSource
    {
        public UATrustedCertificateInfoBindingSource([NotNull] IContainer container)
            : base(container)
        {
            DataSource = TrustedCertificateInfoBindingList;
        }

        [NotNull, ItemNotNull]
        public SortableBindingList<TrustedCertificateInfo> TrustedCertificateInfoBindingList { get; } =
            new SortableBindingList<TrustedCertificateInfo>();
    }
}
