/*
 * Shows a modal editor for a UserIdentity value by hosting a UserIdentityControl in a dialog.
 * RunDialog gives the control a new instance built from the UserIdentity property. It assigns a
 * new instance built from the control's value back only when the control's dialog closes with OK.
 * Reset and the designer hooks ResetUserIdentity and ShouldSerializeUserIdentity measure the
 * property against DefaultUserIdentity. Contract invariants require both the backing field and the
 * hosted control to be non-null.
 */
namespace BriviNex.BaseLib.Forms.IdentityModel
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using JetBrains.Annotations;

    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Forms.Extensions;
    using BriviNex.BaseLib.IdentityModel.User;
    using BriviNex.BaseLib.Testing;

    [ComVisible(false), SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ToolboxItem(false)]
    public partial class UserIdentityDialog : ConcreteCommonDialog
    {
        // ReSharper disable once NotNullMemberIsNotInitialized
        [DebuggerBrowsable(DebuggerBrowsableState.Never), NotNull]
        private UserIdentity _userIdentity;

        /// <summary>
        /// Filled by InitializeComponent and released by Dispose; it may be null, which Dispose
        /// checks before using it.
        /// </summary>
        [CanBeNull]
        private IContainer components;
        /// <summary>
        /// Created once with the dialog and reused by every RunDialog call, so each run overwrites
        /// the control's UserIdentity before showing it.
        /// </summary>
        [NotNull]
        private readonly UserIdentityControl _userIdentityControl = new UserIdentityControl();

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UserIdentityDialog()
        {
            Construct();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UserIdentityDialog([NotNull] IContainer container)
        {
            // Checked before container.Add so a null container fails the contract instead of a
            // null dereference on the next line.
            ContractUtils.RequiresNotNull(container, "container");

            // Registering with the container makes the dialog one of its components, so disposing
            // the container disposes the dialog too.
            container.Add(this);
            Construct();
        }

        /// <summary>
        /// Baseline that Reset, ResetUserIdentity and ShouldSerializeUserIdentity compare against;
        /// its contract promises a non-null result.
        /// </summary>
        [NotNull]
        public static UserIdentity DefaultUserIdentity
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UserIdentity>();

                return default(UserIdentity);
            }
        }

        /// <summary>
        /// Specifies user's identity, using one or more token infos, such as anonymous, user name, Kerberos, or X.509 certificate.
        /// </summary>
        /// <value>
        /// The user identity.
        /// The default value is the result of the <c>DefaultUserIdentity</c> static property.
        /// </value>
        /// <exception cref="ArgumentNullException">When setting, it is <c>null</c>.</exception>
        [Category("Inputs/Outputs")]
        [Description("Specifies user's identity, using one or more token infos, such as anonymous, user name, Kerberos, or X.509 certificate.")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_infos")]
        [NotNull]
        public UserIdentity UserIdentity
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<UserIdentity>();

                return default(UserIdentity);
            }
            // Null is rejected, matching the InvalidValue attribute above, which declares
            // ArgumentNullException for null.
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
            }
        }

        public override void Reset()
        {
            ResetArguments();
        }

        protected override bool RunDialog(IntPtr hwndOwner)
        {
            // Initialize the control
            _userIdentityControl.UserIdentity = new UserIdentity(UserIdentity);

            // Any result other than OK returns false before the property is assigned, so the
            // dialog keeps its earlier UserIdentity.
            if (_userIdentityControl.ShowInDialog(hwndOwner, "User Identity") != DialogResult.OK)
                return false;

            // Read value from the control
            UserIdentity = new UserIdentity(_userIdentityControl.UserIdentity);

            // Done
            return true;
        }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(_userIdentity != null);
            Contract.Invariant(_userIdentityControl != null);
        }

        private void ResetArguments()
        {
            ResetUserIdentity();
        }

        // --- Property UserIdentity ---

        private void ResetUserIdentity()
        {
            UserIdentity = DefaultUserIdentity;
        }

        /// <summary>
        /// The designer writes UserIdentity only when this returns true. An equal but separate
        /// instance counts as the default only if UserIdentity's != operator compares by value.
        /// </summary>
        private bool ShouldSerializeUserIdentity()
        {
            return UserIdentity != DefaultUserIdentity;
        }

        /// <summary>
        /// Designer components are released only on an explicit dispose, not from a finalizer; the
        /// base class is always given its turn.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
