using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;

namespace BriviNex.BaseLib.Forms.Globalization
{
    /// <summary>
    /// Automatically-alignment-detecting local-cultures-aware shortcuts for the
    /// <see cref="MessageBox"/>
    /// </summary>
    [ComVisible(false)]
    public static class RtlAwareMessageBox
    {
        /// <summary>
        /// Shows a message box.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the modal dialog box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        [PublicAPI]
        public static DialogResult Show([CanBeNull] IWin32Window owner,
            [LocalizationRequired(true)] [NotNull] string text, [LocalizationRequired(true)] [NotNull] string caption)
        {
            // The null checks are repeated in every overload so each public entry point rejects
            // null text or caption before anything is shown, not only the final overload.
            Always.RequiresNotNull(text, nameof(text));
            Always.RequiresNotNull(caption, nameof(caption));

            // A single OK button is the default; the call then falls through to the overload with
            // no icon.
            return Show(owner, text, caption, MessageBoxButtons.OK);
        }

        /// <summary>
        /// Shows a message box with specified text, caption, and buttons.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the modal dialog box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        [PublicAPI]
        public static DialogResult Show([CanBeNull] IWin32Window owner,
            [LocalizationRequired(true)] [NotNull] string text, [LocalizationRequired(true)] [NotNull] string caption,
            MessageBoxButtons buttons)
        {
            Always.RequiresNotNull(text, nameof(text));
            Always.RequiresNotNull(caption, nameof(caption));

            // No icon is the default here; the chain continues down to the overload that applies
            // the right-to-left options.
            return Show(owner, text, caption, buttons, MessageBoxIcon.None);
        }

        /// <summary>
        /// Shows a message box with specified text, caption, buttons, and icon.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the modal dialog box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display in the message box.</param>
        [PublicAPI]
        public static DialogResult Show([CanBeNull] IWin32Window owner,
            [LocalizationRequired(true)] [NotNull] string text, [LocalizationRequired(true)] [NotNull] string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Always.RequiresNotNull(text, nameof(text));
            Always.RequiresNotNull(caption, nameof(caption));

            // The first button is the default button when none is given.
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Shows a message box with specified text, caption, buttons, icon, and default button.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the modal dialog box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display in the message box.</param>
        /// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default button for the message box.</param>
        [PublicAPI]
        public static DialogResult Show([CanBeNull] IWin32Window owner,
            [LocalizationRequired(true)] [NotNull] string text, [LocalizationRequired(true)] [NotNull] string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            Always.RequiresNotNull(text, nameof(text));
            Always.RequiresNotNull(caption, nameof(caption));

            // Options start at zero, meaning none; right-to-left flags may still be added further
            // down.
            return Show(owner, text, caption, buttons, icon, defaultButton, 0);
        }

        /// <summary>
        /// Shows a message box with specified text, caption, buttons, icon, default button, and
        /// options.
        /// </summary>
        /// <param name="owner">The <see cref="IWin32Window"/> that will own the modal dialog box.</param>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display in the message box.</param>
        /// <param name="defaultButton">One of the <see cref="MessageBoxDefaultButton"/> values that specifies the default button for the message box.</param>
        /// <param name="options">One of the <see cref="MessageBoxOptions"/> that specifies the options for the message box.</param>
        [PublicAPI]
        public static DialogResult Show([CanBeNull] IWin32Window owner,
            [LocalizationRequired(true)] [NotNull] string text, [LocalizationRequired(true)] [NotNull] string caption,
            MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton,
            MessageBoxOptions options)
        {
            Always.RequiresNotNull(text, nameof(text));
            Always.RequiresNotNull(caption, nameof(caption));

            // An owner wrapping no window (a zero handle, as a dialog run without an owner passes
            // on) means no owner; Windows takes it so, while Mono's message box looks up the
            // owner's control and fails.
            if ((owner != null) && (owner.Handle == IntPtr.Zero))
                owner = null;

            // Right-to-left alignment is worked out for each call, so a change to the owner's
            // RightToLeft or to the UI culture shows up on the next message box.
            if (IsRightToLeft(owner))
            {
                // The flags are ORed into the caller's options, so any options the caller passed
                // are kept; a caller cannot turn these two off while the owner or culture is
                // right-to-left.
                options |= MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
            }

            // The save-restore object wraps only the dialog call, so whatever it saves is put back
            // when the using block ends, even if Show throws.
            using (new Internal.ToolStripManagerSaveRestore())
            {
                // Two line breaks are appended to every message, so the text passed on is always
                // longer than the caller's text.
                return KryptonMessageBox.Show(owner, text + "\n\n", caption, buttons, icon, defaultButton, options);
            }
        }

        /// <summary>
        /// Shows a message box with specified text, caption, buttons, and icon.
        /// </summary>
        /// <param name="text">The text to display in the message box.</param>
        /// <param name="caption">The text to display in the title bar of the message box.</param>
        /// <param name="buttons">One of the <see cref="MessageBoxButtons"/> values that specifies which buttons to display in the message box.</param>
        /// <param name="icon">One of the <see cref="MessageBoxIcon"/> values that specifies which icon to display in the message box.</param>
        [PublicAPI]
        [Obsolete("You should use the overloads with the 'owner' parameter.")]
        public static DialogResult Show([LocalizationRequired(true)] [NotNull] string text,
            [LocalizationRequired(true)] [NotNull] string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Always.RequiresNotNull(text, nameof(text));
            Always.RequiresNotNull(caption, nameof(caption));

            // A null owner means alignment comes from the current UI culture alone.
            return Show(null, text, caption, buttons, icon);
        }

        /// <summary>
        /// A Control owner's own RightToLeft setting decides; other owners, and null, fall back to
        /// the current UI culture. RightToLeft.Inherit counts as not right-to-left here, because
        /// only Yes is checked.
        /// </summary>
        private static bool IsRightToLeft([CanBeNull] IWin32Window owner)
        {
            return owner is Control control
                ? control.RightToLeft == RightToLeft.Yes
                : CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft;
        }
    }
}
