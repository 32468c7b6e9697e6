using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A control in which the user enters a new password twice (the password and its confirmation). The entry is valid
    /// when both are the same and, unless <see cref="AllowEmpty"/>, not empty.
    /// </summary>
    [DisplayName("New Password Control")]
    [ComVisible(false)]
    public class NewPasswordControl : UserValueControl
    {
        public NewPasswordControl()
        {
            InitializeComponent();
            _passwordTextBox.AddEyeButton();
            _confirmTextBox.AddEyeButton();
        }

        /// <summary>
        /// Gets or sets the new password. Setting it fills both the password and its confirmation.
        /// </summary>
        [DefaultValue("")]
        [Description("The current value of the control.")]
        [DisplayName("Value")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Value
        {
            get => _passwordTextBox.Text ?? "";
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                _passwordTextBox.Text = value;
                _confirmTextBox.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the new password (the same as <see cref="Value"/>).
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [AllowNull]
        public override string Text
        {
            get => Value;
            set => Value = value ?? "";
        }

        public override bool IsNullable => false;

        public override bool IsPolymorphic => false;

        public override object GetControlValue() => Value;

        public override void SetControlValue(object value) => Value = (string)value ?? "";

        /// <summary>
        /// Gets whether an empty password is accepted.
        /// </summary>
        protected virtual bool AllowEmpty => false;

        private void TextBox_Validating([NotNull] object sender, [NotNull] CancelEventArgs e)
        {
            if (!Enabled)
                return;
            string error = null;
            if (!AllowEmpty && string.IsNullOrEmpty(_passwordTextBox.Text))
                error = "Password must not be empty.";
            else if (!string.Equals(_passwordTextBox.Text, _confirmTextBox.Text, StringComparison.Ordinal))
                error = "The passwords do not match.";
            _errorProvider.SetError(_confirmTextBox, error);
            if (error != null)
                e.Cancel = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _components = new Container();
            _errorProvider = new ErrorProvider(_components) { ContainerControl = this };
            var passwordLabel = new Label { AutoSize = true, Location = new Point(3, 7), Text = "Enter new &password:" };
            var confirmLabel = new Label { AutoSize = true, Location = new Point(3, 33), Text = "&Confirm password:" };
            _passwordTextBox = new TextBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(120, 4), Size = new Size(160, 20),
                TabIndex = 1, UseSystemPasswordChar = true,
            };
            _confirmTextBox = new TextBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(120, 30), Size = new Size(160, 20),
                TabIndex = 3, UseSystemPasswordChar = true,
            };
            _passwordTextBox.Validating += TextBox_Validating;
            _confirmTextBox.Validating += TextBox_Validating;

            SuspendLayout();
            AutoValidate = AutoValidate.EnableAllowFocusChange;
            Controls.Add(_confirmTextBox);
            Controls.Add(confirmLabel);
            Controls.Add(_passwordTextBox);
            Controls.Add(passwordLabel);
            MaximumSize = new Size(440, 80);
            MinimumSize = new Size(240, 56);
            Size = new Size(300, 56);
            ResumeLayout(false);
            PerformLayout();
        }

        [NotNull]
        private IContainer _components;

        [NotNull]
        private ErrorProvider _errorProvider;

        [NotNull]
        private TextBox _passwordTextBox;

        [NotNull]
        private TextBox _confirmTextBox;
    }

    /// <summary>
    /// A control in which the user sets (changes) a password: the new password, entered twice, may also be empty, which
    /// removes the password.
    /// </summary>
    [DisplayName("Set Password Control")]
    [ComVisible(false)]
    public class SetPasswordControl : NewPasswordControl
    {
        protected override bool AllowEmpty => true;
    }
}
