/*
 * Edits a UserIdentityInfo through one checkbox per token kind (anonymous, user name, Kerberos,
 * X.509). The last three each pair with a child token control. SetUserIdentity moves the
 * PropertyChanged subscription and calls UpdateControls. That method copies each token's
 * IsConfigured into its checkbox and gives the identity's own token info instances to the child
 * controls, so edits made in a child land directly in the identity. Two flags break feedback
 * loops. _inPropertyChanged marks model-to-control updates so that checkbox handlers return early.
 * _inControlChanged marks control-to-model writes so that the resulting PropertyChanged does not
 * push values back into the controls. GetControlValue and SetControlValue expose the identity
 * through the UserValueControl contract.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.IdentityModel;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.IdentityModel
{
    /// <summary>
    ///     A user control for user identity (a combination of <see cref="UserNameTokenInfo"/>,
    ///     <see cref="KerberosTokenInfo"/> and <see cref="X509CertificateTokenInfo"/>).
    /// </summary>
    [Designable(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("User Identity Info Control")]
    [ToolboxItem(false)]
    internal class UserIdentityInfoControl : UserValueControl
    {
        // Constructors and destructors

        /// <summary>
        ///     Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UserIdentityInfoControl()
        {
            // Must run before the sizes are captured, because the designer resources set them.
            InitializeComponent();

            // These three values are the baselines for the design-time Reset/ShouldSerialize pairs
            // below. No identity is assigned here, so GetUserIdentity returns null until
            // SetUserIdentity is called.
            _initialMaximumSize = MaximumSize;
            _initialMinimumSize = MinimumSize;
            _initialSize = Size;
        }


        /// <summary>
        ///     Default value for <see cref="SetUserIdentity"/>.
        /// </summary>
        [NotNull]
        protected static UserIdentityInfo DefaultUserIdentityInfo => UserIdentityInfo.Default;


        // Public methods

        /// <summary>
        ///     Gets the user identity.
        /// </summary>
        /// <returns>
        ///     The user identity; or <b>null</b> if no identity is assigned.
        /// </returns>
        [CanBeNull]
        public UserIdentityInfo GetUserIdentity()
        {
            return _userIdentityInfo;
        }

        /// <summary>
        ///     Sets the user identity.
        /// </summary>
        /// <param name="userIdentityInfo">
        ///     The user identity to assign; or <b>null</b> to assign no identity.
        /// </param>
        public void SetUserIdentity([CanBeNull] UserIdentityInfo userIdentityInfo)
        {
            // Unsubscribes the previous identity first, so a replaced identity no longer drives
            // this control.
            if (_userIdentityInfo != null)
                _userIdentityInfo.PropertyChanged -= UserIdentityInfoOnPropertyChanged;

            // Null is accepted and clears the identity. UpdateControls then leaves the checkbox
            // states as they were and only re-syncs the Enabled states.
            _userIdentityInfo = userIdentityInfo;

            if (_userIdentityInfo != null)
                _userIdentityInfo.PropertyChanged += UserIdentityInfoOnPropertyChanged;

            // Runs even when the same instance is passed again, and re-pushes every value.
            UpdateControls();
        }


        // Public properties

        /// <summary>
        ///     Gets a value indicating whether the control supports editing NULL values.
        /// </summary>
        public override bool IsNullable => false;


        /// <summary>
        ///     Gets a value indicating whether the respective control is "polymorphic".
        /// </summary>
        /// <value>
        ///     <b>True</b> if the specific value type of this control is determined at run-time;
        ///     <b>false</b> otherwise.
        /// </value>
        public override bool IsPolymorphic => false;


        [DisplayName("Is Read-Write")]
        public override bool IsReadWrite => true;


        // Public methods

        public override object GetControlValue()
        {
            // May return null when no identity is assigned, even though IsNullable reports false.
            return GetUserIdentity();
        }

        public override void SetControlValue(object value)
        {
            // Null passes the cast and clears the identity; a value of any other type throws
            // InvalidCastException.
            SetUserIdentity((UserIdentityInfo) value);
        }


        #region Design-time properties

        /// <summary>
        /// Restores the MaximumSize captured after InitializeComponent.
        /// </summary>
        protected void ResetMaximumSize()
        {
            MaximumSize = _initialMaximumSize;
        }

        /// <summary>
        /// Returns true only when MaximumSize differs from its captured value.
        /// </summary>
        protected bool ShouldSerializeMaximumSize()
        {
            return MaximumSize != _initialMaximumSize;
        }


        /// <summary>
        /// Restores the MinimumSize captured after InitializeComponent.
        /// </summary>
        protected void ResetMinimumSize()
        {
            MinimumSize = _initialMinimumSize;
        }

        /// <summary>
        /// Returns true only when MinimumSize differs from its captured value.
        /// </summary>
        protected bool ShouldSerializeMinimumSize()
        {
            return MinimumSize != _initialMinimumSize;
        }


        /// <summary>
        /// Restores the Size captured after InitializeComponent.
        /// </summary>
        protected void ResetSize()
        {
            Size = _initialSize;
        }

        /// <summary>
        /// Returns true only when Size differs from its captured value.
        /// </summary>
        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        #endregion


        /// <summary>
        /// Writes IsEnabled on the anonymous token, while UpdateControls reads IsConfigured back
        /// into this checkbox.
        /// </summary>
        private void anonymousCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Unlike the other handlers, this one dereferences _userIdentityInfo directly, so it
            // also returns when no identity is assigned.
            if (_inPropertyChanged || (_userIdentityInfo == null))
                return;

            try
            {
                // Set before the write so that the PropertyChanged raised by the change skips the
                // value push in UpdateControls.
                _inControlChanged = true;

                _userIdentityInfo.AnonymousTokenInfo.IsEnabled = anonymousCheckBox.Checked;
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

                // Deconfigures only when an identity is assigned. In that case UpdateControls has
                // given the child the identity's own Kerberos token info, so the change reaches
                // the identity. Checking the box configures nothing; it only enables the child.
                if (! kerberosCheckBox.Checked && (_userIdentityInfo != null))
                    kerberosTokenInfoControl.KerberosTokenInfo.Deconfigure();
                kerberosTokenInfoControl.Enabled = kerberosCheckBox.Checked;
            }
            finally
            {
                _inControlChanged = false;
            }
        }


        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        /// <summary>
        /// Setting a checkbox here raises CheckedChanged, but the handlers return because
        /// _inPropertyChanged is set.
        /// </summary>
        private void UpdateControls()
        {
            // Skipped while a checkbox handler is writing to the model, so the checkbox the user
            // just clicked is not overwritten mid-change.
            if (!_inControlChanged)
            {
                try
                {
                    _inPropertyChanged = true;

                    if (_userIdentityInfo != null)
                    {
                        // Example: an identity whose Kerberos token has IsConfigured true and
                        // whose X.509 token has it false leaves kerberosCheckBox checked,
                        // x509CertificateCheckBox cleared, and only the Kerberos child enabled by
                        // the lines below.
                        anonymousCheckBox.Checked = _userIdentityInfo.AnonymousTokenInfo.IsConfigured;

                        userNameCheckBox.Checked = _userIdentityInfo.UserNameTokenInfo.IsConfigured;
                        // Hands over the identity's own instance; the child then subscribes to it
                        // and reflects its later changes itself.
                        userNameTokenInfoControl.UserNameTokenInfo = _userIdentityInfo.UserNameTokenInfo;

                        kerberosCheckBox.Checked = _userIdentityInfo.KerberosTokenInfo.IsConfigured;
                        kerberosTokenInfoControl.KerberosTokenInfo = _userIdentityInfo.KerberosTokenInfo;

                        x509CertificateCheckBox.Checked = _userIdentityInfo.X509CertificateTokenInfo.IsConfigured;
                        x509CertificateTokenInfoControl.X509CertificateTokenInfo = _userIdentityInfo.X509CertificateTokenInfo;
                    }
                }
                finally
                {
                    _inPropertyChanged = false;
                }
            }

            // Possibly other things depend on the state of the checkbox, so it is critical to set it properly.
            // However, there are circumstances where the checkbox state may become different than the token info control state.
            // Hence, we always also enable/disable the token info control.

            userNameTokenInfoControl.Enabled = userNameCheckBox.Checked;
            kerberosTokenInfoControl.Enabled = kerberosCheckBox.Checked;
            x509CertificateTokenInfoControl.Enabled = x509CertificateCheckBox.Checked;
        }


        /// <summary>
        /// The flag is set around UpdateControls as well, so a model change never triggers the
        /// checkbox handlers. The Enabled states are re-synced even when _inControlChanged makes
        /// UpdateControls skip the value push.
        /// </summary>
        private void UserIdentityInfoOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs e)
        {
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


        /// <summary>
        /// Same pattern as the Kerberos handler: unchecking deconfigures the identity's user name
        /// token and disables its editor.
        /// </summary>
        private void userNameCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (_inPropertyChanged)
                return;

            try
            {
                _inControlChanged = true;

                // Applies only when an identity is assigned; the child then holds the identity's
                // own user name token info.
                if (! userNameCheckBox.Checked && (_userIdentityInfo != null))
                    userNameTokenInfoControl.UserNameTokenInfo.Deconfigure();
                userNameTokenInfoControl.Enabled = userNameCheckBox.Checked;
            }
            finally
            {
                _inControlChanged = false;
            }
        }


        /// <summary>
        /// Same pattern for the X.509 certificate token and its editor.
        /// </summary>
        private void x509CertificateCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (_inPropertyChanged)
                return;

            try
            {
                _inControlChanged = true;

                // Applies only when an identity is assigned; the child then holds the identity's
                // own certificate token info.
                if (! x509CertificateCheckBox.Checked && (_userIdentityInfo != null))
                    x509CertificateTokenInfoControl.X509CertificateTokenInfo.Deconfigure();
                x509CertificateTokenInfoControl.Enabled = x509CertificateCheckBox.Checked;
            }
            finally
            {
                _inControlChanged = false;
            }
        }


        // Private fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CanBeNull]
        private UserIdentityInfo _userIdentityInfo;

        // Private control fields
        private readonly Size _initialMaximumSize;
        private readonly Size _initialMinimumSize;
        private readonly Size _initialSize;
        /// <summary>
        /// True while a checkbox handler writes to the model.
        /// </summary>
        private bool _inControlChanged;
        /// <summary>
        /// True while model values are copied into the controls.
        /// </summary>
        private bool _inPropertyChanged;
        [CanBeNull]
        private IContainer components;
        /// <summary>
        /// The child controls below are created by InitializeComponent and are never null after
        /// construction.
        /// </summary>
        [NotNull]
        private CheckBox anonymousCheckBox;
        [NotNull]
        private Label horizontalLine1Label;
        [NotNull]
        private CheckBox userNameCheckBox;
        [NotNull]
        private Label horizontalLine2Label;
        [NotNull]
        private CheckBox kerberosCheckBox;
        [NotNull]
        private Label horizontalLine3Label;
        [NotNull]
        private CheckBox x509CertificateCheckBox;
        [NotNull]
        private KerberosTokenInfoControl kerberosTokenInfoControl;
        [NotNull]
        private UserNameTokenInfoControl userNameTokenInfoControl;
        [NotNull]
        private X509CertificateTokenInfoControl x509CertificateTokenInfoControl;


        #region Windows Form Designer support

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unsubscribes so that a longer-lived identity does not keep calling into a disposed
            // control.
            if (disposing)
            {
                if (_userIdentityInfo != null)
                    _userIdentityInfo.PropertyChanged -= UserIdentityInfoOnPropertyChanged;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserIdentityInfoControl));
            this.anonymousCheckBox = new System.Windows.Forms.CheckBox();
            this.horizontalLine1Label = new System.Windows.Forms.Label();
            this.userNameCheckBox = new System.Windows.Forms.CheckBox();
            this.horizontalLine2Label = new System.Windows.Forms.Label();
            this.kerberosCheckBox = new System.Windows.Forms.CheckBox();
            this.horizontalLine3Label = new System.Windows.Forms.Label();
            this.x509CertificateCheckBox = new System.Windows.Forms.CheckBox();
            this.x509CertificateTokenInfoControl = new X509CertificateTokenInfoControl();
            this.userNameTokenInfoControl = new UserNameTokenInfoControl();
            this.kerberosTokenInfoControl = new KerberosTokenInfoControl();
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
            // UserIdentityInfoControl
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
            this.Name = "UserIdentityInfoControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
