/*
 * Shows a message-box style dialog: a read-only rich-text message, an optional label, an optional
 * single-line text input, an optional check box and a row of buttons chosen through a
 * MessageBoxButtons value. The Buttons setter shows the matching buttons and records which button
 * fills default positions one to three and which one Escape clicks. SetDefaultButton turns that
 * record plus DefaultButton into the form's AcceptButton, so the two properties can be set in
 * either order. The Message, visibility and icon setters recompute the client height by summing
 * the parts that are shown. The constructor keeps the designer's AcceptButton, MinimumSize and
 * Padding so the Reset and ShouldSerialize pairs compare against them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Security;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
    [SuppressMessage("BriviNex.VSI", "CX5207:DesignerImpliesDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class StringInputForm : Form
    {
        private const int CP_NOCLOSE_BUTTON = 512;

        /// <summary>
        /// The buttons that default positions Button1, Button2 and Button3 select, filled by the
        /// Buttons setter; when a set has fewer than three buttons the later slots repeat the last
        /// one, e.g. OKCancel gives OK, Cancel, Cancel. They stay null until Buttons is set to a
        /// listed value.
        /// </summary>
        [CanBeNull]
        private Button _firstButton;
        [CanBeNull]
        private Button _secondButton;
        [CanBeNull]
        private Button _threeButton;
        /// <summary>
        /// The button ProcessCmdKey clicks on Escape: Abort for AbortRetryIgnore, OK for OK, No for
        /// YesNo, otherwise Cancel.
        /// </summary>
        [CanBeNull]
        private Button _cancelButton;

        /// <summary>
        /// Starts as Button1, the enum's zero value, so the first slot is the default unless
        /// changed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageBoxDefaultButton _defaultButton;
        /// <summary>
        /// Starts as OK, the enum's zero value, but button visibility and the slot fields are only
        /// applied when the setter runs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageBoxButtons _buttons;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageBoxIcon _icon;
        /// <summary>
        /// Kept apart from the control's Visible, which reads false while the form itself is
        /// hidden; CalculateClientSize reads these flags through the properties instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _inputTextBoxVisible;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _checkBoxVisible;

        /// <summary>
        /// Designer values captured in the constructor; ShouldSerialize methods report a change
        /// only when the current value differs from these.
        /// </summary>
        [CanBeNull]
        private readonly IButtonControl _initialAcceptButton;
        private readonly Size _initialMinimumSize;
        private readonly Padding _initialPadding;

        internal StringInputForm()
        {
            // Must run first, because the captured initial values are read from the controls and
            // properties it sets up.
            InitializeComponent();

            // Prepare for reset
            _initialAcceptButton = AcceptButton;
            _initialMinimumSize = MinimumSize;
            _initialPadding = Padding;
        }

        /// <summary>
        /// Code Contracts invariant: every designer-created control stays non-null once the
        /// constructor has run.
        /// </summary>
        [ContractInvariantMethod, UsedImplicitly, SuppressMessage("Microsoft.Performance",
             "CA1811:AvoidUncalledPrivateCode")]
        private void ObjectInvariant()
        {
            Contract.Invariant(label1 != null);
            Contract.Invariant(richTextBox1 != null);
            Contract.Invariant(richTextBoxContextMenuStrip != null);
            Contract.Invariant(copyToolStripMenuItem1 != null);
            Contract.Invariant(toolStripSeparator1 != null);
            Contract.Invariant(selectAllToolStripMenuItem != null);
            Contract.Invariant(panel1 != null);
            Contract.Invariant(inputTextBox != null);
            Contract.Invariant(cancelButton != null);
            Contract.Invariant(okButton != null);
            Contract.Invariant(abortButton != null);
            Contract.Invariant(retryButton != null);
            Contract.Invariant(ignoreButton != null);
            Contract.Invariant(yesButton != null);
            Contract.Invariant(noButton != null);
            Contract.Invariant(checkBox != null);
        }

        [LocalizationRequired, CanBeNull]
        public string Message
        {
            get
            {
                return richTextBox1.Text;
            }

            // Replaces the text, resizes the box to fit it, then recalculates the form height; the
            // resize must come before CalculateClientSize, which reads the box's Height.
            set
            {
                richTextBox1.UpdateText(value);
                richTextBox1.SetSizeByText(1, 6, true);
                // Calls the selection-changed handler directly with a fresh EventArgs; the handler
                // only checks its arguments.
                richTextBox1_SelectionChanged(richTextBox1, new EventArgs());
                CalculateClientSize();
            }
        }

        [LocalizationRequired, CanBeNull]
        public string InputText
        {
            get
            {
                return inputTextBox.Text;
            }

            set
            {
                inputTextBox.Text = value;
            }
        }

        public bool InputTextVisible
        {
            get { return _inputTextBoxVisible; }
            // Updates the flag before calling CalculateClientSize, which reads it through the
            // property.
            set
            {
                _inputTextBoxVisible = value;
                inputTextBox.Visible = value;
                CalculateClientSize();
            }
        }

        public bool CheckBoxVisible
        {
            get { return _checkBoxVisible; }
            set
            {
                _checkBoxVisible = value;
                checkBox.Visible = value;
                CalculateClientSize();
            }
        }

        [LocalizationRequired, CanBeNull]
        public string Label
        {
            get
            {
                return label1.Text;
            }

            // Does not recalculate the height; the label's height is counted at the next
            // recalculation whenever its Text is not null, including empty text.
            set
            {
                label1.Text = value;
            }
        }

        public MessageBoxButtons Buttons
        {
            get
            {
                return _buttons;
            }

            set
            {
                _buttons = value;
                // Each button is shown only for the sets that contain it; e.g. YesNoCancel shows
                // Yes, No and Cancel and hides the other four.
                okButton.Visible = (_buttons == MessageBoxButtons.OK) || (_buttons == MessageBoxButtons.OKCancel);
                cancelButton.Visible = (_buttons == MessageBoxButtons.OKCancel) ||
                                       (_buttons == MessageBoxButtons.RetryCancel) ||
                                       (_buttons == MessageBoxButtons.YesNoCancel);
                abortButton.Visible = (_buttons == MessageBoxButtons.AbortRetryIgnore);
                retryButton.Visible = (_buttons == MessageBoxButtons.AbortRetryIgnore) ||
                                      (_buttons == MessageBoxButtons.RetryCancel);
                ignoreButton.Visible = (_buttons == MessageBoxButtons.AbortRetryIgnore);
                yesButton.Visible = (_buttons == MessageBoxButtons.YesNo) ||
                                    (_buttons == MessageBoxButtons.YesNoCancel);
                noButton.Visible = (_buttons == MessageBoxButtons.YesNo) ||
                                   (_buttons == MessageBoxButtons.YesNoCancel);
                switch (_buttons)
                {
                    case MessageBoxButtons.AbortRetryIgnore:
                        _firstButton = abortButton;
                        _secondButton = retryButton;
                        _threeButton = ignoreButton;
                        _cancelButton = abortButton;
                        break;

                    case MessageBoxButtons.OK:
                        _firstButton = okButton;
                        _secondButton = okButton;
                        _threeButton = okButton;
                        _cancelButton = okButton;
                        break;

                    case MessageBoxButtons.OKCancel:
                        _firstButton = okButton;
                        _secondButton = cancelButton;
                        _threeButton = cancelButton;
                        _cancelButton = cancelButton;
                        break;

                    case MessageBoxButtons.RetryCancel:
                        _firstButton = retryButton;
                        _secondButton = cancelButton;
                        _threeButton = cancelButton;
                        _cancelButton = cancelButton;
                        break;

                    case MessageBoxButtons.YesNo:
                        _firstButton = yesButton;
                        _secondButton = noButton;
                        _threeButton = noButton;
                        _cancelButton = noButton;
                        break;

                    case MessageBoxButtons.YesNoCancel:
                        _firstButton = yesButton;
                        _secondButton = noButton;
                        _threeButton = cancelButton;
                        _cancelButton = cancelButton;
                        break;

                    // Any other value leaves the slot fields as an earlier call set them.
                    default:
                        break;
                }
                // Reapplied here so a DefaultButton set before Buttons points at a button of the
                // new set.
                SetDefaultButton();
            }
        }

        public bool Checked
        {
            get
            {
                return checkBox.Checked;
            }

            // Setting Checked, even to false, also makes the check box visible and resizes the
            // form.
            set
            {
                checkBox.Checked = value;
                CheckBoxVisible = true;
            }
        }

        [CanBeNull]
        public string CheckBoxText
        {
            get
            {
                return checkBox.Text;
            }

            // Like Checked, assigning text also reveals the check box.
            set
            {
                checkBox.Text = value;
                CheckBoxVisible = true;
            }
        }

        public MessageBoxDefaultButton DefaultButton
        {
            get
            {
                return _defaultButton;
            }

            // Takes effect only when a Buttons value has already filled the slot fields; before
            // that the slots are null.
            set
            {
                _defaultButton = value;
                SetDefaultButton();
            }
        }

        public MessageBoxIcon MessageIcon
        {
            get
            {
                return _icon;
            }

            // The value is stored and triggers a height recalculation; CalculateClientSize itself
            // does not use the icon.
            set
            {
                _icon = value;
                CalculateClientSize();
            }
        }

        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable"), SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods"),
        CanBeNull, Description("Gets or sets the button on the form that is clicked when the user presses the ENTER key.")]
        public new IButtonControl AcceptButton
        {
            get
            {
                return base.AcceptButton;
            }

            // Plain pass-through to the base form; ResetAcceptButton and
            // ShouldSerializeAcceptButton pair with it.
            set
            {
                base.AcceptButton = value;
            }
        }

        // Hide
        [Category("Window Style"), Description("Gets or sets a value indicating whether the Maximize button is displayed in the caption bar of the form."),
        SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new bool MaximizeBox
        {
            get { return base.MaximizeBox; }
            set { base.MaximizeBox = value; }
        }

        // Hide
        [Category("Window Style"), Description("Gets or sets a value indicating whether the Minimize button is displayed in the caption bar of the form."),
        SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new bool MinimizeBox
        {
            get { return base.MinimizeBox; }
            set { base.MinimizeBox = value; }
        }

        // Hide
        [Category("Window Style"), Description("Gets or sets a value indicating whether an icon is displayed in the caption bar of the form."),
        SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new bool ShowIcon
        {
            get { return base.ShowIcon; }
            set { base.ShowIcon = value; }
        }

        // Hide
        [Category("Window Style"), Description("Gets or sets a value indicating whether the form is displayed in the Windows taskbar."),
        SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new bool ShowInTaskbar
        {
            get { return base.ShowInTaskbar; }
            set { base.ShowInTaskbar = value; }
        }

        [Category("Layout"), Localizable(true), Description("Gets or sets padding within the control.")]
        public new Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        /// <summary>
        /// Escape clicks _cancelButton, whose DialogResult then sets the form's result; for the OK
        /// set that result is OK. The key is still handed to the base class afterwards.
        /// </summary>
        [SecuritySafeCritical, SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands"),
        SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Close via Escape key?
            if ((keyData == Keys.Escape) && (_cancelButton != null))
            {
                // Yes -> Perform a click on the cancel button
                _cancelButton.PerformClick();
            }
            // Let's see what base class can do inside itself
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Returns the base parameters unchanged; the contract only promises a non-null result.
        /// </summary>
        protected override CreateParams CreateParams
        {
            [SecuritySafeCritical, SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
            get
            {
                ContractUtils.EnsuresNotNullResult<CreateParams>();

                return base.CreateParams;
            }
        }

        /// <summary>
        /// Reset and ShouldSerialize methods are found by name through reflection by the designer
        /// and serializer; each pair restores or compares against the value captured in the
        /// constructor.
        /// </summary>
        protected void ResetAcceptButton()
        {
            AcceptButton = _initialAcceptButton;
        }

        protected bool ShouldSerializeAcceptButton()
        {
            return AcceptButton != _initialAcceptButton;
        }

        protected void ResetMinimumSize()
        {
            MinimumSize = _initialMinimumSize;
        }

        protected bool ShouldSerializeMinimumSize()
        {
            return MinimumSize != _initialMinimumSize;
        }

        protected void ResetPadding()
        {
            Padding = _initialPadding;
        }

        protected bool ShouldSerializePadding()
        {
            return Padding != _initialPadding;
        }

        /// <summary>
        /// Copies the slot chosen by _defaultButton into AcceptButton, so Enter clicks it; a null
        /// slot clears AcceptButton, and an unlisted value leaves it as it was.
        /// </summary>
        private void SetDefaultButton()
        {
            switch (_defaultButton)
            {
                case MessageBoxDefaultButton.Button1:
                    AcceptButton = _firstButton;
                    break;
                case MessageBoxDefaultButton.Button2:
                    AcceptButton = _secondButton;
                    break;
                case MessageBoxDefaultButton.Button3:
                    AcceptButton = _threeButton;
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// Sums the heights of the shown parts and keeps the width; e.g. message 60, label 13,
        /// input 20, check box hidden, panel 40 and padding 10 top and bottom gives 60+13+20+40+20
        /// = 153.
        /// </summary>
        private void CalculateClientSize()
        {
            int height;
            // An empty or null message adds nothing, so a form with no message shrinks by the rich
            // text box's height.
            height = richTextBox1.Text == null || richTextBox1.Text == "" ? 0 : richTextBox1.Height;
            height += label1.Text != null ? label1.Height : 0;
            if (InputTextVisible)
            {
                height += inputTextBox.Height;
            }
            if (CheckBoxVisible)
            {
                height += checkBox.Height;
            }
            // The button panel and the form's top and bottom padding are always counted.
            height += panel1.Height + Padding.Top + Padding.Bottom;

            ClientSize = new Size(ClientSize.Width, height);
        }

        /// <summary>
        /// Like the other handlers below, only checks that its arguments are not null and does
        /// nothing else.
        /// </summary>
        private void label1_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void StringInputDialog_Activated([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void selectAllToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void copyToolStripMenuItem1_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void richTextBox1_SelectionChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Handler for links in the read-only message; it only checks its arguments.
        /// </summary>
        [SecurityCritical]
        private void richTextBox1_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// The components container holds the context menu strip; controls in the Controls
        /// collection are disposed by the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Null when InitializeComponent has not created the container.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds every control and wires handlers; sizes, positions and texts come from the form's
        /// resources, while the message box is read-only and borderless and OK starts as
        /// AcceptButton.
        /// </summary>
        [SecuritySafeCritical, SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(StringInputForm));
            this.label1 = new Label();
            this.inputTextBox = new TextBox();
            this.panel1 = new Panel();
            this.abortButton = new Button();
            this.retryButton = new Button();
            this.ignoreButton = new Button();
            this.yesButton = new Button();
            this.noButton = new Button();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.checkBox = new CheckBox();
            this.richTextBox1 = new RichTextBox();
            this.richTextBoxContextMenuStrip = new ContextMenuStrip(this.components);
            this.copyToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.selectAllToolStripMenuItem = new ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.richTextBoxContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.TextChanged += new EventHandler(this.label1_TextChanged);
            // 
            // inputTextBox
            // 
            resources.ApplyResources(this.inputTextBox, "inputTextBox");
            this.inputTextBox.Name = "inputTextBox";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.abortButton);
            this.panel1.Controls.Add(this.retryButton);
            this.panel1.Controls.Add(this.ignoreButton);
            this.panel1.Controls.Add(this.yesButton);
            this.panel1.Controls.Add(this.noButton);
            this.panel1.Controls.Add(this.okButton);
            this.panel1.Controls.Add(this.cancelButton);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // abortButton
            // 
            this.abortButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
            resources.ApplyResources(this.abortButton, "abortButton");
            this.abortButton.Name = "abortButton";
            this.abortButton.UseVisualStyleBackColor = true;
            // 
            // retryButton
            // 
            this.retryButton.DialogResult = System.Windows.Forms.DialogResult.Retry;
            resources.ApplyResources(this.retryButton, "retryButton");
            this.retryButton.Name = "retryButton";
            this.retryButton.UseVisualStyleBackColor = true;
            // 
            // ignoreButton
            // 
            this.ignoreButton.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            resources.ApplyResources(this.ignoreButton, "ignoreButton");
            this.ignoreButton.Name = "ignoreButton";
            this.ignoreButton.UseVisualStyleBackColor = true;
            // 
            // yesButton
            // 
            this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            resources.ApplyResources(this.yesButton, "yesButton");
            this.yesButton.Name = "yesButton";
            this.yesButton.UseVisualStyleBackColor = true;
            // 
            // noButton
            // 
            this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;
            resources.ApplyResources(this.noButton, "noButton");
            this.noButton.Name = "noButton";
            this.noButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // checkBox
            // 
            resources.ApplyResources(this.checkBox, "checkBox");
            this.checkBox.Name = "checkBox";
            this.checkBox.UseVisualStyleBackColor = true;
            // 
            // richTextBox1
            // 
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBox1.ContextMenuStrip = this.richTextBoxContextMenuStrip;
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.LinkClicked += new LinkClickedEventHandler(this.richTextBox1_LinkClicked);
            this.richTextBox1.SelectionChanged += new EventHandler(this.richTextBox1_SelectionChanged);
            // 
            // richTextBoxContextMenuStrip
            // 
            this.richTextBoxContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem1,
            this.toolStripSeparator1,
            this.selectAllToolStripMenuItem});
            this.richTextBoxContextMenuStrip.Name = "richTextBoxContextMenuStrip";
            resources.ApplyResources(this.richTextBoxContextMenuStrip, "richTextBoxContextMenuStrip");
            // 
            // copyToolStripMenuItem1
            // 
            this.copyToolStripMenuItem1.Name = "copyToolStripMenuItem1";
            resources.ApplyResources(this.copyToolStripMenuItem1, "copyToolStripMenuItem1");
            this.copyToolStripMenuItem1.Click += new EventHandler(this.copyToolStripMenuItem1_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            resources.ApplyResources(this.selectAllToolStripMenuItem, "selectAllToolStripMenuItem");
            this.selectAllToolStripMenuItem.Click += new EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // StringInputForm
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.inputTextBox);
            this.Controls.Add(this.checkBox);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.richTextBox1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StringInputForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Activated += new EventHandler(this.StringInputDialog_Activated);
            this.panel1.ResumeLayout(false);
            this.richTextBoxContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region Instance Variables

        /// <summary>
        /// Designer-created controls; ObjectInvariant requires each to be non-null after
        /// construction.
        /// </summary>
        [NotNull]
        private System.Windows.Forms.Label label1;

        [NotNull]
        private System.Windows.Forms.TextBox inputTextBox;

        [NotNull]
        private System.Windows.Forms.Panel panel1;

        [NotNull]
        private System.Windows.Forms.Button cancelButton;

        [NotNull]
        private System.Windows.Forms.Button okButton;

        [NotNull]
        private System.Windows.Forms.Button abortButton;

        [NotNull]
        private System.Windows.Forms.Button retryButton;

        [NotNull]
        private System.Windows.Forms.Button ignoreButton;

        [NotNull]
        private System.Windows.Forms.Button yesButton;

        [NotNull]
        private System.Windows.Forms.Button noButton;

        [NotNull]
        private System.Windows.Forms.CheckBox checkBox;

        [NotNull]
        private System.Windows.Forms.RichTextBox richTextBox1;

        [NotNull]
        private System.Windows.Forms.ContextMenuStrip richTextBoxContextMenuStrip;
        [NotNull]
        private ToolStripMenuItem copyToolStripMenuItem1;
        [NotNull]
        private ToolStripSeparator toolStripSeparator1;
        [NotNull]
        private ToolStripMenuItem selectAllToolStripMenuItem;

        /// <summary>
        /// Owns components created with it, here the context menu strip, and is disposed in
        /// Dispose.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components = null;

        #endregion

        #endregion
    }
}
