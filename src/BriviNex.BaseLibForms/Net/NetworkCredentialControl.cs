/*
 * Edits a NetworkCredential2 through three text boxes, for user name, domain and password, and
 * keeps the boxes and the credential object in step in both directions. Assigning
 * NetworkCredential swaps the PropertyChanged subscription to the new object, refills the boxes
 * and raises NetworkCredentialChanged. Typing in a box writes that one field into the current
 * credential object. The two flags _inControlChanged and _inPropertyChanged stop each direction
 * from echoing back into the other. The ShouldSerialize/Reset pairs tell the designer when Size
 * and NetworkCredential differ from their defaults.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Testing;


// ReSharper disable once CheckNamespace
namespace BriviNex.BaseLib.Forms.Net
{

/// <summary>
/// Represents a control that allows user to specify a <see cref="NetworkCredential2"/>.
/// </summary>
[Designable, DisplayName(@"Network Credential Control")]
[ToolboxItem(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
internal class NetworkCredentialControl : UserControl
{

    /// <summary>
    /// _initialSize is captured after InitializeComponent has applied the resource layout, so
    /// ShouldSerializeSize and ResetSize compare against that size. The default credential is
    /// assigned last, through the setter, so the handler is subscribed and the boxes are filled.
    /// </summary>
    public NetworkCredentialControl()
    {
        this.InitializeComponent();
        _initialSize = this.Size;
        this.passwordTextBox.AddEyeButton();

        this.NetworkCredential = DefaultNetworkCredential;
    }

    /// <summary>
    /// Contains credentials for password-based authentication schemes.
    /// </summary>
    [Description(@"Contains credentials for password-based authentication schemes.")]
    [DisplayName(@"Network Credential"), InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public NetworkCredential2 NetworkCredential
    {
        get { return _networkCredential; }
        set
        {
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            // Assigning the same instance again changes nothing, so no refresh and no
            // NetworkCredentialChanged event happen.
            if (ReferenceEquals(value, _networkCredential))
                return;
            // The old field is null only during the constructor's first assignment.
            if (_networkCredential != null)
                _networkCredential.PropertyChanged -= NetworkCredentialOnPropertyChanged;
            _networkCredential = value;
            _networkCredential.PropertyChanged += NetworkCredentialOnPropertyChanged;
            // The boxes are refreshed before the event is raised, so handlers of
            // NetworkCredentialChanged find the text boxes already showing the new values.
            UpdateControls();
            OnNetworkCredentialChanged();
        }
    }

    /// <summary>
    /// Obtains the default value of the <see cref="NetworkCredential" /> property.
    /// </summary>
    [NotNull]
    protected static NetworkCredential2 DefaultNetworkCredential => NetworkCredential2.Empty;

    /// <summary>
    /// Raised when the value of the <see cref="NetworkCredential"/> property changes.
    /// </summary>
    [Description(@"Occurs when the value of the NetworkCredential property changes.")]
    [DisplayName(@"Network Credential Changed")]
    [field: NonSerialized]
    public event System.EventHandler NetworkCredentialChanged;

    /// <summary>
    /// Only replacing the whole object raises this event. Edits to fields inside the current
    /// credential reach the boxes through PropertyChanged but never raise NetworkCredentialChanged.
    /// </summary>
    protected virtual void OnNetworkCredentialChanged()
    {
        NetworkCredentialChanged?.Invoke(this, System.EventArgs.Empty);
    }

    protected void UpdateControls()
    {
        // The refresh is skipped while a TextChanged handler is writing into the credential. For
        // example, typing into the user name box sets UserName, the credential raises
        // PropertyChanged, and this check keeps the box being typed into from having its text
        // reassigned.
        if (!_inControlChanged)
        {
            try
            {
                // While this flag is set, the TextChanged events fired by these assignments return
                // at once instead of writing the same values back into the credential.
                _inPropertyChanged = true;
                this.userNameTextBox.Text = this.NetworkCredential.UserName;
                this.domainTextBox.Text = this.NetworkCredential.Domain;
                this.passwordTextBox.Text = this.NetworkCredential.Password;
            }
            finally
            {
                _inPropertyChanged = false;
            }
        }
    }

    protected void ResetSize()
    {
        this.Size = _initialSize;
    }

    /// <summary>
    /// The designer finds ShouldSerializeSize and ResetSize by name. Size is persisted only when it
    /// differs from the size captured in the constructor.
    /// </summary>
    protected bool ShouldSerializeSize()
    {
        return (this.Size != _initialSize);
    }

    [NotNull]
    private BriviNex.BaseLib.Net.NetworkCredential2 _networkCredential;

    /// <summary>
    /// _inControlChanged is true while a text box is pushing its text into the credential.
    /// _inPropertyChanged is true while the credential's values are being pushed into the boxes.
    /// </summary>
    private bool _inControlChanged;
    private readonly System.Drawing.Size _initialSize;
    private bool _inPropertyChanged;

    /// <summary>
    /// Runs for every change to the domain box, including the ones made by UpdateControls; the flag
    /// check lets only user edits through.
    /// </summary>
    private void domainTextBox_TextChanged([NotNull] object sender, [NotNull] System.EventArgs e)
    {
        if (_inPropertyChanged)
            return;
        try
        {
            _inControlChanged = true;
            this.NetworkCredential.Domain = this.domainTextBox.Text;
        }
        finally
        {
            _inControlChanged = false;
        }
    }

    /// <summary>
    /// Raised by the current credential for any property change. It re-reads all three fields
    /// rather than only the one that changed.
    /// </summary>
    void NetworkCredentialOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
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

    /// <summary>
    /// States for contract tooling the same non-null rule that the NetworkCredential setter
    /// enforces.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_networkCredential != default, "Field _networkCredential must not be null.");
    }

    private void passwordTextBox_TextChanged([NotNull] object sender, [NotNull] System.EventArgs e)
    {
        if (_inPropertyChanged)
            return;
        try
        {
            _inControlChanged = true;
            this.NetworkCredential.Password = this.passwordTextBox.Text;
        }
        finally
        {
            _inControlChanged = false;
        }
    }

    private void userNameTextBox_TextChanged([NotNull] object sender, [NotNull] System.EventArgs e)
    {
        if (_inPropertyChanged)
            return;
        try
        {
            _inControlChanged = true;
            this.NetworkCredential.UserName = this.userNameTextBox.Text;
        }
        finally
        {
            _inControlChanged = false;
        }
    }

    void ResetNetworkCredential()
    {
        this.NetworkCredential = DefaultNetworkCredential;
    }

    /// <summary>
    /// Returns true when at least one field is non-empty. For example, Domain "" and Password null
    /// with UserName "u" gives true; all three empty or null gives false.
    /// </summary>
    bool ShouldSerializeNetworkCredential()
    {
        return !(
            string.IsNullOrEmpty(this.NetworkCredential.Domain) &&
            string.IsNullOrEmpty(this.NetworkCredential.UserName) &&
            string.IsNullOrEmpty(this.NetworkCredential.Password)
        );
    }

    #region Dispose

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion // Dispose

    #region InitializeComponent

    /// <summary>
    /// Positions and captions come from the control's resource file through ApplyResources. The
    /// password box masks its input with the system password character.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(NetworkCredentialControl));
        this.passwordTextBox = new TextBox();
        this.domainTextBox = new TextBox();
        this.userNameTextBox = new TextBox();
        this.userNameLabel = new Label();
        this.domainLabel = new Label();
        this.passwordLabel = new Label();
        this.SuspendLayout();
        // 
        // passwordTextBox
        // 
        resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
        this.passwordTextBox.Name = "passwordTextBox";
        this.passwordTextBox.UseSystemPasswordChar = true;
        this.passwordTextBox.TextChanged += this.passwordTextBox_TextChanged;
        // 
        // domainTextBox
        // 
        resources.ApplyResources(this.domainTextBox, "domainTextBox");
        this.domainTextBox.Name = "domainTextBox";
        this.domainTextBox.TextChanged += this.domainTextBox_TextChanged;
        // 
        // userNameTextBox
        // 
        resources.ApplyResources(this.userNameTextBox, "userNameTextBox");
        this.userNameTextBox.Name = "userNameTextBox";
        this.userNameTextBox.TextChanged += this.userNameTextBox_TextChanged;
        // 
        // userNameLabel
        // 
        resources.ApplyResources(this.userNameLabel, "userNameLabel");
        this.userNameLabel.Name = "userNameLabel";
        // 
        // domainLabel
        // 
        resources.ApplyResources(this.domainLabel, "domainLabel");
        this.domainLabel.Name = "domainLabel";
        // 
        // passwordLabel
        // 
        resources.ApplyResources(this.passwordLabel, "passwordLabel");
        this.passwordLabel.Name = "passwordLabel";
        // 
        // NetworkCredentialControl
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.passwordLabel);
        this.Controls.Add(this.domainLabel);
        this.Controls.Add(this.userNameLabel);
        this.Controls.Add(this.passwordTextBox);
        this.Controls.Add(this.domainTextBox);
        this.Controls.Add(this.userNameTextBox);
        this.Name = "NetworkCredentialControl";
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    [CanBeNull]
    private IContainer components;
    [NotNull]
    private TextBox passwordTextBox;
    [NotNull]
    private TextBox domainTextBox;
    [NotNull]
    private TextBox userNameTextBox;
    [NotNull]
    private Label userNameLabel;
    [NotNull]
    private Label domainLabel;
    [NotNull]
    private Label passwordLabel;

    #endregion // InitializeComponent

}

}
