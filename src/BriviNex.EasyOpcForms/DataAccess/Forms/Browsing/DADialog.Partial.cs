/*
 * Holds the OPC-DA dialog's client selector and turns it into a client object for dialog
 * operations. The static constructor first binds configuration to the shared initial selector,
 * which every new instance starts from. The setter rejects null, and designer reset and
 * serialization compare against the default selector. ObtainClient combines the selector with
 * licensing and alias data to return a health-checked client.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

using JetBrains.Annotations;

using Microsoft.Extensions.DependencyInjection;

using BriviNex.BaseLib.Abstract;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess.Forms.Browsing
{
    /// <summary>
    /// A dialog for OPC-DA.
    /// </summary>
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(ComTypes._DADialog))]
    [Guid("BB5966CC-6585-42B0-AC1E-1870CBA0D0F8")]
    [Description("A dialog for OPC-DA.")]
    [Designable]
    [DisplayName("OPC-DA Dialog")]
    [GeneratedTestCategory("OpcClassic")]
    [GeneratedTestCategory("OpcDataAccess")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public partial class DADialog : SizableCommonDialog, ComTypes._DADialog
    {
        /// <summary>
        /// Shared starting value for all instances; the static constructor passes it to
        /// configuration binding under the ClientSelector key.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly EasyDAClientSelector InitialClientSelector = EasyDAClientSelector.Default;

        /// <summary>
        /// Starts as the static initial selector and changes only through the ClientSelector
        /// setter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyDAClientSelector _clientSelector = InitialClientSelector;

        protected DADialog()
        {
        }

        /// <summary>
        /// Runs once before the type is first used: it takes the configuration section named by the
        /// type's full name (an empty name if FullName is null) and binds its ClientSelector entry
        /// with InitialClientSelector.
        /// </summary>
        [SecuritySafeCritical]
        static DADialog()
        {
            // ReSharper disable once ExceptionNotDocumentedOptional
            StaticHost.GetConfiguration().GetSectionNonNull(typeof(DADialog).FullName ?? "")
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
        public EasyDAClientSelector ClientSelector
        {
            get => _clientSelector;
            set
            {
                // Refusing null here keeps the field non-null for ObtainClient; the InvalidValue
                // attribute records ArgumentNullException as the expected result.
                Always.RequiresNotNull(value, nameof(value));
                _clientSelector = value;
            }
        }

        DialogResult ComTypes._DADialog.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._DADialog.DisplayString => ToString();

        [NotNull]
        protected IEasyDAClient ObtainClient()
        {
            // The provider is keyed by the current selector, this dialog's licensing context and
            // the DA alias provider, so changing ClientSelector between calls can yield a
            // different client.
            var result = EasyDAClientCoreProvider.Instance.ProvideObject(
                (ClientSelector, this.GetLicensingContext(), DAForms.AliasProvider));
            // Clients exposing a health service are checked before being returned; others are
            // returned unchecked.
            var componentHealth = result.GetService<IComponentHealth>();
            componentHealth?.TestHealth();
            return result;
        }

        /// <summary>
        /// The designer finds this by name; it restores EasyDAClientSelector.Default rather than
        /// InitialClientSelector.
        /// </summary>
        private void ResetClientSelector()
            => ClientSelector = EasyDAClientSelector.Default;

        /// <summary>
        /// The selector is serialized only when it differs from EasyDAClientSelector.Default.
        /// </summary>
        private bool ShouldSerializeClientSelector()
            => ClientSelector != EasyDAClientSelector.Default;

        // ReSharper disable once UnusedMember.Local
        [SuppressMessage("ReSharper", "DoNotCallOverridableMethodsInConstructor")]
        private void ObjectInvariant()
        {
        }
    }
}
