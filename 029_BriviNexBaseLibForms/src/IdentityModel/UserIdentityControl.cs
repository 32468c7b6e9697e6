/*
 * Edits a user identity made of four token infos: anonymous, user name, Kerberos and X.509
 * certificate. Each token's IsConfigured flag is shown as a check box, and the last three also get
 * a nested control for the token's details. Data flows both ways. UpdateControls copies the
 * identity into the check boxes and nested controls, while each CheckedChanged handler writes its
 * box back and unticks the other boxes, so ticking one token kind clears the rest. The flags
 * _inPropertyChanged and _inControlChanged keep these two directions from feeding back into each
 * other. Both assigning an identity and its PropertyChanged event lead to UpdateControls.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.IdentityModel.User;

// ReSharper disable DelegateSubtraction

namespace BriviNex.BaseLib.Forms.IdentityModel
{
    /// <summary>
    /// A user control for configuring the <see cref="BriviNex.BaseLib.IdentityModel.User.UserIdentity"/> objects.
    /// </summary>
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    internal partial class UserIdentityControl : UserControl
    {
        /// <summary>
        /// True while a check-box handler is writing to the identity. UpdateControls then leaves
        /// the check boxes alone and only refreshes which nested controls are enabled.
        /// </summary>
        private bool _inControlChanged;

        /// <summary>
        /// Initial sizes used by the Reset and ShouldSerialize pairs for MaximumSize, MinimumSize
        /// and Size.
        /// </summary>
        private readonly Size _initialMaximumSize;
        private readonly Size _initialMinimumSize;
        private readonly Size _initialSize;
        /// <summary>
        /// True while UpdateControls is setting check boxes from the identity. The CheckedChanged
        /// handlers then skip writing back, because the box is only mirroring the identity.
        /// </summary>
        private bool _inPropertyChanged;
        /// <summary>
        /// Held identity; the invariant keeps it non-null, and the setter subscribes this control
        /// to its PropertyChanged event.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private UserIdentity _userIdentity;

        /// <summary>
        /// A default user identity to be used during object construction.
        /// </summary>
        [NotNull]
        protected static UserIdentity DefaultUserIdentity
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UserIdentity>();
                // Builds a new identity on each read; used by ResetUserIdentity and
                // ShouldSerializeUserIdentity.
                return new UserIdentity();
            }
        }

        /// <summary>
        /// Gets or sets specifies user's identity, using one or more token infos,
        /// such as anonymous, user name, Kerberos or X.509 certificate.
        /// </summary>
        /// <value>
        /// Configuration of user's identity.
        /// </value>
        [Description("Specifies user's identity, using one or more token infos, such as anonymous, user name, Kerberos, or X.509 certificate.")]
        [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos")]
        public UserIdentity UserIdentity
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UserIdentity>();
                return _userIdentity;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, nameof(value));

                // Reassigning the identity already held is a no-op.
                if (_userIdentity == value)
                    return;

                // Moves the subscription: the old identity stops updating this control and the new
                // one starts.
                _userIdentity.PropertyChanged -= UserIdentityOnPropertyChanged;
                _userIdentity = value;
                _userIdentity.PropertyChanged += UserIdentityOnPropertyChanged;

                // Refreshes every box and nested control for the new identity, then runs the
                // container's validation; the bool that Validate returns is discarded.
                UpdateControls();

                Validate();
            }
        }

        protected void UpdateControls()
        {
            // Skipped while a handler is writing to the identity, so a change the handler causes
            // does not reset the boxes it is still arranging.
            if (!_inControlChanged)
            {
                try
                {
                    // Set before any Checked assignment, because each assignment that changes a
                    // box fires that box's CheckedChanged handler. The flag makes those handlers
                    // leave the identity untouched, and the finally block clears it even if an
                    // assignment throws.
                    _inPropertyChanged = true;

                    // The anonymous token has only a check box. The other three also pass their
                    // token info on to their own nested editor control.
                    anonymousCheckBox.Checked = UserIdentity.AnonymousTokenInfo.IsConfigured;

                    userNameCheckBox.Checked = UserIdentity.UserNameTokenInfo.IsConfigured;
                    userNameTokenInfoControl.UserNameTokenInfo = UserIdentity.UserNameTokenInfo;

                    kerberosCheckBox.Checked = UserIdentity.KerberosTokenInfo.IsConfigured;
                    kerberosTokenInfoControl.KerberosTokenInfo = UserIdentity.KerberosTokenInfo;

                    x509CertificateCheckBox.Checked = UserIdentity.X509CertificateTokenInfo.IsConfigured;
                    x509CertificateTokenInfoControl.X509CertificateTokenInfo = UserIdentity.X509CertificateTokenInfo;
                }
                finally
                {
                    _inPropertyChanged = false;
                }
            }
            // Runs even when the sync above is skipped, so enabling always follows the current
            // boxes: a nested editor is usable only while its token's box is ticked.
            userNameTokenInfoControl.Enabled = userNameCheckBox.Checked;
            kerberosTokenInfoControl.Enabled = kerberosCheckBox.Checked;
            x509CertificateTokenInfoControl.Enabled = x509CertificateCheckBox.Checked;
        }

        /// <summary>
        /// Designer pairs for MaximumSize, MinimumSize and Size. Each size is written out only when
        /// it differs from the matching _initial field, and its reset restores that field.
        /// </summary>
        protected void ResetMaximumSize()
        {
            MaximumSize = _initialMaximumSize;
        }

        protected bool ShouldSerializeMaximumSize()
        {
            return MaximumSize != _initialMaximumSize;
        }

        protected void ResetMinimumSize()
        {
            MinimumSize = _initialMinimumSize;
        }

        protected bool ShouldSerializeMinimumSize()
        {
            return MinimumSize != _initialMinimumSize;
        }

        protected void ResetSize()
        {
            Size = _initialSize;
        }

        protected bool ShouldSerializeSize()
        {
            return Size != _initialSize;
        }


        /// <summary>
        /// Writes the anonymous box to the identity. Ticking it unticks the other three boxes, and
        /// each box that actually changes fires its own handler, which sets that token's
        /// IsConfigured to false. Unticking anonymous leaves the other tokens as they are.
        /// </summary>
        private void anonymousCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            // Does nothing when the change came from UpdateControls, leaving the identity as it
            // is.
            if (!_inPropertyChanged)
            {
                // Marks the identity as being changed from the UI, so if this raises
                // PropertyChanged, UpdateControls only refreshes the Enabled states.
                _inControlChanged = true;
                try
                {
                    UserIdentity.AnonymousTokenInfo.IsConfigured = anonymousCheckBox.Checked;
                    // Also clear the other tokens.
                    if (anonymousCheckBox.Checked)
                    {
                        userNameCheckBox.Checked = false;
                        kerberosCheckBox.Checked = false;
                        x509CertificateCheckBox.Checked = false;
                    }
                }
                finally
                {
                    _inControlChanged = false;
                }
            }
        }

        /// <summary>
        /// Kerberos box handler. Example: with user name ticked, ticking Kerberos sets the Kerberos
        /// IsConfigured to true and clears the anonymous and X.509 boxes. It then unticks user name
        /// and sets that token's IsConfigured to false directly.
        /// </summary>
        private void kerberosCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            if (!_inPropertyChanged)
            {
                _inControlChanged = true;
                try
                {
                    UserIdentity.KerberosTokenInfo.IsConfigured = kerberosCheckBox.Checked;
                    // Also clear the other tokens.
                    if (kerberosCheckBox.Checked)
                    {
                        anonymousCheckBox.Checked = false;
                        x509CertificateCheckBox.Checked = false;
#pragma warning disable CA1508 // Avoid dead conditional code
                        // Only a user name box that is already ticked is cleared, so its token is
                        // marked unconfigured only in that case.
                        if (userNameCheckBox.Checked)
                        {
                            userNameCheckBox.Checked = false;
                            UserIdentity.UserNameTokenInfo.IsConfigured = false;
                        }
#pragma warning restore CA1508 // Avoid dead conditional code
                    }
                }
                finally
                {
                    _inControlChanged = false;
                }
            }
        }

        /// <summary>
        /// Code Contracts invariant: the held identity and every designer-created child control
        /// must be non-null.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_userIdentity != null);
            Contract.Invariant(anonymousCheckBox != null);
            Contract.Invariant(horizontalLine1Label != null);
            Contract.Invariant(horizontalLine2Label != null);
            Contract.Invariant(horizontalLine3Label != null);
            Contract.Invariant(kerberosCheckBox != null);
            Contract.Invariant(kerberosTokenInfoControl != null);
            Contract.Invariant(userNameCheckBox != null);
            Contract.Invariant(userNameTokenInfoControl != null);
            Contract.Invariant(x509CertificateCheckBox != null);
            Contract.Invariant(x509CertificateTokenInfoControl != null);
        }

        /// <summary>
        /// Any property change on the identity, whichever property it is, refreshes the whole
        /// control.
        /// </summary>
        private void UserIdentityOnPropertyChanged([NotNull] object sender, [NotNull] PropertyChangedEventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            UpdateControls();
        }

        /// <summary>
        /// User name box handler. Ticking it clears the anonymous, Kerberos and X.509 boxes through
        /// their Checked properties, and their handlers mark those tokens unconfigured. Unticking
        /// it changes only the user name token.
        /// </summary>
        private void userNameCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            if (!_inPropertyChanged)
            {
                _inControlChanged = true;
                try
                {
                    UserIdentity.UserNameTokenInfo.IsConfigured = userNameCheckBox.Checked;
                    // Also clear the other tokens.
                    if (userNameCheckBox.Checked)
                    {
                        anonymousCheckBox.Checked = false;
                        kerberosCheckBox.Checked = false;
                        x509CertificateCheckBox.Checked = false;
                    }
                }
                finally
                {
                    _inControlChanged = false;
                }
            }
        }

        /// <summary>
        /// X.509 box handler, laid out like the Kerberos one. Ticking it clears the anonymous and
        /// Kerberos boxes, and clears the user name box while also setting that token's
        /// IsConfigured to false directly.
        /// </summary>
        private void x509CertificateCheckBox_CheckedChanged([NotNull] object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(e, nameof(e));

            if (!_inPropertyChanged)
            {
                _inControlChanged = true;
                try
                {
                    UserIdentity.X509CertificateTokenInfo.IsConfigured = x509CertificateCheckBox.Checked;
                    // Also clear the other tokens.
                    if (x509CertificateCheckBox.Checked)
                    {
                        anonymousCheckBox.Checked = false;
                        kerberosCheckBox.Checked = false;
#pragma warning disable CA1508 // Avoid dead conditional code
                        if (userNameCheckBox.Checked)
                        {
                            userNameCheckBox.Checked = false;
                            UserIdentity.UserNameTokenInfo.IsConfigured = false;
                        }
#pragma warning restore CA1508 // Avoid dead conditional code
                    }
                }
                finally
                {
                    _inControlChanged = false;
                }
            }
        }

        #region Ambient Default Resets And Should Serializes

        /// <summary>
        /// Resets through the setter, so the new default is subscribed, shown and validated like
        /// any other assignment.
        /// </summary>
        private void ResetUserIdentity()
        {
            UserIdentity = DefaultUserIdentity;
        }

        /// <summary>
        /// Compares the current value with a freshly built default using !=, so the result depends
        /// on how UserIdentity defines that operator.
        /// </summary>
        private bool ShouldSerializeUserIdentity()
        {
            return UserIdentity != DefaultUserIdentity;
        }

        #endregion
    }
}
