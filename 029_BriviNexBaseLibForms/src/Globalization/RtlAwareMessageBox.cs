using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Globalization
{
    /// <summary>
    /// A RTL-aware variant of <see cref="MessageBox"/>.
    /// </summary>
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member
    public
#pragma warning restore 1591 // Missing XML comment for publicly visible type or member
        static class RtlAwareMessageBox
    {
        /// <summary>
        /// Displays a message box with specific text, caption, buttons, icon, and help button.
        /// </summary>
        /// <param name="owner">The window that will own the modal dialog box; may be <c>null</c>.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">
        /// One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
        /// in the message box.
        /// </param>
        /// <param name="icon">
        /// One of the <see cref="T:System.Windows.Forms.MessageBoxIcon"/> values that specifies
        /// which icon to display in the message box.
        /// </param>
        /// <param name="defaultButton">
        /// One of the <see cref="MessageBoxDefaultButton"/> values that specifies the
        /// default button for the message box.
        /// </param>
        /// <param name="options">
        /// One of the <see cref="MessageBoxOptions"/> values that specifies which display
        /// and association options will be used for the message box.
        /// You may specify multiple options, as long as they are compatible, by using the
        /// bitwise OR operator.
        /// </param>
        /// <returns>
        /// One of the <see cref="T:System.Windows.Forms.DialogResult"/> values. </returns>
        public static DialogResult Show([CanBeNull] IWin32Window owner, [LocalizationRequired][NotNull] string text,
            [LocalizationRequired][NotNull] string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton,
            MessageBoxOptions options)
        {
            ContractUtils.RequiresNotNull(text, nameof(text));
            ContractUtils.RequiresNotNull(caption, nameof(caption));

            // Handle Hebrew and Arabic culture by overriding the appropriate bit in options.
            // We will do it based on the owner, if it is there, or the culture if it isn't.
            // It has to be a Control though; IWin32Window doesn't cut it.
            if (IsRightToLeft(owner))
                options |= MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign;

            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton, options);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, icons, and
        /// default button.
        /// </summary>
        /// <param name="owner">The window that will own the modal dialog box; may be <c>null</c>.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">
        /// One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display
        /// in the message box.
        /// </param>
        /// <param name="icon">
        /// One of the <see cref="T:System.Windows.Forms.MessageBoxIcon"/> values that specifies
        /// which icon to display in the message box.
        /// </param>
        /// <param name="defaultButton">
        /// One of the <see cref="MessageBoxDefaultButton"/> values that specifies the
        /// default button for the message box.
        /// </param>
        /// <returns>
        /// One of the <see cref="T:System.Windows.Forms.DialogResult"/> values. </returns>
        public static DialogResult Show([CanBeNull] IWin32Window owner, [LocalizationRequired][NotNull] string text,
            [LocalizationRequired][NotNull] string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            ContractUtils.RequiresNotNull(text, nameof(text));
            ContractUtils.RequiresNotNull(caption, nameof(caption));

            // Handle Hebrew and Arabic culture by overriding the appropriate bit in options.
            // We will do it based on the owner, if it is there, or the culture if it isn't.
            // It has to be a Control though; IWin32Window doesn't cut it.
            var options = (IsRightToLeft(owner))
                ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign
                : default(MessageBoxOptions);

            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton, options);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, and icon.
        /// </summary>
        /// <param name="owner">The window that will own the modal dialog box; may be <c>null</c>.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">
        /// One of the <see cref="MessageBoxButtons"/> enumeration values.
        /// </param>
        /// <param name="icon">
        /// One of the <see cref="T:System.Windows.Forms.MessageBoxIcon"/> values that specifies which icon to
        /// display in the message box.
        /// </param>
        /// <returns>
        /// One of the <see cref="T:System.Windows.Forms.DialogResult"/> values. </returns>
        public static DialogResult Show([CanBeNull] IWin32Window owner, [LocalizationRequired][NotNull] string text,
            [LocalizationRequired][NotNull] string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            ContractUtils.RequiresNotNull(text, nameof(text));
            ContractUtils.RequiresNotNull(caption, nameof(caption));

            // Handle Hebrew and Arabic culture by overriding the appropriate bit in options.
            // We will do it based on the owner, if it is there, or the culture if it isn't.
            // It has to be a Control though; IWin32Window doesn't cut it.
            var options = (IsRightToLeft(owner))
                ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign
                : default(MessageBoxOptions);

            // Button1 is passed explicitly because this MessageBox.Show overload needs a default
            // button to accept options.
            return MessageBox.Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, options);
        }

        /// <summary>
        /// Displays a message box with specified text, caption, buttons, and
        /// icon.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">
        /// One of the <see cref="MessageBoxButtons"/> values that specifies which buttons
        /// to display in the message box.
        /// </param>
        /// <param name="icon">
        /// One of the <see cref="T:System.Windows.Forms.MessageBoxIcon"/> values that specifies which
        /// icon to display in the message box.
        /// </param>
        /// <returns>
        /// One of the <see cref="T:System.Windows.Forms.DialogResult"/> values. </returns>
        public static DialogResult Show([LocalizationRequired][NotNull] string text,
            [LocalizationRequired][NotNull] string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon)
        {
            ContractUtils.RequiresNotNull(text, nameof(text));
            ContractUtils.RequiresNotNull(caption, nameof(caption));

            // Handle Hebrew and Arabic culture by overriding the appropriate bit in options
            // this is only necessary when you don't have a control that
            // can be passed in as the owner of the form.  If you can pass an owner in
            // then you should use the previous overload of show.
            var options = System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft
                        ? MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign
                        : default(MessageBoxOptions);

            // A null owner lets MessageBox choose the active window as owner.
            return MessageBox.Show(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, options);
        }

        /// <summary>
        /// A Control owner decides by its own RightToLeft; Inherit and No both count as
        /// left-to-right, and the culture is not consulted then.
        /// </summary>
        private static bool IsRightToLeft([CanBeNull] System.Windows.Forms.IWin32Window owner)
        {
            // It has to be a Control though; IWin32Window doesn't cut it.
            if (owner is Control ownerControl)
                return ownerControl.RightToLeft == RightToLeft.Yes;

            // Non-Control windows and null fall back to the current UI culture.
            return System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
        }
    }
}
