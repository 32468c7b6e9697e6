using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Forms.Internal;

using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Testing;

// ReSharper disable SuggestBaseTypeForParameter
// ReSharper disable JoinDeclarationAndInitializer
// ReSharper disable RedundantEmptyObjectCreationArgumentList, RedundantEmptyObjectCreationArgumentList
// ReSharper disable CheckNamespace
// ReSharper disable InconsistentNaming
// ReSharper disable AccessToStaticMemberViaDerivedType


// ReSharper disable once CheckNamespace

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    /// Represents the dialog box that contains a richtextbox. 
    /// </summary>
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    internal class StringInputForm : Form
    {
        private const int CP_NOCLOSE_BUTTON = 0x200;

        [CanBeNull]
        private Button _firstButton;
        [CanBeNull]
        private Button _secondButton;
        [CanBeNull]
        private Button _threeButton;
        [CanBeNull]
        private Button _cancelButton;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageBoxDefaultButton _defaultButton;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageBoxButtons _buttons;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MessageBoxIcon _icon;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private bool _inputTextBoxVisible;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] 
        private bool _checkBoxVisible;

        [CanBeNull]
        private readonly IButtonControl _initialAcceptButton;
        private readonly Size _initialMinimumSize;
        private readonly Padding _initialPadding;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components;

        #region Designer-Maintained Controls

        // ReSharper disable InconsistentNaming

        // NOTE: The following controls are required by the Windows Forms Designer.
        // DO NOT EDIT, RENAME OR REMOVE THE FOLLOWING CONTROLS:
        // ReSharper disable NotAccessedField.Local
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private Label        label1;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private TextBox      inputTextBox;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private Panel        panel1;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private Button       cancelButton;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private Button       okButton;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private Button       abortButton;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private Button       retryButton;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private Button       ignoreButton;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private Button       yesButton;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private Button       noButton;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private CheckBox     checkBox;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private RichTextBox  richTextBox1;
        
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private ContextMenuStrip richTextBoxContextMenuStrip;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private ToolStripMenuItem copyToolStripMenuItem1;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private ToolStripSeparator toolStripSeparator1;
        // ReSharper disable once NotNullMemberIsNotInitialized
        [NotNull] private ToolStripMenuItem selectAllToolStripMenuItem;

        #endregion // Designer-Maintained Controls

        #region Constructor

        internal StringInputForm()
        {
            InitializeComponent();
            _initialAcceptButton = AcceptButton;
            _initialMinimumSize = MinimumSize;
            _initialPadding = Padding;
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the RichTextBox Text.
        /// </summary>
        [CanBeNull]
        [LocalizationRequired(true)]
        public string Message
        {
            get { return richTextBox1.Text; }
            set
            {
                richTextBox1.UpdateText(value);
                richTextBox1.SetSizeByText(1, 6, true);

                richTextBox1_SelectionChanged(richTextBox1, EventArgs.Empty);
                CalculateClientSize();
            }
        }

        /// <summary>
        /// Gets or sets the InputTextBox Text.
        /// </summary>
        [CanBeNull]
        [LocalizationRequired(true)]
        public string InputText
        {
            get { return inputTextBox.Text; }
            set { inputTextBox.Text = value; }
        }
        public bool InputTextVisible
        {
            get { return _inputTextBoxVisible; }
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

        /// <summary>
        /// Gets or sets the Label Text.
        /// </summary>
        [CanBeNull]
        [LocalizationRequired(true)]
        public string Label
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        /// <summary>
        /// Gets or sets MessageBoxButtons.
        /// </summary>
        public MessageBoxButtons Buttons
        {
            get { return _buttons; }
            set
            {
                _buttons = value;

                okButton.Visible = _buttons == MessageBoxButtons.OK || _buttons == MessageBoxButtons.OKCancel;
                cancelButton.Visible = _buttons == MessageBoxButtons.OKCancel ||
                                       _buttons == MessageBoxButtons.YesNoCancel ||
                                       _buttons == MessageBoxButtons.RetryCancel;
                abortButton.Visible = _buttons == MessageBoxButtons.AbortRetryIgnore;
                retryButton.Visible = _buttons == MessageBoxButtons.AbortRetryIgnore ||
                                      _buttons == MessageBoxButtons.RetryCancel;
                ignoreButton.Visible = _buttons == MessageBoxButtons.AbortRetryIgnore;
                yesButton.Visible = _buttons == MessageBoxButtons.YesNo || _buttons == MessageBoxButtons.YesNoCancel;
                noButton.Visible = _buttons == MessageBoxButtons.YesNo || _buttons == MessageBoxButtons.YesNoCancel;

                switch (_buttons)
                {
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
                    case MessageBoxButtons.AbortRetryIgnore:
                        _firstButton = abortButton;
                        _secondButton = retryButton;
                        _threeButton = ignoreButton;
                        _cancelButton = abortButton;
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
                }
                SetDefaultButton();
            }
        }

        /// <summary>
        /// Gets or sets CheckBoxChecked.
        /// </summary>
        public bool Checked
        {
            get { return checkBox.Checked; }
            set
            {
                checkBox.Checked = value;
                CheckBoxVisible = true;
            }
        }

        /// <summary>
        /// Gets or sets the CheckBox Text.
        /// </summary>
        [CanBeNull]
        public string CheckBoxText
        {
            get { return checkBox.Text; }
            set
            {
                checkBox.Text = value;
                CheckBoxVisible = true;
            }
        }

        /// <summary>
        /// Gets or sets MessageBoxDefaultButton.
        /// </summary>
        public MessageBoxDefaultButton DefaultButton
        {
            get { return _defaultButton; }
            set
            {
                _defaultButton = value;
                SetDefaultButton();
            }
        }

        /// <summary>
        /// Gets or sets MessageBoxIcon.
        /// </summary>
        public MessageBoxIcon MessageIcon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                CalculateClientSize();
            }
        }

        /// <summary>
        /// Gets or sets the button on the form that is clicked when the user presses the ENTER key.
        /// </summary>
        [CanBeNull]
        [Description("Gets or sets the button on the form that is clicked when the user presses the ENTER key.")]
        public new IButtonControl AcceptButton
        {
            get { return base.AcceptButton; }
            set { base.AcceptButton = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Maximize button is displayed in the caption bar of the form.
        /// </summary>
        [Category("Window Style")]
        [Description("Gets or sets a value indicating whether the Maximize button is displayed in the caption bar of the form.")]
        public new bool MaximizeBox
        {
            get { return base.MaximizeBox; }
            set { base.MaximizeBox = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Minimize button is displayed in the caption bar of the form.
        /// </summary>
        [Category("Window Style")]
        [Description("Gets or sets a value indicating whether the Minimize button is displayed in the caption bar of the form.")]
        public new bool MinimizeBox
        {
            get { return base.MinimizeBox; }
            set { base.MinimizeBox = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the caption bar displays an icon in the
        /// upper left corner of a form.
        /// </summary>
        [Category("Window Style")]
        [Description("Gets or sets a value indicating whether an icon is displayed in the caption bar of the form.")]
        public new bool ShowIcon
        {
            get { return base.ShowIcon; }
            set { base.ShowIcon = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Form is displayed in the Windows taskbar.
        /// </summary>
        [Category("Window Style")]
        [Description("Gets or sets a value indicating whether the form is displayed in the Windows taskbar.")]
        public new bool ShowInTaskbar
        {
            get { return base.ShowInTaskbar; }
            set { base.ShowInTaskbar = value; }
        }

        /// <summary>
        /// Gets or sets the padding within the control.
        /// </summary>
        [Category("Layout")]
        [Description("Gets or sets padding within the control.")]
        [Localizable(true)]
        public new Padding Padding
        {
            get { return base.Padding; }
            set { base.Padding = value; }
        }

        #endregion // Properties

        #region Methods

        [SecuritySafeCritical]
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape && _cancelButton != null)
            {
                _cancelButton.PerformClick();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// CreateParams
        /// </summary>
        protected override CreateParams CreateParams
        {
            [SecuritySafeCritical]
            get
            {
                new SecurityPermission(SecurityPermissionFlag.UnmanagedCode).Demand();
                CreateParams createParams = base.CreateParams;
                if (_cancelButton == null)
                {
                    createParams.ClassStyle |= CP_NOCLOSE_BUTTON;
                }
                return createParams;
            }
        }

        #endregion // Methods

        #region Reset

        /// <summary>
        /// Resets the receiver's property to its default value.
        /// </summary>
        /// <remarks>
        /// The method is used exclusively by property grid at design-time, or by persistence code.
        /// It is not intended to be used directly from client code.
        /// Note that this method is NOT enough to support default value.
        /// You need to have the <see cref="DefaultValueAttribute"/> attribute as well.
        /// </remarks>
        protected void ResetAcceptButton()
        {
            AcceptButton = _initialAcceptButton;
        }

        /// <summary>
        /// Indicates whether the receiver's property should be persisted.
        /// </summary>
        /// <returns>
        /// True if the property value should be persisted (i.e. it is not default); false otherwise.
        /// </returns>
        /// <remarks>
        /// The method is used exclusively by property grid at design-time, or by persistence code.
        /// It is not intended to be used directly from client code.
        /// Note that this method is NOT enough to support default value.
        /// You need to have the <see cref="DefaultValueAttribute"/> attribute as well.
        /// </remarks>
        protected bool ShouldSerializeAcceptButton()
        {
            return ! ReferenceEquals(AcceptButton, _initialAcceptButton);
        }

        /// <summary>
        /// Resets the receiver's property to its default value.
        /// </summary>
        /// <remarks>
        /// The method is used exclusively by property grid at design-time, or by persistence code.
        /// It is not intended to be used directly from client code.
        /// Note that this method is NOT enough to support default value.
        /// You need to have the <see cref="DefaultValueAttribute"/> attribute as well.
        /// </remarks>
        protected void ResetMinimumSize()
        {
            MinimumSize = _initialMinimumSize;
        }

        /// <summary>
        /// Indicates whether the receiver's property should be persisted.
        /// </summary>
        /// <returns>
        /// True if the property value should be persisted (i.e. it is not default); false otherwise.
        /// </returns>
        /// <remarks>
        /// The method is used exclusively by property grid at design-time, or by persistence code.
        /// It is not intended to be used directly from client code.
        /// Note that this method is NOT enough to support default value.
        /// You need to have the <see cref="DefaultValueAttribute"/> attribute as well.
        /// </remarks>
        protected bool ShouldSerializeMinimumSize()
        {
            return ! MinimumSize.Equals(_initialMinimumSize);
        }

        /// <summary>
        /// Resets the receiver's property to its default value.
        /// </summary>
        /// <remarks>
        /// The method is used exclusively by property grid at design-time, or by persistence code.
        /// It is not intended to be used directly from client code.
        /// Note that this method is NOT enough to support default value.
        /// You need to have the <see cref="DefaultValueAttribute"/> attribute as well.
        /// </remarks>
        protected void ResetPadding()
        {
            Padding = _initialPadding;
        }

        /// <summary>
        /// Indicates whether the receiver's property should be persisted.
        /// </summary>
        /// <returns>
        /// True if the property value should be persisted (i.e. it is not default); false otherwise.
        /// </returns>
        /// <remarks>
        /// The method is used exclusively by property grid at design-time, or by persistence code.
        /// It is not intended to be used directly from client code.
        /// Note that this method is NOT enough to support default value.
        /// You need to have the <see cref="DefaultValueAttribute"/> attribute as well.
        /// </remarks>
        protected bool ShouldSerializePadding()
        {
            return  ! Padding.Equals(_initialPadding);
        }
        #endregion // Reset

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
            }
        }

        private void CalculateClientSize()
        {
            int clientWidth = ClientSize.Width;
            int clientHeight = String.IsNullOrEmpty(richTextBox1.Text) ? 0 : richTextBox1.Height;
            clientHeight += label1.Text != null ? label1.Height : 0;
            if (InputTextVisible)
            {
                clientHeight += inputTextBox.Height;
            }
            if (CheckBoxVisible)
            {
                clientHeight += checkBox.Height;
            }
            clientHeight += panel1.Height + Padding.Top + Padding.Bottom;
            ClientSize = new Size(clientWidth, clientHeight);
        }

        #region Event Handling

        private void label1_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            label1.Visible = label1.Text != null;
            CalculateClientSize();
        }

        private void StringInputDialog_Activated([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (InputTextVisible)
            {
                inputTextBox.Focus();
            }
            else
            {
                Button acceptButton = AcceptButton as Button;
                if (acceptButton != null)
                {
                    acceptButton.Focus();
                }
                else
                {
                    panel1.Focus();
                }
            }
        }

        private void selectAllToolStripMenuItem_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            richTextBox1.SelectAll();
            richTextBox1.Focus();
        }

        private void copyToolStripMenuItem1_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ClipboardNoSTA.SetText(richTextBox1.SelectedText);
        }

        private void richTextBox1_SelectionChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            selectAllToolStripMenuItem.Enabled = ! String.Equals(richTextBox1.Text, richTextBox1.SelectedText);
            copyToolStripMenuItem1.Enabled = ! String.IsNullOrEmpty(richTextBox1.SelectedText);
        }

        private void richTextBox1_LinkClicked([NotNull] object sender, [NotNull] LinkClickedEventArgs e)
        {
            if (e.LinkText == null)
            {
                return;
            }
            if (richTextBox1.DetectUrls)
            {
                // The URL was clicked
                InternetUtilities.UserStartProcessOrOpenBrowser(this, e.LinkText, true);
            }
        }

        #endregion // Event Handling

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StringInputForm));
            this.label1 = new System.Windows.Forms.Label();
            this.inputTextBox = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.abortButton = new System.Windows.Forms.Button();
            this.retryButton = new System.Windows.Forms.Button();
            this.ignoreButton = new System.Windows.Forms.Button();
            this.yesButton = new System.Windows.Forms.Button();
            this.noButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.checkBox = new System.Windows.Forms.CheckBox();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.richTextBoxContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.richTextBoxContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.label1.TextChanged += new System.EventHandler(this.label1_TextChanged);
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
            this.richTextBox1.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.richTextBox1_LinkClicked);
            this.richTextBox1.SelectionChanged += new System.EventHandler(this.richTextBox1_SelectionChanged);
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
            this.copyToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem1_Click);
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
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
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
            this.Activated += new System.EventHandler(this.StringInputDialog_Activated);
            this.panel1.ResumeLayout(false);
            this.richTextBoxContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
