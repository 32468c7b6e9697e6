using System;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.IdentityModel.User;

namespace BriviNex.BaseLib.Forms.IdentityModel
{
    /// <summary>
    /// A control to set a user identity.
    /// </summary>
    // ReSharper disable once InheritdocConsiderUsage
    /// <seealso cref="UserValueControl"/>
    /// <seealso cref="UserIdentityDialog"/>
    [BriviNex.BaseLib.Annotations.DesignableAttribute(false)]
    [System.ComponentModel.DisplayName("User Identity Control")]
    [System.ComponentModel.ToolboxItem(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class UserIdentityControl : UserValueControl
    {
        /// <summary>
        /// Set while a checkbox handler writes into the identity. The PropertyChanged raised by
        /// that write reaches UpdateControls, which then skips reloading the checkboxes so the
        /// user's click is not overwritten by the model, and only refreshes the Enabled states.
        /// </summary>
        private bool _inControlChanged;

        private readonly Size _initialMaximumSize;
        private readonly Size _initialMinimumSize;
        private readonly Size _initialSize;
        /// <summary>
        /// Set while model values are pushed into the checkboxes. Assigning Checked raises
        /// CheckedChanged, and the handlers return early on this flag; without it, loading an
        /// identity whose token is not configured would call Deconfigure on that token and write
        /// back into the model.
        /// </summary>
        private bool _inPropertyChanged;

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Testing...")]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [CanBeNull]
        private UserIdentity _userIdentity;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Designer-generated code")]
        [CanBeNull]
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Checkbox whether anonymous token is used.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Designer code.")]
        [NotNull]
        private CheckBox anonymousCheckBox;

        /// <summary>
        /// 'Horizontal line divider' label.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Designer code.")]
        [NotNull]
        private Label horizontalLine1Label;

        /// <summary>
        /// Checkbox whether username token is used.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Designer code.")]
        [NotNull]
        private CheckBox userNameCheckBox;

        /// <summary>
        /// 'Horizontal line divider' label.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Designer code.")]
        [NotNull]
        private Label horizontalLine2Label;

        /// <summary>
        /// Checkbox whether Kerberos token is used.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Designer code.")]
        [NotNull]
        private CheckBox kerberosCheckBox;

        /// <summary>
        /// 'Horizontal line divider' label.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Designer code.")]
        [NotNull]
        private Label horizontalLine3Label;

        /// <summary>
        /// Checkbox whether X.509 certificate token is used.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Designer code.")]
        [NotNull]
        private CheckBox x509CertificateCheckBox;

        /// <summary>
        /// Contains Kerberos token-related controls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Designer code.")]
        [NotNull]
        private KerberosTokenInfoControl kerberosTokenInfoControl;

        /// <summary>
        /// Contains user name token-related controls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Designer code.")]
        [NotNull]
        private UserNameTokenInfoControl userNameTokenInfoControl;

        /// <summary>
        /// Contains X.509 certificate token-related controls.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Designer code.")]
        [NotNull]
        private X509CertificateTokenInfoControl x509CertificateTokenInfoControl;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserIdentityControl"/> class.
        /// </summary>
        public UserIdentityControl()
        {
            InitializeComponent();

            // The sizes are captured after InitializeComponent has applied the resource layout.
            // They are the baseline the Reset and ShouldSerialize pairs compare against, so only
            // sizes a host changes afterwards get persisted.
            _initialMaximumSize = MaximumSize;
            _initialMinimumSize = MinimumSize;
            _initialSize = Size;
        }

        /// <summary>
        /// Gets the default identity value.
        /// </summary>
        /// <value>
        /// The default identity value.
        /// </value>
        [NotNull]
        protected static UserIdentity DefaultUserIdentity
        {
            get { return UserIdentity.Default; }
        }

        /// <summary>
        /// Gets the value of the control.
        /// </summary>
        /// <returns>
        /// The value of the control.
        /// </returns>
        [CanBeNull]
        public UserIdentity GetUserIdentity()
        {
            // Input
            return _userIdentity;
        }

        /// <summary>
        /// Sets the value of the control.
        /// </summary>
        /// <param name="userIdentity">The user identity object to set.</param>
        public void SetUserIdentity([CanBeNull] UserIdentity userIdentity)
        {
            // Output
            // Unsubscribe from the events
            if (_userIdentity != null)
                _userIdentity.PropertyChanged -= UserIdentityOnPropertyChanged;

            // The old instance is unsubscribed before the field is replaced; otherwise its later
            // changes would still refresh this control.
            _userIdentity = userIdentity;

            // Subscribe to the events
            if (_userIdentity != null)
                _userIdentity.PropertyChanged += UserIdentityOnPropertyChanged;

            // Null is accepted here. The checkboxes then keep their current state, and only the
            // Enabled states of the sub-controls are refreshed.
            UpdateControls();
        }

        /// <summary>
        /// Gets a value indicating whether it is allowable to set an undefined value to the <see cref="UserValueControl.UserValue"/> property.
        /// </summary>
        /// <value>
        /// <b>true</b> if it is allowable to set an undefined value to the <see cref="UserValueControl.UserValue"/> property; otherwise, <b>false</b>.
        /// </value>
        public override bool IsNullable
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the control allows assigning values of more polymorphic types in output mode.
        /// </summary>
        public override bool IsPolymorphic
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether the value of the control can be changed by the user.
        /// </summary>
        [System.ComponentModel.DisplayName("Is Read-Write")]
        public override bool IsReadWrite
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the value of the control, as a common object type.
        /// </summary>
        /// <returns>
        /// The current value of the control.
        /// </returns>
        public override object GetControlValue()
        {
            return GetUserIdentity();
        }

        /// <summary>
        /// Sets the value of the control, as a common object type.
        /// </summary>
        /// <param name="value">The value to set.</param>
        public override void SetControlValue(object value)
        {
            // The direct cast throws InvalidCastException for any other type, while null passes
            // through to SetUserIdentity.
            SetUserIdentity((UserIdentity) value);
        }

        /// <summary>
        /// Resets the maximum size of the control to its initial value.
        /// </summary>
        protected void ResetMaximumSize()
        {
            // This method is required by the VS.NET Forms Designer
            MaximumSize = _initialMaximumSize;
        }

        /// <summary>
        /// Indicates whether or not the value of the property has changed and need to be persisted.
        /// </summary>
        protected bool ShouldSerializeMaximumSize()
        {
            // The designer finds these Reset and ShouldSerialize methods by name, so renaming one
            // silently stops reset or persistence for its property.
            return MaximumSize != _initialMaximumSize;
        }

        /// <summary>
        /// Resets the minimum size of the control to its initial value.
        /// </summary>
        protected void ResetMinimumSize()
        {
            // This method is required by the VS.NET Forms Designer
            MinimumSize = _initialMinimumSize;
        }

        /// <summary>
        /// Indicates whether or not the value of the property has changed and need to be persisted.
        /// </summary>
        protected bool ShouldSerializeMinimumSize()
        {
            return MinimumSize != _initialMinimumSize;
        }

        /// <summary>
        /// Resets the size of the control to its initial value.
        /// </summary>
        protected void ResetSize()
        {
            // This method is required by the VS.NET Forms Designer
            Size = _initialSize;
        }

        /// <summary>
        /// Indicates whether or not the value of the property has changed and need to be persisted.
        /// </summary>
        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        private void anonymousCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (_inPropertyChanged)
                return;
            // With no identity set there is nothing to write, so the click only changes the box
            // itself.
            if (_userIdentity == null)
                return;
            try
            {
                _inControlChanged = true;
                // The anonymous token is switched through IsEnabled in both directions. The other
                // three boxes only deconfigure their token when unchecked.
                _userIdentity.AnonymousTokenInfo.IsEnabled = anonymousCheckBox.Checked;
            }
            finally
            {
                _inControlChanged = false;
            }
        }

        private void kerberosCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (_inPropertyChanged)
                return;

            try
            {
                _inControlChanged = true;

                // Checking the box does not configure the Kerberos token; it only enables the
                // sub-control, where the user supplies the values. Unchecking deconfigures the
                // token info the sub-control holds, which UpdateControls assigned from the
                // identity.
                if (!kerberosCheckBox.Checked && _userIdentity != null)
                {
                    kerberosTokenInfoControl.KerberosTokenInfo.Deconfigure();
                }
                kerberosTokenInfoControl.Enabled = kerberosCheckBox.Checked;
            }
            finally
            {
                _inControlChanged = false;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
            "CA1811:AvoidUncalledPrivateCode",
            Justification = "Ignore for now.")]
        [JetBrains.Annotations.UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }

        private void UpdateControls()
        {
            // While a checkbox handler is writing, the boxes are not reloaded from the model. This
            // way a token that does not report itself as configured cannot untick the box the user
            // just changed.
            if (!_inControlChanged)
            {
                try
                {
                    _inPropertyChanged = true;

                    if (_userIdentity != null)
                    {
                        anonymousCheckBox.Checked = _userIdentity.AnonymousTokenInfo.IsConfigured;
                        userNameCheckBox.Checked = _userIdentity.UserNameTokenInfo.IsConfigured;
                        // The sub-controls receive the token info objects the identity returns, so
                        // Deconfigure in the checkbox handlers acts on those same objects.
                        userNameTokenInfoControl.UserNameTokenInfo = _userIdentity.UserNameTokenInfo;
                        kerberosCheckBox.Checked = _userIdentity.KerberosTokenInfo.IsConfigured;
                        kerberosTokenInfoControl.KerberosTokenInfo = _userIdentity.KerberosTokenInfo;
                        x509CertificateCheckBox.Checked = _userIdentity.X509CertificateTokenInfo.IsConfigured;
                        x509CertificateTokenInfoControl.X509CertificateTokenInfo = _userIdentity.X509CertificateTokenInfo;
                    }
                }
                finally
                {
                    _inPropertyChanged = false;
                }
            }
            // This runs even when reloading was skipped, so each sub-control is enabled exactly
            // when its box is checked. With a null identity it is the only effect.
            userNameTokenInfoControl.Enabled = userNameCheckBox.Checked;
            kerberosTokenInfoControl.Enabled = kerberosCheckBox.Checked;
            x509CertificateTokenInfoControl.Enabled = x509CertificateCheckBox.Checked;
        }

        private void UserIdentityOnPropertyChanged([NotNull] object sender, [NotNull] System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every change reloads all boxes and sub-controls, whatever the property name in the
            // event.
            try
            {
                _inPropertyChanged = true;
                UpdateControls();
            }
            finally
            {
                _inPropertyChanged = false;
            }
        }

        private void userNameCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (_inPropertyChanged)
                return;

            try
            {
                _inControlChanged = true;

                // Same rule as the Kerberos box: checking only enables the sub-control, and
                // unchecking deconfigures the user name token it holds.
                if (!userNameCheckBox.Checked && _userIdentity != null)
                {
                    userNameTokenInfoControl.UserNameTokenInfo.Deconfigure();
                }
                userNameTokenInfoControl.Enabled = userNameCheckBox.Checked;
            }
            finally
            {
                _inControlChanged = false;
            }
        }

