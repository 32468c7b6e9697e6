using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Forms.Globalization;
using BriviNex.BaseLib.Forms.Krypton.Toolkit;

namespace BriviNex.BaseLib.Forms.Common
{
    /// <summary>Displays error messages.</summary>
    [ComVisible(false)]
    public static class ErrorBox
    {
        /// <summary>Displays an error message based on an exception.</summary>
        public static void ShowException(IWin32Window? owner, string title, Exception exception)
        {
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(exception, nameof(exception));

            // Passing an empty override lets the error identifier come from the exception itself.
            ShowException(owner, title, exception, "");
        }

        /// <summary>Displays an error message based on an exception.</summary>
        /// <remarks>
        /// To suppress the error identifier display, simply pass an empty string. To use the exception identifier instead of the
        /// "manual override", pass <see langword="null"/>.
        /// </remarks>
        public static void ShowException(IWin32Window? owner, string title, Exception exception, string errorIdOverride)
        {
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(errorIdOverride, nameof(errorIdOverride));

            ShowException(owner, title, exception, errorIdOverride, MessageBoxButtons.OK);
        }

        /// <summary>Displays an error message based on an exception.</summary>
        public static DialogResult ShowException(IWin32Window? owner, string title, Exception exception,
            MessageBoxButtons buttons)
        {
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(exception, nameof(exception));
            Always.Requires((buttons == MessageBoxButtons.OK) || (buttons == MessageBoxButtons.RetryCancel) ||
                (buttons == MessageBoxButtons.YesNo) || (buttons == MessageBoxButtons.YesNoCancel)
                || (buttons == MessageBoxButtons.OKCancel), nameof(buttons));

            return ShowException(owner, title, exception, "", buttons);
        }

        /// <summary>Displays an error message based on an exception.</summary>
        /// <remarks>
        /// To suppress the error identifier display, simply pass an empty string. To use the exception identifier instead of the
        /// "manual override", pass <see langword="null"/>.
        /// </remarks>
        public static DialogResult ShowException(IWin32Window? owner, string title, Exception exception, string errorIdOverride,
            MessageBoxButtons buttons)
        {
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(exception, nameof(exception));
            Always.RequiresNotNull(errorIdOverride, nameof(errorIdOverride));
            // Only these five button sets have a task-dialog mapping in the switch below. Any
            // other value fails here instead of producing a dialog with no common buttons.
            Always.Requires((buttons == MessageBoxButtons.OK) || (buttons == MessageBoxButtons.RetryCancel) ||
                (buttons == MessageBoxButtons.YesNo) || (buttons == MessageBoxButtons.YesNoCancel)
                || (buttons == MessageBoxButtons.OKCancel), nameof(buttons));

            var command = new KryptonTaskDialogCommand { Image = Resource1.arrow_right_green, Text = "&View Details..." };
            var viewDetails = false;
            command.Execute += (_, _) => viewDetails = true;
            var commonButtons = TaskDialogButtons.None;
            switch (buttons)
            {
                case MessageBoxButtons.OK: commonButtons = TaskDialogButtons.OK; break;
                case MessageBoxButtons.OKCancel: commonButtons = TaskDialogButtons.OK | TaskDialogButtons.Cancel; break;
                case MessageBoxButtons.RetryCancel: commonButtons = TaskDialogButtons.Retry | TaskDialogButtons.Cancel; break;
                case MessageBoxButtons.YesNo: commonButtons = TaskDialogButtons.Yes | TaskDialogButtons.No; break;
                case MessageBoxButtons.YesNoCancel: commonButtons = TaskDialogButtons.Yes | TaskDialogButtons.No | TaskDialogButtons.Cancel; break;

            }

            // We do not support manual overrides that are blank, so we do not distinguish "manual nothing" and "no manual".
            var errorIdOverrideEffective = errorIdOverride;
            // An empty override is treated like no override. The exception's base error identifier
            // is used instead, and the footer stays blank only when that is empty as well.
            if (String.IsNullOrEmpty(errorIdOverrideEffective))
                errorIdOverrideEffective = exception.GetBaseErrorId();
            // Example: an override of "" with a base identifier of "E17" gives the footer "Error
            // identifier: E17".
            var errorId = String.IsNullOrEmpty(errorIdOverrideEffective) ? "" : "Error identifier: " + errorIdOverrideEffective;

            using var kryptonTaskDialog = new KryptonTaskDialog();
            kryptonTaskDialog.AllowDialogClose = true;
            kryptonTaskDialog.CommandButtons.Add(command);
            kryptonTaskDialog.CommonButtons = commonButtons;
            // The leading line break places the message one line below the main instruction.
            kryptonTaskDialog.Content = Environment.NewLine + exception.GetBaseMessage();
            kryptonTaskDialog.FooterText = errorId;
            kryptonTaskDialog.Icon = MessageBoxIcon.Error;
            kryptonTaskDialog.MainInstruction = title;
            kryptonTaskDialog.WindowTitle = "Application Error - An Exception Has Occurred";
            var dialogResult = kryptonTaskDialog.ShowDialog(owner);

            // The details window opens only after the task dialog has closed. The result returned
            // is still the one from the task dialog.
            if (viewDetails)
                ExceptionBox.ShowOne(owner, exception, "Exception Details: " + title);

            return dialogResult;
        }

        /// <summary>Displays an error message consisting of the specified text.</summary>
        public static void ShowText(IWin32Window? owner, string text)
        {
            Always.RequiresNotNull(text, nameof(text));

            ShowText(owner, "Error", text);
        }

        /// <summary>Displays an error message consisting of the specified text.</summary>
        public static void ShowText(IWin32Window? owner, string title, string text)
        {
            Always.RequiresNotNull(title, nameof(title));
            Always.RequiresNotNull(text, nameof(text));

            RtlAwareMessageBox.Show(owner, text, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
