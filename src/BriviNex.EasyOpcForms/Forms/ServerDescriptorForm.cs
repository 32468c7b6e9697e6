/*
 * A Windows Forms dialog with two text fields, one for the machine name and one for the server
 * class, plus a cancel button. After InitializeComponent, the constructor snapshots the window
 * properties the designer code set. Each Reset/ShouldSerialize pair restores or compares against
 * those snapshots rather than against Form's own defaults. MachineName and ServerClass read and
 * write the text boxes directly and refuse null. Changing ReadOnly calls OnReadOnlyChange, which
 * rebuilds the caption from the saved title and toggles both text boxes.
 */
namespace BriviNex.EasyOpc.Forms
{
    #region Using Directives
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Drawing;
    using System.Globalization;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;

    #endregion

    // ReSharper disable RedundantNameQualifier
    // ReSharper disable RedundantOverridenMember
    [Designable, GeneratedTestCategory("OpcClassic")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    internal class ServerDescriptorForm : System.Windows.Forms.Form
    {
        #region Construction

        public ServerDescriptorForm()
        {
            // Must run first: the snapshots below read values assigned here and loaded from
            // resources, and would otherwise hold Form defaults.
            this.InitializeComponent();

            // Remember initial values
            _initialCancelButton = this.CancelButton;
            _initialMaximizeBox = this.MaximizeBox;
            _initialMinimizeBox = this.MinimizeBox;
            _initialMinimumSize = this.MinimumSize;
            _initialShowIcon = this.ShowIcon;
            _initialText = this.Text;
            // _initialTitle turns a null Text into an empty string so the read-only title format
            // never receives null, while _initialText keeps the raw value for ResetText.
            _initialTitle = this.Text ?? "";
        }

        #endregion

        #region Public Properties

        [CanBeNull]
        [Description("Gets or sets the button control that is clicked when the user presses the ESC key.")]
        [SuppressMessage("BriviNex.VSI", "CX5203:PublicPropertiesDesignable")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new System.Windows.Forms.IButtonControl CancelButton
        {
            get { return base.CancelButton; }
            set { base.CancelButton = value; }
        }

        [DefaultValue(""), NotNull]
        [Description("Name of the machine. Determines the computer on which the object is located.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string MachineName
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                // No backing field: the text box is the storage, so text the user types shows
                // through this getter at once.
                return machineNameTextBox.Text;
            }
            // Null throws; an empty string is accepted and clears the box.
            set { ContractUtils.RequiresNotNull(value, "value"); machineNameTextBox.Text = value; }
        }

        [Category("Window Style")]
        [Description("Gets or sets a value indicating whether the Maximize button is displayed in the caption bar of the form.")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new bool MaximizeBox
        {
            get { return base.MaximizeBox; }
            set { base.MaximizeBox = value; }
        }

        [Category("Window Style")]
        [Description("Gets or sets a value indicating whether the Minimize button is displayed in the caption bar of the form.")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new bool MinimizeBox
        {
            get { return base.MinimizeBox; }
            set { base.MinimizeBox = value; }
        }

        /// <summary>
        /// Found by name by the designer's property descriptor, so reset and serialization use the
        /// size captured after InitializeComponent, not Form's default.
        /// </summary>
        protected void ResetMinimumSize()
        {
            this.MinimumSize = _initialMinimumSize;
        }

        protected bool ShouldSerializeMinimumSize()
        {
            return this.MinimumSize != _initialMinimumSize;
        }

        [DefaultValue(false)]
        [Description("Determines whether the controls on this form are read-only.")]
        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                bool oldValue = _readOnly;
                _readOnly = value;
                // The change handler runs only on a real change, so assigning true twice rewrites
                // the caption once.
                if (_readOnly != oldValue)
                    this.OnReadOnlyChange(oldValue);
            }
        }

        [DefaultValue(""), NotNull]
        [Description("Contains ProgID or {CLSID} of the OPC server.")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_ProgID")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public string ServerClass
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<string>();
                return serverClassTextBox.Text;
            }
            // Same rule as MachineName: null is refused, an empty string clears the text box.
            set { ContractUtils.RequiresNotNull(value, "value"); serverClassTextBox.Text = value; }
        }

        [Category("Window Style")]
        [Description("Gets or sets a value indicating whether an icon is displayed in the caption bar of the form.")]
        [SuppressMessage("BriviNex.VSI", "CX5204:DefaultValuePrecludesMethods")]
        public new bool ShowIcon
        {
            get { return base.ShowIcon; }
            set { base.ShowIcon = value; }
        }

        [CanBeNull]
        [Category("Appearance"), Localizable(true), Bindable(true)]
        [System.Runtime.InteropServices.DispId(-517)]
        [Description("The text associated with this control.")]
        [SettingsBindable(true)]
        public override string Text
        {
            // Overridden only as a pass-through to the base property, carrying its own attributes.
            get { return base.Text; }
            set { base.Text = value; }
        }

        protected void ResetCancelButton()
        {
            CancelButton = _initialCancelButton;
        }

        protected bool ShouldSerializeCancelButton()
        {
            // Reference comparison; right after construction CancelButton is the designer's
            // cancelButton, so this returns false until another button is assigned.
            return CancelButton != _initialCancelButton;
        }

        protected void ResetMaximizeBox()
        {
            MaximizeBox = _initialMaximizeBox;
        }

        protected bool ShouldSerializeMaximizeBox()
        {
            return MaximizeBox != _initialMaximizeBox;
        }

        protected void ResetMinimizeBox()
        {
            MinimizeBox = _initialMinimizeBox;
        }

        protected bool ShouldSerializeMinimizeBox()
        {
            return MinimizeBox != _initialMinimizeBox;
        }

        protected void ResetShowIcon()
        {
            ShowIcon = _initialShowIcon;
        }

        protected bool ShouldSerializeShowIcon()
        {
            return ShowIcon != _initialShowIcon;
        }

        protected void ResetText()
        {
            Text = _initialText;
        }

        protected bool ShouldSerializeText()
        {
            // Value comparison of strings; switching ReadOnly on rewrites Text to the formatted
            // read-only title, so this returns true unless that format leaves the title unchanged.
            return Text != _initialText;
        }

        #endregion

        #region Private Methods

        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
            // Code Contracts invariants: after construction the title snapshot and each
            // designer-created control must be non-null.
            Contract.Invariant(_initialTitle != null);
            Contract.Invariant(cancelButton != null);
            Contract.Invariant(machineNameLabel != null);
            Contract.Invariant(machineNameTextBox != null);
            Contract.Invariant(serverClassLabel != null);
            Contract.Invariant(serverClassTextBox != null);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "oldValue")]
        private void OnReadOnlyChange(bool oldValue)
        {
            // Built from _initialTitle rather than the current Text, so toggling true then false
            // restores the original caption instead of nesting formats. Any caption set in between
            // is overwritten.
            string readOnlyTitle = ReadOnly
                ? string.Format(CultureInfo.CurrentCulture, Resource1.ServerDescriptorForm_ReadOnlyTitleFormat, _initialTitle)
                : _initialTitle;
            this.Text = readOnlyTitle;

            // Only the two text boxes become read-only; the cancel button stays active.
            this.machineNameTextBox.ReadOnly = ReadOnly;
            this.serverClassTextBox.ReadOnly = ReadOnly;
        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Snapshots taken once in the constructor and fixed afterwards; they are the baselines for
        /// the Reset/ShouldSerialize methods above.
        /// </summary>
        [CanBeNull] private readonly System.Windows.Forms.IButtonControl _initialCancelButton;
        private readonly bool _initialMinimizeBox;
        private readonly Size _initialMinimumSize;
        private readonly bool _initialMaximizeBox;
        private readonly bool _initialShowIcon;

        [CanBeNull] private readonly string _initialText;
        [NotNull] private readonly string _initialTitle;

        /// <summary>
        /// Kept out of debugger views, which show the ReadOnly property instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool _readOnly;

        #endregion

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            // The container is released only on explicit disposal, not from a finalizer;
            // base.Dispose then disposes the child controls.
            if (disposing)
            {
                if (!ReferenceEquals(components, null))
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and applies localized layout and text from resources; the values
        /// assigned after "$this" is applied override it. CancelButton, MaximizeBox, MinimizeBox
        /// and ShowIcon set here are what the constructor snapshots.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerDescriptorForm));
            this.machineNameLabel = new System.Windows.Forms.Label();
            this.machineNameTextBox = new System.Windows.Forms.TextBox();
            this.serverClassLabel = new System.Windows.Forms.Label();
            this.serverClassTextBox = new System.Windows.Forms.TextBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // machineNameLabel
            //
            resources.ApplyResources(this.machineNameLabel, "machineNameLabel");
            this.machineNameLabel.Name = "machineNameLabel";
            //
            // machineNameTextBox
            //
            resources.ApplyResources(this.machineNameTextBox, "machineNameTextBox");
            this.machineNameTextBox.Name = "machineNameTextBox";
            //
            // serverClassLabel
            //
            resources.ApplyResources(this.serverClassLabel, "serverClassLabel");
            this.serverClassLabel.Name = "serverClassLabel";
            //
            // serverClassTextBox
            //
            resources.ApplyResources(this.serverClassTextBox, "serverClassTextBox");
            this.serverClassTextBox.Name = "serverClassTextBox";
            //
            // cancelButton
            //
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            //
            // ServerDescriptorForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.serverClassTextBox);
            this.Controls.Add(this.serverClassLabel);
            this.Controls.Add(this.machineNameTextBox);
            this.Controls.Add(this.machineNameLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerDescriptorForm";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Null until InitializeComponent creates it; Dispose checks for null before disposing it.
        /// </summary>
        [CanBeNull]
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Assigned only in InitializeComponent; the object invariant requires each control to be
        /// non-null afterwards.
        /// </summary>
        [NotNull] private System.Windows.Forms.Label machineNameLabel;
        [NotNull] private System.Windows.Forms.TextBox machineNameTextBox;
        [NotNull] private System.Windows.Forms.Label serverClassLabel;
        [NotNull] private System.Windows.Forms.TextBox serverClassTextBox;
        [NotNull] private System.Windows.Forms.Button cancelButton;
        #endregion
    }

    /// <summary>
    /// A second empty NamespaceDoc class, declared in this namespace with no members.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
