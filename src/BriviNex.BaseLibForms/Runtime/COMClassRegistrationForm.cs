using System;
using System.ComponentModel;
using System.Diagnostics; // DebuggerBrowsable, ...
using System.Drawing; // Size
using System.Globalization; // CultureInfo
using System.Runtime.InteropServices; // ComVisible
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;


namespace BriviNex.BaseLib.Forms.Runtime
{
    /// <summary>
    /// Represents a Windows form that displays registration data of a COM class.
    /// </summary>
    [ComVisible(false)]
    [Designable]
    [DisplayName("COM Class Registration Form")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class ComClassRegistrationForm : Form
    {
        /// <summary>
        /// Starts false to match DefaultValue(false); the form therefore shows its plain title
        /// until ReadOnly is first set to true.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _readOnly;


        // Initial (design-time) values (will be restored by ResetXxx methods)
        [CanBeNull] private readonly IButtonControl _initialCancelButton;
        private readonly bool _initialMaximizeBox;
        private readonly bool _initialMinimizeBox;
        private readonly Size _initialMinimumSize;
        private readonly bool _initialShowIcon;
        [CanBeNull] private readonly string _initialText;

        [CanBeNull] private IContainer components;
        [NotNull] private Label clsidLabel;
        [NotNull] private TextBox clsidTextBox;
        [NotNull] private Label progIdLabel;
        [NotNull] private TextBox progIdTextBox;
        [NotNull] private Label versionIndependentProgIdLabel;
        [NotNull] private TextBox versionIndependentProgIdTextBox;
        [NotNull] private Button cancelButton;


        /// <summary>
        /// The constructor.
        /// </summary>
        public ComClassRegistrationForm()
        {
            // This must run before the values below are captured, so they hold the designed
            // settings, with MaximizeBox, MinimizeBox and ShowIcon all false.
            InitializeComponent();

            // Memorize initial property values
            _initialCancelButton = CancelButton;
            _initialMaximizeBox = MaximizeBox;
            _initialMinimizeBox = MinimizeBox;
            _initialMinimumSize = MinimumSize;
            _initialShowIcon = ShowIcon;
            // This is captured before ReadOnly can change, so the saved title is always the plain
            // one that OnReadOnlyChange formats from.
            _initialText = Text;
        }

        /// <summary>
        /// Specifies the button control that is clicked when the user presses the ESC key.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("Cancel Button")]
        [Description("Gets or sets the button control that is clicked when the user presses the ESC key.")]
        [CanBeNull]
        public new IButtonControl CancelButton
        {
            // The base property is hidden only to attach designer attributes; the
            // ResetCancelButton and ShouldSerializeCancelButton pair works with it by name.
            get { return base.CancelButton; }
            set { base.CancelButton = value; }
        }

        /// <summary>
        /// Gets or sets the CLSID of a COM class.
        /// </summary>
        [DefaultValue(typeof(Guid), "00000000-0000-0000-0000-000000000000")]
        [DisplayName("CLSID")]
        [Description("A globally unique identifier that identifies a COM class object.")]
        public Guid Clsid
        {
            get
            {
                string clsidText = clsidTextBox.Text;
                // Empty text, or any other text that is not a GUID, means Guid.Empty. The box is
                // editable unless ReadOnly is set, so a user can type such text.
                return Guid.TryParse(clsidText, out Guid clsid) ? clsid : Guid.Empty;
            }
            // The "B" format adds braces, so Guid.Empty is shown as
            // {00000000-0000-0000-0000-000000000000} rather than as empty text, and it still
            // parses back to Guid.Empty.
            set => clsidTextBox.Text = value.ToString("B");
        }

        /// <summary>
        /// Specifies whether the MaximizeBox button is shown on the form.
        /// </summary>
        [Category("Window Style")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("Maximize Box")]
        [Description("Gets or sets a value indicating whether the Maximize button is displayed in the caption bar of the form.")]
        public new bool MaximizeBox
        {
            get { return base.MaximizeBox; }
            set { base.MaximizeBox = value; }
        }

        /// <summary>
        /// Specifies whether the MinimizeBox button is shown on the form.
        /// </summary>
        [Category("Window Style")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("Minimize Box")]
        [Description("Gets or sets a value indicating whether the Minimize button is displayed in the caption bar of the form.")]
        public new bool MinimizeBox
        {
            get { return base.MinimizeBox; }
            set { base.MinimizeBox = value; }
        }

        /// <summary>
        /// Gets or sets the value of the ProgId.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue("")]
        [DisplayName("ProgID")]
        [Description("A programmatic identifier (ProgID) that can be associated with a CLSID.")]
        [NotNull]
        public string ProgId
        {
            // The null fallback keeps the NotNull contract whatever Text returns.
            get { return progIdTextBox.Text ?? ""; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                progIdTextBox.Text = value;
            }
        }

        /// <summary>
        /// Specifies whether the controls on the form are read-only.
        /// </summary>
        [DefaultValue(false)]
        [Description("Determines whether the controls on the form are read-only.")]
        [DisplayName("Read-Only")]
        public bool ReadOnly
        {
            get
            {
                return _readOnly;
            }
            set
            {
                bool oldValue = _readOnly;
                _readOnly = value;

                // The handler runs only on a real change, so setting the same value again, for
                // example false on a new form, leaves the title and boxes untouched.
                if (_readOnly != oldValue)
                {
                    OnReadOnlyChange(oldValue);
                }
            }
        }

        /// <summary>
        /// Specifies whether the icon is shown in the upper left-hand corner of the form.
        /// </summary>
        [Category("Window Style")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("Show Icon")]
        [Description("Gets or sets a value indicating whether an icon is displayed in the caption bar of the form.")]
        public new bool ShowIcon
        {
            get { return base.ShowIcon; }
            set { base.ShowIcon = value; }
        }

        /// <summary>
        /// Gets or sets the value of the version-independent ProgId.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [DefaultValue("")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DisplayName("Version-independent ProgID")]
        [Description("Used to determine the latest version of an object application.")]
        [NotNull]
        public string VersionIndependentProgId
        {
            get { return versionIndependentProgIdTextBox.Text ?? ""; }
            set
            {
                Always.RequiresNotNull(value, nameof(value));
                versionIndependentProgIdTextBox.Text = value;
            }
        }

        /// <summary>
        /// Called when <c>ReadOnly</c> property value changes.
        /// </summary>
        /// <param name="oldValue">Old value.</param>
        protected virtual void OnReadOnlyChange(bool oldValue)
        {
            // The title is always built from the initial title, never the current one, so
            // switching read-only on and off repeatedly cannot nest the format. Switching it off
            // restores the initial title, which may be null.
            string newText = ReadOnly
                ? String.Format(CultureInfo.CurrentCulture, Resource1.ComClassRegistrationForm_ReadOnlyTitleFormat, _initialText ?? "")
                : _initialText;
            Text = newText;
            // A read-only TextBox still lets the user select and copy its text.
            clsidTextBox.ReadOnly = ReadOnly;
            progIdTextBox.ReadOnly = ReadOnly;
            versionIndependentProgIdTextBox.ReadOnly = ReadOnly;
        }

        #region Value persistence methods

        /// <summary>
        /// Resets the <c>CancelButton</c> property.
        /// </summary>
        protected void ResetCancelButton()
        {
            // The Reset and ShouldSerialize pairs use the values captured in the constructor
            // rather than fixed constants, so the defaults follow whatever InitializeComponent
            // set.
            CancelButton = _initialCancelButton;
        }

        /// <summary>
        /// Determines whether the <c>CancelButton</c> property should be persisted.
        /// </summary>
        /// <returns>
        /// True if the <c>CancelButton</c> property should be persisted; false otherwise.
        /// </returns>
        protected bool ShouldSerializeCancelButton()
        {
            return (CancelButton != _initialCancelButton);
        }

        /// <summary>
        /// Resets the <c>MaximizeBox</c> property.
        /// </summary>
        protected void ResetMaximizeBox()
        {
            MaximizeBox = _initialMaximizeBox;
        }

        /// <summary>
        /// Determines whether the <c>MaximizeBox</c> property should be persisted.
        /// </summary>
        /// <returns>
        /// True if the <c>MaximizeBox</c> property should be persisted; false otherwise.
        /// </returns>
        protected bool ShouldSerializeMaximizeBox()
        {
            return (MaximizeBox != _initialMaximizeBox);
        }

        /// <summary>
        /// Resets the <c>MinimizeBox</c> property.
        /// </summary>
        protected void ResetMinimizeBox()
        {
            MinimizeBox = _initialMinimizeBox;
        }

        /// <summary>
        /// Determines whether the <c>MinimizeBox</c> property should be persisted.
        /// </summary>
        /// <returns>
        /// True if the <c>MinimizeBox</c> property should be persisted; false otherwise.
        /// </returns>
        protected bool ShouldSerializeMinimizeBox()
        {
            return (MinimizeBox != _initialMinimizeBox);
        }

        /// <summary>
        /// Resets the <c>MinimumSize</c> property.
        /// </summary>
        protected void ResetMinimumSize()
        {
            MinimumSize = _initialMinimumSize;
        }

        /// <summary>
        /// Determines whether the <c>MinimumSize</c> property should be persisted.
        /// </summary>
        /// <returns>
        /// True if the <c>MinimumSize</c> property should be persisted; false otherwise.
        /// </returns>
        protected bool ShouldSerializeMinimumSize()
        {
            return (MinimumSize != _initialMinimumSize);
        }

        /// <summary>
        /// Resets the <c>ShowIcon</c> property.
        /// </summary>
        protected void ResetShowIcon()
        {
            ShowIcon = _initialShowIcon;
        }

        /// <summary>
        /// Determines whether the <c>ShowIcon</c> property should be persisted.
        /// </summary>
        /// <returns>
        /// True if the <c>ShowIcon</c> property should be persisted; false otherwise.
        /// </returns>
        protected bool ShouldSerializeShowIcon()
        {
            return (ShowIcon != _initialShowIcon);
        }

        /// <summary>
        /// Resets the <c>Text</c> property.
        /// </summary>
        protected void ResetText()
        {
            Text = _initialText;
        }

        /// <summary>
        /// Determines whether the <c>Text</c> property should be persisted.
        /// </summary>
        /// <returns>
        /// True if the <c>Text</c> property should be persisted; false otherwise.
        /// </returns>
        protected bool ShouldSerializeText()
        {
            // While ReadOnly is true the title differs from the initial one, so Text counts as
            // changed and is persisted.
            return (Text != _initialText);
        }

        #endregion

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated code. Layout and captions come from the resources through
        /// ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ComClassRegistrationForm));
            clsidLabel = new Label();
            clsidTextBox = new TextBox();
            progIdLabel = new Label();
            progIdTextBox = new TextBox();
            versionIndependentProgIdLabel = new Label();
            versionIndependentProgIdTextBox = new TextBox();
            cancelButton = new Button();
            SuspendLayout();
            // 
            // clsidLabel
            // 
            resources.ApplyResources(clsidLabel, "clsidLabel");
            clsidLabel.Name = "clsidLabel";
            // 
            // clsidTextBox
            // 
            resources.ApplyResources(clsidTextBox, "clsidTextBox");
            clsidTextBox.Name = "clsidTextBox";
            // 
            // progIdLabel
            // 
            resources.ApplyResources(progIdLabel, "progIdLabel");
            progIdLabel.Name = "progIdLabel";
            // 
            // progIdTextBox
            // 
            resources.ApplyResources(progIdTextBox, "progIdTextBox");
            progIdTextBox.Name = "progIdTextBox";
            // 
            // versionIndependentProgIdLabel
            // 
            resources.ApplyResources(versionIndependentProgIdLabel, "versionIndependentProgIdLabel");
            versionIndependentProgIdLabel.Name = "versionIndependentProgIdLabel";
            // 
            // versionIndependentProgIdTextBox
            // 
            resources.ApplyResources(versionIndependentProgIdTextBox, "versionIndependentProgIdTextBox");
            versionIndependentProgIdTextBox.Name = "versionIndependentProgIdTextBox";
            // 
            // cancelButton
            // 
            resources.ApplyResources(cancelButton, "cancelButton");
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // ComClassRegistrationForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            Controls.Add(cancelButton);
            Controls.Add(versionIndependentProgIdTextBox);
            Controls.Add(versionIndependentProgIdLabel);
            Controls.Add(progIdTextBox);
            Controls.Add(progIdLabel);
            Controls.Add(clsidTextBox);
            Controls.Add(clsidLabel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ComClassRegistrationForm";
            ShowIcon = false;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
