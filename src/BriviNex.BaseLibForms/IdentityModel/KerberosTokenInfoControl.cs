/*
 * Shows the network security part of a Kerberos token info by passing its NetworkSecurity into a
 * child NetworkSecurityControl. Assigning KerberosTokenInfo moves the PropertyChanged subscription
 * from the old instance to the new one and refreshes the child. Any later change on the token info
 * refreshes the child again. Data flows from the token info into the child, and this class writes
 * nothing back itself. The constructor builds the child controls, records the designer size and
 * then assigns the default, so the field is non-null once construction ends. The
 * Reset/ShouldSerialize pairs tell the designer which values to persist.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Security;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.IdentityModel
{
    /// <summary>
    ///     A user control for <see cref="KerberosTokenInfo"/>.
    /// </summary>
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("Kerberos Token Info Control")]
    [ToolboxItem(false)]
    internal class KerberosTokenInfoControl : UserControl
    {
        // Constructors and destructors
        /// <summary>
        ///     Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public KerberosTokenInfoControl()
        {
            // Must run first: it creates networkSecurityControl, which UpdateControls
            // dereferences, and applies the resource size that _initialSize records.
            InitializeComponent();

            // Baseline for ResetSize and ShouldSerializeSize; it must be read after the designer
            // resources have set Size.
            _initialSize = Size;

            // Assigns through the property rather than the field so the PropertyChanged
            // subscription is made and the child control receives the default's NetworkSecurity.
            KerberosTokenInfo = DefaultKerberosTokenInfo;
        }


        /// <summary>
        ///     Default <see cref="KerberosTokenInfoControl.KerberosTokenInfo"/>.
        /// </summary>
        [NotNull]
        protected static KerberosTokenInfo DefaultKerberosTokenInfo => KerberosTokenInfo.NotConfigured;


        // Properties and Indexers
        /// <summary>
        ///     A Kerberos (issued) token info.
        /// </summary>
        [Description("A Kerberos (issued) token info.")]
        [DisplayName("Kerberos Token Info")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public KerberosTokenInfo KerberosTokenInfo
        {
            get { return _kerberosTokenInfo; }
            set
            {
                // Rejecting null keeps the invariant asserted in ObjectInvariant.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                // The same instance is ignored, which avoids a second subscription to one event.
                // The test is by reference, so an equal but distinct instance is still rebound.
                if (ReferenceEquals(value, _kerberosTokenInfo))
                    return;

                // Only the first assignment, from the constructor, finds the field null.
                if (_kerberosTokenInfo != null)
                    _kerberosTokenInfo.PropertyChanged -= KerberosTokenInfoOnPropertyChanged;

                _kerberosTokenInfo = value;

                // Subscribes after the field is replaced, so the handler and UpdateControls read
                // the new instance.
                _kerberosTokenInfo.PropertyChanged += KerberosTokenInfoOnPropertyChanged;

                UpdateControls();
            }
        }


        // Protected methods
        /// <summary>
        ///     Updates the controls with info from its properties and state.
        /// </summary>
        protected void UpdateControls()
        {
            // Only NetworkSecurity is mirrored, and the child receives the token info's own value.
            networkSecurityControl.NetworkSecurity = KerberosTokenInfo.NetworkSecurity;
        }


        #region Design-time properties

        /// <summary>
        /// Found by the designer through its name pattern; it restores the size captured in the
        /// constructor.
        /// </summary>
        protected void ResetSize()
        {
            Size = _initialSize;
        }

        /// <summary>
        /// Persists Size only when it differs from the captured value; for example, a captured
        /// 300x100 resized to 320x100 returns true.
        /// </summary>
        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        #endregion


        // Private methods

        private void KerberosTokenInfoOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs e)
        {
            // The changed property name is ignored, so any change on the token info refreshes the
            // child.
            UpdateControls();
        }


        /// <summary>
        /// Code Contracts invariant method, called by tooling rather than by this class.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable ExpressionIsAlwaysNull
            Contract.Invariant(_kerberosTokenInfo != null);
            // ReSharper restore ExpressionIsAlwaysNull
        }


        /// <summary>
        /// Designer reset for KerberosTokenInfo; it goes through the setter, so the subscription
        /// moves to the default instance.
        /// </summary>
        private void ResetKerberosTokenInfo()
        {
            KerberosTokenInfo = DefaultKerberosTokenInfo;
        }

        /// <summary>
        /// Persists the value only when the != comparison finds it different from the default.
        /// </summary>
        private bool ShouldSerializeKerberosTokenInfo()
        {
            return KerberosTokenInfo != DefaultKerberosTokenInfo;
        }


        // Private fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private KerberosTokenInfo _kerberosTokenInfo;

        // Private control fields

        private readonly Size _initialSize;

        /// <summary>
        /// Remains null unless the designer adds non-visual components, hence the ?. in Dispose.
        /// </summary>
        [CanBeNull]
        private IContainer components;

        [NotNull]
        private NetworkSecurityControl networkSecurityControl;


        #region Windows Form Designer support

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Designer-generated code")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KerberosTokenInfoControl));
            this.networkSecurityControl = new BriviNex.BaseLib.Forms.Security.NetworkSecurityControl();
            this.SuspendLayout();
            // 
            // networkSecurityControl
            // 
            resources.ApplyResources(this.networkSecurityControl, "networkSecurityControl");
            this.networkSecurityControl.Name = "networkSecurityControl";
            // 
            // KerberosTokenInfoControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.networkSecurityControl);
            this.Name = "KerberosTokenInfoControl";
            this.ResumeLayout(false);

        }
        #endregion


    }
}
