/*
 * Displays a UserNameTokenInfo as two labelled text boxes, one for the user name and one for the
 * password, with the layout taken from the class's resources. UpdateControls copies the token's
 * UserName and Password into the boxes. While it writes, it raises _inPropertyChanged, and it does
 * nothing while _inControlChanged is set. These two flags tell writes that start from the property
 * apart from edits typed into a box. Designer support comes from Reset/ShouldSerialize pairs that
 * compare Size with _initialSize and the token with DefaultUserNameTokenInfo.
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
    internal class UserNameTokenInfoControl : UserControl
    {
        // ReSharper disable once InconsistentNaming
        private bool _inControlChanged;

        // ReSharper disable once InconsistentNaming
        private readonly System.Drawing.Size _initialSize;

        // ReSharper disable once InconsistentNaming
        private bool _inPropertyChanged;

        // ReSharper disable once NotNullMemberIsNotInitialized
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private UserNameTokenInfo _userNameTokenInfo;

        /// <summary>
        /// May stay null; Dispose tests for that before disposing it.
        /// </summary>
        [CanBeNull]
        private IContainer components;
        [NotNull]
        private Label passwordLabel;
        [NotNull]
        private Label userNameLabel;
        [NotNull]
        private TextBox passwordTextBox;
        [NotNull]
        private TextBox userNameTextBox;

        /// <summary>
        /// Baseline for ResetUserNameTokenInfo and ShouldSerializeUserNameTokenInfo; the contract
        /// promises it is never null.
        /// </summary>
        [NotNull]
        protected static UserNameTokenInfo DefaultUserNameTokenInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UserNameTokenInfo>();

                return default(UserNameTokenInfo);
            }
        }

        /// <summary>
        /// A user name token info (with optional password).
        /// </summary>
        /// <value>
        /// The user name token info object.
        /// The default value is the result of the <c>DefaultUserNameTokenInfo</c> static property.
        /// </value>
        /// <exception cref="ArgumentNullException">When setting, it is <c>null</c>.</exception>
        [Description("A user name token info (with optional password).")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public UserNameTokenInfo UserNameTokenInfo
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UserNameTokenInfo>();

                return default(UserNameTokenInfo);
            }
            // Null is rejected by contract, as the InvalidValue attribute declares with
            // ArgumentNullException.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        /// <summary>
        /// Pushes the property's values into the text boxes. It is skipped while _inControlChanged
        /// is true, so a change that began in a text box is not written straight back over the box
        /// being edited.
        /// </summary>
        protected void UpdateControls()
        {
            if (!_inControlChanged)
            {
                // The finally block clears _inPropertyChanged even if a Text setter throws, so the
                // flag cannot be left raised.
                try
                {
                    _inPropertyChanged = true;
                    // Each assignment raises the box's TextChanged, which is why
                    // _inPropertyChanged is raised around these writes.
                    userNameTextBox.Text = UserNameTokenInfo.UserName;
                    passwordTextBox.Text = UserNameTokenInfo.Password;
                }
                finally
                {
                    _inPropertyChanged = false;
                }
            }
        }

        /// <summary>
        /// Designer reset hook: restores the size recorded in _initialSize.
        /// </summary>
        protected void ResetSize()
        {
            Size = _initialSize;
        }

        /// <summary>
        /// The designer serializes Size only when it differs from _initialSize.
        /// </summary>
        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_userNameTokenInfo != null);
            Contract.Invariant(userNameLabel != null);
            Contract.Invariant(userNameTextBox != null);
            Contract.Invariant(passwordLabel != null);
            Contract.Invariant(passwordTextBox != null);
        }

        /// <summary>
        /// Runs on every TextChanged of the password box, including changes made by UpdateControls;
        /// it requires non-null sender and e.
        /// </summary>
        private void passwordTextBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void userNameTextBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// Has the PropertyChangedEventHandler shape and requires non-null sender and e.
        /// </summary>
        private void UserTokenInfoOnPropertyChanged([NotNull] object sender, [NotNull] System.ComponentModel.PropertyChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void ResetUserNameTokenInfo()
        {
            UserNameTokenInfo = DefaultUserNameTokenInfo;
        }

        /// <summary>
        /// Uses !=, so an equal but distinct token counts as the default only if UserNameTokenInfo
        /// compares by value.
        /// </summary>
        private bool ShouldSerializeUserNameTokenInfo()
        {
            return UserNameTokenInfo != DefaultUserNameTokenInfo;
        }

        /// <summary>
        /// Disposes designer components only when called with disposing true, then always calls the
        /// base implementation.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the two labels and two text boxes and applies each one's localized properties
        /// from resources under its field name, and the control's own under "$this". It wires both
        /// TextChanged handlers. Layout is suspended while the children are set up and performed
        /// once at the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserNameTokenInfoControl));
            this.passwordLabel = new System.Windows.Forms.Label();
            this.userNameLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new System.Windows.Forms.TextBox();
            this.userNameTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "passwordLabel");
            this.passwordLabel.Name = "passwordLabel";
            // 
            // userNameLabel
            // 
            resources.ApplyResources(this.userNameLabel, "userNameLabel");
            this.userNameLabel.Name = "userNameLabel";
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
            // 
            // userNameTextBox
            // 
            resources.ApplyResources(this.userNameTextBox, "userNameTextBox");
            this.userNameTextBox.Name = "userNameTextBox";
            this.userNameTextBox.TextChanged += new System.EventHandler(this.userNameTextBox_TextChanged);
            // 
            // UserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.passwordLabel);
            this.Controls.Add(this.userNameLabel);
            this.Controls.Add(this.passwordTextBox);
            this.Controls.Add(this.userNameTextBox);
            this.Name = "UserNameTokenInfoControl";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
