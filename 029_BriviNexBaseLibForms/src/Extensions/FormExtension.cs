using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Extensions
{
    /// <summary>
    /// Extension methods for Form class.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <b>This whole class is a subject of experimentation.</b>
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public static class FormExtension
    {
        /// <summary>
        /// Sets up a form, so that instead of closing (because user presses the X button in the window's top-right corner)
        /// it can only be hidden.
        /// </summary>
        /// <param name="form"></param>
        /// <param name="enable"></param>
        /// <remarks>
        /// <para>
        /// If a form uses this method, it can only be destroyed by calling its Dispose method.
        /// </para>
        /// </remarks>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public static void SetHideOnUserClose([NotNull] this Form form, bool enable)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(form, nameof(form));
        }

        /// <summary>
        /// Ensures that the form is visible and activated.
        /// </summary>
        /// <param name="form">Form instance.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static void ShowAndActivate([NotNull] this Form form)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(form, nameof(form));
        }

        /// <summary>
        /// Modal display a form with a specific owner window.
        /// </summary>
        /// <param name="form"></param>
        /// <param name="hwndOwner">The window handle that owns this window.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "hwnd")]
        public static DialogResult ShowDialog([NotNull] this Form form, IntPtr hwndOwner)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(form, nameof(form));
            // The handle is wrapped so that a native window can act as the dialog's owner.
            return form.ShowDialog(new WindowWrapper(hwndOwner));
        }

        /// <summary>
        /// Sizes a form to fit work area of its current screen.
        /// </summary>
        /// <param name="form">The <see cref="Form"/> instance.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        public static void SizeToWorkingArea([NotNull] this Form form)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(form, nameof(form));
        }

        #region Private Methods

        /// <summary>
        /// Nothing here uses this handler, and it only checks its arguments.
        /// </summary>
        private static void FormOnFormClosing([NotNull] object sender,
            [NotNull] System.Windows.Forms.FormClosingEventArgs formClosingEventArgs)
        {
            // Contract requires
            ContractUtils.RequiresNotNull(sender, nameof(sender));
            ContractUtils.RequiresNotNull(formClosingEventArgs, nameof(formClosingEventArgs));
        }

        #endregion
    }
}
