/*
 * A WinForms user control for editing a NetworkCredential2: text boxes for user name, domain and
 * password, each with a label. UpdateControls copies the credential's three fields into the boxes,
 * guarded by two flags. The designer resets and serializes Size and NetworkCredential through
 * Reset/ShouldSerialize methods that it finds by name. InitializeComponent builds the child
 * controls from resources and hooks each box's TextChanged handler.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Drawing;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Net;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Net
{
    /// <summary>
    /// Control to edit a NetworkCredential instance.
    /// </summary>
    /// <userSubscribable>False</userSubscribable>
    /// <threadsafety instance="false"/>
    [Designable]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable",
        Justification = "We are right below the Designable comcomponent of the FCL. " +
            "It is clean enough such that the Designable component does not do much harm.")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    internal class NetworkCredentialControl : UserControl
    {
        /// <summary>
        /// Gets the default <see cref="NetworkCredential2"/> to which the <see cref="NetworkCredential"/> property resets.
        /// For derived classes.
        /// </summary>
        [NotNull]
        protected static NetworkCredential2 DefaultNetworkCredential
        {
            [return: NotNull]
            get
            {
                ContractUtils.EnsuresNotNullResult<NetworkCredential2>();
                return null;
            }
        }

        /// <summary>
        /// Contains credentials for password-based authentication schemes.
        /// </summary>
        [Description("Contains credentials for password-based authentication schemes.")]
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public NetworkCredential2 NetworkCredential
        {
            [return: NotNull]
            get
            {
                ContractUtils.EnsuresNotNullResult<NetworkCredential2>();
                return null;
            }
            // The InvalidValue attribute declares that null must raise ArgumentNullException, and
            // this RequiresNotNull call is where a null value is refused.
            [DebuggerStepThrough]
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }

        /// <summary>
        /// The attribute targets the event's backing delegate field, so subscribers are not
        /// included when an instance is serialized.
        /// </summary>
        [field: NonSerialized]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_NetworkCredential")]
        [Description("Occurs when the value of the NetworkCredential property changes.")]
        public event EventHandler NetworkCredentialChanged;

        /// <summary>
        /// Raises the NetworkCredentialChanged event.
        /// </summary>
        protected virtual void OnNetworkCredentialChanged()
        {
            // Copying the delegate to a local first means a handler removed after the null check
            // cannot turn the invocation into a null call.
            EventHandler handler = NetworkCredentialChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Updates the controls from data.
        /// </summary>
        protected void UpdateControls()
        {
            // While _inControlChanged is true, nothing is copied and the boxes keep their current
            // text.
            if (!_inControlChanged)
            {
                try
                {
                    // The flag stays set for all three Text assignments, each of which may raise
                    // that box's TextChanged event.
                    _inPropertyChanged = true;
                    userNameTextBox.Text = NetworkCredential.UserName;
                    domainTextBox.Text = NetworkCredential.Domain;
                    passwordTextBox.Text = NetworkCredential.Password;
                }
                finally
                {
                    // Clearing the flag in finally means it cannot stay set if reading
                    // NetworkCredential or one of its fields throws.
                    _inPropertyChanged = false;
                }
            }
        }

        /// <summary>
        /// Resets the value of <see cref="Size"/>.
        /// </summary>
        protected void ResetSize()
        {
            // The designer pairs this with ShouldSerializeSize by the Reset/ShouldSerialize naming
            // pattern, and _initialSize is the baseline for both.
            Size = _initialSize;
        }

        /// <summary>
        /// Determines whether the <see cref="Size"/> should be serialized.
        /// </summary>
        /// <returns><c>true</c> if the property differs from the default; otherwise <c>false</c>.</returns>
        protected bool ShouldSerializeSize()
        {
            // For example, with _initialSize at 300x120, resizing to 300x150 returns true and Size
            // is written to designer code; resizing back to 300x120 returns false.
            return Size != _initialSize;
        }

        private void domainTextBox_TextChanged([NotNull] Object sender, [NotNull] EventArgs e)
        {
            // Each TextChanged handler in this class only validates its arguments.
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void NetworkCredentialOnPropertyChanged([NotNull] Object sender,
            [NotNull] PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(propertyChangedEventArgs, "propertyChangedEventArgs");
        }

        /// <summary>
        /// Lists the fields that the Code Contracts tooling checks as non-null object invariants;
        /// UsedImplicitly marks the method as called by that tooling rather than by code shown
        /// here.
        /// </summary>
        [ContractInvariantMethod][UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_networkCredential != null);
            Contract.Invariant(domainLabel != null);
            Contract.Invariant(domainTextBox != null);
            Contract.Invariant(passwordLabel != null);
            Contract.Invariant(passwordTextBox != null);
            Contract.Invariant(userNameLabel != null);
            Contract.Invariant(userNameTextBox != null);
        }

        private void passwordTextBox_TextChanged([NotNull] Object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void userNameTextBox_TextChanged([NotNull] Object sender, [NotNull] EventArgs e)
        {
            ContractUtils.RequiresNotNull(sender, "sender");
            ContractUtils.RequiresNotNull(e, "e");
        }

        private void ResetNetworkCredential()
        {
            // The property setter applies its null check to the default value as well.
            NetworkCredential = DefaultNetworkCredential;
        }

        private bool ShouldSerializeNetworkCredential()
        {
            // Any one non-empty field is enough. For example, empty Domain and UserName with
            // Password "x" returns true, while all three null or empty returns false and no
            // credential code is generated.
            return (!String.IsNullOrEmpty(NetworkCredential.Domain)) ||
                (!String.IsNullOrEmpty(NetworkCredential.UserName)) ||
                (!String.IsNullOrEmpty(NetworkCredential.Password));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// <b>true</b> if managed resources should be disposed; otherwise, <b>false</b>.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on the explicit-dispose path and only when
            // the designer created it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each control gets its layout and text from resources keyed by its field name, and the
        /// form itself uses "$this". SuspendLayout/ResumeLayout(false) and the final PerformLayout
        /// make layout run once after all six controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            var componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(NetworkCredentialControl));
            passwordTextBox = new System.Windows.Forms.TextBox();
            domainTextBox = new System.Windows.Forms.TextBox();
            userNameTextBox = new System.Windows.Forms.TextBox();
            userNameLabel = new System.Windows.Forms.Label();
            domainLabel = new System.Windows.Forms.Label();
            passwordLabel = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // passwordTextBox
            // 
            componentResourceManager.ApplyResources(passwordTextBox, "passwordTextBox");
            passwordTextBox.Name = "passwordTextBox";
            passwordTextBox.TextChanged += new System.EventHandler(passwordTextBox_TextChanged);
            // 
            // domainTextBox
            // 
            componentResourceManager.ApplyResources(domainTextBox, "domainTextBox");
            domainTextBox.Name = "domainTextBox";
            domainTextBox.TextChanged += new System.EventHandler(domainTextBox_TextChanged);
            // 
            // userNameTextBox
            // 
            componentResourceManager.ApplyResources(userNameTextBox, "userNameTextBox");
            userNameTextBox.Name = "userNameTextBox";
            userNameTextBox.TextChanged += new System.EventHandler(userNameTextBox_TextChanged);
            // 
            // userNameLabel
            // 
            componentResourceManager.ApplyResources(userNameLabel, "userNameLabel");
            userNameLabel.Name = "userNameLabel";
            // 
            // domainLabel
            // 
            componentResourceManager.ApplyResources(domainLabel, "domainLabel");
            domainLabel.Name = "domainLabel";
            // 
            // passwordLabel
            // 
            componentResourceManager.ApplyResources(passwordLabel, "passwordLabel");
            passwordLabel.Name = "passwordLabel";
            // 
            // $this
            // 
            componentResourceManager.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(passwordLabel);
            Controls.Add(domainLabel);
            Controls.Add(userNameLabel);
            Controls.Add(passwordTextBox);
            Controls.Add(domainTextBox);
            Controls.Add(userNameTextBox);
            Name = "NetworkCredentialControl";
            ResumeLayout(false);
            PerformLayout();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)][NotNull]
        private NetworkCredential2 _networkCredential;

        /// <summary>
        /// The readonly baseline that ResetSize restores and ShouldSerializeSize compares against.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Size _initialSize;

        /// <summary>
        /// While true, UpdateControls leaves the text boxes unchanged.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _inControlChanged;

        /// <summary>
        /// Set only during UpdateControls' writes to the text boxes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _inPropertyChanged;

        /// <summary>
        /// Stays null unless designer-added components need disposal, which is why Dispose checks
        /// it.
        /// </summary>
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
    }
}
