/*
 * Edits an X509CertificateTokenInfo through a file-name box with a browse button and a password
 * box, with the layout taken from the class's resources. UpdateControls copies the token's
 * FileName and Password into the boxes. While it writes, it raises _inPropertyChanged, and it does
 * nothing while _inControlChanged is set, so changes coming from the property and edits typed by
 * the user are kept apart. An OpenFileDialog component is created for picking a certificate file.
 * Designer Reset/ShouldSerialize pairs compare Size with _initialSize and the token with
 * DefaultX509CertificateTokenInfo.
 */
namespace BriviNex.BaseLib.Forms.IdentityModel
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Annotations;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.IdentityModel.User;
    using BriviNex.BaseLib.Testing;

    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    internal class X509CertificateTokenInfoControl : UserControl
    {
        // ReSharper disable once InconsistentNaming
        private bool _inControlChanged;

        // ReSharper disable once InconsistentNaming
        private readonly System.Drawing.Size _initialSize;

        // ReSharper disable once InconsistentNaming
        private bool _inPropertyChanged;

        // ReSharper disable once NotNullMemberIsNotInitialized
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private X509CertificateTokenInfo _x509CertificateTokenInfo;

        /// <summary>
        /// May remain null; Dispose checks before disposing it.
        /// </summary>
        [CanBeNull]
        private IContainer components;
        [NotNull]
        private Label passwordLabel;
        [NotNull]
        private Label fileNameLabel;
        [NotNull]
        private Button fileNameButton;
        [NotNull]
        private TextBox passwordTextBox;
        [NotNull]
        private TextBox fileNameTextBox;
        /// <summary>
        /// A component rather than a control, so InitializeComponent configures it but never adds
        /// it to Controls.
        /// </summary>
        [NotNull]
        private OpenFileDialog openFileDialog1;

        /// <summary>
        /// Baseline used by ResetX509CertificateTokenInfo and
        /// ShouldSerializeX509CertificateTokenInfo; the contract guarantees a non-null value.
        /// </summary>
        [NotNull]
        protected static X509CertificateTokenInfo DefaultX509CertificateTokenInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<X509CertificateTokenInfo>();

                return default(X509CertificateTokenInfo);
            }
        }

        /// <summary>
        /// A certificate token info.
        /// </summary>
        /// <value>
        /// The certificate token info object.
        /// The default value is the result of the <c>DefaultX509CertificateTokenInfo</c> static property.
        /// </value>
        /// <exception cref="ArgumentNullException">When setting, it is <c>null</c>.</exception>
        [Description("A token info represented by an X.509 certificate.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public X509CertificateTokenInfo X509CertificateTokenInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<X509CertificateTokenInfo>();

                return default(X509CertificateTokenInfo);
            }
            // Null is refused by contract, as declared by the InvalidValue attribute with
            // ArgumentNullException.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Copies FileName and Password from the property into the text boxes. It is skipped while
        /// _inControlChanged is set, so an edit in progress in a box is not overwritten by the
        /// value it just produced.
        /// </summary>
        protected void UpdateControls()
        {
            if (!_inControlChanged)
            {
                // The finally block clears _inPropertyChanged even if a Text setter throws, so
                // later updates are not misread as coming from the property.
                try
                {
                    _inPropertyChanged = true;
                    // Each Text assignment raises that box's TextChanged handler, which is why
                    // _inPropertyChanged is raised for the duration.
                    fileNameTextBox.Text = X509CertificateTokenInfo.FileName;
                    passwordTextBox.Text = X509CertificateTokenInfo.Password;
                }
                finally
                {
                    _inPropertyChanged = false;
                }
            }
        }

        /// <summary>
        /// Designer reset hook that restores _initialSize.
        /// </summary>
        protected void ResetSize()
        {
            Size = _initialSize;
        }

        /// <summary>
        /// Size is written by the designer only when it differs from _initialSize.
        /// </summary>
        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        /// <summary>
        /// Wired to the browse button's Click in InitializeComponent; requires non-null sender and
        /// e.
        /// </summary>
        private void fileNameButton_Click([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Fires for every change to the file-name box, including those made by UpdateControls;
        /// requires non-null sender and e.
        /// </summary>
        private void fileNameTextBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Code Contracts invariant covering the backing field and every control field except
        /// components, which is allowed to be null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_x509CertificateTokenInfo != null);
            Contract.Invariant(fileNameButton != null);
            Contract.Invariant(fileNameLabel != null);
            Contract.Invariant(fileNameTextBox != null);
            Contract.Invariant(openFileDialog1 != null);
            Contract.Invariant(passwordLabel != null);
            Contract.Invariant(passwordTextBox != null);
        }

        /// <summary>
        /// Fires on every password box change, including writes from UpdateControls; requires
        /// non-null sender and e.
        /// </summary>
        private void passwordTextBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void X509CertificateTokenInfoOnPropertyChanged([NotNull] object sender, [NotNull] System.ComponentModel.PropertyChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void ResetX509CertificateTokenInfo()
        {
            X509CertificateTokenInfo = DefaultX509CertificateTokenInfo;
        }

        /// <summary>
        /// Relies on !=, so an equal but separate token counts as the default only if
        /// X509CertificateTokenInfo compares by value.
        /// </summary>
        private bool ShouldSerializeX509CertificateTokenInfo()
        {
            return X509CertificateTokenInfo != DefaultX509CertificateTokenInfo;
        }

        /// <summary>
        /// Designer components are disposed only when disposing is true; the base Dispose always
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the labels, button, text boxes and file dialog and applies their localized
        /// properties from resources, plus "$this" for the control itself. The dialog does not
        /// require the chosen file or path to exist, and "cer" is its default extension.
        /// ApplyResources runs after those assignments, so resource entries can override them.
        /// Layout is suspended during setup and performed once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(X509CertificateTokenInfoControl));
            this.passwordLabel = new System.Windows.Forms.Label();
            this.fileNameLabel = new System.Windows.Forms.Label();
            this.fileNameButton = new System.Windows.Forms.Button();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.fileNameTextBox = new System.Windows.Forms.TextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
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
            // UserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.fileNameLabel);
            this.Controls.Add(this.fileNameButton);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.fileNameTextBox);
            this.Name = "X509CertificateTokenInfoControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
