using System;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.IdentityModel.User;

namespace BriviNex.BaseLib.Forms.IdentityModel
{
    /// <summary>
    /// A dialog to set a user identity.
    /// </summary>
    // ReSharper disable once InheritdocConsiderUsage
    /// <seealso cref="UserIdentityControl"/>
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.ComponentModel.DisplayName("User Identity Dialog")]
    [System.ComponentModel.ToolboxItem(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class UserIdentityDialog : ConcreteCommonDialog
    {
        /// <summary>
        /// Never null: both constructors run ResetArguments, and the setter rejects null.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private UserIdentity _userIdentity;

        /// <summary>
        /// The user interface control that is shown in the dialog form.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [NotNull]
        private readonly UserIdentityControl _userIdentityControl = new UserIdentityControl();

        /// <summary>
        /// Required designer variable.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification = "Designer code.")]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [CanBeNull]
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserIdentityDialog"/> class.
        /// </summary>
        public UserIdentityDialog()
        {
            Construct();
        }

        /// <overloads>Initializes a new instance of the <see cref="UserIdentityDialog"/> class.</overloads>
        /// <summary>
        /// Initializes a new instance of the <see cref="UserIdentityDialog"/> class with a specified container.
        /// </summary>
        /// <param name="container">The <see cref="System.ComponentModel.IContainer"/> to which the component should be added.</param>
        public UserIdentityDialog([NotNull] System.ComponentModel.IContainer container)
        {
            // The argument is checked before Construct, so an invalid argument builds nothing. The
            // dialog joins the container only once it is fully initialized.
            Always.RequiresNotNull(container, nameof(container));

            Construct();

            container.Add(this);
        }

        /// <summary>
        /// Gets the default identity value.
        /// </summary>
        /// <value>
        /// The default identity value.
        /// </value>
        [NotNull]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Testing...")]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public static UserIdentity DefaultUserIdentity => UserIdentity.Default;

        /// <summary>
        /// User identity.
        /// </summary>
        /// <value>
        /// The user identity.
        /// </value>
        /// <remarks>
        /// The default value is <see cref="DefaultUserIdentity"/>. Assigning a <b>null</b> value is prohibited.
        /// </remarks>
        [System.ComponentModel.Category("Inputs/Outputs")]
        [System.ComponentModel.Description("Specifies user's identity, using one or more token infos, such as anonymous, username, Kerberos, or X.509 certificate.")]
        [System.ComponentModel.DisplayName("User Identity")]
        [BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
        [NotNull]
        public UserIdentity UserIdentity
        {
            get { return _userIdentity; }
            set
            {
                // The InvalidValue attribute above declares ArgumentNullException for null, and
                // this check has to keep raising it.
                Always.RequiresNotNull(value, nameof (value));

                _userIdentity = value;
            }
        }

        /// <summary>
        /// Resets the values of the arguments in the component to default values.
        /// </summary>
        public override void Reset()
        {
            // The same routine the constructors use, so a reset dialog matches a freshly
            // constructed one.
            ResetArguments();
        }

        /// <summary>
        /// Provides the actual implementation of the RunDialog method.
        /// </summary>
        /// <returns>
        /// If successful, <b>true</b>; otherwise, <b>false</b> in case of failure (e.g. cancelled dialog window).
        /// </returns>
        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // The control edits a new instance built from the property. The property therefore
            // keeps its value while the user works and after any result other than OK.
            _userIdentityControl.SetUserIdentity(new UserIdentity(UserIdentity));
            // Cancel, or closing the window without OK, returns false and leaves UserIdentity
            // unchanged.
            if (_userIdentityControl.ShowInDialog(hwndOwner, "User Identity", new[] { DialogResult.OK, DialogResult.Cancel },
                DialogResult.OK, form => form.Icon = Resource1.Users) != DialogResult.OK)
                return false;
            // A further new instance is stored, so the property does not share the object the
            // control is still subscribed to. GetUserIdentity is not null here, because it was set
            // just above.
            UserIdentity = new UserIdentity(_userIdentityControl.GetUserIdentity());
            return true;
        }

        /// <summary>
        /// Common code of the parameterless constructor and of the one with a container argument.
        /// </summary>
        private void Construct()
        {
            InitializeComponent();

            ResetArguments();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance",
            "CA1811:AvoidUncalledPrivateCode",
            Justification = "Ignore for now.")]
        [JetBrains.Annotations.UsedImplicitlyAttribute]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Resets the values of the arguments to their default values.
        /// </summary>
        private void ResetArguments()
        {
            ResetUserIdentity();
        }

        /// <summary>
        /// Resets the value of the <see cref="UserIdentity"/> property to its default value.
        /// </summary>
        private void ResetUserIdentity()
        {
            UserIdentity = DefaultUserIdentity;
        }

        /// <summary>
        /// Indicates whether or not the value of the <see cref="UserIdentity"/> property has changed and need to be persisted.
        /// </summary>
        ///<returns>
        ///<b>true</b> to indicate the property value has changed and must be persisted in code; <b>false</b> to indicate the property value has not changed from its default value and should not be persisted in code.
        ///</returns>
        private bool ShouldSerializeUserIdentity()
        {
            // Uses the != operator of UserIdentity. ResetUserIdentity is its designer counterpart
            // and assigns DefaultUserIdentity again.
            return UserIdentity != DefaultUserIdentity;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
