/*
 * Binds a set of radio buttons, text boxes and enum combo boxes two ways to the CertificateQuery
 * of an X509CertificateTokenInfo. Assigning the token info subscribes to its PropertyChanged and
 * calls UpdateControls, which copies the query values into the controls and enables only the group
 * that matches the selected source type. Each control's change handler writes its value back into
 * the query. Two flags, _inPropertyChanged and _inControlChanged, keep the two directions from
 * feeding each other: handlers do nothing while the controls are being filled from the model, and
 * UpdateControls leaves the controls alone while a handler is writing to the model.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.IdentityModel;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Security;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.IdentityModel
{
// ReSharper disable once RedundantNameQualifier for code-behinds of Control-derived classes, the namespace IS required to make VS Designer happy :-(
#region Class X509CertificateTokenInfoControl

/// <summary>
/// A control to specify an X509 certificate token info element of an EndpointConnectionConfiguration.
/// </summary>
[DesignableAttribute]
[DisplayName("X509 Certificate Token Info Control")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
internal class X509CertificateTokenInfoControl : UserControl
{
// 'private' instead of 'protected', so that Visual Studio Designer can display the class nicely.
// NOTE: +(Context) We assume that the event handlers do not throw exceptions (and all those reachable from it do not either).

    #region Construction

    /// <summary>
    /// Constructs the object.
    /// </summary>
    public X509CertificateTokenInfoControl()
    {
        // Must run first, because the controls are created here and the property assignment below
        // reaches UpdateControls, which reads and writes every one of them.
        InitializeComponent();

        // Preserve initial size for serialization purposes.
        _initialSize = Size;

        // Runs after InitializeComponent, because passwordTextBox is created there.
        passwordTextBox.AddEyeButton();

        // Try to re-initialize it, though it is probably already known by the form's Designer
        X509CertificateTokenInfo = DefaultX509CertificateTokenInfo;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the default X.509 certificate token info.
    /// </summary>
    [NotNull]
    protected static X509CertificateTokenInfo DefaultX509CertificateTokenInfo
    {
        // ShouldSerializeX509CertificateTokenInfo compares the current value with this one using
        // !=, so only a different value is persisted by the designer.
        get { return X509CertificateTokenInfo.NotConfigured; }
    }

    /// <summary>
    /// Gets or sets the elements to configure.
    /// </summary>
    [Description("A token info represented by an X.509 certificate.")]
    [DisplayName("X509 Certificate Token Info")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public X509CertificateTokenInfo X509CertificateTokenInfo
    {
        // Never null after construction, because the constructor assigns the default and the
        // setter rejects null; ObjectInvariant checks exactly this.
        get { return _x509CertificateTokenInfo; }
        set
        {
            // Matches the InvalidValue attribute above, which declares that null must raise
            // ArgumentNullException.
            if (value == null)
                throw new ArgumentNullException("value");
            // Reassigning the same instance returns early, so the handler is not subscribed twice
            // and no redundant refresh runs. A different instance that compares equal still goes
            // through the full path.
            if (ReferenceEquals(value, _x509CertificateTokenInfo))
                return;
            // Null only on the first assignment from the constructor. Otherwise the old instance
            // is unsubscribed so it stops driving this control.
            if (_x509CertificateTokenInfo != null)
                _x509CertificateTokenInfo.PropertyChanged -= X509CertificateTokenInfoOnPropertyChanged;
            _x509CertificateTokenInfo = value;
            _x509CertificateTokenInfo.PropertyChanged += X509CertificateTokenInfoOnPropertyChanged;
            // Refreshes the controls immediately, so they show the new instance without waiting
            // for a PropertyChanged.
            UpdateControls();
        }
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Updates the control contents.
    /// </summary>
    protected void UpdateControls()
    {
        // At most one of these three flags is true. If SourceTypes holds any other value, all
        // three radio buttons are cleared and both groups below are disabled.
        bool noneChecked = (X509CertificateTokenInfo.CertificateQuery.SourceTypes == CertificateSourceTypes.None);
        bool fileChecked = (X509CertificateTokenInfo.CertificateQuery.SourceTypes == CertificateSourceTypes.File);
        bool pkiStoreChecked = (X509CertificateTokenInfo.CertificateQuery.SourceTypes == CertificateSourceTypes.PkiStore);

        // Skipped while a handler is writing a control's value into the query, so that control is
        // not written back into mid-change.
        if (! _inControlChanged)
        {
            try
            {
                // Setting Text, Checked and Value below raises the controls' change events; this
                // flag makes those handlers return early instead of writing the same values back
                // into the query.
                _inPropertyChanged = true;

                noneRadioButton.Checked = noneChecked;
                fileRadioButton.Checked = fileChecked;
                pkiStoreRadioButton.Checked = pkiStoreChecked;
                fileNameTextBox.Text = X509CertificateTokenInfo.CertificateQuery.FileName;
                passwordTextBox.Text = X509CertificateTokenInfo.CertificateQuery.Password;
                storeLocationEnumComboBox.Value = X509CertificateTokenInfo.CertificateQuery.StoreLocation;
                storeNameEnumComboBox.Value = X509CertificateTokenInfo.CertificateQuery.StoreName;
                pkiFindTypeEnumComboBox.Value = X509CertificateTokenInfo.CertificateQuery.PkiFindType;
                findValueTextBox.Text = X509CertificateTokenInfo.CertificateQuery.FindValue;
            }
            finally
            {
                // Cleared in finally so that an exception cannot leave every handler muted.
                _inPropertyChanged = false;
            }
        }

        // File Group
        bool fileEnabled = fileChecked;
        // The enabled states are applied on every call, even when the refill above was skipped, so
        // they follow the source type also when the change came from a radio button.
        fileNameLabel.Enabled = fileEnabled;
        fileNameTextBox.Enabled = fileEnabled;
        // The chained assignment gives the label and the text box the same state.
        passwordLabel.Enabled = passwordTextBox.Enabled = fileEnabled;

        // Pki Store Group
        bool pkiStoreEnabled = pkiStoreChecked;
        // The PKI store group is enabled only when SourceTypes is PkiStore, mirroring the file
        // group above.
        storeLocationLabel.Enabled = storeLocationEnumComboBox.Enabled = pkiStoreEnabled;
        storeNameLabel.Enabled = storeNameEnumComboBox.Enabled = pkiStoreEnabled;
        pkiFindTypeLabel.Enabled = pkiFindTypeEnumComboBox.Enabled = pkiStoreEnabled;
        findValueLabel.Enabled = findValueTextBox.Enabled = pkiStoreEnabled;
    }

    /// <summary>
    /// Resets the <see cref="UserControl.Size"/> property to its default value.
    /// </summary>
    protected void ResetSize()
    {
        // Restores the size recorded after InitializeComponent; together with ShouldSerializeSize
        // this forms the designer's reset and persist pair for Size.
        this.Size = _initialSize;
    }

    /// <summary>
    /// Determines whether the <see cref="UserControl.Size"/> property should be persisted.
    /// </summary>
    protected bool ShouldSerializeSize()
    {
        // The size is persisted only when it differs from the initial size.
        return this.Size != _initialSize;
    }

    #endregion

    #region Event Handlers

    private void fileNameButton_Click([NotNull] object sender, [NotNull] EventArgs e)
    {
        // Seeds the dialog with the current text so browsing starts from the existing path.
        openFileDialog1.FileName = fileNameTextBox.Text;
        // If the dialog is cancelled, the text and the query stay unchanged.
        if (openFileDialog1.ShowDialog() != DialogResult.OK)
            return;
        // Setting Text raises fileNameTextBox_TextChanged, and that handler is what stores the
        // chosen path in the query.
        fileNameTextBox.Text = openFileDialog1.FileName;
    }

    private void fileNameTextBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        // Returns early while UpdateControls is filling the controls from the model, so a refresh
        // does not write back.
        if (_inPropertyChanged)
            return;

        try
        {
            _inControlChanged = true;
            // Stores an empty string instead of null.
            X509CertificateTokenInfo.CertificateQuery.FileName = fileNameTextBox.Text ?? "";
        }
        finally
        {
            _inControlChanged = false;
        }
    }

    private void fileRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        if (_inPropertyChanged)
            return;

        try
        {
            _inControlChanged = true;
            // CheckedChanged fires for both the button that becomes checked and the one that
            // becomes unchecked. Only the checked one writes, so switching from None to File sets
            // SourceTypes once, to File.
            if (fileRadioButton.Checked)
                X509CertificateTokenInfo.CertificateQuery.SourceTypes = CertificateSourceTypes.File;
        }
        finally
        {
            _inControlChanged = false;
        }
    }

    private void findValueTextBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        if (_inPropertyChanged)
            return;

        try
        {
            _inControlChanged = true;
            X509CertificateTokenInfo.CertificateQuery.FindValue = findValueTextBox.Text ?? "";
        }
        finally
        {
            _inControlChanged = false;
        }
    }

    private void noneRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        if (_inPropertyChanged)
            return;

        try
        {
            _inControlChanged = true;
            if (noneRadioButton.Checked)
                X509CertificateTokenInfo.CertificateQuery.SourceTypes = CertificateSourceTypes.None;
        }
        finally
        {
            _inControlChanged = false;
        }
    }

    /// <summary>
    /// Invoked by reflection rather than from this class; it requires the token info field to be
    /// non-null.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Invariant.Require(_x509CertificateTokenInfo != null);
    }

    private void passwordTextBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        if (_inPropertyChanged)
            return;

        try
        {
            _inControlChanged = true;
            X509CertificateTokenInfo.CertificateQuery.Password = passwordTextBox.Text ?? "";
        }
        finally
        {
            _inControlChanged = false;
        }
    }

    private void pkiFindTypeEnumComboBox_ValueChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        if (_inPropertyChanged)
            return;

        try
        {
            _inControlChanged = true;
            // The combo box's Value is an object and is unboxed into the enum type given by the
            // box's EnumTypeName.
            X509CertificateTokenInfo.CertificateQuery.PkiFindType = (PkiFindType) pkiFindTypeEnumComboBox.Value;
        }
        finally
        {
            _inControlChanged = false;
        }
    }

    private void pkiStoreRadioButton_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        if (_inPropertyChanged)
            return;

        try
        {
            _inControlChanged = true;
            if (pkiStoreRadioButton.Checked)
                X509CertificateTokenInfo.CertificateQuery.SourceTypes = CertificateSourceTypes.PkiStore;
        }
        finally
        {
            _inControlChanged = false;
        }
    }

    private void storeLocationEnumComboBox_ValueChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        if (_inPropertyChanged)
            return;

        try
        {
            _inControlChanged = true;
            X509CertificateTokenInfo.CertificateQuery.StoreLocation = (PkiStoreLocation) storeLocationEnumComboBox.Value;
        }
        finally
        {
            _inControlChanged = false;
        }
    }

    private void storeNameEnumComboBox_ValueChanged([NotNull] object sender, [NotNull] EventArgs e)
    {
        if (_inPropertyChanged)
            return;

        try
        {
            _inControlChanged = true;
            X509CertificateTokenInfo.CertificateQuery.StoreName = (PkiStoreName) storeNameEnumComboBox.Value;
        }
        finally
        {
            _inControlChanged = false;
        }
    }

    /// <summary>
    /// Raised by the bound token info. The flag mutes the control handlers while UpdateControls
    /// pushes the model's values into the controls.
    /// </summary>
    private void X509CertificateTokenInfoOnPropertyChanged([NotNull] object sender,
        [NotNull] PropertyChangedEventArgs e)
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

    #endregion

    #region Private Methods

    /// <summary>
    /// Designer reset method, found by its name, for the X509CertificateTokenInfo property.
    /// </summary>
    private void ResetX509CertificateTokenInfo()
    {
        X509CertificateTokenInfo = DefaultX509CertificateTokenInfo;
    }

    /// <summary>
    /// Designer serialization check paired with ResetX509CertificateTokenInfo.
    /// </summary>
    private bool ShouldSerializeX509CertificateTokenInfo()
    {
        return X509CertificateTokenInfo != DefaultX509CertificateTokenInfo;
    }

    #endregion

    #region Protected Overridden Methods

    /// <summary>
    /// Releases the unmanaged resources used by the control and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">
    /// <b>true</b> to release both the managed and unmanaged resources;
    /// <b>false</b> to release only the unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        // InitializeComponent here never assigns components, so this branch runs only if it is set
        // elsewhere.
        if (disposing && (components != null))
            components.Dispose();
        base.Dispose(disposing);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Required method for Designer support; do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(X509CertificateTokenInfoControl));
        passwordLabel = new System.Windows.Forms.Label();
        fileNameLabel = new System.Windows.Forms.Label();
        fileNameButton = new System.Windows.Forms.Button();
        passwordTextBox = new System.Windows.Forms.TextBox();
        fileNameTextBox = new System.Windows.Forms.TextBox();
        openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
        noneRadioButton = new System.Windows.Forms.RadioButton();
        fileRadioButton = new System.Windows.Forms.RadioButton();
        pkiStoreRadioButton = new System.Windows.Forms.RadioButton();
        storeLocationLabel = new System.Windows.Forms.Label();
        storeLocationEnumComboBox = new BriviNex.BaseLib.Forms.Common.EnumComboBox();
        storeNameLabel = new System.Windows.Forms.Label();
        storeNameEnumComboBox = new BriviNex.BaseLib.Forms.Common.EnumComboBox();
        pkiFindTypeLabel = new System.Windows.Forms.Label();
        pkiFindTypeEnumComboBox = new BriviNex.BaseLib.Forms.Common.EnumComboBox();
        findValueTextBox = new System.Windows.Forms.TextBox();
        findValueLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // passwordLabel
        // 
        resources.ApplyResources(this.passwordLabel, "passwordLabel");
        this.passwordLabel.Name = "passwordLabel";
        // 
        // fileNameLabel
        // 
        resources.ApplyResources(this.fileNameLabel, "fileNameLabel");
        this.fileNameLabel.Name = "fileNameLabel";
        // 
        // fileNameButton
        // 
        resources.ApplyResources(this.fileNameButton, "fileNameButton");
        this.fileNameButton.Name = "fileNameButton";
        this.fileNameButton.UseVisualStyleBackColor = true;
        this.fileNameButton.Click += new System.EventHandler(this.fileNameButton_Click);
        // 
        // passwordTextBox
        // 
        resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
        this.passwordTextBox.Name = "passwordTextBox";
        this.passwordTextBox.UseSystemPasswordChar = true;
        this.passwordTextBox.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
        // 
        // fileNameTextBox
        // 
        resources.ApplyResources(this.fileNameTextBox, "fileNameTextBox");
        this.fileNameTextBox.Name = "fileNameTextBox";
        this.fileNameTextBox.TextChanged += new System.EventHandler(this.fileNameTextBox_TextChanged);
        // 
        // openFileDialog1
        // 
        this.openFileDialog1.CheckFileExists = false;
        this.openFileDialog1.CheckPathExists = false;
        this.openFileDialog1.DefaultExt = "cer";
        resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
        // 
        // noneRadioButton
        // 
        resources.ApplyResources(this.noneRadioButton, "noneRadioButton");
        this.noneRadioButton.Name = "noneRadioButton";
        this.noneRadioButton.TabStop = true;
        this.noneRadioButton.UseVisualStyleBackColor = true;
        this.noneRadioButton.CheckedChanged += new System.EventHandler(this.noneRadioButton_CheckedChanged);
        // 
        // fileRadioButton
        // 
        resources.ApplyResources(this.fileRadioButton, "fileRadioButton");
        this.fileRadioButton.Name = "fileRadioButton";
        this.fileRadioButton.TabStop = true;
        this.fileRadioButton.UseVisualStyleBackColor = true;
        this.fileRadioButton.CheckedChanged += new System.EventHandler(this.fileRadioButton_CheckedChanged);
        // 
        // pkiStoreRadioButton
        // 
        resources.ApplyResources(this.pkiStoreRadioButton, "pkiStoreRadioButton");
        this.pkiStoreRadioButton.Name = "pkiStoreRadioButton";
        this.pkiStoreRadioButton.TabStop = true;
        this.pkiStoreRadioButton.UseVisualStyleBackColor = true;
        this.pkiStoreRadioButton.CheckedChanged += new System.EventHandler(this.pkiStoreRadioButton_CheckedChanged);
        // 
        // storeLocationLabel
        // 
        resources.ApplyResources(this.storeLocationLabel, "storeLocationLabel");
        this.storeLocationLabel.Name = "storeLocationLabel";
        // 
        // storeLocationEnumComboBox
        // 
        this.storeLocationEnumComboBox.EnumTypeName = "BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiStoreLocation, BriviNex.Ba" +
    "seLib";
        resources.ApplyResources(this.storeLocationEnumComboBox, "storeLocationEnumComboBox");
        this.storeLocationEnumComboBox.Name = "storeLocationEnumComboBox";
        this.storeLocationEnumComboBox.Value = null;
        this.storeLocationEnumComboBox.ValueChanged += new System.EventHandler(this.storeLocationEnumComboBox_ValueChanged);
        // 
        // storeNameLabel
        // 
        resources.ApplyResources(this.storeNameLabel, "storeNameLabel");
        this.storeNameLabel.Name = "storeNameLabel";
        // 
        // storeNameEnumComboBox
        // 
        this.storeNameEnumComboBox.EnumTypeName = "BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiStoreName, BriviNex.BaseLib" +
    "";
        resources.ApplyResources(this.storeNameEnumComboBox, "storeNameEnumComboBox");
        this.storeNameEnumComboBox.Name = "storeNameEnumComboBox";
        this.storeNameEnumComboBox.Value = null;
        this.storeNameEnumComboBox.ValueChanged += new System.EventHandler(this.storeNameEnumComboBox_ValueChanged);
        // 
        // pkiFindTypeLabel
        // 
        resources.ApplyResources(this.pkiFindTypeLabel, "pkiFindTypeLabel");
        this.pkiFindTypeLabel.Name = "pkiFindTypeLabel";
        // 
        // pkiFindTypeEnumComboBox
        // 
        this.pkiFindTypeEnumComboBox.EnumTypeName = "BriviNex.BaseLib.Security.Cryptography.PkiCertificates.PkiFindType, BriviNex.BaseLib" +
    "";
        resources.ApplyResources(this.pkiFindTypeEnumComboBox, "pkiFindTypeEnumComboBox");
        this.pkiFindTypeEnumComboBox.Name = "pkiFindTypeEnumComboBox";
        this.pkiFindTypeEnumComboBox.Value = null;
        this.pkiFindTypeEnumComboBox.ValueChanged += new System.EventHandler(this.pkiFindTypeEnumComboBox_ValueChanged);
        // 
        // findValueTextBox
        // 
        resources.ApplyResources(this.findValueTextBox, "findValueTextBox");
        this.findValueTextBox.Name = "findValueTextBox";
        this.findValueTextBox.TextChanged += new System.EventHandler(this.findValueTextBox_TextChanged);
        // 
        // findValueLabel
        // 
        resources.ApplyResources(this.findValueLabel, "findValueLabel");
        this.findValueLabel.Name = "findValueLabel";
        // 
        // X509CertificateTokenInfoControl
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.findValueLabel);
        this.Controls.Add(this.findValueTextBox);
        this.Controls.Add(this.pkiFindTypeEnumComboBox);
        this.Controls.Add(this.pkiFindTypeLabel);
        this.Controls.Add(this.storeNameEnumComboBox);
        this.Controls.Add(this.storeNameLabel);
        this.Controls.Add(this.storeLocationEnumComboBox);
        this.Controls.Add(this.storeLocationLabel);
        this.Controls.Add(this.pkiStoreRadioButton);
        this.Controls.Add(this.fileRadioButton);
        this.Controls.Add(this.noneRadioButton);
        this.Controls.Add(this.passwordLabel);
        this.Controls.Add(this.fileNameLabel);
        this.Controls.Add(this.fileNameButton);
        this.Controls.Add(this.passwordTextBox);
        this.Controls.Add(this.fileNameTextBox);
        this.Name = "X509CertificateTokenInfoControl";
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    #region Private Fields

    /// <summary>
    /// True while a control handler is writing into the query; UpdateControls then updates only the
    /// enabled states.
    /// </summary>
    private bool _inControlChanged;
    /// <summary>
    /// The control's size right after InitializeComponent; used as the default for ResetSize and
    /// ShouldSerializeSize.
    /// </summary>
    private readonly System.Drawing.Size _initialSize;
    /// <summary>
    /// True while the controls are being filled from the model; every control handler returns early
    /// when it is set.
    /// </summary>
    private bool _inPropertyChanged;

    /// <summary>
    /// The bound token info; the setter swaps its PropertyChanged subscription whenever this field
    /// changes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private X509CertificateTokenInfo _x509CertificateTokenInfo;

    [CanBeNull]
    private System.ComponentModel.IContainer components;

    [NotNull]
    private System.Windows.Forms.Label passwordLabel;
    [NotNull]
    private System.Windows.Forms.Label fileNameLabel;
    [NotNull]
    private System.Windows.Forms.Button fileNameButton;
    [NotNull]
    private System.Windows.Forms.TextBox passwordTextBox;
    [NotNull]
    private System.Windows.Forms.TextBox fileNameTextBox;
    /// <summary>
    /// Configured with CheckFileExists and CheckPathExists off, so a path that does not exist yet
    /// can be chosen; the default extension is cer.
    /// </summary>
    [NotNull]
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    [NotNull]
    private System.Windows.Forms.RadioButton noneRadioButton;
    [NotNull]
    private System.Windows.Forms.RadioButton fileRadioButton;
    [NotNull]
    private System.Windows.Forms.RadioButton pkiStoreRadioButton;
    [NotNull]
    private System.Windows.Forms.Label storeLocationLabel;
    /// <summary>
    /// Bound through EnumTypeName to PkiStoreLocation; its Value starts as null until
    /// UpdateControls sets it.
    /// </summary>
    [NotNull]
    private BriviNex.BaseLib.Forms.Common.EnumComboBox storeLocationEnumComboBox;
    [NotNull]
    private System.Windows.Forms.Label storeNameLabel;
    [NotNull]
    private BriviNex.BaseLib.Forms.Common.EnumComboBox storeNameEnumComboBox;
    [NotNull]
    private System.Windows.Forms.Label pkiFindTypeLabel;
    [NotNull]
    private BriviNex.BaseLib.Forms.Common.EnumComboBox pkiFindTypeEnumComboBox;
    [NotNull]
    private System.Windows.Forms.TextBox findValueTextBox;
    [NotNull]
    private System.Windows.Forms.Label findValueLabel;

    #endregion

}
#endregion

}
