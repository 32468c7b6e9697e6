using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// A control to enter one password.
    /// </summary>
    [DisplayName("Password Control")]
    [ComVisible(false)]
    public class PasswordControl : UserValueControl
    {
        [CanBeNull]
        private IContainer components;

        [NotNull]
        private Label label1;

        [NotNull]
        private TextBox passwordTextBox;

        [NotNull]
        private ErrorProvider errorProvider1;

        /// <summary>
        /// The constructor.
        /// </summary>
        public PasswordControl()
        {
            this.InitializeComponent();
            // Needs the text box that InitializeComponent creates, so it must come after that
            // call.
            this.passwordTextBox.AddEyeButton();
        }

        /// <summary>
        /// Gets or sets the password as an <see cref="string"/>.
        /// </summary>
        [DefaultValue("")]
        [Description("The current value of the control.")]
        [DisplayName("Value")]
        [InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public string Value
        {
            // Coalesced so the getter keeps its not-null contract.
            get => this.passwordTextBox.Text ?? "";
            set
            {
                // Null is rejected, but empty is accepted here; an empty password is only refused
                // when the box is validated.
                Always.RequiresNotNull(value, nameof(value));

                this.passwordTextBox.Text = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the type of data to be entered by the control is nullable.
        /// </summary>
        public override bool IsNullable => false;

        /// <summary>
        /// Gets a value indicating whether the class is polymorphic rather than parameterized.
        /// </summary>
        public override bool IsPolymorphic => false;

        /// <summary>
        /// When overridden in derived class, gets the data entered by the control as a generic type. Abstract UI method.
        /// </summary>
        public override object GetControlValue()
        {
            return this.Value;
        }

        /// <summary>
        /// When overridden in a derived class, sets the data to be edited by the control as a generic type. Abstract UI method.
        /// </summary>
        public override void SetControlValue(object value)
        {
            // A null from the generic path becomes empty instead of throwing; a value that is not
            // a string throws InvalidCastException at the cast.
            this.Value = (string)value ?? "";
        }

        private void newPasswordTextBox_Validated([NotNull]object sender, [NotNull]System.EventArgs e)
        {
            // Validated follows only a Validating pass that was not cancelled, so this clears any
            // earlier empty-password error.
            this.errorProvider1.SetError(this.passwordTextBox, null);
        }

        private void newPasswordTextBox_Validating([NotNull]object sender, [NotNull]System.ComponentModel.CancelEventArgs e)
        {
            // A disabled control never rejects an empty password.
            if (this.Enabled)
            {
                if (string.IsNullOrEmpty(this.passwordTextBox.Text))
                {
                    // Cancelling marks the entry invalid; with EnableAllowFocusChange, focus can
                    // still leave, and the error stays shown until a later pass succeeds.
                    e.Cancel = true;
                    this.errorProvider1.SetError(this.passwordTextBox, "Password must not be empty.");
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.label1 = new Label();
            this.passwordTextBox = new TextBox();
            this.errorProvider1 = new ErrorProvider(this.components);
            ((ISupportInitialize)this.errorProvider1).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new Size(83, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Enter &password:";
            // 
            // passwordTextBox
            // 
            this.passwordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.passwordTextBox.Location = new Point(92, 4);
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.Size = new Size(175, 20);
            this.passwordTextBox.TabIndex = 1;
            this.passwordTextBox.UseSystemPasswordChar = true;
            this.passwordTextBox.Validating += new CancelEventHandler(this.newPasswordTextBox_Validating);
            this.passwordTextBox.Validated += new System.EventHandler(this.newPasswordTextBox_Validated);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // PasswordControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.label1);
            this.MaximumSize = new Size(440, 54);
            this.MinimumSize = new Size(208, 28);
            this.Name = "PasswordControl";
            this.Size = new Size(283, 28);
            ((ISupportInitialize)this.errorProvider1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