        private void x509CertificateCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (_inPropertyChanged)
                return;

            try
            {
                _inControlChanged = true;

                // Same rule as the Kerberos box: checking only enables the sub-control, and
                // unchecking deconfigures the certificate token it holds.
                if (!x509CertificateCheckBox.Checked && _userIdentity != null)
                {
                    x509CertificateTokenInfoControl.X509CertificateTokenInfo.Deconfigure();
                }
                x509CertificateTokenInfoControl.Enabled = x509CertificateCheckBox.Checked;
            }
            finally
            {
                _inControlChanged = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The child controls sit in Controls and are disposed by the base Control.Dispose;
                // components holds only designer components.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Designer-generated code.")]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserIdentityControl));
            this.anonymousCheckBox = new System.Windows.Forms.CheckBox();
            this.horizontalLine1Label = new System.Windows.Forms.Label();
            this.userNameCheckBox = new System.Windows.Forms.CheckBox();
            this.horizontalLine2Label = new System.Windows.Forms.Label();
            this.kerberosCheckBox = new System.Windows.Forms.CheckBox();
            this.horizontalLine3Label = new System.Windows.Forms.Label();
            this.x509CertificateCheckBox = new System.Windows.Forms.CheckBox();
            this.x509CertificateTokenInfoControl = new BriviNex.BaseLib.Forms.IdentityModel.X509CertificateTokenInfoControl();
            this.userNameTokenInfoControl = new BriviNex.BaseLib.Forms.IdentityModel.UserNameTokenInfoControl();
            this.kerberosTokenInfoControl = new BriviNex.BaseLib.Forms.IdentityModel.KerberosTokenInfoControl();
            this.SuspendLayout();
            //
            // anonymousCheckBox
            //
            resources.ApplyResources(this.anonymousCheckBox, "anonymousCheckBox");
            this.anonymousCheckBox.Name = "anonymousCheckBox";
            this.anonymousCheckBox.UseVisualStyleBackColor = true;
            this.anonymousCheckBox.CheckedChanged += new System.EventHandler(this.anonymousCheckBox_CheckedChanged);
            //
            // horizontalLine1Label
            //
            this.horizontalLine1Label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.horizontalLine1Label, "horizontalLine1Label");
            this.horizontalLine1Label.Name = "horizontalLine1Label";
            //
            // userNameCheckBox
            //
            resources.ApplyResources(this.userNameCheckBox, "userNameCheckBox");
            this.userNameCheckBox.Name = "userNameCheckBox";
            this.userNameCheckBox.UseVisualStyleBackColor = true;
            this.userNameCheckBox.CheckedChanged += new System.EventHandler(this.userNameCheckBox_CheckedChanged);
            //
            // horizontalLine2Label
            //
            this.horizontalLine2Label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.horizontalLine2Label, "horizontalLine2Label");
            this.horizontalLine2Label.Name = "horizontalLine2Label";
            //
            // kerberosCheckBox
            //
            resources.ApplyResources(this.kerberosCheckBox, "kerberosCheckBox");
            this.kerberosCheckBox.Name = "kerberosCheckBox";
            this.kerberosCheckBox.UseVisualStyleBackColor = true;
            this.kerberosCheckBox.CheckedChanged += new System.EventHandler(this.kerberosCheckBox_CheckedChanged);
            //
            // horizontalLine3Label
            //
            this.horizontalLine3Label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.horizontalLine3Label, "horizontalLine3Label");
            this.horizontalLine3Label.Name = "horizontalLine3Label";
            //
            // x509CertificateCheckBox
            //
            resources.ApplyResources(this.x509CertificateCheckBox, "x509CertificateCheckBox");
            this.x509CertificateCheckBox.Name = "x509CertificateCheckBox";
            this.x509CertificateCheckBox.UseVisualStyleBackColor = true;
            this.x509CertificateCheckBox.CheckedChanged += new System.EventHandler(this.x509CertificateCheckBox_CheckedChanged);
            //
            // x509CertificateTokenInfoControl
            //
            resources.ApplyResources(this.x509CertificateTokenInfoControl, "x509CertificateTokenInfoControl");
            this.x509CertificateTokenInfoControl.Name = "x509CertificateTokenInfoControl";
            //
            // userNameTokenInfoControl
            //
            resources.ApplyResources(this.userNameTokenInfoControl, "userNameTokenInfoControl");
            this.userNameTokenInfoControl.Name = "userNameTokenInfoControl";
            //
            // kerberosTokenInfoControl
            //
            resources.ApplyResources(this.kerberosTokenInfoControl, "kerberosTokenInfoControl");
            this.kerberosTokenInfoControl.Name = "kerberosTokenInfoControl";
            //
            // UserIdentityControl
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.x509CertificateTokenInfoControl);
            this.Controls.Add(this.userNameTokenInfoControl);
            this.Controls.Add(this.kerberosTokenInfoControl);
            this.Controls.Add(this.x509CertificateCheckBox);
            this.Controls.Add(this.horizontalLine3Label);
            this.Controls.Add(this.kerberosCheckBox);
            this.Controls.Add(this.horizontalLine2Label);
            this.Controls.Add(this.userNameCheckBox);
            this.Controls.Add(this.horizontalLine1Label);
            this.Controls.Add(this.anonymousCheckBox);
            this.Name = "UserIdentityControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
