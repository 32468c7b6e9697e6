/*
 * Binds the UserName and Password of a UserNameTokenInfo to two text boxes in both directions. The
 * setter moves the PropertyChanged subscription and calls UpdateControls, which writes both texts.
 * Typing writes the text back to the token info. Two flags stop the echo. _inPropertyChanged is
 * set while the model writes to the text boxes, so their TextChanged handlers return.
 * _inControlChanged is set while a handler writes to the model, so the resulting PropertyChanged
 * does not rewrite the box being typed in. The constructor builds the controls, records the size,
 * adds the eye button and then assigns the default, in that order.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.IdentityModel
{
    /// <summary>
    ///     A user control for <see cref="UserNameTokenInfo"/>.
    /// </summary>
    [Designable]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [DisplayName("User Name Token Info Control")]
    [ToolboxItem(false)]
    internal class UserNameTokenInfoControl : UserControl
    {
        // Constructors and destructors
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UserNameTokenInfoControl()
        {
            // Must run first: it creates the text boxes that AddEyeButton and UpdateControls use.
            InitializeComponent();

            // Baseline for ResetSize and ShouldSerializeSize, read after the resources set Size.
            _initialSize = Size;

            // Extension from BaseLib.Forms.Extensions, applied once to the password box, which the
            // designer sets to UseSystemPasswordChar.
            passwordTextBox.AddEyeButton();

            // Assigned through the property so the subscription is made and the text boxes receive
            // the default's values.
            UserNameTokenInfo = DefaultUserNameTokenInfo;
        }


        /// <summary>
        ///     Default <see cref="UserNameTokenInfoControl.UserNameTokenInfo"/>.
        /// </summary>
        [NotNull]
        protected static UserNameTokenInfo DefaultUserNameTokenInfo => UserNameTokenInfo.NotConfigured;


        // Properties and Indexers
        /// <summary>
        ///     A username token info (with optional password).
        /// </summary>
        [Description("A username token info (with optional password).")]
        [DisplayName("User Name Token Info")]
        [InvalidValue((string)null, typeof(ArgumentNullException))]
        [NotNull]
        public UserNameTokenInfo UserNameTokenInfo
        {
            get { return _userNameTokenInfo; }
            set
            {
                // Rejecting null keeps the invariant asserted in ObjectInvariant.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                // The same reference is ignored, which prevents a second subscription. A distinct
                // but equal instance is still rebound.
                if (ReferenceEquals(value, _userNameTokenInfo))
                    return;

                // Null only on the first assignment from the constructor.
                if (_userNameTokenInfo != null)
                    _userNameTokenInfo.PropertyChanged -= UserTokenInfoOnPropertyChanged;

                _userNameTokenInfo = value;

                // Subscribes after the field is replaced, so the handler reads the new instance.
                _userNameTokenInfo.PropertyChanged += UserTokenInfoOnPropertyChanged;

                UpdateControls();
            }
        }


        // Protected methods

        /// <summary>
        ///     Updates the controls with info from its properties and state.
        /// </summary>
        protected void UpdateControls()
        {
            // Skipped while a text box handler is writing to the model. Example: typing "a" sets
            // UserName to "a", the PropertyChanged that follows reaches here, and the text box is
            // not reassigned under the user's caret.
            if (!_inControlChanged)
            {
                try
                {
                    // Assigning Text below raises TextChanged; this flag makes both handlers
                    // return instead of writing back.
                    _inPropertyChanged = true;

                    userNameTextBox.Text = UserNameTokenInfo.UserName;
                    passwordTextBox.Text = UserNameTokenInfo.Password;
                }
                finally
                {
                    _inPropertyChanged = false;
                }
            }
        }


        #region Design-time properties

        /// <summary>
        /// Restores the Size captured after InitializeComponent.
        /// </summary>
        protected void ResetSize()
        {
            Size = _initialSize;
        }

        /// <summary>
        /// Returns true only when Size differs from its captured value.
        /// </summary>
        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }

        #endregion


        /// <summary>
        /// Code Contracts invariant method, called by tooling rather than by this class.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            // ReSharper disable ExpressionIsAlwaysNull
            Contract.Invariant(_userNameTokenInfo != null);
            // ReSharper restore ExpressionIsAlwaysNull
        }


        /// <summary>
        /// Writes the password into the bound token info unless the change came from
        /// UpdateControls.
        /// </summary>
        private void passwordTextBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (_inPropertyChanged)
                return;

            try
            {
                _inControlChanged = true;

                // A null Text is stored as an empty string.
                UserNameTokenInfo.Password = passwordTextBox.Text ?? "";
            }
            finally
            {
                _inControlChanged = false;
            }
        }


        /// <summary>
        /// Writes the user name into the bound token info unless the change came from
        /// UpdateControls.
        /// </summary>
        private void userNameTextBox_TextChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            if (_inPropertyChanged)
                return;

            try
            {
                _inControlChanged = true;

                // A null Text is stored as an empty string.
                UserNameTokenInfo.UserName = userNameTextBox.Text ?? "";
            }
            finally
            {
                _inControlChanged = false;
            }
        }


        /// <summary>
        /// Every property change refreshes both boxes, whichever property changed.
        /// </summary>
        private void UserTokenInfoOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs e)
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
        /// Designer reset; it goes through the setter, so the subscription moves to the default
        /// instance.
        /// </summary>
        private void ResetUserNameTokenInfo()
        {
            UserNameTokenInfo = DefaultUserNameTokenInfo;
        }

        /// <summary>
        /// Persists the value only when the != comparison finds it different from the default.
        /// </summary>
        private bool ShouldSerializeUserNameTokenInfo()
        {
            return UserNameTokenInfo != DefaultUserNameTokenInfo;
        }


        // Private fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UserNameTokenInfo _userNameTokenInfo;

        // Private control fields
        private bool _inControlChanged;

        /// <summary>
        /// Captured once in the constructor.
        /// </summary>
        private readonly Size _initialSize;

        private bool _inPropertyChanged;

        /// <summary>
        /// Remains null unless the designer adds non-visual components, hence the ?. in Dispose.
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


        #region Windows Form Designer support

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only on an explicit Dispose, not from a finalizer.
            if (disposing)
            {
                components?.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Designer-generated code")]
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
            this.passwordTextBox.UseSystemPasswordChar = true;
            this.passwordTextBox.TextChanged += new System.EventHandler(this.passwordTextBox_TextChanged);
            // 
            // userNameTextBox
            // 
            resources.ApplyResources(this.userNameTextBox, "userNameTextBox");
            this.userNameTextBox.Name = "userNameTextBox";
            this.userNameTextBox.TextChanged += new System.EventHandler(this.userNameTextBox_TextChanged);
            // 
            // UserNameTokenInfoControl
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
        #endregion


    }
}
