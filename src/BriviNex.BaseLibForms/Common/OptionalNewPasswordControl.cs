/*
 * Lets the user choose whether to set a password: a checkbox controls a nested NewPasswordControl,
 * and the password field is enabled only while the box is checked. Value returns the inner text
 * only when the box is checked. Setting Value checks the box for a non-empty string and copies the
 * string into the inner control. The CheckedChanged handler keeps the field's Enabled state
 * matched to the checkbox.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Control designed to accept an optionally new password.
    /// </summary>
    [Designable]
    [DisplayName("Optional New Password Control")]
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [ToolboxItem(false)]
    public class OptionalNewPasswordControl : UserControl
    {
        [CanBeNull]
        private IContainer components;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private CheckBox checkBox1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private NewPasswordControl newPasswordControl1;

        /// <summary>
        /// The constructor.
        /// </summary>
        public OptionalNewPasswordControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the password as an <see cref="System.String"/>.
        /// </summary>
        [DefaultValue("")]
        [Description("The current value of the control.")]
        [DisplayName("Value")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Value
        {
            get
            {
                // While unchecked, any typed text is ignored, so a field holding "abc" still
                // yields ""; a null inner Text also becomes "".
                return this.checkBox1.Checked ? this.newPasswordControl1.Text ?? "" : "";
            }
            set
            {
                Always.RequiresNotNull(value, nameof(value));

                // An empty string unchecks the box and leaves the field disabled; the change
                // raises CheckedChanged, which updates Enabled.
                this.checkBox1.Checked = !string.IsNullOrEmpty(value);
                this.newPasswordControl1.Text = value;
            }
        }

        private void checkBox1_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            // Runs only when the checked state actually changes, so the field starts disabled to
            // match the initially unchecked box.
            this.newPasswordControl1.Enabled = this.checkBox1.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container field can be null, hence the guard before disposing it.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The fixed height of 104 is the inner control's top offset of 23 plus its fixed height of
        /// 81.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBox1 = new CheckBox();
            this.newPasswordControl1 = new NewPasswordControl();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(0, 3);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(122, 17);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.Text = "P&rotect by password";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            // 
            // newPasswordControl1
            // 
            this.newPasswordControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.newPasswordControl1.AutoValidate = AutoValidate.EnableAllowFocusChange;
            this.newPasswordControl1.Enabled = false;
            this.newPasswordControl1.Location = new Point(0, 23);
            this.newPasswordControl1.MaximumSize = new Size(440, 81);
            this.newPasswordControl1.MinimumSize = new Size(324, 81);
            this.newPasswordControl1.Name = "newPasswordControl1";
            this.newPasswordControl1.Size = new Size(440, 81);
            this.newPasswordControl1.TabIndex = 1;
            this.newPasswordControl1.Value = "";
            // 
            // OptionalNewPasswordControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.newPasswordControl1);
            this.Controls.Add(this.checkBox1);
            this.MaximumSize = new Size(440, 104);
            this.MinimumSize = new Size(324, 104);
            this.Name = "OptionalNewPasswordControl";
            this.Size = new Size(440, 104);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
