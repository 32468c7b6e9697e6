using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Common;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.IdentityModel;
using BriviNex.BaseLib.IdentityModel.Subject;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.IdentityModel
{

#region Public Class UserIdentityInfoDialog

/// <summary>
/// Represents a form for configuring a UserIdentityInfo.
/// </summary>
[ComVisible(false)]
[DisplayName("User Identity Info Dialog")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ToolboxItem(false)]
public class UserIdentityInfoDialog : ConcreteCommonDialog
{
// NOTE: Explicitly define a default instance constructor to ensure that it is "public" (FxCop CA1053)

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="UserIdentityInfoDialog"/> class.
    /// </summary>
    public UserIdentityInfoDialog()
    {
        Construct();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UserIdentityInfoDialog"/> class with a specified system component
    /// container.
    /// </summary>
    /// <param name="container">Container for the new component.</param>
    public UserIdentityInfoDialog([NotNull] IContainer container)
    {
        // Checked before Construct, so nothing is built for a null container.
        Always.RequiresNotNull(container, "container");

        Construct();
        // Added after Construct, so the container receives a fully initialized dialog and disposes
        // it along with its other components.
        container.Add(this);
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the default user identity info.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static UserIdentityInfo DefaultUserIdentityInfo
    {
        // Also the value ResetUserIdentity assigns and ShouldSerializeUserIdentity compares
        // against.
        get { return UserIdentityInfo.Default; }
    }

    /// <summary>
    /// Gets or sets the user identity.
    /// </summary>
    [Category("Inputs/Outputs")]
    [Description("Specifies user's identity info, using one or more token infos, such as anonymous, username, " +
        "Kerberos, or X.509 certificate.")]
    [DisplayName("User Identity Info")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public UserIdentityInfo UserIdentityInfo
    {
        get { return _userIdentityInfo; }
        set
        {
            // Rejecting null keeps ObjectInvariant true.
            Always.RequiresNotNull(value, "value");

            _userIdentityInfo = value;
        }
    }

    #endregion

    #region Public and Internal Methods

    /// <summary>
    /// Resets all properties of the common dialog to their default values.
    /// </summary>
    // ReSharper disable once ConsideringOverloads
    public override void Reset()
    {
        ResetArguments();
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Runs the dialog box.
    /// </summary>
    /// <param name="hwndOwner">
    /// Handle of the window that is the owner of the dialog box.
    /// </param>
    /// <returns>
    /// true if the dialog came back with the OK result, false otherwise.
    /// </returns>
    protected override bool RunDialog(IntPtr hwndOwner)
    {
        // The control receives a new UserIdentityInfo built from the current value, not the stored
        // instance. UserIdentityInfo is assigned only on OK, so Cancel leaves it as it was.
        _userIdentityInfoControl.SetUserIdentity(new UserIdentityInfo(UserIdentityInfo));

        // Only OK and Cancel are offered, with OK as the default button.
        var result = _userIdentityInfoControl.ShowInDialog(hwndOwner, "User Identity",
            new[] { DialogResult.OK, DialogResult.Cancel }, DialogResult.OK,
            form => form.Icon = Resource1.Users);

        if (result != DialogResult.OK)
            return false;

        // A new instance is built from the control's result before it replaces the property.
        UserIdentityInfo = new UserIdentityInfo(_userIdentityInfoControl.GetUserIdentity());
        return true;
    }

    #endregion

    #region Private Methods

    private void Construct()
    {
        InitializeComponent();

        // Runs after InitializeComponent so _userIdentityInfo is set before the constructor
        // returns. Reset calls the same routine.
        ResetArguments();
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Invariant.Require(_userIdentityInfo != null);
    }

    private void ResetArguments()
    {
        ResetUserIdentity();
    }

    private void ResetUserIdentity()
    {
        UserIdentityInfo = DefaultUserIdentityInfo;
    }

    private bool ShouldSerializeUserIdentity()
    {
        return UserIdentityInfo != DefaultUserIdentityInfo;
    }

    #endregion

    #region Protected Overridden Methods

    /// <summary>
    /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.CommonDialog"/> and optionally
    /// releases the managed resources.
    /// </summary>
    /// <param name="disposing">
    /// <b>true</b> to release both the managed and unmanaged resources;
    /// <b>false</b> to release only the unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
            components.Dispose();
        if (disposing)
            _userIdentityInfoControl.Dispose();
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
        this.components = new System.ComponentModel.Container();
    }

    #endregion

    #region Private Fields

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private UserIdentityInfo _userIdentityInfo;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private readonly UserIdentityInfoControl _userIdentityInfoControl = new UserIdentityInfoControl();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CanBeNull]
    private System.ComponentModel.IContainer components;

    #endregion

}
#endregion

}
