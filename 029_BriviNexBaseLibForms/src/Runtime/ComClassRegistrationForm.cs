using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Runtime
{
    /// <summary>
    /// A form for a generic configuration of COM class (DLL, COM object) registration, such as CLSID and ProgID.
    /// </summary>
    /// <exclude/>
    /// <threadsafety instance="false"/>
    [ComVisible(false)]
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable",
        Justification = "Form cannot be derived from BaseComponent.")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class ComClassRegistrationForm : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComClassRegistrationForm"/> class.
        /// </summary>
        public ComClassRegistrationForm()
            : base()
        {
            // Runs before the snapshots below so that they capture the designer's values (no
            // maximize, minimize or icon; cancelButton as CancelButton), not the Form defaults.
            InitializeComponent();

            // These snapshots are the defaults for the Reset and ShouldSerialize methods, so the
            // designer treats the layout set in InitializeComponent as the unchanged state.
            _initialCancelButton = CancelButton;
            _initialMaximizeBox = MaximizeBox;
            _initialMinimizeBox = MinimizeBox;
            _initialMinimumSize = MinimumSize;
            _initialShowIcon = ShowIcon;
            // The caption from resources. OnReadOnlyChange builds the read-only title from it,
            // never from the current Text.
            _initialText = Text;
        }

        /// <summary>
        /// Gets or sets the button control that is clicked when the user presses the ESC key.
        /// </summary>
        [Description("Gets or sets the button control that is clicked when the user presses the ESC key.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable",
            Justification = "Delegated to Form class.")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods",
            Justification = "Control getting is delegated to Form class, while control setting works with default value.")]
        [CanBeNull]
        public new IButtonControl CancelButton
        {
            [DebuggerStepThrough]
            get { return base.CancelButton; }
            [DebuggerStepThrough]
            set { base.CancelButton = value; }
        }

        /// <summary>
        /// Gets or sets a global unique identifier that identifies a COM class object.
        /// </summary>
        [Description("A globally unique identifier that identifies a COM class object.")]
        [DefaultValue(typeof(Guid), "00000000-0000-0000-0000-000000000000")]
        public Guid Clsid
        {
            get
            {
                string text = clsidTextBox.Text;
                // An empty box reads as Guid.Empty. Any other text goes through Guid.Parse, which
                // throws FormatException on text that is not a GUID, for example after a user
                // edit.
                return String.IsNullOrEmpty(text) ? Guid.Empty : Guid.Parse(text);
            }
            // The "B" format wraps the digits in braces, e.g. Guid.Empty becomes
            // "{00000000-0000-0000-0000-000000000000}". Guid.Parse accepts that form, so the value
            // round-trips through the getter.
            set { clsidTextBox.Text = value.ToString("B"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Maximize button is displayed in the caption bar of the form.
        /// </summary>
        [Description("Gets or sets a value indicating whether the Maximize button is displayed in the caption bar of the form.")]
        [Category("Window Style")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods",
            Justification = "Property getting is delegated to Form class, while setting works with default value.")]
        public new bool MaximizeBox
        {
            [DebuggerStepThrough]
            get { return base.MaximizeBox; }
            [DebuggerStepThrough]
            set { base.MaximizeBox = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Minimize button is displayed in the caption bar of the form.
        /// </summary>
        [Description("Gets or sets a value indicating whether the Minimize button is displayed in the caption bar of the form.")]
        [Category("Window Style")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods",
            Justification = "Property getting is delegated to Form class, while setting works with default value.")]
        public new bool MinimizeBox
        {
            [DebuggerStepThrough]
            get { return base.MinimizeBox; }
            [DebuggerStepThrough]
            set { base.MinimizeBox = value; }
        }

        /// <summary>
        /// Gets or sets a programmatic identifier (ProgID) that can be associated with a CLSID (CheckSpelling:ProgID).
        /// </summary>
        [Description("A programmatic identifier (ProgID) that can be associated with a CLSID.")]
        [DefaultValue("")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        public string ProgId
        {
            [return: NotNull]
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                string result = default(string);
                return result;
            }
            [DebuggerStepThrough]
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _readOnly;
        /// <summary>
        /// Determines whether the controls on the form are read-only.
        /// </summary>
        [Description("Determines whether the controls on the form are read-only.")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                // The old value is kept so the change handler runs only on a real transition.
                // Setting the same value again leaves the title and text boxes untouched.
                bool oldValue = _readOnly;
                _readOnly = value;

                if (_readOnly != oldValue)
                {
                    OnReadOnlyChange(oldValue);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether an icon is displayed in the caption bar of the form.
        /// </summary>
        [Description("Gets or sets a value indicating whether an icon is displayed in the caption bar of the form.")]
        [Category("Window Style")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods",
            Justification = "Property getting is delegated to Form class, while setting works with default value.")]
        public new bool ShowIcon
        {
            [DebuggerStepThrough]
            get { return base.ShowIcon; }
            [DebuggerStepThrough]
            set { base.ShowIcon = value; }
        }

        /// <summary>
        /// Gets or sets a value generally used to determine the latest version of an object application.
        /// </summary>
        [Description("Used to determine the latest version of an object application.")]
        [DefaultValue("")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string VersionIndependentProgId
        {
            [return: NotNull]
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                string result = default(string);
                return result;
            }
            [DebuggerStepThrough]
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// Raises the OnReadOnlyChange event.
        /// </summary>
        /// <param name="oldValue">Previous value.</param>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        protected virtual void OnReadOnlyChange(bool oldValue)
        {
            // The title is always formatted from _initialText, so toggling ReadOnly on and off
            // repeatedly never nests the suffix. Leaving read-only mode restores the initial
            // caption and drops any Text set in between. A null initial caption is formatted as an
            // empty string.
            string text = ReadOnly
                ? String.Format(System.Globalization.CultureInfo.CurrentCulture,
                    Resource1.ComClassRegistrationForm_ReadOnlyTitleFormat, _initialText ?? "")
                : _initialText;
            Text = text;
            // All three text boxes follow the flag together. Any added edit field needs the same
            // line here to stay consistent.
            clsidTextBox.ReadOnly = ReadOnly;
            progIdTextBox.ReadOnly = ReadOnly;
            versionIndependentProgIdTextBox.ReadOnly = ReadOnly;
        }

        /// <summary>
        /// Resets the value of <see cref="CancelButton"/>.
        /// </summary>
        protected void ResetCancelButton()
        {
            // Found by the designer through the Reset<Property> naming convention. The default is
            // cancelButton from InitializeComponent, not null.
            CancelButton = _initialCancelButton;
        }

        /// <summary>
        /// Determines whether the <see cref="CancelButton"/> should be serialized.
        /// </summary>
        /// <returns><c>true</c> if the property differs from the default; otherwise <c>false</c>.</returns>
        protected bool ShouldSerializeCancelButton()
        {
            // A reference comparison, so only assigning a different button instance counts as a
            // change.
            return CancelButton != _initialCancelButton;
        }

        /// <summary>
        /// Resets the value of <see cref="MaximizeBox"/>.
        /// </summary>
        protected void ResetMaximizeBox()
        {
            // Restores the designer value (false), not the Form default (true).
            MaximizeBox = _initialMaximizeBox;
        }

        /// <summary>
        /// Determines whether the <see cref="MaximizeBox"/> should be serialized.
        /// </summary>
        /// <returns><c>true</c> if the property differs from the default; otherwise <c>false</c>.</returns>
        protected bool ShouldSerializeMaximizeBox()
        {
            return MaximizeBox != _initialMaximizeBox;
        }

        /// <summary>
        /// Resets the value of <see cref="MinimizeBox"/>.
        /// </summary>
        protected void ResetMinimizeBox()
        {
            MinimizeBox = _initialMinimizeBox;
        }

        /// <summary>
        /// Determines whether the <see cref="MinimizeBox"/> should be serialized.
        /// </summary>
        /// <returns><c>true</c> if the property differs from the default; otherwise <c>false</c>.</returns>
        protected bool ShouldSerializeMinimizeBox()
        {
            return MinimizeBox != _initialMinimizeBox;
        }

        /// <summary>
        /// Resets the value of <see cref="MinimumSize"/>.
        /// </summary>
        protected void ResetMinimumSize()
        {
            // MinimumSize comes from resources, so the captured value is whatever the resource
            // file applies.
            MinimumSize = _initialMinimumSize;
        }

        /// <summary>
        /// Determines whether the <see cref="MinimumSize"/> should be serialized.
        /// </summary>
        /// <returns><c>true</c> if the property differs from the default; otherwise <c>false</c>.</returns>
        protected bool ShouldSerializeMinimumSize()
        {
            return MinimumSize != _initialMinimumSize;
        }

        /// <summary>
        /// Resets the value of <see cref="ShowIcon"/>.
        /// </summary>
        protected void ResetShowIcon()
        {
            ShowIcon = _initialShowIcon;
        }

        /// <summary>
        /// Determines whether the <see cref="ShowIcon"/> should be serialized.
        /// </summary>
        /// <returns><c>true</c> if the property differs from the default; otherwise <c>false</c>.</returns>
        protected bool ShouldSerializeShowIcon()
        {
            return ShowIcon != _initialShowIcon;
        }

        /// <summary>
        /// Resets the value of <see cref="Text"/>.
        /// </summary>
        protected void ResetText()
        {
            Text = _initialText;
        }

        /// <summary>
        /// Determines whether the <see cref="Text"/> should be serialized.
        /// </summary>
        /// <returns><c>true</c> if the property differs from the default; otherwise <c>false</c>.</returns>
        protected bool ShouldSerializeText()
        {
            // An ordinal string comparison. A null initial caption against an empty Text counts as
            // a difference.
            return Text != _initialText;
        }

        /// <summary>
        /// Designer fields are created in InitializeComponent and never reassigned, so they stay
        /// non-null after construction.
        /// </summary>
        [ContractInvariantMethod][UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(cancelButton != null);
            Contract.Invariant(clsidLabel != null);
            Contract.Invariant(clsidTextBox != null);
            Contract.Invariant(progIdLabel != null);
            Contract.Invariant(progIdTextBox != null);
            Contract.Invariant(versionIndependentProgIdLabel != null);
            Contract.Invariant(versionIndependentProgIdTextBox != null);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> if managed resources should be disposed; otherwise, <b>false</b>.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds non-control components. Controls are
            // disposed through the Controls collection by base.Dispose.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            var componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(ComClassRegistrationForm));
            clsidLabel = new System.Windows.Forms.Label();
            clsidTextBox = new System.Windows.Forms.TextBox();
            progIdLabel = new System.Windows.Forms.Label();
            progIdTextBox = new System.Windows.Forms.TextBox();
            versionIndependentProgIdLabel = new System.Windows.Forms.Label();
            versionIndependentProgIdTextBox = new System.Windows.Forms.TextBox();
            cancelButton = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // clsidLabel
            // 
            componentResourceManager.ApplyResources(clsidLabel, "clsidLabel");
            clsidLabel.Name = "clsidLabel";
            // 
            // clsidTextBox
            // 
            componentResourceManager.ApplyResources(clsidTextBox, "clsidTextBox");
            clsidTextBox.Name = "clsidTextBox";
            // 
            // progIdLabel
            // 
            componentResourceManager.ApplyResources(progIdLabel, "progIdLabel");
            progIdLabel.Name = "progIdLabel";
            // 
            // progIdTextBox
            // 
            componentResourceManager.ApplyResources(progIdTextBox, "progIdTextBox");
            progIdTextBox.Name = "progIdTextBox";
            // 
            // versionIndependentProgIdLabel
            // 
            componentResourceManager.ApplyResources(versionIndependentProgIdLabel, "versionIndependentProgIdLabel");
            versionIndependentProgIdLabel.Name = "versionIndependentProgIdLabel";
            // 
            // versionIndependentProgIdTextBox
            // 
            componentResourceManager.ApplyResources(versionIndependentProgIdTextBox, "versionIndependentProgIdTextBox");
            versionIndependentProgIdTextBox.Name = "versionIndependentProgIdTextBox";
            // 
            // cancelButton
            // 
            componentResourceManager.ApplyResources(cancelButton, "cancelButton");
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Name = "cancelButton";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            componentResourceManager.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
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

        [DebuggerBrowsable(DebuggerBrowsableState.Never)][CanBeNull]
        private readonly IButtonControl _initialCancelButton;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _initialMaximizeBox;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _initialMinimizeBox;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Size _initialMinimumSize;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _initialShowIcon;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)][CanBeNull]
        private readonly string _initialText;

        /// <summary>
        /// Disposed in Dispose only when the designer has created it.
        /// </summary>
        [CanBeNull]
        private IContainer components = null;

        [NotNull]
        private Label clsidLabel;
        [NotNull]
        private TextBox clsidTextBox;
        [NotNull]
        private Label progIdLabel;
        [NotNull]
        private TextBox progIdTextBox;
        [NotNull]
        private Label versionIndependentProgIdLabel;
        [NotNull]
        private TextBox versionIndependentProgIdTextBox;
        [NotNull]
        private Button cancelButton;
    }
}
