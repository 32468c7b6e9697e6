/*
 * Serves as the base for OPC-UA dialogs by holding the client selector that picks the client used
 * for dialog work. The static constructor reads the selector from configuration once per type
 * load, and each new instance starts from it. The setter refuses null, so ObtainClient can always
 * build its provider key. ObtainClient gets a client for the current selector and licensing
 * context, then runs a health test when the client supports one. The reset and should-serialize
 * methods follow the designer naming pattern, and the explicit _UADialog members forward to the
 * class's own members.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Health;
using BriviNex.BaseLib.Extensions.Configuration;
using BriviNex.BaseLib.Extensions.Hosting;
using BriviNex.BaseLib.Forms;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.Runtime.InteropServices.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Forms.Browsing.ComTypes;
using BriviNex.EasyOpc.UA.Internal;

namespace BriviNex.EasyOpc.UA.Forms.Browsing
{
    /// <summary>
    ///   A dialog for OPC-UA.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UADialog))]
    [ComVisible(false)]
    [Description("A dialog for OPC-UA.")]
    [DisplayName("OPC-UA Dialog")]
    [Designable]
    [GeneratedTestCategory("OpcUA")]
    [Guid("BBB594C0-FAD3-45D9-B913-79251FD916DB")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UADialog : SizableCommonDialog, _UADialog
    {
        /// <summary>
        /// Read once when the type loads; every new instance copies this reference as its starting
        /// selector.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private static readonly EasyUAClientSelector InitialClientSelector;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private EasyUAClientSelector _clientSelector;

        [System.Security.SecuritySafeCritical]
        static UADialog()
        {
            InitialClientSelector = EasyUAClientSelector.Default;
            // Binds the "ClientSelector" key of the configuration section named after this type's
            // full name onto the default selector. If FullName is null, the empty string is used
            // as the section name.
            StaticHost.GetConfiguration().GetSectionNonNull(typeof(UADialog).FullName ?? "").SafeBind("ClientSelector", InitialClientSelector);
        }

        /// <summary>
        ///   Constructor.
        /// </summary>
        protected UADialog()
        {
            _clientSelector = InitialClientSelector;
        }

        /// <summary>
        ///   The selector of the client object that is used for the dialog operations.
        /// </summary>
        [Description("The selector of the client object that is used for the dialog operations.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Client Selector")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public EasyUAClientSelector ClientSelector
        {
            get => _clientSelector;
            set
            {
                // Null is refused here, so ObtainClient never builds its provider key without a
                // selector.
                Always.RequiresNotNull(value);
                _clientSelector = value;
            }
        }

        [NotNull]
        protected IEasyUAClient ObtainClient()
        {
            // The provider is keyed by the selector, this dialog's licensing context and the alias
            // provider together.
            var client = EasyUAClientCoreProvider.Instance.ProvideObject((ClientSelector, this.GetLicensingContext(), UAForms.AliasProvider));
            // The health test runs only when the client offers an IComponentHealth service;
            // otherwise the null-conditional call skips it.
            client.GetService<IComponentHealth>()?.TestHealth();
            return client;
        }

        private void ResetClientSelector()
        {
            ClientSelector = EasyUAClientSelector.Default;
        }

        /// <summary>
        /// The designer writes the selector out only when it differs from Default. Reset also
        /// returns to Default, which is not necessarily the configured initial selector.
        /// </summary>
        private bool ShouldSerializeClientSelector()
        {
            return ClientSelector != EasyUAClientSelector.Default;
        }

        #region ComTypes._UADialog Members

        /// <summary>
        /// These explicit _UADialog members forward to the object's own members, so callers using
        /// that interface see the same values.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UADialog.DisplayString => ToString();

        DialogResult _UADialog.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }

        Type _UADialog.GetType()
        {
            return GetType();
        }

        object _UADialog.Tag
        {
            get => Tag;
            set => Tag = value;
        }

        string _UADialog.SizeFactorName
        {
            get => SizeFactorName;
            set => SizeFactorName = value;
        }

        #endregion ComTypes._UADialog Members

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
} // namespace BriviNex.EasyOpc.UA.Forms.Browsing
