using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.AlarmsAndEvents.Internal;

namespace BriviNex.EasyOpc.AlarmsAndEvents.Forms.Browsing
{
    /// <summary>
    /// A dialog for OPC-A&amp;E: the common base of the A&amp;E browsing dialogs, which obtain their client through
    /// <see cref="ClientSelector"/>.
    /// </summary>
    /// <remarks>
    /// The base of the four A&amp;E dialogs, whose COM interfaces take their members from
    /// <see cref="ComTypes._AEDialog"/>; like its OPC-DA sibling <see cref="DataAccess.Forms.Browsing.DADialog"/>.
    /// </remarks>
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._AEDialog))]
    [Description("A dialog for OPC-A&E.")]
    [Designable]
    [DisplayName("OPC-A&E Dialog")]
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcAlarmsAndEvents")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public abstract class AEDialog : SizableCommonDialog, ComTypes._AEDialog
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly EasyAEClientSelector InitialClientSelector = EasyAEClientSelector.Default;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyAEClientSelector _clientSelector = InitialClientSelector;

        protected AEDialog()
        {
        }

        [SecuritySafeCritical]
        static AEDialog()
        {
            // ReSharper disable once ExceptionNotDocumentedOptional
            StaticHost.GetConfiguration().GetSectionNonNull(typeof(AEDialog).FullName ?? "")
                .SafeBind(nameof(ClientSelector), InitialClientSelector);
        }

        /// <summary>
        /// The selector of the client object that is used for the dialog operations.
        /// </summary>
        [Description("The selector of the client object that is used for the dialog operations.")]
        [DisplayName("Client Selector")]
        [PropertyBehavior(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public EasyAEClientSelector ClientSelector
        {
            get => _clientSelector;
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _clientSelector = value;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._AEDialog.DisplayString => ToString();

        DialogResult ComTypes._AEDialog.ShowDialog(IWin32Window owner) => ShowDialog(owner);

        Type ComTypes._AEDialog.GetType() => GetType();

        object ComTypes._AEDialog.Tag { get => Tag; set => Tag = value; }

        string ComTypes._AEDialog.SizeFactorName { get => SizeFactorName; set => SizeFactorName = value; }

        /// <summary>
        /// Obtains the client for the dialog operations, from <see cref="ClientSelector"/> and the dialog's licensing
        /// context.
        /// </summary>
        [NotNull]
        protected IEasyAEClient ObtainClient()
        {
            IEasyAEClient result = EasyAEClientCoreProvider.Instance.ProvideObject(
                (ClientSelector, this.GetLicensingContext(), AEForms.AliasProvider));
            // Clients that offer no IComponentHealth skip the check.
            var componentHealth = result.GetService<IComponentHealth>();
            componentHealth?.TestHealth();
            return result;
        }

        private void ResetClientSelector()
            => ClientSelector = EasyAEClientSelector.Default;

        private bool ShouldSerializeClientSelector()
            => ClientSelector != EasyAEClientSelector.Default;

        // ReSharper disable once UnusedMember.Local
        [SuppressMessage("ReSharper", "DoNotCallOverridableMethodsInConstructor")]
        private void ObjectInvariant()
        {
        }
    }
}
