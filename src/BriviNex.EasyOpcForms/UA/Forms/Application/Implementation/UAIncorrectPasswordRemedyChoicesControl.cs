/*
 * Lets the user choose what to do when a certificate's private key password is wrong, exposed as a
 * GenerateAction value plus two password strings. Setting GenerateAction, IsCASigned or
 * IsSelfSigned stores the value and calls UpdateControls, which rebuilds the warning text and the
 * radio and enabled states from the stored fields. The radio CheckedChanged handlers work the
 * other way, turning the user's choice back into GenerateAction. They are muted by the
 * _isUpdatingControls flag while UpdateControls changes Checked values itself. The two password
 * properties keep no state of their own and read and write the child password controls directly.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Application;

namespace BriviNex.EasyOpc.UA.Forms.Application.Implementation
{
    /// <summary>
    /// Determines the remedy action in case that an incorrect password was provided for a certificate.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [DesignableAttribute(false)]
    [DisplayName("OPC-UA Incorrect Password Remedy Choices Control")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    class UAIncorrectPasswordRemedyChoicesControl : System.Windows.Forms.UserControl
    {
        #region Construction and Destruction

        /// <summary>
        /// Constructor. 
        /// </summary>
        public UAIncorrectPasswordRemedyChoicesControl()
        {
            // Only builds the child controls. UpdateControls is not called here, so until one of
            // the three state properties changes, the check and enabled states are those
            // InitializeComponent leaves: no radio checked and every input enabled.
            this.InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Public Properties

        private UAManageOwnCertificatePresenter.GenerateAction _generateAction;
        /// <summary>
        /// Determines how the control will process the <see cref="T:BriviNex.EasyOpc.UA.Forms.Application.UAManageOwnCertificatePresenter.GenerateAction"/> enumerated value.
        /// </summary>
        [DefaultValue(UAManageOwnCertificatePresenter.GenerateAction.Cancel)]
        [DisplayName("Generate Action")]
        public UAManageOwnCertificatePresenter.GenerateAction GenerateAction
        {
            get { return _generateAction; }
            set
            {
                // Equal values return early, so choosing the current action again costs no
                // UpdateControls pass.
                if (value == _generateAction)
                    return;
                _generateAction = value;
                // Any value without a radio mapping, such as Cancel, leaves all four radios
                // unchecked after this call.
                this.UpdateControls();
            }
        }

        private bool _isCASigned;
        /// <summary>
        /// Determines whether the certificate is CA-signed (signed by a Certificate Authority).
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether the certificate is CA-signed (signed by a Certificate Authority).")]
        [DisplayName("Is CA-Signed")]
        public bool IsCASigned
        {
            get { return _isCASigned; }
            set
            {
                if (value == _isCASigned)
                    return;
                _isCASigned = value;
                // Both signing flags feed only the warning text, and IsSelfSigned wins when both
                // are true.
                this.UpdateControls();
            }
        }

        private bool _isSelfSigned;
        /// <summary>
        /// Determines whether the certificate is self-signed.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether the certificate is self-signed.")]
        [DisplayName("Is Self-Signed")]
        public bool IsSelfSigned
        {
            get { return _isSelfSigned; }
            set
            {
                if (value == _isSelfSigned)
                    return;
                _isSelfSigned = value;
                this.UpdateControls();
            }
        }

        /// <summary>
        /// New value for the password protecting the private key of the own certificate.
        /// </summary>
        [DefaultValue("")]
        [DisplayName("New Private Key Password")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string NewPrivateKeyPassword
        {
            get { return this.newPasswordControl.Value; }
            // Null is rejected by Check.PassThroughNonNull before it reaches the child, matching
            // the InvalidValue attribute. An empty string is accepted.
            set { this.newPasswordControl.Value = Check.PassThroughNonNull(value, nameof(value)); }
        }

        /// <summary>
        /// Value for the password protecting the private key of the own certificate.
        /// </summary>
        [DefaultValue("")]
        [DisplayName("Private Key Password")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string PrivateKeyPassword
        {
            // Read straight from passwordControl. Nothing in this control clears it when that
            // control is disabled, so it is returned whatever GenerateAction is.
            get { return this.passwordControl.Value; }
            set { this.passwordControl.Value = Check.PassThroughNonNull(value, nameof(value)); }
        }

        #endregion

        #region Private methods

        private void doNotProtectPrivateKeyWithAPasswordRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Takes effect only while the 'I do not know' radio is checked and no UpdateControls
            // pass is running.
            if ((!this._isUpdatingControls) && this.iDoNotKnowTheCorrectPasswordRadioButton.Checked)
                this.GenerateAction = UAManageOwnCertificatePresenter.GenerateAction.NoPrivateKeyPasswordProtection;
        }

        private void iDoNotKnowTheCorrectPasswordRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // The choice already shown inside the panel decides the action. It is
            // ProtectPrivateKeyWithNewPassword if that radio is checked, otherwise
            // NoPrivateKeyPasswordProtection.
            if (!this._isUpdatingControls)
                this.GenerateAction = this.protectPrivateKeyWithANewPasswordRadioButton.Checked
                    ? UAManageOwnCertificatePresenter.GenerateAction.ProtectPrivateKeyWithNewPassword
                    : UAManageOwnCertificatePresenter.GenerateAction.NoPrivateKeyPasswordProtection;
        }

        private void iKnowTheCorrectPasswordRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Maps this radio to Normal, the only action under which UpdateControls enables
            // passwordControl.
            if (!this._isUpdatingControls)
                this.GenerateAction = UAManageOwnCertificatePresenter.GenerateAction.Normal;
        }

        private void protectPrivateKeyWithANewPasswordRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Selecting the new-password option also enables newPasswordControl through the
            // resulting UpdateControls pass.
            if ((!this._isUpdatingControls) && this.protectPrivateKeyWithANewPasswordRadioButton.Checked)
                this.GenerateAction = UAManageOwnCertificatePresenter.GenerateAction.ProtectPrivateKeyWithNewPassword;
        }

        private void UpdateControls()
        {
            // Setting Checked below raises CheckedChanged on the radios. The flag makes their
            // handlers skip, so this pass does not write GenerateAction back and re-enter
            // UpdateControls midway.
            this._isUpdatingControls = true;

            // Stays empty when the certificate is neither self-signed nor CA-signed, leaving only
            // the leading spaces in the label.
            string warningText = "";
            // Self-signed is tested first, so it decides the text when both flags are set.
            if (this.IsSelfSigned)
            {
                warningText =
                    "The current own certificate has to be deleted and recreated.\n" +
                    "This may result in a need to reestablish trust in peer applications.";
            }
            else if (this.IsCASigned)
            {
                warningText =
                    "The current own certificate has to be deleted and recreated " +
                    "so that a connection to the GDS can be made. This may result in " +
                    "a need for the application to be reapproved in the Certificate " +
                    "Manager.";
            }
            // The leading spaces push the first line of text past the warning image that the label
            // draws at its top left.
            this.certificateRegenerationWarningLabel.Text = "     " + warningText;

            // Each radio is set from the stored action, not from user input. Normal checks only
            // the top radio. NoPrivateKeyPasswordProtection checks 'I do not know' plus 'Do not
            // protect'. ProtectPrivateKeyWithNewPassword checks 'I do not know' plus 'Protect with
            // a new password'. Any other value leaves all four unchecked.
            this.iKnowTheCorrectPasswordRadioButton.Checked = this._generateAction ==
                UAManageOwnCertificatePresenter.GenerateAction.Normal;
            this.iDoNotKnowTheCorrectPasswordRadioButton.Checked =
                this._generateAction == UAManageOwnCertificatePresenter.GenerateAction.NoPrivateKeyPasswordProtection
                || this._generateAction == UAManageOwnCertificatePresenter.GenerateAction.ProtectPrivateKeyWithNewPassword;
            this.doNotProtectPrivateKeyWithAPasswordRadioButton.Checked =
                this._generateAction == UAManageOwnCertificatePresenter.GenerateAction.NoPrivateKeyPasswordProtection;
            this.protectPrivateKeyWithANewPasswordRadioButton.Checked =
                this._generateAction == UAManageOwnCertificatePresenter.GenerateAction.ProtectPrivateKeyWithNewPassword;

            // Enabled states follow the radios just set. For ProtectPrivateKeyWithNewPassword,
            // passwordControl is off, the panel is on and newPasswordControl is on. Disabling the
            // panel also disables every control inside it.
            this.passwordControl.Enabled = this.iKnowTheCorrectPasswordRadioButton.Checked;
            this.iDoNotKnowTheCorrectPasswordPanel.Enabled = this.iDoNotKnowTheCorrectPasswordRadioButton.Checked;
            this.newPasswordControl.Enabled = this.protectPrivateKeyWithANewPasswordRadioButton.Checked;

            // From here on, user clicks on the radios again update GenerateAction.
            this._isUpdatingControls = false;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The two top radios sit directly on this control and the two sub-radios sit inside
        /// iDoNotKnowTheCorrectPasswordPanel. WinForms therefore treats them as two separate
        /// mutually exclusive groups.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.iKnowTheCorrectPasswordRadioButton = new RadioButton();
            this.passwordControl = new PasswordControl();
            this.iDoNotKnowTheCorrectPasswordRadioButton = new RadioButton();
            this.certificateRegenerationWarningLabel = new Label();
            this.newPasswordControl = new NewPasswordControl();
            this.doNotProtectPrivateKeyWithAPasswordRadioButton = new RadioButton();
            this.protectPrivateKeyWithANewPasswordRadioButton = new RadioButton();
            this.iDoNotKnowTheCorrectPasswordPanel = new Panel();
            this.iDoNotKnowTheCorrectPasswordPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(342, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Do you know the correct password to the private key of the certificate?";
            // 
            // iKnowTheCorrectPasswordRadioButton
            // 
            this.iKnowTheCorrectPasswordRadioButton.AutoSize = true;
            this.iKnowTheCorrectPasswordRadioButton.Location = new Point(7, 32);
            this.iKnowTheCorrectPasswordRadioButton.Name = "iKnowTheCorrectPasswordRadioButton";
            this.iKnowTheCorrectPasswordRadioButton.Size = new Size(159, 17);
            this.iKnowTheCorrectPasswordRadioButton.TabIndex = 1;
            this.iKnowTheCorrectPasswordRadioButton.TabStop = true;
            this.iKnowTheCorrectPasswordRadioButton.Text = "I know the correct password";
            this.iKnowTheCorrectPasswordRadioButton.UseVisualStyleBackColor = true;
            this.iKnowTheCorrectPasswordRadioButton.CheckedChanged += new EventHandler(this.iKnowTheCorrectPasswordRadioButton_CheckedChanged);
            // 
            // passwordControl
            // 
            this.passwordControl.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.passwordControl.Location = new Point(20, 56);
            this.passwordControl.MaximumSize = new Size(440, 54);
            this.passwordControl.MinimumSize = new Size(208, 28);
            this.passwordControl.Name = "passwordControl";
            this.passwordControl.Size = new Size(284, 28);
            this.passwordControl.TabIndex = 2;
            this.passwordControl.Value = "";
            // 
            // iDoNotKnowTheCorrectPasswordRadioButton
            // 
            this.iDoNotKnowTheCorrectPasswordRadioButton.AutoSize = true;
            this.iDoNotKnowTheCorrectPasswordRadioButton.Location = new Point(7, 92);
            this.iDoNotKnowTheCorrectPasswordRadioButton.Name = "iDoNotKnowTheCorrectPasswordRadioButton";
            this.iDoNotKnowTheCorrectPasswordRadioButton.Size = new Size(192, 17);
            this.iDoNotKnowTheCorrectPasswordRadioButton.TabIndex = 3;
            this.iDoNotKnowTheCorrectPasswordRadioButton.TabStop = true;
            this.iDoNotKnowTheCorrectPasswordRadioButton.Text = "I do not know the correct password";
            this.iDoNotKnowTheCorrectPasswordRadioButton.UseVisualStyleBackColor = true;
            this.iDoNotKnowTheCorrectPasswordRadioButton.CheckedChanged += new EventHandler(this.iDoNotKnowTheCorrectPasswordRadioButton_CheckedChanged);
            // 
            // certificateRegenerationWarningLabel
            // 
            this.certificateRegenerationWarningLabel.Image = BriviNex.EasyOpc.Properties.Resources.Warning;
            this.certificateRegenerationWarningLabel.ImageAlign = ContentAlignment.TopLeft;
            this.certificateRegenerationWarningLabel.Location = new Point(3, 1);
            this.certificateRegenerationWarningLabel.Name = "certificateRegenerationWarningLabel";
            this.certificateRegenerationWarningLabel.Size = new Size(411, 45);
            this.certificateRegenerationWarningLabel.TabIndex = 4;
            // 
            // newPasswordControl
            // 
            this.newPasswordControl.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.newPasswordControl.Location = new Point(7, 106);
            this.newPasswordControl.MaximumSize = new Size(440, 81);
            this.newPasswordControl.MinimumSize = new Size(324, 81);
            this.newPasswordControl.Name = "newPasswordControl";
            this.newPasswordControl.Size = new Size(324, 81);
            this.newPasswordControl.TabIndex = 5;
            this.newPasswordControl.Value = "";
            // 
            // doNotProtectPrivateKeyWithAPasswordRadioButton
            // 
            this.doNotProtectPrivateKeyWithAPasswordRadioButton.AutoSize = true;
            this.doNotProtectPrivateKeyWithAPasswordRadioButton.Location = new Point(7, 60);
            this.doNotProtectPrivateKeyWithAPasswordRadioButton.Name = "doNotProtectPrivateKeyWithAPasswordRadioButton";
            this.doNotProtectPrivateKeyWithAPasswordRadioButton.Size = new Size(227, 17);
            this.doNotProtectPrivateKeyWithAPasswordRadioButton.TabIndex = 6;
            this.doNotProtectPrivateKeyWithAPasswordRadioButton.TabStop = true;
            this.doNotProtectPrivateKeyWithAPasswordRadioButton.Text = "Do not protect private key with a password";
            this.doNotProtectPrivateKeyWithAPasswordRadioButton.UseVisualStyleBackColor = true;
            this.doNotProtectPrivateKeyWithAPasswordRadioButton.CheckedChanged += new EventHandler(this.doNotProtectPrivateKeyWithAPasswordRadioButton_CheckedChanged);
            // 
            // protectPrivateKeyWithANewPasswordRadioButton
            // 
            this.protectPrivateKeyWithANewPasswordRadioButton.AutoSize = true;
            this.protectPrivateKeyWithANewPasswordRadioButton.Location = new Point(7, 83);
            this.protectPrivateKeyWithANewPasswordRadioButton.Name = "protectPrivateKeyWithANewPasswordRadioButton";
            this.protectPrivateKeyWithANewPasswordRadioButton.Size = new Size(216, 17);
            this.protectPrivateKeyWithANewPasswordRadioButton.TabIndex = 7;
            this.protectPrivateKeyWithANewPasswordRadioButton.TabStop = true;
            this.protectPrivateKeyWithANewPasswordRadioButton.Text = "Protect private key with a new password";
            this.protectPrivateKeyWithANewPasswordRadioButton.UseVisualStyleBackColor = true;
            this.protectPrivateKeyWithANewPasswordRadioButton.CheckedChanged += new EventHandler(this.protectPrivateKeyWithANewPasswordRadioButton_CheckedChanged);
            // 
            // iDoNotKnowTheCorrectPasswordPanel
            // 
            this.iDoNotKnowTheCorrectPasswordPanel.Controls.Add(this.certificateRegenerationWarningLabel);
            this.iDoNotKnowTheCorrectPasswordPanel.Controls.Add(this.protectPrivateKeyWithANewPasswordRadioButton);
            this.iDoNotKnowTheCorrectPasswordPanel.Controls.Add(this.newPasswordControl);
            this.iDoNotKnowTheCorrectPasswordPanel.Controls.Add(this.doNotProtectPrivateKeyWithAPasswordRadioButton);
            this.iDoNotKnowTheCorrectPasswordPanel.Location = new Point(20, 115);
            this.iDoNotKnowTheCorrectPasswordPanel.Name = "iDoNotKnowTheCorrectPasswordPanel";
            this.iDoNotKnowTheCorrectPasswordPanel.Size = new Size(417, 190);
            this.iDoNotKnowTheCorrectPasswordPanel.TabIndex = 8;
            // 
            // UAIncorrectPasswordRemedyChoicesControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.iDoNotKnowTheCorrectPasswordPanel);
            this.Controls.Add(this.iDoNotKnowTheCorrectPasswordRadioButton);
            this.Controls.Add(this.passwordControl);
            this.Controls.Add(this.iKnowTheCorrectPasswordRadioButton);
            this.Controls.Add(this.label1);
            this.MaximumSize = new Size(440, 315);
            this.MinimumSize = new Size(440, 315);
            this.Name = "UAIncorrectPasswordRemedyChoicesControl";
            this.Size = new Size(440, 315);
            this.iDoNotKnowTheCorrectPasswordPanel.ResumeLayout(false);
            this.iDoNotKnowTheCorrectPasswordPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// True only during UpdateControls, and read by all four CheckedChanged handlers.
        /// </summary>
        private bool _isUpdatingControls;

        [CanBeNull]
        private System.ComponentModel.IContainer components;

        [NotNull]
        private Label label1;
        [NotNull]
        private RadioButton iKnowTheCorrectPasswordRadioButton;
        [NotNull]
        private PasswordControl passwordControl;
        [NotNull]
        private RadioButton iDoNotKnowTheCorrectPasswordRadioButton;
        [NotNull]
        private Label certificateRegenerationWarningLabel;
        [NotNull]
        private NewPasswordControl newPasswordControl;
        [NotNull]
        private RadioButton doNotProtectPrivateKeyWithAPasswordRadioButton;
        [NotNull]
        private RadioButton protectPrivateKeyWithANewPasswordRadioButton;
        [NotNull]
        private Panel iDoNotKnowTheCorrectPasswordPanel;

        #endregion
    }
}
