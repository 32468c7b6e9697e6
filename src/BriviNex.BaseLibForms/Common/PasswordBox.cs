#region Using directives

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Forms.Extensions;
using BriviNex.BaseLib.Extensions.Internal;

#endregion

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>
    ///    A dialog box for getting the password.
    /// </summary>
    [ComVisible(false)]
    public static class PasswordBox
    {
        /// <summary>
        ///    Shows the password dialog box serving the specified password action.
        /// </summary>
        /// <param name="owner">
        ///    The owner window.
        /// </param>
        /// <param name="passwordAction">
        ///    The action to be performed with the password.
        /// </param>
        /// <param name="title">
        ///    The title of the dialog box.
        ///    Can be <b>null</b>.
        /// </param>
        /// <param name="password">
        ///    The initial password; also receives the password entered,
        ///    if the dialog was not canceled.
        /// </param>
        /// <returns>
        ///    An indication whether a password was entered.
        /// </returns>
        /// <remarks>
        ///    In this overload, the title must be specified.
        ///    <para>
        ///    For other overloads, the title can be automatically chosen based on the
        ///    <paramref name="passwordAction"/>.
        ///    </para>
        /// </remarks>
        public static bool Show([CanBeNull] IWin32Window owner, PasswordAction passwordAction,
            [NotNull] string title, [NotNull] ref string password)
        {
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(password, nameof(password));

            // A title of 40 or more characters widens the control to its maximum width so the
            // caption has more room in the dialog.
            bool longTitle = (title.Length >= 40);

            switch (passwordAction)
            {
                case PasswordAction.Enter:
                {
                    // Each action uses its own control type; the four branches differ only in that
                    // type and in the icon.
                    var passwordControl = new PasswordControl();
                    if (longTitle)
                    {
                        passwordControl.Width = passwordControl.MaximumSize.Width;
                    }
                    // The initial password is loaded before the dialog opens, so Enter shows it and
                    // the other actions start from it.
                    passwordControl.Value = password;
                    DialogResult dialogResult = passwordControl.ShowInDialog(owner, title,
                        new[] { DialogResult.OK, DialogResult.Cancel }, DialogResult.OK,
                        form => form.Icon = Resource1.key);
                    // Any result other than OK, including closing the window, counts as cancel and
                    // leaves the ref password unchanged.
                    if (dialogResult != DialogResult.OK)
                    {
                        return false;
                    }

                    // The ref argument is overwritten only after OK.
                    password = passwordControl.Value;
                    return true;
                }

                case PasswordAction.New:
                {
                    var newPasswordControl = new NewPasswordControl();
                    if (longTitle)
                    {
                        newPasswordControl.Width = newPasswordControl.MaximumSize.Width;
                    }
                    newPasswordControl.Value = password;
                    DialogResult dialogResult = newPasswordControl.ShowInDialog(owner, title,
                        new[] { DialogResult.OK, DialogResult.Cancel }, DialogResult.OK,
                        form => form.Icon = Resource1.key__pencil);
                    if (dialogResult != DialogResult.OK)
                    {
                        return false;
                    }

                    password = newPasswordControl.Value;
                    return true;
                }

                case PasswordAction.OptionalNew:
                {
                    // OptionalNewPasswordControl is used here, while New uses
                    // NewPasswordControl.
                    var newPasswordControl = new OptionalNewPasswordControl();
                    if (longTitle)
                    {
                        newPasswordControl.Width = newPasswordControl.MaximumSize.Width;
                    }
                    newPasswordControl.Value = password;
                    DialogResult dialogResult = newPasswordControl.ShowInDialog(owner, title,
                        new[] { DialogResult.OK, DialogResult.Cancel }, DialogResult.OK,
                        form => form.Icon = Resource1.key__pencil);
                    if (dialogResult != DialogResult.OK)
                    {
                        return false;
                    }

                    password = newPasswordControl.Value;
                    return true;
                }

                case PasswordAction.Set:
                {
                    var setPasswordControl = new SetPasswordControl();
                    if (longTitle)
                    {
                        setPasswordControl.Width = setPasswordControl.MaximumSize.Width;
                    }
                    setPasswordControl.Value = password;
                    DialogResult dialogResult = setPasswordControl.ShowInDialog(owner, title,
                        new[] { DialogResult.OK, DialogResult.Cancel }, DialogResult.OK,
                        form => form.Icon = Resource1.key__exclamation);
                    if (dialogResult != DialogResult.OK)
                    {
                        return false;
                    }

                    password = setPasswordControl.Value;
                    return true;
                }

                default:
                    // Values outside the four handled actions are rejected with
                    // ArgumentOutOfRangeException and a fixed error id.
                    throw new ArgumentOutOfRangeException(nameof(passwordAction),
                        passwordAction, null).SetErrorId("BriviNex.{C366C9CF}");
            }
        }

        /// <summary>
        ///    Shows the password dialog box serving the specified password action.
        /// </summary>
        /// <param name="owner">
        ///    The owner window.
        /// </param>
        /// <param name="passwordAction">
        ///    The action to be performed with the password.
        /// </param>
        /// <param name="password">
        ///    The initial password; also receives the password entered,
        ///    if the dialog was not canceled.
        /// </param>
        /// <returns>
        ///    An indication whether a password was entered.
        /// </returns>
        /// <remarks>
        ///    In this overload, the title will be automatically chosen based on the
        ///    <paramref name="passwordAction"/>.
        /// </remarks>
        public static bool Show([CanBeNull] IWin32Window owner,
            PasswordAction passwordAction, [NotNull] ref string password)
        {
            Always.RequiresNotNull(password, nameof(password));

            // The automatic title is chosen here and then passed to the overload that takes an
            // explicit title.
            string title;
            switch (passwordAction)
            {
                case PasswordAction.Enter:
                    title = "Password";
                    break;
                case PasswordAction.New:
                case PasswordAction.OptionalNew:
                    title = "New Password";
                    break;
                case PasswordAction.Set:
                    title = "Modify Password";
                    break;
                default:
                    // This overload throws InvalidEnumArgumentException, unlike the explicit-title
                    // overload, so callers may see either exception type for a bad action.
                    throw new InvalidEnumArgumentException(nameof(passwordAction),
                        (int)passwordAction, typeof(PasswordAction)).SetErrorId("BriviNex.{E7CFEA1D}");
                }

            // These default titles are all shorter than 40 characters, so the controls keep their
            // default width.
            return Show(owner, passwordAction, title, ref password);
        }
    }
}
